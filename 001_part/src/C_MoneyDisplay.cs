/*
 * Formats a money amount counted in hundredths as "$ dollars.cents". Amounts of 100000000 or more
 * are shortened by thousands, using a suffix from amountStrings.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_MoneyDisplay : MonoBehaviour {
	public TextMesh valueText;
	public List<string> amountStrings;

	public bool useAmountStrings = true;

	protected bool displaying;

	/// <summary>
	/// Shows zero at start unless a value was already set before Awake.
	/// </summary>
	void Awake() {
		if (!displaying) {
			UpdateDisplay(0);
		}
	}

	public void UpdateDisplay(double amount) {
		displaying = true;

		if (valueText == null) {
			return;
		}

		string amountString = string.Empty;
		// Example 250000000: two divisions give 250 and index 2, so amountStrings[0] is used and
		// the text becomes "$ 2.50" plus that suffix.
		if (amount >= 100000000 && useAmountStrings) {
			int amountStringIndex = 0;
			while (amount >= 100000) {
				amount /= 1000;
				amountStringIndex += 1;
			}

			amountString = " " + amountStrings[amountStringIndex - 2];
		}

		// Example 12345 gives dollars 123 and cent 45, shown as "$ 123.45".
		double dollars = System.Math.Floor(amount / 100);
		double cent = System.Math.Max( 0, System.Math.Floor(amount - (dollars * 100)) );

		string dollarString = string.Format("{0:n0}", dollars);

		// Whole amounts end in ".-" in place of ".00".
		if (cent == 0) {
			valueText.text = "$ " + dollarString + ".-" + amountString;
		} else {
			string centString = System.Convert.ToString(cent) + string.Empty + amountString;
			// A single-digit cent value is padded, so 5 becomes "05".
			if (cent < 10) {
				centString = "0" + centString;
			}
			valueText.text = "$ " + dollarString + "." + centString;
		}
	}
}
