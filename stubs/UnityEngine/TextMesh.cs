// Stand-in for Unity: UnityEngine.TextMesh; it keeps its text and draws nothing.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
	}
}
