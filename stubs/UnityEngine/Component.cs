// Stand-in for Unity: a component sits on one GameObject and forwards to it.
using System;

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

		public Component GetComponent(Type type)
		{
			return gameObjectValue.GetComponent(type);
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

		public void SendMessage(string methodName)
		{
			gameObjectValue.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			gameObjectValue.SendMessage(methodName, value);
		}
	}
}
