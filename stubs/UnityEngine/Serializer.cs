// Stand-in for Unity: what Unity's serializer does to fields, and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// A new component's serialized fields are filled (null strings, lists, arrays and
	/// [Serializable] values made), and Instantiate copies them into new objects, pointing
	/// references inside the copied hierarchy at the copies.
	/// </summary>
	internal static class Serializer
	{
		// Unity stops nesting [Serializable] values at this depth.
		const int maxDepth = 7;
		const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static Assembly engine = typeof(Object).Assembly;
		static Assembly system = typeof(object).Assembly;
		static Dictionary<Type, List<FieldInfo>> serializedFields = new Dictionary<Type, List<FieldInfo>>();
		static Dictionary<Type, List<FieldInfo>> copiedFields = new Dictionary<Type, List<FieldInfo>>();

		/// <summary>
		/// Public or [SerializeField], not static, readonly or [NonSerialized], of a type Unity
		/// serializes; the engine's own base types are not walked.
		/// </summary>
		static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> fields;
			if (!serializedFields.TryGetValue(type, out fields))
			{
				fields = new List<FieldInfo>();
				for (Type t = type; t != null && t.Assembly != engine && t.Assembly != system; t = t.BaseType)
					{ AddSerialized(t, fields); }
				serializedFields[type] = fields;
			}
			return fields;
		}

		static void AddSerialized(Type t, List<FieldInfo> fields)
		{
			foreach (FieldInfo f in t.GetFields(declared))
			{
				if (IsSerialized(f))
					{ fields.Add(f); }
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly
				&& !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(f.FieldType);
		}

		/// <summary>
		/// What Instantiate copies: the serialized fields of the game's types, and the public or
		/// [SerializeField] fields that the engine's own components (renderers, colliders…) declare,
		/// their inspector state.
		/// </summary>
		static List<FieldInfo> CopiedFields(Type type)
		{
			List<FieldInfo> fields;
			if (!copiedFields.TryGetValue(type, out fields))
			{
				fields = new List<FieldInfo>();
				for (Type t = type; t != null && !IsCore(t) && t.Assembly != system; t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(declared))
					{
						if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly
							&& (t.Assembly == engine || IsSerialized(f)))
							{ fields.Add(f); }
					}
				}
				copiedFields[type] = fields;
			}
			return fields;
		}

		static bool IsCore(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
				|| t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(GameObject);
		}

		static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsArray)
				{ return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType()); }
			if (IsList(t))
				{ return IsSerializableElement(t.GetGenericArguments()[0]); }
			return IsSerializableElement(t);
		}

		static bool IsSerializableElement(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Assembly == engine) || IsSerializableValue(t);
		}

		/// <summary>
		/// A [Serializable] class or struct of the game's own (not an engine object, not generic).
		/// </summary>
		static bool IsSerializableValue(Type t)
		{
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType
				&& !t.IsEnum && t.Assembly != system && t.Assembly != engine
				&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t);
		}

		static object New(Type t)
		{
			if (t.IsValueType || t.GetConstructor(declared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
				{ return Activator.CreateInstance(t, true); }
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		internal static void Fill(object target)
		{
			FillFields(target, 0);
		}

		static void FillFields(object obj, int depth)
		{
			foreach (FieldInfo f in SerializedFields(obj.GetType()))
			{
				object value = f.GetValue(obj);
				object filled = FillValue(value, f.FieldType, depth);
				if (filled != value || f.FieldType.IsValueType)
					{ f.SetValue(obj, filled); }
			}
		}

		static object FillValue(object value, Type type, int depth)
		{
			if (type == typeof(string))
				{ return value ?? string.Empty; }
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				Array array = (Array)value ?? Array.CreateInstance(element, 0);
				for (int i = 0; i < array.Length; i++)
					{ array.SetValue(FillValue(array.GetValue(i), element, depth), i); }
				return array;
			}
			if (IsList(type))
			{
				Type element = type.GetGenericArguments()[0];
				IList list = (IList)value ?? (IList)Activator.CreateInstance(type);
				for (int i = 0; i < list.Count; i++)
					{ list[i] = FillValue(list[i], element, depth); }
				return list;
			}
			if (IsSerializableValue(type) && depth < maxDepth)
			{
				if (value == null)
					{ value = New(type); }
				FillFields(value, depth + 1);
			}
			return value;
		}

		static void CopyFields(object source, object copy, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in CopiedFields(source.GetType()))
				{ f.SetValue(copy, CopyValue(f.GetValue(source), map, 0)); }
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null)
				{ return null; }
			if (value is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			Type type = value.GetType();
			if (type.IsArray)
			{
				Array array = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					{ copy.SetValue(CopyValue(array.GetValue(i), map, depth), i); }
				return copy;
			}
			if (IsList(type))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					{ copy.Add(CopyValue(item, map, depth)); }
				return copy;
			}
			if (IsSerializableValue(type) && depth < maxDepth)
			{
				object copy = New(type);
				foreach (FieldInfo f in SerializedFields(type))
					{ f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1)); }
				return copy;
			}
			return value;
		}

		/// <summary>
		/// A GameObject or a component's GameObject is copied: a new object per component
		/// (constructor, so field initializers run), then the copied fields; the copy keeps the
		/// original's active state and wakes before this returns. A component gives back the copy's
		/// component of the same type.
		/// </summary>
		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject;
			if (original is Component)
				{ source = ((Component)original).gameObject; }
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = null;
			Lifecycle.Deferred(delegate
			{
				clone = CloneTree(source, null, map);
				clone.name = source.name + "(Clone)";
				clone.transform.position = place ? position : source.transform.position;
				clone.transform.eulerAngles = place ? rotation.eulerAngles : source.transform.eulerAngles;
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component && !(pair.Key is Transform))
					{
						CopyFields(pair.Key, pair.Value, map);
						Fill(pair.Value);
					}
				}
			});
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.activeSelfValue = source.activeSelf;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;

			Transform t = go.transform;
			if (parent != null)
			{
				t.parentValue = parent;
				parent.children.Add(t);
			}
			t.localPosition = source.transform.localPosition;
			t.localEulerAngles = source.transform.localEulerAngles;
			t.localScale = source.transform.localScale;

			foreach (Component c in source.components)
			{
				if (c is Transform)
					{ continue; }
				Component copy = Lifecycle.Attach(go, (Component)Activator.CreateInstance(c.GetType(), true));
				if (c is Behaviour)
					{ ((Behaviour)copy).enabledValue = ((Behaviour)c).enabledValue; }
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
				{ CloneTree(child.gameObject, t, map); }
			return go;
		}
	}
}
