// Stand-in for Unity: the lifecycle calls, found by name on each behaviour's type, and the destroys.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		// What was made while waking is held back; it wakes, in creation order, when the batch ends.
		internal class Batch
		{
			internal List<GameObject> objects = new List<GameObject>();
			internal List<Component> components = new List<Component>();
		}

		internal static Batch batch;
		internal static List<Object> destroyQueue = new List<Object>();

		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		internal static void Reset()
		{
			batch = null;
			destroyQueue.Clear();
		}

		/// <summary>
		/// Runs make with waking held back, then wakes what it made (unless a batch is already open,
		/// which then takes it).
		/// </summary>
		internal static void Deferred(Action make)
		{
			if (batch != null)
			{
				make();
				return;
			}
			Batch made = batch = new Batch();
			try
				{ make(); }
			finally
				{ batch = null; }
			foreach (GameObject go in made.objects)
				{ go.deferred = false; }
			foreach (Component c in made.components)
				{ RefreshComponent(c); }
		}

		internal static Component Attach(GameObject go, Component c)
		{
			c.gameObjectValue = go;
			go.components.Add(c);
			if (c is Behaviour)
				{ Engine.behaviours.Add((Behaviour)c); }
			if (batch != null)
				{ batch.components.Add(c); }
			return c;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = Attach(go, (Component)Activator.CreateInstance(type, true));
			Serializer.Fill(c);
			RefreshComponent(c);
			return c;
		}

		static bool IsLive(GameObject go)
		{
			return !go.isAsset && !go.deferred && !go.dying && !go.destroyed && go.activeInHierarchy;
		}

		/// <summary>
		/// Brings one behaviour in line with its object's state: Awake the first time it is live,
		/// OnEnable/OnDisable as live-and-enabled changes.
		/// </summary>
		internal static void RefreshComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed)
				{ return; }
			if (!b.awoken && IsLive(b.gameObject))
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			bool on = !b.destroyed && b.awoken && b.enabled && IsLive(b.gameObject);
			if (on && !b.onEnabled)
			{
				b.onEnabled = true;
				Call(b, "OnEnable");
			}
			else if (!on && b.onEnabled)
			{
				b.onEnabled = false;
				Call(b, "OnDisable");
			}
		}

		/// <summary>
		/// RefreshComponent for the object's components and all below it.
		/// </summary>
		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				{ RefreshComponent(c); }
			foreach (Transform child in go.transform.children.ToArray())
				{ Refresh(child.gameObject); }
		}

		/// <summary>
		/// Calls the method of that name, the most derived declaration, private ones included. It
		/// takes the arguments given, or none. False when the type has none. An exception in it is
		/// logged, as Unity does.
		/// </summary>
		internal static bool Call(Behaviour b, string name, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), name, args.Length);
			if (m == null)
				{ return false; }
			try
				{ m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e)
				{ Debug.LogException(e.InnerException); }
			return true;
		}

		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			Dictionary<string, MethodInfo> cache;
			if (!methods.TryGetValue(type, out cache))
				{ methods[type] = cache = new Dictionary<string, MethodInfo>(); }
			string key = name + "/" + argCount;
			MethodInfo found;
			if (!cache.TryGetValue(key, out found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						int count = m.GetParameters().Length;
						if (m.Name == name && !m.IsGenericMethodDefinition && (count == argCount || count == 0)
							&& (found == null || count == argCount))
							{ found = m; }
					}
				}
				cache[key] = found;
			}
			return found;
		}

		/// <summary>
		/// A frame's call (Update, LateUpdate…) to every started, enabled behaviour on a live object.
		/// </summary>
		internal static void Phase(string name)
		{
			foreach (Behaviour b in Engine.behaviours.ToArray())
			{
				if (b.started && b.onEnabled && !b.destroyed)
					{ Call(b, name); }
			}
		}

		internal static void StartPhase()
		{
			foreach (Behaviour b in Engine.behaviours.ToArray())
			{
				if (!b.started && b.onEnabled && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
		}

		/// <summary>
		/// A message to every awoken behaviour on a live object (OnLevelWasLoaded,
		/// OnApplicationPause, OnApplicationQuit).
		/// </summary>
		internal static void Broadcast(string name, params object[] args)
		{
			foreach (Behaviour b in Engine.behaviours.ToArray())
			{
				if (b.awoken && !b.destroyed && IsLive(b.gameObject))
					{ Call(b, name, args); }
			}
		}

		internal static void FlushDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		/// <summary>
		/// A GameObject goes with all below it: OnDisable for all, then OnDestroy for all that woke.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				if (go.dying)
					{ return; }
				List<GameObject> all = new List<GameObject>();
				AddTree(go, all);
				foreach (GameObject g in all)
					{ g.dying = true; }
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components.ToArray())
						{ Disable(c as Behaviour); }
				}
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components.ToArray())
						{ SendDestroy(c as Behaviour); }
				}
				if (go.transform.parentValue != null)
				{
					go.transform.parentValue.children.Remove(go.transform);
					go.transform.parentValue = null;
				}
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components)
						{ c.destroyed = true; }
					g.destroyed = true;
				}
			}
			else if (component != null)
			{
				Behaviour b = component as Behaviour;
				if (!component.gameObject.components.Remove(component))
					{ return; }
				Disable(b);
				SendDestroy(b);
				component.destroyed = true;
			}
		}

		static void AddTree(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.children)
				{ AddTree(child.gameObject, all); }
		}

		static void Disable(Behaviour b)
		{
			if (b != null && b.onEnabled)
			{
				b.onEnabled = false;
				Call(b, "OnDisable");
			}
		}

		static void SendDestroy(Behaviour b)
		{
			if (b != null && b.awoken)
				{ Call(b, "OnDestroy"); }
		}
	}
}
