// Stand-in for Unity: UnityEngine.Sprite; the host makes its sprites with the constructors.
namespace UnityEngine
{
	public class Sprite : Object
	{
		// In pixels, as in Unity.
		public Rect rect { get; private set; }

		public Sprite()
		{
		}

		public Sprite(Rect rect)
		{
			this.rect = rect;
		}
	}
}
