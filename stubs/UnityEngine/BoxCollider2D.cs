// Stand-in for Unity: UnityEngine.BoxCollider2D, a box scaled by its own transform (rotation ignored).
namespace UnityEngine
{
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		public override Bounds bounds
		{
			get
			{
				if (!colliding)
					{ return new Bounds(); }
				// Only the object's own localScale is used here, whereas Unity scales a 2D
				// collider by the world scale, which includes its parents' scale.
				Vector3 scale = transform.localScale;
				Vector3 position = transform.position;
				Vector3 center = new Vector3(position.x + offset.x * scale.x, position.y + offset.y * scale.y, position.z);
				return new Bounds(center, new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), 0f));
			}
		}

		public override bool OverlapPoint(Vector2 point)
		{
			if (!colliding)
				{ return false; }
			Bounds box = bounds;
			Vector3 extents = box.extents;
			return point.x >= box.center.x - extents.x && point.x <= box.center.x + extents.x
				&& point.y >= box.center.y - extents.y && point.y <= box.center.y + extents.y;
		}
	}
}
