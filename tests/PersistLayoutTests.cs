/*
 * Checks the persistence layer and several scene helpers: saved files that survive a Relaunch,
 * deleting saves while keeping sound settings, camera auto-resolution with edge anchors, objects
 * switched by platform, sprite text layout, screen shake, singletons kept across loads, and single
 * live prefab copies. Scene tests build their objects in a LoadScene callback, set globals such as
 * Screen size, platform or debug build, and then assert, stepping frames where a change must be
 * picked up. Holder passes its Score into a container through AssembleData and takes a Score back
 * through ApplyData.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using DataPersist;
using GameSounds;
using Xunit;

public class PersistLayoutTests : EngineTest
{
	public class Notes : DataFile
	{
		public DataContainer single;
		public DataContainerList list;

		protected override string GetFileName()
		{
			return "Notes";
		}
	}

	public class Score
	{
		public int points;
	}

	public class Holder : DataInterface
	{
		public Score score = new Score();

		public void AssembleData(List<object> data)
		{
			data.Add(score);
		}

		public void ApplyData(object data)
		{
			// Data that is not a Score is ignored, and the current score is kept.
			if (data is Score)
			{
				score = (Score)data;
			}
		}
	}

	[Fact]
	public void F3_SaveFileRoundTripsContainerData()
	{
		Notes notes = DataPersistence.GetDataFile<Notes>();
		// No file exists yet on a fresh run.
		Assert.False(notes.saveGameExisted);
		// Repeated requests for the same type return the cached instance.
		Assert.Same(notes, DataPersistence.GetDataFile<Notes>());
		Holder one = new Holder();
		notes.single = new DataContainer();
		notes.single.LoadData(one);
		notes.list = new DataContainerList();
		Holder second = new Holder();
		notes.list.LoadData(new List<Holder>() { new Holder(), second });
		// The points are set after LoadData and still come back after Relaunch, so they reach the
		// file through Save.
		one.score.points = 7;
		second.score.points = 3;
		notes.Save();

		Relaunch();
		Notes read = DataPersistence.GetDataFile<Notes>();
		Assert.True(read.saveGameExisted);
		Holder back = new Holder();
		read.single.LoadData(back);
		Assert.Equal(7, back.score.points);
		// Loading into a one-holder list first must not lose the second saved entry: the later
		// two-holder load still gives 3 to the second holder.
		read.list.LoadData(new List<Holder>() { new Holder() });
		Holder longer = new Holder();
		read.list.LoadData(new List<Holder>() { new Holder(), longer });
		Assert.Equal(3, longer.score.points);
	}

	[Fact]
	public void F3_DeletePersistenceDeletesGameSavesButKeepsSoundFile()
	{
		DataPersistence.GetDataFile<InventoryPersistence>().Save();
		// This file is saved before the Relaunch and never read after it, yet DeletePersistence
		// still removes it.
		string unreadPath = Path.Combine(Application.persistentDataPath, "Inventory");
		Relaunch();
		GameSoundPersistence sound = DataPersistence.GetDataFile<GameSoundPersistence>();
		sound.mainData = new SoundData() { volume = 0.5f, muted = true };
		sound.Save();
		C_Persistence game = DataPersistence.GetDataFile<C_Persistence>();
		game.frozen = true;
		game.Save();
		string gamePath = Path.Combine(Application.persistentDataPath, "CapitalistGame");
		Assert.True(File.Exists(gamePath));

		DataPersistence.DeletePersistence();
		Assert.False(File.Exists(gamePath));
		Assert.False(File.Exists(unreadPath));
		// After deletion, saving the old instance writes nothing.
		game.Save();
		Assert.False(File.Exists(gamePath));
		// Requesting the file again gives new default data.
		Assert.False(DataPersistence.GetDataFile<C_Persistence>().frozen);
		// The sound file survives deletion as the same instance and keeps its values across
		// Relaunch.
		Assert.Same(sound, DataPersistence.GetDataFile<GameSoundPersistence>());

		Relaunch();
		Assert.True(DataPersistence.GetDataFile<GameSoundPersistence>().mainData.muted);
	}

	[Fact]
	public void F13_AutoResolutionKeepsAreaOnScreenAndAnchorsEdges()
	{
		Camera cam = null;
		Transform anchor = null;
		Screen.width = 1000;
		Screen.height = 500;
		LoadScene("Test", () =>
		{
			GameObject camObj = new GameObject("Camera");
			camObj.transform.position = new Vector3(0f, 0f, -10f);
			cam = camObj.AddComponent<Camera>();
			AutoResolution autoRes = camObj.AddComponent<AutoResolution>();
			autoRes.useCamera = cam;
			autoRes.resolutionLock = new GameObject("Lock").transform;
			autoRes.resolutionLock.position = new Vector3(4f, 3f, 0f);
			anchor = new GameObject("TopRight").transform;
			anchor.parent = camObj.transform;
			anchor.position = Vector3.zero;
			anchor.gameObject.AddComponent<AutoRes_Anchor>().alignTo = Alignment.topRight;
		});
		// At 1000 by 500 (aspect 2), a half-height of 3 gives a half-width of 6, which covers the
		// lock's 4, so the size is 3 and the top-right anchor sits at (6, 3).
		Assert.Equal(3f, cam.orthographicSize, 3);
		Assert.Equal(new Vector3(6f, 3f, 0f), anchor.position);

		Screen.width = 500;
		Screen.height = 1000;
		// Two frames are stepped for the new screen size to be applied.
		Engine.Step(frame);
		Engine.Step(frame);
		// At 500 by 1000 (aspect 0.5), a half-width of 4 needs a half-height of 8, so the anchor
		// moves to (4, 8).
		Assert.Equal(8f, cam.orthographicSize, 3);
		Assert.Equal(new Vector3(4f, 8f, 0f), anchor.position);
	}

	[Fact]
	public void F13_MobileSceneAdjustShowsMobileObjects()
	{
		GameObject touchPad = null, mouseHint = null;
		// On Android the lists switch: enabledOnMobile objects turn on and disabledOnMobile
		// objects turn off.
		Application.platform = RuntimePlatform.Android;
		LoadScene("Test", () =>
		{
			touchPad = new GameObject("TouchPad");
			touchPad.SetActive(false);
			mouseHint = new GameObject("MouseHint");
			MobileSceneAdjust adjust = new GameObject("Adjust").AddComponent<MobileSceneAdjust>();
			adjust.enabledOnMobile = new List<GameObject>() { touchPad };
			adjust.disabledOnMobile = new List<GameObject>() { mouseHint };
		});
		Assert.True(touchPad.activeSelf);
		Assert.False(mouseHint.activeSelf);
	}

	// A text of two lines, 25 wide, whose font has the given characters, each 10 wide.
	static SpriteText LoadText(string font, SpriteText.Alignment alignment)
	{
		SpriteText text = null;
		LoadScene("Test", () =>
		{
			text = Text(null);
			// A single line of font data pairs each character with a 10 by 10 sprite.
			text.spriteTextData.lineDatas = new SpriteTextData.LineData[] { new SpriteTextData.LineData() { textLine = font, textSprites = new Sprite[font.Length] } };
			for (int i = 0; i < font.Length; i++)
			{
				text.spriteTextData.lineDatas[0].textSprites[i] = new Sprite(new Rect(0f, 0f, 10f, 10f));
			}
			text.hopDistance = new Vector2(0f, 10f);
			// A width of 25 fits two 10-wide characters per line; a third would end at 30.
			text.areaWidth = 25f;
			text.lineCount = 2;
			text.alignment = alignment;
		});
		return text;
	}

	[Fact]
	public void F13_SpriteTextWrapsLinesAndReusesSprites()
	{
		SpriteText text = LoadText("AB", SpriteText.Alignment.left);
		text.text = "AB?AB";
		SpriteRenderer[] chars = text.GetComponentsInChildren<SpriteRenderer>();
		// The asserts index renderers from 1 onward in string order: A at 0, B at 10, then '?'
		// hidden because the font lacks it.
		Assert.Equal(new Vector3(10f, 0f, 0f), chars[2].transform.localPosition);
		Assert.False(chars[3].enabled);
		// The second A wraps to the next line at y = -10.
		Assert.Equal(new Vector3(0f, -10f, 0f), chars[4].transform.localPosition);
		Assert.Equal(new Vector3(10f, -10f, 0f), chars[5].transform.localPosition);

		text.text = "B";
		// The six renderers are reused for shorter text, and only the ones not needed are hidden.
		Assert.Equal(6, text.GetComponentsInChildren<SpriteRenderer>().Length);
		Assert.True(chars[1].enabled);
		Assert.False(chars[2].enabled);

		// Past the last line nothing more is shown.
		text.text = "ABABA";
		Assert.True(chars[4].enabled);
		Assert.False(chars[5].enabled);
	}

	[Fact]
	public void F13_RightAlignedSpriteTextSkipsALeadingSpace()
	{
		SpriteText text = LoadText("45", SpriteText.Alignment.right);
		text.text = " 45";
		SpriteRenderer[] chars = text.GetComponentsInChildren<SpriteRenderer>();
		// Right-aligned text hides the leading space and ends the line at the origin: 4 at -10, 5
		// at 0.
		Assert.False(chars[1].enabled);
		Assert.Equal(new Vector3(-10f, 0f, 0f), chars[2].transform.localPosition);
		Assert.Equal(Vector3.zero, chars[3].transform.localPosition);
		Assert.True(chars[2].enabled && chars[3].enabled);
	}

	[Fact]
	public void F13_ScreenShakeShakesThenSettles()
	{
		Transform shaken = null;
		LoadScene("Test", () =>
		{
			ScreenShake shake = new GameObject("Shaken").AddComponent<ScreenShake>();
			shake.frequency = 20f;
			shake.lingerTime = 0.5f;
			shaken = shake.transform;
		});
		// One frame after ShakeAll the object is off its rest position; after the 0.5 s linger
		// time it is back at zero.
		ScreenShake.ShakeAll(1f);
		Engine.Step(frame);
		Assert.NotEqual(Vector3.zero, shaken.localPosition);
		Wait(0.5f);
		Assert.True(shaken.localPosition == Vector3.zero);
	}

	[Fact]
	public void F13_KeptSingletonsSurviveLoadsOnce()
	{
		// With a debug build and debugEnabled, the mimicked Android platform gives Mobile and the
		// debug-only panel is switched on.
		Debug.isDebugBuild = true;
		List<string> logs = new List<string>();
		Application.logMessageReceived += (condition, stack, type) => logs.Add(condition);
		GameObject keeper = null, debugPanel = null;
		LoadScene("A", () =>
		{
			keeper = new GameObject("Keeper");
			keeper.AddComponent<DontDestroy>();
			CoreDebug core = keeper.AddComponent<CoreDebug>();
			core.debugEnabled = true;
			core.mimickPlatform = SubPlatformType.Android;
			core.warningLogsEnabled = true;
			debugPanel = new GameObject("DebugPanel");
			debugPanel.SetActive(false);
			core.debugOnly = new List<GameObject>() { debugPanel };
		});
		Assert.True(debugPanel.activeSelf);
		Assert.Equal(PlatformType.Mobile, GameUtility.activePlatform);
		CoreDebug.Log("basic");
		CoreDebug.LogWarning("warning");
		// Only the warning reaches the log listener.
		Assert.Equal(new List<string>() { "warning" }, logs);

		LoadScene("B", () =>
		{
			new GameObject("Keeper").AddComponent<DontDestroy>();
			new GameObject("Other").AddComponent<CoreDebug>();
		});
		// In the second scene the new Keeper and CoreDebug are removed, leaving the first ones.
		Assert.True(keeper != null);
		Assert.Single(Object.FindObjectsOfType<DontDestroy>());
		Assert.Single(Object.FindObjectsOfType<CoreDebug>());
		Debug.isDebugBuild = false;
		// Once the debug build flag is off, the mimicked platform no longer applies.
		Assert.Equal(PlatformType.PC, GameUtility.activePlatform);
	}

	[Fact]
	public void F13_AutoInstanceKeepsOneLiveCopyOfAPrefab()
	{
		AutoInstance prefab = Engine.NewAsset("Thing").AddComponent<AutoInstance>();
		// Asking with the prefab gives a scene copy, and asking with that copy returns the copy
		// itself.
		AutoInstance first = AutoInstance.GetInstance(prefab);
		Assert.NotSame(prefab, first);
		Assert.False(first.isPrefab);
		Assert.Same(first, AutoInstance.GetInstance(prefab));
		Assert.Same(first, AutoInstance.GetInstance(first));

		Object.Destroy(first.gameObject);
		Engine.Step(frame);
		// After the copy is destroyed and a frame passes, a new one is made.
		AutoInstance second = AutoInstance.GetInstance(prefab);
		Assert.NotNull(second);
		Assert.NotSame(first, second);
	}
}
