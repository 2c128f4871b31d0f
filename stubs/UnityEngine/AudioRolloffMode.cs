// Stand-in for Unity: UnityEngine.AudioRolloffMode.
namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
		Custom
	}
}
