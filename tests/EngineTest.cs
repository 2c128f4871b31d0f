using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine with its own save folder, a seeded Random, and the game's
/// and the stand-ins' statics cleared.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected const float frame = 0.1f;
	protected readonly string saveFolder;

	protected EngineTest()
	{
		saveFolder = Path.Combine(Path.GetTempPath(), "capitalist-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveFolder);
		Engine.Reset();
		UnityEngine.Random.InitState(7);
		ClearStatics(typeof(Buttons2D.Button2DManager), "buttons", "addButtons", "removeButtons");
		ClearStatics(typeof(AutoInstance), "objects");
		InputControl.InputControls.locked = false;
		C_BR_Automate.automateWaitForAd = false;
		AdNetwork.fill = true;
		AdNetwork.calls.Clear();
		GA.API.Design.events.Clear();
		GooglePlayGames.PlayGamesPlatform.Instance.signedIn = false;
		GooglePlayGames.PlayGamesPlatform.Instance.reportedScores.Clear();
	}

	public void Dispose()
	{
		Engine.Reset();
	}

	protected static void ClearStatics(Type type, params string[] names)
	{
		foreach (string name in names)
		{
			type.GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, null);
		}
	}

	/// <summary>
	/// Loads the game's main scene as the host does, and runs its first frame.
	/// </summary>
	protected static void StartGame()
	{
		SceneBuilder.Load();
		Engine.Step(frame);
	}

	/// <summary>
	/// Quits as the host does (the game saves), then starts again from the same save folder.
	/// </summary>
	protected static void Restart()
	{
		Application.Quit();
		Engine.Reset();
		ClearStatics(typeof(Buttons2D.Button2DManager), "buttons", "addButtons", "removeButtons");
		ClearStatics(typeof(AutoInstance), "objects");
		// A new process reads the save files from disk again.
		((System.Collections.IDictionary)typeof(DataPersist.DataPersistence).GetField("dataFiles", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
		StartGame();
	}

	protected static void Wait(float seconds)
	{
		Engine.Run(seconds, frame);
	}

	/// <summary>
	/// What the host's show command prints.
	/// </summary>
	protected static string Show()
	{
		StringWriter output = new StringWriter();
		Program.Show(output);
		return output.ToString();
	}
}
