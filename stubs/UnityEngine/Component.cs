// Stand-in for Unity: a component sits on one GameObject and forwards to it.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectValue;

		public GameObject gameObject
		{
			get { return gameObjectValue; }
		}

		public Transform transform
		{
			get { return gameObjectValue.transform; }
		}

		internal override string GetName()
		{
			return gameObjectValue.name;
		}

		internal override void SetName(string value)
		{
			gameObjectValue.name = value;
		}

		public T GetComponent<T>()
		{
			return gameObjectValue.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObjectValue.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObjectValue.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObjectValue.GetComponentsInChildren<T>();
		}

		public T GetComponentInParent<T>()
		{
			return gameObjectValue.GetComponentInParent<T>();
		}
	}
}
