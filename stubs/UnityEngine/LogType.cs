// Stand-in for Unity: the kinds of log message, and the handler of Application.logMessageReceived.
namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public delegate void LogCallback(string condition, string stackTrace, LogType type);
}
