// Stand-in for Unity: the base of every engine object, with Unity's null for destroyed objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextInstanceID;

		internal int instanceID;
		internal string objectName = string.Empty;
		internal bool destroyed;

		public Object()
		{
			instanceID = ++nextInstanceID;
			Engine.objects.Add(this);
		}

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return objectName;
		}

		internal virtual void SetName(string value)
		{
			objectName = value;
		}

		public int GetInstanceID()
		{
			return instanceID;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			return (other == null || other is Object) && CompareBaseObjects(this, other as Object);
		}

		public override int GetHashCode()
		{
			return instanceID;
		}

		// A destroyed object compares equal to null, as in Unity.
		static bool CompareBaseObjects(Object x, Object y)
		{
			bool xNull = ReferenceEquals(x, null) || x.destroyed;
			bool yNull = ReferenceEquals(y, null) || y.destroyed;
			if (xNull || yNull)
				{ return xNull && yNull; }
			return ReferenceEquals(x, y);
		}

		public static bool operator ==(Object x, Object y)
		{
			return CompareBaseObjects(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !CompareBaseObjects(x, y);
		}

		public static implicit operator bool(Object exists)
		{
			return !CompareBaseObjects(exists, null);
		}

		/// <summary>
		/// The object goes at the end of the frame: a GameObject with its children, a component
		/// from its GameObject.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj != null && !Lifecycle.destroyQueue.Contains(obj))
				{ Lifecycle.destroyQueue.Add(obj); }
		}

		/// <summary>
		/// Destroys at once; a GameObject leaves its parent at once.
		/// </summary>
		public static void DestroyImmediate(Object obj)
		{
			Lifecycle.DestroyNow(obj);
		}

		/// <summary>
		/// Keeps the GameObject (or the component's GameObject) across level loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (target is Component)
				{ go = ((Component)target).gameObject; }
			if (go != null)
				{ go.keep = true; }
		}

		public static Object Instantiate(Object original)
		{
			return Serializer.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Serializer.Instantiate(original, true, position, rotation);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			List<Object> found = FindObjects(type);
			return found.Count > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<Object> found = FindObjects(typeof(T));
			T[] result = new T[found.Count];
			for (int i = 0; i < found.Count; i++)
				{ result[i] = (T)found[i]; }
			return result;
		}

		// Active scene objects only, never assets.
		static List<Object> FindObjects(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.gameObjects)
			{
				if (go.destroyed || go.isAsset || !go.activeInHierarchy)
					{ continue; }
				if (type.IsInstanceOfType(go))
					{ found.Add(go); }
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c))
						{ found.Add(c); }
				}
			}
			return found;
		}
	}
}
