// Stand-in for the Reporter log viewer: collects the log messages and writes them out when drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
	// The messages collected since the last draw, as "Type: message".
	List<string> logs = new List<string>();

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

	// There is no screen: each draw writes the collected lines to the standard output.
	public void OnGUIDraw()
	{
		foreach (string line in logs)
			{ Console.WriteLine("[Reporter] " + line); }
		logs.Clear();
	}
}
