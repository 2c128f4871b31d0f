using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Buttons2D;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine with its own save folder, a seeded Random, and the game's
/// and the stand-ins' statics cleared. An exception that a component logs fails the test.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected const float frame = 0.1f;
	protected readonly string saveFolder;

	protected EngineTest()
	{
		saveFolder = Path.Combine(Path.GetTempPath(), "capitalist-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveFolder);
		Relaunch();
		UnityEngine.Random.InitState(7);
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

	/// <summary>
	/// As a new process on the same save folder: an empty engine, and the save files read from disk
	/// again.
	/// </summary>
	protected static void Relaunch()
	{
		Engine.Reset();
		Application.logMessageReceived += (text, stack, type) => Assert.False(type == LogType.Exception, text + stack);
		BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		foreach (string name in new[] { "buttons", "addButtons", "removeButtons" })
		{
			typeof(Button2DManager).GetField(name, statics).SetValue(null, null);
		}
		typeof(AutoInstance).GetField("objects", statics).SetValue(null, null);
		((System.Collections.IDictionary)typeof(DataPersist.DataPersistence).GetField("dataFiles", statics).GetValue(null)).Clear();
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
	/// Starts the game, presses Start and lets the units menu open with this money (in cents).
	/// </summary>
	protected static void Play(double money = 500)
	{
		StartGame();
		Click("StartButton");
		Manager.money.amount = money;
		Wait(0.3f);
	}

	/// <summary>
	/// Quits as the host does (the game saves), then starts again from the same save folder.
	/// </summary>
	protected static void Restart()
	{
		Application.Quit();
		Relaunch();
		StartGame();
	}

	protected static C_UnitManager Manager
	{
		get { return C_UnitManager.unitManager; }
	}

	protected static void Wait(float seconds)
	{
		Engine.Run(seconds, frame);
	}

	/// <summary>
	/// Registers a scene, loads it and runs its first frame.
	/// </summary>
	protected static void LoadScene(string name, Action build)
	{
		Engine.AddScene(name, build);
		Application.LoadLevel(name);
		Engine.Step(frame);
	}

	/// <summary>
	/// The host's click on the n-th active button whose path ends with name; there must be one.
	/// </summary>
	protected static void Click(string name, int n = 1)
	{
		Assert.True(Program.Click(name, n), "no button " + name);
	}

	/// <summary>
	/// Puts the mouse over a world point, through the main camera.
	/// </summary>
	protected static void Point(float x, float y)
	{
		Engine.mousePosition = Program.ScreenPoint(new Vector3(x, y, 0f));
	}

	protected static void ClickAt(float x, float y)
	{
		Point(x, y);
		Engine.MouseDown(0);
		Engine.Step(frame);
		Engine.MouseUp(0);
		Engine.Step(frame);
	}

	/// <summary>
	/// One finger's touch over a world point, through the main camera, for one frame.
	/// </summary>
	protected static void Tap(int finger, TouchPhase phase, float x, float y)
	{
		Engine.SetTouches(new Touch() { fingerId = finger, phase = phase, position = Program.ScreenPoint(new Vector3(x, y, 0f)) });
		Engine.Step(frame);
	}

	/// <summary>
	/// A camera at the origin, 5 units up and down, and the button manager.
	/// </summary>
	protected static Camera Stand()
	{
		Camera cam = new GameObject("Camera").AddComponent<Camera>();
		cam.transform.position = new Vector3(0f, 0f, -10f);
		new GameObject("Button2DManager").AddComponent<Button2DManager>();
		return cam;
	}

	protected static GameObject New(string name, Transform parent, float x, float y)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		obj.transform.localPosition = new Vector3(x, y, 0f);
		return obj;
	}

	/// <summary>
	/// A button with a 1 by 1 collider.
	/// </summary>
	protected static Button2D Button(string name, Transform parent, float x, float y, int depth)
	{
		GameObject obj = New(name, parent, x, y);
		obj.AddComponent<BoxCollider2D>();
		Button2D button = obj.AddComponent<Button2D>();
		button.collisionDepth = depth;
		return button;
	}

	/// <summary>
	/// A SpriteText on obj, or on a new object, with its renderer and font data.
	/// </summary>
	protected static SpriteText Text(GameObject obj)
	{
		obj = obj ?? new GameObject("Text");
		SpriteText text = obj.AddComponent<SpriteText>();
		text.charRenderer = obj.AddComponent<SpriteRenderer>();
		text.spriteTextData = obj.AddComponent<SpriteTextData>();
		return text;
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
