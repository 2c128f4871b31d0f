using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace DataPersist
{
	/// <summary>
	/// Reads each save file once and hands out that same instance. Files are written as JSON with
	/// the types of their data objects, so the containers' data comes back as it was.
	/// </summary>
	public static class DataPersistence
	{
		// Keyed by the file's path.
		private static Dictionary<string, DataFile> dataFiles = new Dictionary<string, DataFile>();
		private static JsonSerializerSettings settings = new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto };
		
		/// <summary>
		/// A new file when there is none on disk yet.
		/// </summary>
		public static T GetDataFile<T>() where T : DataFile, new()
		{
			T dataFile = new T();
			string path = dataFile.filePath;
			
			if (dataFiles.ContainsKey(path))
			{
				return (T)dataFiles[path];
			}
			
			if (File.Exists(path))
			{
				dataFile = JsonConvert.DeserializeObject<T>(File.ReadAllText(path), settings);
				dataFile.saveGameExisted = true;
			}
			dataFiles.Add(path, dataFile);
			
			return dataFile;
		}
		
		/// <summary>
		/// Only the instance handed out for its path is written: one dropped by DeletePersistence
		/// no longer saves.
		/// </summary>
		internal static void SaveDataFile(DataFile dataFile)
		{
			string path = dataFile.filePath;
			
			if (dataFiles.ContainsKey(path) && dataFiles[path] == dataFile)
			{
				dataFile.lastSave = System.DateTime.Now;
				File.WriteAllText(path, JsonConvert.SerializeObject(dataFile, settings));
			}
		}
		
		/// <summary>
		/// Deletes every deletable file of the program, read or not, on disk and here; the next
		/// GetDataFile gives a new one.
		/// </summary>
		public static void DeletePersistence()
		{
			foreach (Type type in typeof(DataFile).Assembly.GetTypes())
			{
				if (type.IsSubclassOf(typeof(DataFile)) && !type.IsAbstract)
				{
					DataFile dataFile = (DataFile)Activator.CreateInstance(type);
					if (dataFile.deletable)
					{
						File.Delete(dataFile.filePath);
						dataFiles.Remove(dataFile.filePath);
					}
				}
			}
		}
	}
}
