// Stand-in for Unity: UnityEngine.SpriteRenderer; it keeps its sprite and colour and draws nothing.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
