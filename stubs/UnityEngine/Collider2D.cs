// Stand-in for Unity: UnityEngine.Collider2D, the base of the 2D colliders (no physics runs).
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Vector2 offset;

		// World-space bounds; empty for a disabled collider or one on an inactive object.
		public virtual Bounds bounds
		{
			get { return new Bounds(); }
		}

		public virtual bool OverlapPoint(Vector2 point)
		{
			return false;
		}

		protected bool colliding
		{
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}
}
