/*
 * Describes a sound group whose volume, pitch and mute live in groupData on the AutoInstance
 * instance, reached through GetInstance(this), so every reference to the group shares one state.
 * Volume and pitch multiply up the parent chain. Each change notifies linked callbacks and saves
 * through GameSoundManager. As a DataInterface, the group hands groupData to persistence and
 * accepts it back.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameSounds
{
	public class SoundGroup : AutoInstance, DataPersist.DataInterface
	{
		public SoundGroup parentGroup;
		
		public SoundData groupData;
		
		public float volume
		{
			get
			{
				if(!muted)
				{
					SoundGroup myInstance = ((SoundGroup)GetInstance(this));
					float vol = myInstance.groupData.volume;
					
					// Example: a group at 0.5 under a parent at 0.8 gives 0.4. A muted parent
					// returns 0, so the result is 0 too. Pitch follows the same chain but ignores
					// mute.
					if(parentGroup != null)
					{
						SoundGroup parentInstance = ((SoundGroup)GetInstance(parentGroup));
						
						if(parentInstance != null)
						{
							vol *= parentInstance.volume;
						}
					}
					
					return vol;
				}
				else
				{	return 0; }
			}
			set
			{	
				SoundGroup myInstance = ((SoundGroup)GetInstance(this));
				myInstance.groupData.volume = value; 
				
				myInstance.SoundGroupChanged();
			}
		}
		
		public float pitch
		{
			get
			{
				SoundGroup myInstance = ((SoundGroup)GetInstance(this));
				float pi = myInstance.groupData.pitch;
				
				if(parentGroup != null)
				{
					SoundGroup parentInstance = ((SoundGroup)GetInstance(parentGroup));
					
					if(parentInstance != null)
					{
						pi *= parentInstance.pitch;
					}
				}
				
				return pi;
			}
			set
			{	
				SoundGroup myInstance = ((SoundGroup)GetInstance(this));
				myInstance.groupData.pitch = value; 
				
				myInstance.SoundGroupChanged();
			}
		}
		
		public bool muted
		{
			get
			{
				SoundGroup myInstance = ((SoundGroup)GetInstance(this));
				return myInstance.groupData.muted;
			}
			set
			{	
				SoundGroup myInstance = ((SoundGroup)GetInstance(this));
				// Only an actual change notifies and saves, while the volume and pitch setters do
				// so on every set.
				if(myInstance.groupData.muted != value)
				{
			 		myInstance.groupData.muted = value; 
					
					myInstance.SoundGroupChanged();
				}
			}
		}
		
		protected override void AwakeObj()
		{
			base.AwakeObj();
			
			// Places the group under the manager, whose Load collects groups with
			// GetComponentsInChildren.
			transform.parent = GameSoundManager.gameSounds.transform;
		}
		
		protected void SoundGroupChanged()
		{
			if(onSoundChange != null)
			{	onSoundChange(); }
			
			// Every change triggers a save through GameSoundManager.
			GameSoundManager.gameSounds.Save();
		}
		
		public BaseDelegate		onSoundChange;
		
		public void LinkDelegate(BaseDelegate callback)
		{
			SoundGroup myInstance = ((SoundGroup)GetInstance(this));
			
			myInstance.onSoundChange += callback;
			
			// Recurses up the parents so the callback fires for changes to any ancestor.
			// UnlinkDelegate must mirror this walk.
			if(myInstance.parentGroup != null)
			{	myInstance.parentGroup.LinkDelegate(callback); }
		}
		public void UnlinkDelegate(BaseDelegate callback)
		{
			SoundGroup myInstance = ((SoundGroup)GetInstance(this));
			
			myInstance.onSoundChange -= callback;
			
			if(myInstance.parentGroup != null)
			{	myInstance.parentGroup.UnlinkDelegate(callback); }
		}
		
		public void AssembleData(List<object> data)
		{
			data.Add(groupData);
		}
		public void ApplyData(object data)
		{
			// Data of any other type is ignored, leaving groupData unchanged.
			if(GameUtility.IsOfType(data, typeof(SoundData)))
			{
				groupData = (SoundData)data;
			}
		}
	}
}
