/*
 * Picks one clip by weighted chance and writes it into the sound's play data.
 */
using UnityEngine;
using System.Collections.Generic;
using DataPersist;

namespace GameSounds
{
	public class GameSoundPass_Random : GameSoundPass 
	{
		[System.Serializable]
		public class randomSound
		{
			public AudioClip clip;
			public float chanceMult;
		}
		
		[SerializeField]
		protected List<randomSound> possibleSounds;
		
		public override void PassAudio(GameSound sound)
		{
			float maxChance = 0f;
			for(int iSound = 0; iSound < possibleSounds.Count; iSound++)
			{
				maxChance += possibleSounds[iSound].chanceMult;
			}
			
			// Example: weights 1 and 3 give a total of 4, so a roll below 1 picks the first clip
			// and any other roll picks the second, for 25% and 75%. With no entries or all weights
			// zero, the clip becomes null.
			float roll = Random.Range(0f, maxChance);
			
			float chanceSum = 0f;
			
			AudioClip playClip = null;
			
			for(int iSound = 0; iSound < possibleSounds.Count; iSound++)
			{
				chanceSum += possibleSounds[iSound].chanceMult;
				
				if(roll < chanceSum)
				{
					playClip = possibleSounds[iSound].clip;
					break;
				}
			}
			
			sound.soundPlayData.clip = playClip;
		}
	}
}
