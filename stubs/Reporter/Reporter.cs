// Stand-in for the Reporter log viewer: collects the log messages and writes them out when drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
	// Stand-in only: every message collected, as "Type: message".
	[NonSerialized]
	public List<string> logs = new List<string>();

	int drawn;

	void OnEnable()
	{
		Application.logMessageReceived += CaptureLog;
	}

	void OnDisable()
	{
		Application.logMessageReceived -= CaptureLog;
	}

	void CaptureLog(string condition, string stackTrace, LogType type)
	{
		logs.Add(type + ": " + condition);
	}

	// There is no screen: each draw writes to the standard output the lines collected since the
	// last one.
	public void OnGUIDraw()
	{
		for (; drawn < logs.Count; drawn++)
			{ Console.WriteLine("[Reporter] " + logs[drawn]); }
	}
}
