// Stand-in for Unity: UnityEngine.Input, fed by the host or a test through Engine (EngineInput.cs).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Vector3 mousePositionFeed;

		// Downs and ups fed since the last frame began; BeginFrame makes them this frame's.
		internal static List<int> queuedMouseDowns = new List<int>();
		internal static List<int> queuedMouseUps = new List<int>();
		internal static List<KeyCode> queuedKeyDowns = new List<KeyCode>();
		internal static List<KeyCode> queuedKeyUps = new List<KeyCode>();
		internal static Touch[] queuedTouches;

		private static HashSet<int> mouseDowns = new HashSet<int>();
		private static HashSet<int> mouseUps = new HashSet<int>();
		private static HashSet<KeyCode> keyDowns = new HashSet<KeyCode>();
		private static HashSet<KeyCode> keyUps = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		private static Touch[] currentTouches = new Touch[0];

		public static Vector3 mousePosition
		{
			get { return mousePositionFeed; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			return mouseDowns.Contains(button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return mouseUps.Contains(button);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keyDowns.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return keyUps.Contains(key);
		}

		// An axis keeps the value it was last set to; unknown axes read 0.
		public static float GetAxis(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static Touch[] touches
		{
			get { return (Touch[])currentTouches.Clone(); }
		}

		/// <summary>
		/// Called by Engine.Step as a frame begins: what was fed since the last frame is seen during
		/// this frame only. Touches fed last carry on as Unity's do: a touch that began or moved is
		/// stationary the next frame, and one that ended or was cancelled is gone.
		/// </summary>
		internal static void BeginFrame()
		{
			mouseDowns = new HashSet<int>(queuedMouseDowns);
			mouseUps = new HashSet<int>(queuedMouseUps);
			keyDowns = new HashSet<KeyCode>(queuedKeyDowns);
			keyUps = new HashSet<KeyCode>(queuedKeyUps);
			queuedMouseDowns.Clear();
			queuedMouseUps.Clear();
			queuedKeyDowns.Clear();
			queuedKeyUps.Clear();

			if (queuedTouches != null)
			{
				currentTouches = queuedTouches;
				queuedTouches = null;
			}
			else
			{
				List<Touch> live = new List<Touch>();
				for (int i = 0; i < currentTouches.Length; i++)
				{
					Touch touch = currentTouches[i];
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						{ continue; }
					touch.phase = TouchPhase.Stationary;
					live.Add(touch);
				}
				currentTouches = live.ToArray();
			}

			// As Unity's simulateMouseWithTouches, on by default: the first touch drives the mouse's
			// position and button 0.
			if (currentTouches.Length > 0)
			{
				Touch first = currentTouches[0];
				mousePositionFeed = first.position;
				if (first.phase == TouchPhase.Began)
					{ mouseDowns.Add(0); }
				else if (first.phase == TouchPhase.Ended || first.phase == TouchPhase.Canceled)
					{ mouseUps.Add(0); }
			}
		}

		internal static void ResetStandIn()
		{
			mousePositionFeed = Vector3.zero;
			queuedMouseDowns.Clear();
			queuedMouseUps.Clear();
			queuedKeyDowns.Clear();
			queuedKeyUps.Clear();
			queuedTouches = null;
			mouseDowns.Clear();
			mouseUps.Clear();
			keyDowns.Clear();
			keyUps.Clear();
			axes.Clear();
			currentTouches = new Touch[0];
		}
	}
}
