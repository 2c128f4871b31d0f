// Stand-in for Unity: position, rotation (Euler angles) and scale in a parent/child tree.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A child's world position is its parent's world position plus its local position; parents'
	/// rotation and scale are not applied to it.
	/// </summary>
	public class Transform : Component
	{
		internal Transform parentValue;
		internal List<Transform> children = new List<Transform>();

		Vector3 localEuler;

		internal Transform()
		{
			localPosition = Vector3.zero;
			localScale = Vector3.one;
		}

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; }

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
			set { localPosition = parentValue == null ? value : value - parentValue.position; }
		}

		public Vector3 localEulerAngles
		{
			get { return Wrap(localEuler); }
			set { localEuler = value; }
		}

		public Vector3 eulerAngles
		{
			get { return parentValue == null ? Wrap(localEuler) : Wrap(parentValue.eulerAngles + localEuler); }
			set { localEuler = parentValue == null ? value : value - parentValue.eulerAngles; }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		static Vector3 Wrap(Vector3 angles)
		{
			return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z));
		}

		static float Wrap(float angle)
		{
			angle %= 360f;
			return angle < 0f ? angle + 360f : angle;
		}

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		/// <summary>
		/// Moving under an inactive parent (or out of one) enables or disables the components.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == parentValue)
				{ return; }
			Vector3 worldPosition = position;
			Vector3 worldAngles = eulerAngles;
			if (parentValue != null)
				{ parentValue.children.Remove(this); }
			parentValue = parent;
			if (parent != null)
				{ parent.children.Add(this); }
			if (worldPositionStays)
			{
				position = worldPosition;
				eulerAngles = worldAngles;
			}
			Lifecycle.Refresh(gameObject);
		}

		public Transform root
		{
			get { return parentValue == null ? this : parentValue.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// A child by name, or a path of names split by '/'.
		/// </summary>
		public Transform Find(string name)
		{
			Transform found = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in found.children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					{ return null; }
				found = next;
			}
			return found;
		}
	}
}
