using UnityEngine;

namespace GameSounds
{
	/// <summary>
	/// A sound to play, usually kept on a prefab. Play runs the GameSoundPass components on the same
	/// object over soundPlayData, then hands it to a pooled GameSoundPlayer.
	/// </summary>
	public class GameSound : MonoBehaviour 
	{
		[System.Serializable]
		public class SoundPlayData
		{
			public AudioClip clip;
			public float volume = 1f;
			public float pitch = 1f;
			public float panStereo;
			public float dopplerLevel = 1f;
			public float minDistance = 1f;
			public float maxDistance = 500f;
			public bool loop;
			public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
			public float spread;
		}
		
		public SoundGroup soundGroup;
		
		public SoundPlayData soundPlayData;
		
		/// <summary>
		/// The group's volume, 0 while it or a parent is muted, times the main volume.
		/// </summary>
		public float volumeMult
		{
			get
			{
				float mult = GameSoundManager.gameSounds.mainVolume;
				
				if(soundGroup != null)
				{	mult *= soundGroup.volume; }
				
				return mult;
			}
		}
		
		public float pitchMult
		{
			get
			{
				float mult = GameSoundManager.gameSounds.mainPitch;
				
				if(soundGroup != null)
				{	mult *= soundGroup.pitch; }
				
				return mult;
			}
		}
		
		public void Play()
		{
			// The passes run in their order on the object, so a later one overrides an earlier one.
			GameSoundPass[] passes = GetComponents<GameSoundPass>();
			for(int iPass = 0; iPass < passes.Length; iPass++)
			{
				passes[iPass].PassAudio(this);
			}
			
			GameSoundManager.PlaySound(this, transform.position);
		}
	}
}
