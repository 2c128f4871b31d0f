// Stand-in for Unity: the player's application state, level loading and the log event.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class Application
	{
		const RuntimePlatform defaultPlatform = RuntimePlatform.WindowsPlayer;

		public static RuntimePlatform platform = defaultPlatform;
		public static bool runInBackground;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static event LogCallback logMessageReceived;

		static int level;
		static string levelName = string.Empty;

		internal static void Reset()
		{
			platform = defaultPlatform;
			runInBackground = false;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			logMessageReceived = null;
			SetLoadedLevel(0, string.Empty);
		}

		/// <summary>
		/// The folder named by UNITY_PERSISTENT_DATA_PATH, or one under the temp folder.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					{ path = Path.Combine(Path.GetTempPath(), "UnityPersistentData"); }
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// Only a web player has a page address.
		public static string absoluteURL
		{
			get { return string.Empty; }
		}

		public static int loadedLevel
		{
			get { return level; }
		}

		public static string loadedLevelName
		{
			get { return levelName; }
		}

		internal static void SetLoadedLevel(int index, string name)
		{
			level = index;
			levelName = name;
		}

		// There is no browser: the address is kept and logged.
		public static void OpenURL(string url)
		{
			Engine.openedURLs.Add(url);
			Debug.Log("OpenURL: " + url);
		}

		// There is no page: the script is kept and logged.
		public static void ExternalEval(string script)
		{
			Engine.externalCalls.Add(script);
			Debug.Log("ExternalEval: " + script);
		}

		public static void ExternalCall(string functionName, params object[] args)
		{
			string call = functionName + "(" + string.Join(", ", args) + ")";
			Engine.externalCalls.Add(call);
			Debug.Log("ExternalCall: " + call);
		}

		/// <summary>
		/// OnApplicationQuit goes to every behaviour; the host then ends.
		/// </summary>
		public static void Quit()
		{
			if (Engine.quitRequested)
				{ return; }
			Lifecycle.Broadcast("OnApplicationQuit");
			Engine.quitRequested = true;
		}

		public static void LoadLevel(int index)
		{
			Engine.LoadLevel(index, false);
		}

		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name, false);
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			return Engine.LoadLevel(index, true);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Engine.LoadLevel(name, true);
		}

		internal static void Log(string condition, string stackTrace, LogType type)
		{
			if (logMessageReceived != null)
				{ logMessageReceived(condition, stackTrace, type); }
		}
	}
}
