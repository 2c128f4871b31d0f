// Stand-in for Unity: frame time, set by Engine.Step.
namespace UnityEngine
{
	public sealed class Time
	{
		static float levelLoadTime;

		public static float deltaTime { get; internal set; }

		// At the start of this frame.
		public static float time { get; internal set; }

		public static float timeSinceLevelLoad
		{
			get { return time - levelLoadTime; }
		}

		internal static void LevelLoaded()
		{
			levelLoadTime = time;
		}

		internal static void Reset()
		{
			deltaTime = 0f;
			time = 0f;
			levelLoadTime = 0f;
		}
	}
}
