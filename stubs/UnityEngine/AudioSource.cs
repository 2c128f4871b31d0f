// Stand-in for Unity: UnityEngine.AudioSource; nothing is heard, but a clip plays for its length in
// frame time (Time.time), or until stopped when looping.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public float panStereo;
		public float dopplerLevel = 1f;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public bool loop;
		public AudioRolloffMode rolloffMode;
		public float spread;
		public float spatialBlend;

		private bool playing;
		private float startTime;

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.time - startTime < clip.length); }
		}

		public void Play()
		{
			startTime = Time.time;
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}

		// Disabling the source, or its object, stops it, as in Unity.
		private void OnDisable()
		{
			Stop();
		}
	}
}
