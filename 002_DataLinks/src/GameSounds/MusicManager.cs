/*
 * Runs one persistent music manager that plays tracks through GameSoundManager's pool and keeps
 * them in musicPlayers, newest at index 0. A new track either replaces the others at once or fades
 * in while the previous one fades out, and a stop fades every track out; Update advances both
 * fades. Each track's level is its own volume times the manager volume times musicGroup's volume,
 * reapplied when the group chain changes or the manager volume moves.
 */
using UnityEngine;
using System.Collections.Generic;
using GameSounds;

public class PlayMusic : MonoBehaviour 
{
	public GameSound playMusic;
	
	void Start () 
	{
		// Called from Start because every scene object's Awake, including MusicManager's, runs
		// before any Start, so _music is set if the manager is in the scene.
		GameSounds.MusicManager.PlayMusic(playMusic);
		
	}
}

namespace GameSounds
{
	public class MusicManager : MonoBehaviour 
	{	
		protected static MusicManager _music;
		
		public static MusicManager music
		{
			get
			{
				return _music;
			}
		}
		
		void Awake()
		{	AwakeMusic(); }
		
		public SoundGroup musicGroup;
		
		protected List<GameSoundPlayer> musicPlayers;
		
		protected bool stoppingAll;
		
		public float volume = 1f;
		[HideInInspector]
		public float desiredVolume = 1f;
		public float volumeFlow = 2f;
		
		public float crossFadeTime = 2f;
		
		protected void AwakeMusic()
		{
			// A later instance removes this component and leaves _music on the first.
			if(_music != null)
			{	
				Destroy(this);	
				return;
			}
			
			_music = this;
			
			DontDestroyOnLoad(this);
			
			// Swapped for the group's AutoInstance instance, the same object that SoundGroup's
			// properties reach through GetInstance.
			musicGroup = (SoundGroup)AutoInstance.GetInstance(musicGroup);
			
			musicPlayers = new List<GameSoundPlayer>();
			
			if(musicGroup != null)
			{
				// Links to the group and every ancestor, so a change anywhere up the chain
				// rescales the playing tracks.
				musicGroup.LinkDelegate(OnSoundChange);
			}
			
			// The manager starts at its own volume; the group's volume is applied per track.
			desiredVolume = volume;
		}
		
		void OnDestroy()
		{
			if(musicGroup != null)
			{
				musicGroup.UnlinkDelegate(OnSoundChange);
			}
		}
		
		public static void PlayMusic(GameSound music)
		{
			_music.PlayMusicInternal(music, false);
		}
		public static void PlayMusic(GameSound playMusic, bool instant)
		{
			_music.PlayMusicInternal(playMusic, instant);
		}
		protected void PlayMusicInternal(GameSound playMusic, bool instant)
		{
			// stop all
			if(playMusic == null)
			{	
				stoppingAll = true;
				return;
			}
			else if(playMusic.soundGroup != null)
			{	
				CoreDebug.LogError("ERROR: Played music has a sound group attached. This is not allowed. Remove it and attach a sound group to the music manager itself!");
				return;
			}
			
			// A play request cancels a stop, so a track still fading out comes back.
			stoppingAll = false;
			
			// already playing
			if(musicPlayers.Count > 0 && musicPlayers[0].audioSource.clip == playMusic.soundPlayData.clip)
			{	
				// Only the newest track's clip is compared, so requesting the clip already at
				// index 0 returns without restarting it.
				return;
			}
			
			// Music comes from the shared pool. Doppler, pan and spatial blend are then zeroed so
			// the track plays as plain 2D sound.
			GameSoundPlayer newPlayer = GameSoundManager.PlaySound(playMusic, Vector3.zero);
			
			// basic music setup
			newPlayer.audioSource.dopplerLevel = 0;
			newPlayer.audioSource.panStereo = 0;
			newPlayer.audioSource.spatialBlend = 0;
			
			
			// Example: track volume 0.8, manager volume 1 and group volume 0.5 give 0.4, the same
			// level FullVolume returns.
			newPlayer.audioSource.volume *= volume * musicGroup.volume;
			
			musicPlayers.Insert(0, newPlayer);
			
			// With instant set or a zero fade time, every older track is stopped and returned to
			// the pool now. Otherwise the new track starts silent and MusicUpdate fades it in.
			if(instant || crossFadeTime <= 0)
			{
				while(musicPlayers.Count > 1)
				{
					musicPlayers[1].audioSource.Stop();
					musicPlayers[1].audioSource.loop = false;
					musicPlayers[1].gameObject.SetActive(false);
					musicPlayers.RemoveAt(1);
				}
			}
			else
			{	musicPlayers[0].audioSource.volume = 0; }
		}
		
