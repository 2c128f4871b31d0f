// Stand-in for Unity: UnityEngine.Random, with Unity's ranges; InitState makes runs repeatable.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		// 0 to 1, both included.
		public static float value
		{
			get { return generator.Next(0x800000) / (float)0x7FFFFF; }
		}

		// min and max both included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// max excluded, unless it equals min; with min above max the range is (max, min].
		public static int Range(int min, int max)
		{
			if (min < max)
				{ return generator.Next(min, max); }
			if (min > max)
				{ return min - generator.Next(0, min - max); }
			return min;
		}

		internal static void ResetStandIn()
		{
			generator = new System.Random();
		}
	}
}
