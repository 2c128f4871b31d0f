// Stand-in for Unity: a GameObject holds its components and its active state.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		// An asset (prefab) is outside every scene: never woken, updated or found.
		internal bool isAsset;
		// Kept across level loads (DontDestroyOnLoad).
		internal bool keep;
		// Made while waking is held back (a scene build or an Instantiate).
		internal bool deferred;
		// Being destroyed: its callbacks run, it wakes no more.
		internal bool dying;

		Transform transformValue;

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			objectName = name;
			Engine.gameObjects.Add(this);
			if (Lifecycle.batch != null)
			{
				deferred = true;
				Lifecycle.batch.objects.Add(this);
			}
			transformValue = (Transform)Lifecycle.Attach(this, new Transform());
		}

		public Transform transform
		{
			get { return transformValue; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return activeSelfValue; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transformValue.parent;
				return activeSelfValue && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				{ return; }
			activeSelfValue = value;
			Lifecycle.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Lifecycle.AddComponent(this, typeof(T));
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
					{ return (T)(object)c; }
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T)
					{ found.Add((T)(object)c); }
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		/// <summary>
		/// This object first, then its children depth first; inactive ones are left out.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			AddComponentsInChildren(found);
			return found.ToArray();
		}

		void AddComponentsInChildren<T>(List<T> found)
		{
			if (!activeInHierarchy)
				{ return; }
			foreach (Component c in components)
			{
				if (c is T)
					{ found.Add((T)(object)c); }
			}
			foreach (Transform child in transformValue.children)
				{ child.gameObject.AddComponentsInChildren(found); }
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transformValue; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy)
					{ continue; }
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
					{ return found; }
			}
			return default(T);
		}

		public void SendMessage(string methodName)
		{
			Send(methodName, new object[0]);
		}

		public void SendMessage(string methodName, object value)
		{
			Send(methodName, new object[] { value });
		}

		// Every behaviour on an active object gets it, disabled ones too; none is an error.
		void Send(string methodName, object[] args)
		{
			if (!activeInHierarchy)
				{ return; }
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && Lifecycle.Call(b, methodName, args))
					{ received = true; }
			}
			if (!received)
				{ Debug.LogError("SendMessage " + methodName + " has no receiver!"); }
		}

		/// <summary>
		/// An active scene object with this name, or null.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.gameObjects)
			{
				if (!go.destroyed && !go.isAsset && go.activeInHierarchy && go.name == name)
					{ return go; }
			}
			return null;
		}
	}
}