		public static void StopMusic()
		{
			_music.StopMusicInternal(false);
		}
		public static void StopMusic(bool instant)
		{
			_music.StopMusicInternal(instant);
		}
		protected void StopMusicInternal(bool instant)
		{
			if(instant || crossFadeTime <= 0)
			{
				while(musicPlayers.Count > 0)
				{
					musicPlayers[0].audioSource.Stop();
					musicPlayers[0].audioSource.loop = false;
					musicPlayers[0].gameObject.SetActive(false);
					musicPlayers.RemoveAt(0);
				}
			}
			else
			{	
				stoppingAll = true;
			}
		}
		
		// Update is called once per frame
		void Update () 
		{
			MusicUpdate();
		}
		
		protected void MusicUpdate()
		{
			if(volume != desiredVolume)
			{
				// Example: volume 1, desiredVolume 0 and volumeFlow 2 reach silence in 0.5
				// seconds. Each step rescales all tracks, which also sets any track that is
				// mid-fade to its full level.
				volume = Mathf.MoveTowards(volume, desiredVolume, volumeFlow*Time.deltaTime);
				OnSoundChange();
			}
			
			// Stopping all
			if(stoppingAll)
			{
				// Fade out
				if(crossFadeTime > 0)
				{
					foreach(GameSoundPlayer player in musicPlayers)
					{
						float tempVol = player.audioSource.volume;
						// The fade-out runs at half the crossfade rate: with crossFadeTime 2 and
						// volume 1, a track at 1 loses 0.25 per second and stops after 4 seconds.
						tempVol -= (volume / (crossFadeTime * 2f))*Time.deltaTime;
						if(tempVol <= 0)
						{
							player.audioSource.Stop();
							player.audioSource.volume = 1;
							
							player.audioSource.loop = false;
							player.gameObject.SetActive(false);
							musicPlayers.Remove(player);
							// Removing an item during foreach would break the enumeration, so at
							// most one track ends per frame and the tracks after it skip that
							// frame's decrement.
							break;
						}
						else
						{
							player.audioSource.volume = tempVol;
						}
					}
				}
				// Instantly stop
				else
				{
					foreach(GameSoundPlayer player in musicPlayers)
					{
						player.audioSource.Stop();
						player.audioSource.volume = 1;
						
						player.audioSource.loop = false;
						player.gameObject.SetActive(false);
					}
					musicPlayers.Clear();
				}
			}
			
			// crossfade from new back to old
			else
			{
				// Crossfade to start
				if(crossFadeTime > 0)
				{
					if(musicPlayers.Count >= 1 && musicPlayers[0].audioSource.volume < FullVolume(musicPlayers[0]))
					{
						// The new track fades in at volume/crossFadeTime per second, up to the
						// level that OnSoundChange sets.
						musicPlayers[0].audioSource.volume += (volume / crossFadeTime) * Time.deltaTime;
						if(musicPlayers[0].audioSource.volume > FullVolume(musicPlayers[0]))
						{	musicPlayers[0].audioSource.volume = FullVolume(musicPlayers[0]); }
					}
					
					// Only the track at index 1 fades out. With three tracks, the oldest waits
					// until index 1 has been removed.
					if(musicPlayers.Count >= 2)
					{
						float tempVol = musicPlayers[1].audioSource.volume;
						tempVol -= (volume / crossFadeTime)*Time.deltaTime;
						if(tempVol <= 0)
						{
							musicPlayers[1].audioSource.Stop();
							musicPlayers[1].audioSource.volume = 1;
						
							musicPlayers[1].audioSource.loop = false;
							musicPlayers[1].gameObject.SetActive(false);
							musicPlayers.RemoveAt(1);
						}
						else
						{
							musicPlayers[1].audioSource.volume = tempVol;
						}
					}
				}
				
				// skip it, its already set to full volume
			}
		}
		
		protected void OnSoundChange()
		{
			for(int iSong = 0; iSong < musicPlayers.Count; iSong++)
			{
				musicPlayers[iSong].audioSource.volume = FullVolume(musicPlayers[iSong]);
			}
		}
		
		protected float FullVolume(GameSoundPlayer player)
		{
			// A muted group or ancestor makes this 0, because SoundGroup.volume returns 0 when
			// muted.
			return player.originalVolume * volume * musicGroup.volume;
		}
	}
}
