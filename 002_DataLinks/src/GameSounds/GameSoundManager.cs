/*
 * Keeps one persistent sound manager that loads the saved main volume and pitch plus per-group
 * settings, then builds a pool of inactive GameSoundPlayer objects. PlaySound hands out the first
 * inactive player and grows the pool up to maxPoolSize. Players return to the pool by deactivating
 * themselves when they finish. Awake must run before PlaySound, because it creates the pool list
 * and the persisted data.
 */
using UnityEngine;
using System.Collections.Generic;
using DataPersist;

namespace GameSounds
{
	public class GameSoundManager : MonoBehaviour 
	{
		protected static GameSoundManager _gameSounds;
		
		public static GameSoundManager gameSounds
		{
			get
			{
				// Lazily finds the scene instance when Awake has not yet set the field. It stays
				// null when no manager exists, which PlaySound checks.
				if(_gameSounds == null)
				{
					_gameSounds = FindObjectOfType<GameSoundManager>();
				}
				
				return _gameSounds;
			}
		}
		
		protected SoundData mainData;
		
		public float mainVolume
		{
			get{ return mainData.volume; }
			set{ 
				mainData.volume = value;
				
				if(onVolumeChange != null)
				{	onVolumeChange(); }
			}
		}
		public float mainPitch
		{
			get{ return mainData.pitch; }
			set
			{
				mainData.pitch = value;
				
				// Pitch changes raise the same onVolumeChange callback as volume changes.
				if(onVolumeChange != null)
				{	onVolumeChange(); }
			}
		}
		
		
		[HideInInspector]
		public List<GameSoundPlayer> 	soundPlayerPool;
		public GameObject 				soundPlayerPrefab;
		
		public int						poolSize;
		public int						maxPoolSize;
		
		public BaseDelegate				onVolumeChange;
		
		void Awake()
		{	AwakeGameSounds(); }
		
		protected List<SoundGroup>		soundGroups;
		protected GameSoundPersistence	persistence;
		
		protected void AwakeGameSounds()
		{
			// A duplicate destroys its whole GameObject, so only the first manager survives scene
			// loads.
			if(_gameSounds != null && _gameSounds != this)
			{	
				Destroy(gameObject);
				return;
			}
			
			_gameSounds = this;
			
			// The defaults must exist before Load, which either stores them in a fresh save file
			// or replaces them with the saved values.
			mainData = new SoundData();
			mainData.volume = 1f;
			mainData.pitch = 1f;
			
			DontDestroyOnLoad(gameObject);
			
			Load();
			
			AssemblePool();
		}
		
		protected void Load()
		{
			soundGroups = new List<SoundGroup>();
			
			SoundGroup[] loadGroups = gameObject.GetComponentsInChildren<SoundGroup>();
			for(int iGroup = 0; iGroup < loadGroups.Length; iGroup++)
			{
				soundGroups.Add(loadGroups[iGroup]);
			}
			
			persistence = DataPersistence.GetDataFile<GameSoundPersistence>();
			
			// On the first run there is no saved main data, so the defaults become the saved
			// object. On later runs the saved object is adopted, so mainVolume edits change what
			// Save writes.
			if(persistence.mainData == null)
			{
				persistence.mainData = mainData;
			}
			else
			{
				mainData = persistence.mainData;
			}
			
			persistence.LoadData(soundGroups);
		}
		public void Save()
		{
			if(persistence != null)
			{	persistence.Save(); }
		}
		
		protected void AssemblePool()
		{
			soundPlayerPool = new List<GameSoundPlayer>();
			
			for(int i = 0; i < poolSize; i++)
			{
				CreatePoolObject();
			}
		}
		
		protected GameSoundPlayer CreatePoolObject()
		{
			GameObject poolObj = (GameObject)Instantiate(soundPlayerPrefab.gameObject);
			poolObj.transform.parent = transform;
			
			GameSoundPlayer poolPlayer = poolObj.GetComponent<GameSoundPlayer>();
			soundPlayerPool.Add(poolPlayer);
			poolObj.SetActive(false);
			
			return poolPlayer;
		}
		
		protected GameSoundPlayer GetSoundPlayerFromPool()
		{
			for(int iPool = 0; iPool < soundPlayerPool.Count; iPool++)
			{
				GameSoundPlayer player = soundPlayerPool[iPool];
				if(!player.gameObject.activeSelf)
				{
					player.gameObject.SetActive(true);
					return player;
				}
			}
			
			// Example: poolSize 4 and maxPoolSize 6 give four players up front and two more on
			// demand, and a seventh concurrent request gets null.
			if(soundPlayerPool.Count < maxPoolSize)
			{	return CreatePoolObject(); }
			else
			{	return null; }
		}
		
		public static GameSoundPlayer PlaySound(GameSound sound, Vector3 position)
		{
			if(gameSounds != null && sound != null)
			{
				GameSoundPlayer player = _gameSounds.GetSoundPlayerFromPool();
				
				if(player != null)
				{
					player.transform.position = position;
					player.InitSound(sound);
					
					return player;
				}
			}
			
			return null;
		}
	}
}
