// Stand-in for Unity: UnityEngine.Renderer; it keeps its values and draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingLayerID;
		public int sortingOrder;
	}
}
