using UnityEngine;
using System.Collections.Generic;

public class AutoInstance : MonoBehaviour
{
	// some objects might need to be unique, or unique to a scene (ex: enemies), and have an original
	// we want only one instance of that object, or at least one instance per scene, so we can access that instance later while still addressing the original
	
	public static List<AutoInstance> objects;
	[HideInInspector]
	public AutoInstance original;
	[HideInInspector]
	public bool scene;
	
	protected AutoInstance instance;	
	
	#region AutoInstance
	
	// if you call an original object
	public static AutoInstance GetInstance(AutoInstance obj)
	{
		return GetInstance(obj, true);
	}

	// find an instance that corresponds to the original
	// create one if one cannot be found
	public static AutoInstance GetInstance(AutoInstance obj, bool create)
	{
		// Anything already in a scene counts as its own instance, so it is returned unchanged.
		if (!obj.isPrefab)
			{ return obj; }
		
		// A cached link from the original skips the list scan on later calls.
		if (obj.instance != null)
		{
			return obj.instance;
		}
		
		if (objects == null)
			{ objects = new List<AutoInstance>(); }
		
		// A match needs the same concrete type and then either the same original or, failing that,
		// the same object name.
		for (int i = 0; i < objects.Count; i++)
		{
			if (obj.GetType() == objects[i].GetType())
			{
				if (objects[i].original == obj)
				{
					// match instance to object
					obj.instance = objects[i];
					return objects[i];
				}
				else if (objects[i].gameObject.name == obj.name)
				{
					// solves issues where scene changes are still removing the objects list for any reason
					obj.instance = objects[i];
					return objects[i];
				}
			}
		}
		
		if (create)
			{ return CreateInstance(obj); }
		
		return null;
	}

	/// <summary>
	/// The copy is renamed to the original's name so later name matching still finds it.
	/// </summary>
	public static AutoInstance CreateInstance(AutoInstance obj)
	{
		AutoInstance instance = Instantiate(obj, Vector3.zero, Quaternion.identity) as AutoInstance;
		instance.name = obj.gameObject.name;
		instance.original = obj;
		// Awake on the copy has already set scene to true; it is set again here so the copy never
		// reads as a prefab.
		instance.scene = true;
		obj.instance = instance;
		
		instance.DuplicateObj(obj);
		
		return instance;
	}
	
	/// <summary>
	/// Hook for subclasses to copy state from the original into the new instance after it is
	/// linked.
	/// </summary>
	protected virtual void DuplicateObj(AutoInstance obj)
		{}
	
	#endregion
	#region Core
	
	public bool isPrefab
	{
		// the original won't have scene set to true
		get { return !scene; }
	}

	// Use this for initialization
	void Awake()
	{
		AwakeObj();
	}
	
	/// <summary>
	/// Every live object registers itself and is marked as a scene object, so only assets that
	/// never woke count as originals.
	/// </summary>
	protected virtual void AwakeObj()
	{
		if (objects == null)
			{ objects = new List<AutoInstance>(); }

		objects.Add(this);
		scene = true;
	}
	
	/// <summary>
	/// Unregisters so the list keeps no destroyed entries.
	/// </summary>
	void OnDestroy()
	{
		if (objects != null)
			{ objects.Remove(this); }
	}
	
	#endregion
}
