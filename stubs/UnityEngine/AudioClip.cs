// Stand-in for Unity: UnityEngine.AudioClip; a length without sound.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		private float clipLength;

		private AudioClip()
		{
		}

		// In seconds.
		public float length
		{
			get { return clipLength; }
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.clipLength = (float)lengthSamples / frequency;
			return clip;
		}
	}
}
