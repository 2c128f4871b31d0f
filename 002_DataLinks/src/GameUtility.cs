using UnityEngine;

/// <summary>
/// Static helpers shared by the framework and the game.
/// </summary>
public static class GameUtility
{
	/// <summary>
	/// The platform the game behaves as; CoreDebug may mimic another one.
	/// </summary>
	public static PlatformType activePlatform
	{
		get { return CoreDebug.platform; }
	}

	public static SubPlatformType activeSubPlatform
	{
		get { return CoreDebug.subPlatform; }
	}

	/// <summary>
	/// True when obj is of type or of a type derived from it; false for null.
	/// </summary>
	public static bool IsOfType(object obj, System.Type type)
	{
		return type.IsInstanceOfType(obj);
	}

	public static PlatformType GetPlatform()
	{
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
			case RuntimePlatform.IPhonePlayer:
				return PlatformType.Mobile;
			default:
				return PlatformType.PC;
		}
	}

	public static SubPlatformType GetSubPlatform()
	{
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				return SubPlatformType.Android;
			case RuntimePlatform.IPhonePlayer:
				return SubPlatformType.iOS;
			case RuntimePlatform.WindowsWebPlayer:
			case RuntimePlatform.OSXWebPlayer:
				return SubPlatformType.Web;
			default:
				return SubPlatformType.PC;
		}
	}

	/// <summary>
	/// Whole seconds as "m:ss", or "mm:ss" with twoDigitMinutes; 75.9 seconds gives "1:15".
	/// </summary>
	public static string TimeString(float seconds, bool twoDigitMinutes)
	{
		int totalSeconds = (int)seconds;
		int minutes = totalSeconds / 60;

		return minutes.ToString(twoDigitMinutes ? "00" : "0") + ":" + (totalSeconds % 60).ToString("00");
	}
}
