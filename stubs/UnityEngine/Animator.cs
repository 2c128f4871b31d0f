// Stand-in for Unity: UnityEngine.Animator; it keeps bool parameters, and its clips (stand-in only,
// AddClip) send their end message to the GameObject, as Unity's animation events do.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private class Clip
		{
			public string boolName;
			public bool value;
			public float length;
			public string message;
		}

		private class PlayingClip
		{
			public Clip clip;
			public float elapsed;
		}

		[SerializeField]
		private List<Clip> clips = new List<Clip>();

		private Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private List<PlayingClip> playing = new List<PlayingClip>();

		/// <summary>
		/// Stand-in only: when the bool parameter boolName changes to value, this clip plays, and
		/// after length seconds of frame time the GameObject gets SendMessage(message). A change of
		/// that bool before then ends the clip without its message.
		/// </summary>
		public void AddClip(string boolName, bool value, float length, string message)
		{
			Clip clip = new Clip();
			clip.boolName = boolName;
			clip.value = value;
			clip.length = length;
			clip.message = message;
			clips.Add(clip);
		}

		public void SetBool(string name, bool value)
		{
			bool current;
			bools.TryGetValue(name, out current);
			if (current == value)
				{ return; }
			bools[name] = value;

			playing.RemoveAll(p => p.clip.boolName == name);
			for (int i = 0; i < clips.Count; i++)
			{
				if (clips[i].boolName == name && clips[i].value == value)
				{
					PlayingClip p = new PlayingClip();
					p.clip = clips[i];
					playing.Add(p);
				}
			}
		}

		// Moves the playing clips on by deltaTime, on top of the frame's own advance.
		public void Update(float deltaTime)
		{
			List<PlayingClip> advancing = new List<PlayingClip>(playing);
			for (int i = 0; i < advancing.Count; i++)
			{
				PlayingClip p = advancing[i];
				// A message sent earlier in this loop may have changed the parameters.
				if (!playing.Contains(p))
					{ continue; }
				p.elapsed += deltaTime;
				if (p.elapsed >= p.clip.length)
				{
					playing.Remove(p);
					gameObject.SendMessage(p.clip.message);
				}
			}
		}

		// Animation runs after the scripts' Update, as in Unity.
		private void LateUpdate()
		{
			Update(Time.deltaTime);
		}
	}
}
