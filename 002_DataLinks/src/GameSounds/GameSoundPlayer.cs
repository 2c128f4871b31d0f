/*
 * Configures a pooled AudioSource from a GameSound and returns itself to GameSoundManager's pool
 * by deactivating when a non-looping clip finishes.
 */
using UnityEngine;

namespace GameSounds
{
	public class GameSoundPlayer : GameSoundAdjustor
	{	
		public void InitSound(GameSound sound)
		{	
			if(audioSource != null && sound != null)
			{
				this.soundGroup = sound.soundGroup;
				
				audioSource.clip = sound.soundPlayData.clip;
				
				// The unscaled volume and pitch are kept so that later recalculation, such as
				// MusicManager's FullVolume, starts from the sound's own level. For example,
				// volume 0.8 with volumeMult 0.5 plays at 0.4 but keeps 0.8.
				_originalVolume = sound.soundPlayData.volume;
				audioSource.volume = _originalVolume * sound.volumeMult;
				
				_originalPitch = sound.soundPlayData.pitch;
				audioSource.pitch = _originalPitch * sound.pitchMult;
				
				audioSource.panStereo = sound.soundPlayData.panStereo;
				audioSource.dopplerLevel = sound.soundPlayData.dopplerLevel;
				
				audioSource.minDistance = sound.soundPlayData.minDistance;
				audioSource.maxDistance = sound.soundPlayData.maxDistance;
				
				audioSource.loop = sound.soundPlayData.loop;
				
				audioSource.rolloffMode = sound.soundPlayData.rolloffMode;
				
				audioSource.spread = sound.soundPlayData.spread;
				
				gameObject.SetActive(true);
				
				audioSource.Play();
			}
		}
		
		void FixedUpdate()
		{
			if(!audioSource.isPlaying && !audioSource.loop)
			{	gameObject.SetActive(false); }
		}
	}
}
