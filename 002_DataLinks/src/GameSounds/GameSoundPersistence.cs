/*
 * Defines the saved shape of sound settings. SoundData holds volume, pitch and mute, and
 * GameSoundPersistence stores the main SoundData and the groups' data under the file name
 * GameSound, reported as not deletable.
 */
using UnityEngine;
using System.Collections.Generic;
using GameSounds;
using DataPersist;

namespace GameSounds
{
	[System.Serializable]
	public class SoundData
	{
		public float volume;
		public float pitch;
		public bool muted;
	}
	
	[System.Serializable]
	public class GameSoundPersistence : DataFile
	{	
		public DataContainerList	soundGroups;
		
		public SoundData mainData;
		
		public void LoadData(List<SoundGroup> groups)
		{
			if(soundGroups == null)
			{	soundGroups = new DataContainerList(); }
			
			soundGroups.LoadData(groups);
		}
		
		protected override string GetFileName ()
		{
			return "GameSound";
		}
		
		protected override bool GetDeletable()
		{
			return false;
		}
	}
}
