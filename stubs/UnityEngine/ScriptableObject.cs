// Stand-in for Unity: a data asset that lives outside GameObjects.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			T instance = (T)Activator.CreateInstance(typeof(T), true);
			Serializer.Fill(instance);
			return instance;
		}
	}
}
