// Stand-in for Unity: UnityEngine.Screen; width and height are settable here (stand-in only).
namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's read-only screen size, width and height here are settable fields.
	/// </summary>
	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;

		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;

		internal static void ResetStandIn()
		{
			width = 1024;
			height = 768;
			autorotateToPortrait = true;
			autorotateToPortraitUpsideDown = true;
			autorotateToLandscapeLeft = true;
			autorotateToLandscapeRight = true;
		}
	}
}
