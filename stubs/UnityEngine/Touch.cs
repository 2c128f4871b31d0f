// Stand-in for Unity: UnityEngine.Touch; its properties are settable, as in Unity, so that a
// host or test can make touches for Engine.SetTouches.
namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}
}
