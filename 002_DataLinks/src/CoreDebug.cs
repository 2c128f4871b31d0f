/*
 * Holds debug switches on a single persistent object and wraps logging and platform queries around
 * them. The first CoreDebug to wake, or the first one found in the scene when a static member is
 * read earlier, is kept across scene loads; later ones are destroyed. Debug mode needs both
 * debugEnabled and a development build, and cheats, platform mimicking and the log switches only
 * take effect inside it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoreDebug : MonoBehaviour
{
	protected static CoreDebug _coreDebug;
		
	[Header("Core Debug Switch:")]
	public bool debugEnabled;
	[Header("Only in use if debug is enabled:")]
	public bool gameplayCheatsEnabled;
	public SubPlatformType mimickPlatform;
	public bool basicLogsEnabled;
	public bool warningLogsEnabled;
	public bool errorLogsEnabled;
	public List<GameObject> debugOnly;

	/// <summary>
	/// Lazily finds the instance when a static member is read before any Awake has run, and marks
	/// it to survive scene loads.
	/// </summary>
	protected static CoreDebug coreDebug
	{
		get
		{
			if (_coreDebug == null)
			{
				_coreDebug = FindObjectOfType<CoreDebug>();
				
				if (_coreDebug != null)
					{ DontDestroyOnLoad(_coreDebug.gameObject); }
			}
			
			return _coreDebug;
		}
	}

	void Awake()
	{
		// singleton
		if (_coreDebug == null || _coreDebug == this)
		{
			_coreDebug = this;
			DontDestroyOnLoad(gameObject); 
		}
		else
			{ Destroy(gameObject); }
	}

	/// <summary>
	/// Runs once at start: objects in debugOnly are shown only when debug mode is on and hidden
	/// otherwise.
	/// </summary>
	void Start()
	{
		for (int i = 0; i < debugOnly.Count; i++)
			{ debugOnly[i].SetActive(debug); }
	}
	
	
	public static bool debug
	{
		// check if this macro setting was compiled
		get { return coreDebug != null && coreDebug.debugEnabled && Debug.isDebugBuild; }
	}

	public static bool cheats
	{
		// check if the debug macro setting was compiled AND the cheat function is on
		get { return debug && coreDebug.gameplayCheatsEnabled; }
	}

	public static SubPlatformType subPlatform
	{
		get { return (coreDebug != null && debug && coreDebug.mimickPlatform != SubPlatformType.Unknown) ? coreDebug.mimickPlatform : GameUtility.GetSubPlatform(); }
	}
	
	/// <summary>
	/// Only PC, Web, Android and iOS are mapped; any other mimicked value, including Unknown, falls
	/// back to the real platform.
	/// </summary>
	public static PlatformType platform
	{
		get
		{
			if (coreDebug != null && debug)
			{
				switch (coreDebug.mimickPlatform)
					{
						case SubPlatformType.PC:
							return PlatformType.PC;
						case SubPlatformType.Web:
							return PlatformType.PC;
						case SubPlatformType.Android:
							return PlatformType.Mobile;
						case SubPlatformType.iOS:
							return PlatformType.Mobile;
					}
			}
			
			return GameUtility.GetPlatform();
		}
	}
	
	#region Debug Function Wrapers
	
	/// <summary>
	/// With no CoreDebug present, every message is logged. With one present, a message goes out
	/// only in debug mode with the matching switch on, so a non-development build logs nothing. The
	/// same rule holds for each overload below.
	/// </summary>
	public static void Log(object message)
	{
		if (coreDebug == null || (debug && coreDebug.basicLogsEnabled))
			{ Debug.Log(message); }
	}

	public static void Log(object message, Object context)
	{
		if (coreDebug == null || (debug && coreDebug.basicLogsEnabled))
			{ Debug.Log(message, context); }
	}

	public static void LogWarning(object message)
	{
		if (coreDebug == null || (debug && coreDebug.warningLogsEnabled))
			{ Debug.LogWarning(message); }
	}
	
	public static void LogWarning(object message, Object context)
	{
		if (coreDebug == null || (debug && coreDebug.warningLogsEnabled))
			{ Debug.LogWarning(message, context); }
	}
	
	public static void LogError(object message)
	{
		if (coreDebug == null || (debug && coreDebug.errorLogsEnabled))
			{ Debug.LogError(message); }
	}
	
	public static void LogError(object message, Object context)
	{
		if (coreDebug == null || (debug && coreDebug.errorLogsEnabled))
			{ Debug.LogError(message, context); }
	}
	
	#endregion
}
