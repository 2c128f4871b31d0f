// Stand-in for Unity: UnityEngine.Quaternion, holding only Euler angles (nothing here rotates).
namespace UnityEngine
{
	public struct Quaternion
	{
		private Vector3 euler;

		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}

		// Read back in 0..360, as Unity gives them.
		public Vector3 eulerAngles
		{
			get { return euler; }
			set { euler = new Vector3(Repeat360(value.x), Repeat360(value.y), Repeat360(value.z)); }
		}

		public static Quaternion Euler(Vector3 euler)
		{
			Quaternion q = new Quaternion();
			q.eulerAngles = euler;
			return q;
		}

		private static float Repeat360(float angle)
		{
			angle %= 360f;
			return angle < 0f ? angle + 360f : angle;
		}
	}
}
