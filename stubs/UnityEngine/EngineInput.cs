// Stand-in for Unity: the input feed of the Engine driver (stand-in only; Unity reads real devices).
namespace UnityEngine
{
	/// <summary>
	/// A down or up fed before Engine.Step is seen by Input during exactly that next frame.
	/// </summary>
	public static partial class Engine
	{
		public static Vector3 mousePosition
		{
			get { return Input.mousePositionFeed; }
			set { Input.mousePositionFeed = value; }
		}

		public static void MouseDown(int button)
		{
			Input.queuedMouseDowns.Add(button);
		}

		public static void MouseUp(int button)
		{
			Input.queuedMouseUps.Add(button);
		}

		public static void KeyDown(KeyCode key)
		{
			Input.queuedKeyDowns.Add(key);
		}

		public static void KeyUp(KeyCode key)
		{
			Input.queuedKeyUps.Add(key);
		}

		// Kept until set again.
		public static void SetAxis(string axisName, float value)
		{
			Input.axes[axisName] = value;
		}

		/// <summary>
		/// The touches of the next frame, as given; after it they carry on by themselves (began or
		/// moved become stationary, ended or cancelled go) until touches are set again.
		/// </summary>
		public static void SetTouches(params Touch[] touches)
		{
			Input.queuedTouches = (Touch[])touches.Clone();
		}
	}
}
