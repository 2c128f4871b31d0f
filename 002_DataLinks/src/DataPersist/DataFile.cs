using System;
using System.IO;
using UnityEngine;

namespace DataPersist
{
	/// <summary>
	/// A save file at Application.persistentDataPath/GetFileName(). Its public fields are what gets
	/// saved; get it through DataPersistence.GetDataFile.
	/// </summary>
	[Serializable]
	public abstract class DataFile
	{
		public DateTime lastSave = DateTime.Now;
		
		// True when this file was read from disk.
		[NonSerialized]
		public bool saveGameExisted;
		
		internal string filePath
		{
			get { return Path.Combine(Application.persistentDataPath, GetFileName()); }
		}
		
		internal bool deletable
		{
			get { return GetDeletable(); }
		}
		
		protected abstract string GetFileName();
		
		/// <summary>
		/// Files that return false stay when DataPersistence.DeletePersistence runs.
		/// </summary>
		protected virtual bool GetDeletable()
		{
			return true;
		}
		
		public void Save()
		{
			DataPersistence.SaveDataFile(this);
		}
	}
}
