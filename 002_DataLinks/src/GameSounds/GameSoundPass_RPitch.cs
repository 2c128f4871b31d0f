/*
 * Replaces the sound's pitch with a random value between minPitch and maxPitch, both inclusive.
 */
using UnityEngine;
using DataPersist;

namespace GameSounds
{
	public class GameSoundPass_RPitch : GameSoundPass 
	{	
		public float minPitch;
		public float maxPitch;
		
		public override void PassAudio (GameSound sound)
		{
			sound.soundPlayData.pitch = Random.Range(minPitch, maxPitch);
		}
	}
}
