/*
 * Groups Unlockable items into named categories with an optional capacity, and passes each
 * category's state through the DataInterface assemble and apply pair. ItemCategoryManager is a
 * ScriptableObject holding the list of category names, reached through a static property that
 * loads it from Resources.
 */
using UnityEngine;
using System.Collections.Generic;

using DataPersist;

[System.Serializable]
public class CategoryName : PropertyAttribute
{
	public string name;

	public CategoryName (string name)
	{
		this.name = name;
	}
}

[System.Serializable]
public class CategoryData
{
	/// <summary>
	/// Ignored when infiniteItems is set.
	/// </summary>
	public int maxItems;
	public bool infiniteItems;

	public DataContainerList unlockables;
}

[System.Serializable]
public class Category : DataInterface
{
	public CategoryName category;
	public List<Unlockable> unlockables;
	public CategoryData categoryData;

	public bool AddItem (Unlockable unlockable)
	{
		if (categoryData.infiniteItems)
		{
			unlockables.Add(unlockable);
			return true;
		} 
		else
		{
			// Example: with maxItems 3 and 3 items already held, this returns false and adds
			// nothing.
			if (unlockables.Count < categoryData.maxItems)
			{
				unlockables.Add(unlockable);
				return true;
			}
		}
		return false;
	}
	
	public bool RemoveItem (Unlockable unlockable)
	{
		if (unlockables.Contains(unlockable)) 
		{
			unlockables.Remove (unlockable);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Passes the live unlockables list to the container's LoadData before adding categoryData to
	/// the collected data.
	/// </summary>
	public void AssembleData (List<object> data)
	{
		categoryData.unlockables.LoadData<Unlockable> (unlockables);
		data.Add (categoryData);
	}

	public void ApplyData (object data)
	{
		// Only an exact CategoryData is applied; any other object, including a derived type, is
		// ignored.
		if (data.GetType () == typeof (CategoryData)) {
			categoryData = data as CategoryData;
			categoryData.unlockables.LoadData<Unlockable> (unlockables);
		}
	}
}

public class ItemCategoryManager : ScriptableObject
{
	protected static ItemCategoryManager _categoryManager;

	public List<string> categoryNames;

	public static ItemCategoryManager categoryManager
	{
		get
		{
			if (_categoryManager == null)
			{
				return Resources.Load("ItemCategoryManager/ItemCategoryManager") as ItemCategoryManager;
			}
			return _categoryManager;
		}
	}

	public void AddCategory (string name)
	{
		if (categoryNames == null) { categoryNames = new List<string> (); }
		// Duplicate names are allowed; RemoveCategory drops only the first match.
		categoryNames.Add (name);
	}

	public void RemoveCategory (string name)
	{
		categoryNames.Remove (name);
	}
}
