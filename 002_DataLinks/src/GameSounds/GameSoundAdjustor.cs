using UnityEngine;

namespace GameSounds
{
	/// <summary>
	/// Keeps the AudioSource on its object at its original volume and pitch times its sound group
	/// and the main volume and pitch, so a playing sound follows later changes, mute included.
	/// </summary>
	public class GameSoundAdjustor : MonoBehaviour 
	{
		[HideInInspector]
		public AudioSource audioSource;
		
		protected SoundGroup _soundGroup;
		
		public SoundGroup soundGroup
		{
			get{ return _soundGroup; }
			// Moves the link to the new group, so only the group now played with is followed.
			set
			{
				if(_soundGroup != null)
				{	_soundGroup.UnlinkDelegate(OnSoundChange); }
				
				_soundGroup = value;
				
				if(_soundGroup != null)
				{	_soundGroup.LinkDelegate(OnSoundChange); }
			}
		}
		
		protected float _originalVolume;
		protected float _originalPitch;
		
		public float originalVolume
		{
			get{ return _originalVolume; }
		}
		
		void Awake()
		{	AwakeAdjustor(); }
		
		protected void AwakeAdjustor()
		{
			audioSource = GetComponent<AudioSource>();
			
			if(GameSoundManager.gameSounds != null)
			{	GameSoundManager.gameSounds.onVolumeChange += OnSoundChange; }
		}
		
		protected void OnSoundChange()
		{
			float volumeMult = GameSoundManager.gameSounds.mainVolume;
			float pitchMult = GameSoundManager.gameSounds.mainPitch;
			
			if(_soundGroup != null)
			{
				volumeMult *= _soundGroup.volume;
				pitchMult *= _soundGroup.pitch;
			}
			
			audioSource.volume = _originalVolume * volumeMult;
			audioSource.pitch = _originalPitch * pitchMult;
		}
	}
}
