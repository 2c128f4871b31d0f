/*
 * Shows a time in seconds as "HH:MM:SS".
 */
using UnityEngine;

public class C_TimerDisplay : MonoBehaviour {
	public TextMesh timeText;

	/// <summary>
	/// Example 3725: hours 1, minutes 62, seconds 5, then minutes 62-60=2, shown as "01:02:05".
	/// Hours are not capped at 24.
	/// </summary>
	public void UpdateTime(float time) {
		int hours = (int)(time / 3600);
		int minutes = (int)(time / 60);
		int seconds = (int)(time - minutes * 60);
		minutes -= hours * 60;

		string hourString = hours + string.Empty;
		if (hours < 10) {
			hourString = "0" + hourString;
		}

		string minuteString = minutes + string.Empty;
		if (minutes < 10) {
			minuteString = "0" + minuteString;
		}

		string secondString = seconds + string.Empty;
		if (seconds < 10) {
			secondString = "0" + secondString;
		}

		timeText.text = hourString + ":" + minuteString + ":" + secondString;
	}
}
