/*
 * Draws a circular fill from three half-circle sprites. The shown fill eases toward fillPercentage
 * each frame, and the sprites' colors, scales and rotations are set from it.
 */
using UnityEngine;

public class C_CircleDisplay : MonoBehaviour {
	public float fillPercentage;
	protected float currentDisplay;
	public float displayLerp;

	public SpriteRenderer lowest;
	public SpriteRenderer low;
	public SpriteRenderer high;

	public Color filledColor;
	public Color emptyColor;

	/// <summary>
	/// Forces one redraw on the first Update even when the shown and target values already match.
	/// </summary>
	protected bool firstInstant;

	void Start() {
		firstInstant = false;
		currentDisplay = fillPercentage;
	}

	void Update() {
		CircleDisplayUpdate();
	}

	protected void CircleDisplayUpdate() {
		// Values outside 0–1 are clamped, so overfilling shows a full circle.
		fillPercentage = Mathf.Clamp(fillPercentage, 0, 1);
		if (currentDisplay != fillPercentage || !firstInstant) {
			firstInstant = true;
			currentDisplay = Mathf.Lerp(currentDisplay, fillPercentage, displayLerp * Time.deltaTime);

			lowest.color = emptyColor;
			low.color = filledColor;
			high.color = emptyColor;

			// Below half, the filled half rotates over empty halves. From half upward, high turns
			// filled and covers the first half for good.
			if (currentDisplay < 0.5f) {
				high.color = emptyColor;
				high.transform.localScale = lowest.transform.localScale; 

				SetRotation(lowest.transform, 0);
				SetRotation(high.transform, 180);
			} else {
				high.color = filledColor;
				high.transform.localScale = low.transform.localScale;

				SetRotation(lowest.transform, 180);
				SetRotation(high.transform, 0);
			}

			// Example: 0.25 gives rot 90 and a low rotation of -270 degrees.
			float rot = 360 * currentDisplay;

			SetRotation(low.transform, -180 - rot);
		}
	}

	protected void SetRotation(Transform t, float z) {
		Vector3 angles = t.localEulerAngles;
		angles.z = z;
		t.localEulerAngles = angles;
	}
}
