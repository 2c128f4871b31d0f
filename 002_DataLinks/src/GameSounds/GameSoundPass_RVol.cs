/*
 * Replaces the sound's volume with a random value between minVolume and maxVolume, both inclusive.
 */
using UnityEngine;
using DataPersist;

namespace GameSounds
{
	public class GameSoundPass_RVol : GameSoundPass 
	{	
		public float minVolume;
		public float maxVolume;
		
		public override void PassAudio (GameSound sound)
		{
			sound.soundPlayData.volume = Random.Range(minVolume, maxVolume);
		}
	}
}
