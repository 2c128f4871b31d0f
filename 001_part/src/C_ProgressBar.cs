/*
 * Stretches a bar along x to show a fraction of the distance between its own position and an end
 * point.
 */
using UnityEngine;

public class C_ProgressBar : MonoBehaviour {
	public Transform progressBar;
	public Transform endPoint;

	public void UpdateProgressBar(float percentage) {
		percentage = Mathf.Clamp(percentage, 0, 1);
		float length = Mathf.Abs(endPoint.position.x - progressBar.position.x);

		Vector3 barScale = progressBar.localScale;
		// Example: a distance of 4 and 0.5 give an x scale of 2.
		barScale.x = length * percentage;

		progressBar.localScale = barScale;
	}
}
