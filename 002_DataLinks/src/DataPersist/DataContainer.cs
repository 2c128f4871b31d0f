using System.Collections.Generic;

namespace DataPersist
{
	/// <summary>
	/// Holds the saved data of one object.
	/// </summary>
	[System.Serializable]
	public class DataContainer
	{
		public List<object> data = new List<object>();
		
		/// <summary>
		/// Applies what was saved to the object, then keeps the object's live data, so a later Save
		/// writes its current state.
		/// </summary>
		public void LoadData<T>(T dataObject) where T : DataInterface
		{
			for (int i = 0; i < data.Count; i++)
			{
				dataObject.ApplyData(data[i]);
			}
			
			data = new List<object>();
			dataObject.AssembleData(data);
		}
	}
}
