// Stand-in for Unity: log messages go to the standard error and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		public static bool isDebugBuild;

		public static void Log(object message)
		{
			Write(LogType.Log, message, string.Empty);
		}

		// The context only points the editor at an object; there is no editor here.
		public static void Log(object message, Object context)
		{
			Write(LogType.Log, message, string.Empty);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, message, string.Empty);
		}

		public static void LogWarning(object message, Object context)
		{
			Write(LogType.Warning, message, string.Empty);
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, message, string.Empty);
		}

		public static void LogError(object message, Object context)
		{
			Write(LogType.Error, message, string.Empty);
		}

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
		}

		static void Write(LogType type, object message, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Error.WriteLine(type == LogType.Log ? text : type + ": " + text);
			if (type == LogType.Exception)
				{ Console.Error.WriteLine(stackTrace); }
			Application.Log(text, stackTrace, type);
		}
	}
}
