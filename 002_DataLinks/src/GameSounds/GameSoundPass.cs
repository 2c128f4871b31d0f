/*
 * Base for components that alter a GameSound's play data.
 */
using UnityEngine;
using DataPersist;

namespace GameSounds
{
	public abstract class GameSoundPass : MonoBehaviour 
	{
		public abstract void PassAudio(GameSound sound);
	}
}
