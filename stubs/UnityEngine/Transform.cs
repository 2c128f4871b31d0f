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

		Quaternion localRotation;

		internal Transform()
		{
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
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : Quaternion.Euler(parentValue.eulerAngles + localEulerAngles); }
			set { localEulerAngles = parentValue == null ? value.eulerAngles : value.eulerAngles - parentValue.eulerAngles; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// Setting it keeps the world position and angles; moving under an inactive parent (or out of
		/// one) enables or disables the components.
		/// </summary>
		public Transform parent
		{
			get { return parentValue; }
			set
			{
				if (value == parentValue)
					{ return; }
				Vector3 worldPosition = position;
				Vector3 worldAngles = eulerAngles;
				if (parentValue != null)
					{ parentValue.children.Remove(this); }
				parentValue = value;
				if (value != null)
					{ value.children.Add(this); }
				position = worldPosition;
				eulerAngles = worldAngles;
				Lifecycle.Refresh(gameObject);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}
}
