/*
 * Numeric resource with optional floor and ceiling caps and an infinite flag.
 */
using UnityEngine;

[System.Serializable]
public class C_Resource {
	public string name;
	public double amount;
	public bool infinite;
	public double minCap;
	public double maxCap;
	public bool useMinCap;
	public bool useMaxCap;
	public double what;

	/// <summary>
	/// Inclusive test, and always true when infinite is set.
	/// </summary>
	public bool AmountExceeds(double check) {
		if (infinite) {
			return true;
		}
		return amount >= check;
	}

	/// <summary>
	/// Only the floor is enforced here, so decreasing never hits the ceiling.
	/// </summary>
	public void Decrease(double decrease) {
		amount -= decrease;
		if (useMinCap && amount < minCap) {
			amount = minCap;
		}
	}

	/// <summary>
	/// Only the ceiling is enforced here.
	/// </summary>
	public void Increase(double increase) {
		amount += increase;
		if (useMaxCap && amount > maxCap) {
			amount = maxCap;
		}
	}
}
