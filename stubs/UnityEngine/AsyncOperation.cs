// Stand-in for Unity: a level load in the background.
namespace UnityEngine
{
	/// <summary>
	/// It finishes at the end of a frame, once allowSceneActivation is true.
	/// </summary>
	public class AsyncOperation
	{
		internal int level;

		public bool allowSceneActivation = true;
	}
}
