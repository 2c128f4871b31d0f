// Stand-in for Unity (stand-in only): the driver that the host and the tests use in Unity's place.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Scenes, assets, resources, frames, pause, quit and reset. The input feed is in EngineInput.cs.
	/// </summary>
	public static partial class Engine
	{
		internal static List<Object> objects = new List<Object>();
		internal static List<GameObject> gameObjects = new List<GameObject>();
		internal static List<Behaviour> behaviours = new List<Behaviour>();

		static List<string> sceneNames = new List<string>();
		static List<Action> sceneBuilds = new List<Action>();
		static List<AsyncOperation> loads = new List<AsyncOperation>();
		static bool inFrame;

		/// <summary>
		/// Set by Application.Quit, after OnApplicationQuit was sent.
		/// </summary>
		public static bool quitRequested;

		/// <summary>
		/// What Application.OpenURL received.
		/// </summary>
		public static List<string> openedURLs = new List<string>();

		/// <summary>
		/// What Application.ExternalEval and ExternalCall sent to the page.
		/// </summary>
		public static List<string> externalCalls = new List<string>();

		/// <summary>
		/// Everything back to nothing: objects (kept ones and assets too, with no callbacks), scenes,
		/// resources, time, input, Application state and log handlers.
		/// </summary>
		public static void Reset()
		{
			foreach (Object obj in objects)
				{ obj.destroyed = true; }
			objects.Clear();
			gameObjects.Clear();
			behaviours.Clear();
			Lifecycle.Reset();
			sceneNames.Clear();
			sceneBuilds.Clear();
			loads.Clear();
			inFrame = false;
			Resources.assets.Clear();
			Time.Reset();
			Input.ResetStandIn();
			Random.ResetStandIn();
			Screen.ResetStandIn();
			Social.ResetStandIn();
			Application.Reset();
			Debug.isDebugBuild = false;
			quitRequested = false;
			openedURLs.Clear();
			externalCalls.Clear();
		}

		/// <summary>
		/// Registers a scene in build order (its index is the order of registration).
		/// </summary>
		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			sceneBuilds.Add(build);
		}

		/// <summary>
		/// A prefab asset: active, outside every scene, never woken or updated, not found by the Find
		/// calls, kept across loads. Another asset parented under it is part of it.
		/// </summary>
		public static GameObject NewAsset(string name)
		{
			GameObject asset = new GameObject(name);
			asset.isAsset = true;
			return asset;
		}

		public static void AddResource(string path, Object asset)
		{
			Resources.assets[path] = asset;
		}

		/// <summary>
		/// One frame: Start for the new, FixedUpdate, Update, LateUpdate, OnGUI, then the destroys
		/// and a level load that is due.
		/// </summary>
		public static void Step(float deltaTime)
		{
			objects.RemoveAll(o => o.destroyed);
			gameObjects.RemoveAll(go => go.destroyed);
			behaviours.RemoveAll(b => b.destroyed);

			inFrame = true;
			Input.BeginFrame();
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;

			Lifecycle.StartPhase();
			Lifecycle.Phase("FixedUpdate");
			Lifecycle.Phase("Update");
			Lifecycle.Phase("LateUpdate");
			Lifecycle.Phase("OnGUI");

			Lifecycle.FlushDestroys();
			if (loads.Count > 0 && loads[0].allowSceneActivation)
			{
				AsyncOperation load = loads[0];
				loads.RemoveAt(0);
				LoadScene(load.level);
				Lifecycle.FlushDestroys();
			}
			inFrame = false;
		}

		/// <summary>
		/// Frames of step seconds until seconds have passed.
		/// </summary>
		public static void Run(float seconds, float step)
		{
			int frames = (int)Math.Ceiling(seconds / step - 0.0001);
			for (int i = 0; i < frames; i++)
				{ Step(step); }
		}

		/// <summary>
		/// OnApplicationPause(paused) to every behaviour, as when the player is sent away and back.
		/// </summary>
		public static void Pause(bool paused)
		{
			Lifecycle.Broadcast("OnApplicationPause", paused);
		}

		internal static AsyncOperation LoadLevel(string name, bool async)
		{
			if (!sceneNames.Contains(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			return LoadLevel(sceneNames.IndexOf(name), async);
		}

		/// <summary>
		/// Outside a frame a plain load happens at once; in a frame, and always for an async one, it
		/// happens at the end of a frame.
		/// </summary>
		internal static AsyncOperation LoadLevel(int index, bool async)
		{
			if (index < 0 || index >= sceneNames.Count)
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			AsyncOperation load = new AsyncOperation();
			load.level = index;
			if (async || inFrame)
				{ loads.Add(load); }
			else
			{
				LoadScene(index);
				Lifecycle.FlushDestroys();
			}
			return load;
		}

		/// <summary>
		/// Every scene object not kept by DontDestroyOnLoad goes, the new scene is built with waking
		/// held back and then woken in creation order, and OnLevelWasLoaded(index) goes to every
		/// behaviour.
		/// </summary>
		static void LoadScene(int index)
		{
			foreach (GameObject go in gameObjects.ToArray())
			{
				if (!go.destroyed && !go.isAsset && !go.keep && go.transform.parent == null)
					{ Lifecycle.DestroyNow(go); }
			}
			Application.SetLoadedLevel(index, sceneNames[index]);
			Time.LevelLoaded();
			Lifecycle.Deferred(sceneBuilds[index]);
			Lifecycle.Broadcast("OnLevelWasLoaded", index);
		}
	}
}
