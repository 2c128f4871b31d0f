using UnityEngine;

// simple ui for a number that counts towards its value instead of jumping to it
public class IncrValueUI : MonoBehaviour
{
	public SpriteText showText;
	// share of the remaining difference counted per second; the last unit takes a fifth of a second
	protected const float incrSpeed = 5f;

	protected int value;
	protected float showValue;
	protected float showFinalValue;

	///////////////
	//
	// Events

	void Update()
	{
		IncrValueUpdate();
	}

	///////////////
	//
	// Component Methods

	protected void IncrValueUpdate()
	{
		if(showValue != value)
		{
			// Fast while far off, slowing down as it closes in, and landing exactly on the value.
			float step = Mathf.Max(Mathf.Abs(value - showValue), 1f) * incrSpeed * Time.deltaTime;
			showValue = Mathf.MoveTowards(showValue, value, step);
		}

		// The text changes only when the whole number shown changes.
		float finalValue = Mathf.Round(showValue);
		if(finalValue != showFinalValue)
		{
			showFinalValue = finalValue;
			showText.text = string.Empty + showFinalValue;
		}
	}
}
