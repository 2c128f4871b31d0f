/*
 * Shrinks its object toward lowerScale while the button is held and grows it back to full scale
 * once released.
 */
using UnityEngine;
using Buttons2D;

public class C_BR_ScaleDown : Button2DResponse {
	public float lowerScale;
	public float scaleSpeed;

	void Update() {
		Vector3 targetScale = Vector3.one;

		if (button.clicked) {
			targetScale = Vector3.one * lowerScale;
		}

		// MoveTowards moves by at most scaleSpeed per second, so the scale stops exactly on the
		// target.
		if (transform.localScale != targetScale) {
			transform.localScale = Vector3.MoveTowards(transform.localScale, targetScale, scaleSpeed * Time.deltaTime);
		}
	}
}
