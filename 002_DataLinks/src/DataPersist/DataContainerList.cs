using System.Collections.Generic;

namespace DataPersist
{
	/// <summary>
	/// One DataContainer per object of a list, matched by position.
	/// </summary>
	[System.Serializable]
	public class DataContainerList
	{
		public List<DataContainer> containers = new List<DataContainer>();
		
		/// <summary>
		/// Containers beyond the list's length are kept, so their data waits for a longer list.
		/// </summary>
		public void LoadData<T>(List<T> dataObjects) where T : DataInterface
		{
			for (int i = 0; i < dataObjects.Count; i++)
			{
				if (i == containers.Count)
				{
					containers.Add(new DataContainer());
				}
				containers[i].LoadData<T>(dataObjects[i]);
			}
		}
	}
}
