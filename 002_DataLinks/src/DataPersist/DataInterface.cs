using System.Collections.Generic;

namespace DataPersist
{
	/// <summary>
	/// An object whose data a DataContainer keeps. AssembleData adds the object's live data objects
	/// to the list; ApplyData is given back one saved data object.
	/// </summary>
	public interface DataInterface
	{
		void AssembleData(List<object> data);
		void ApplyData(object data);
	}
}
