// Stand-in for Unity: the base of the game's scripts.
namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
	}
}
