/*
 * Checks smaller game helpers one at a time, each on hand-built objects and without the game's
 * main scene: a score button, an example game mode, a press-to-shrink scale, a background
 * stretched to the screen, a touch follower and a progress bar. Near compares vectors within
 * 0.001, for positions that are eased toward their target. MakeTouch turns a world point into a
 * touch at that point's screen position.
 */
using GameStuff;
using UnityEngine;
using Xunit;

public class GameHelperTests : EngineTest
{
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.001f, "expected " + expected.x + "," + expected.y + "," + expected.z + " got " + actual.x + "," + actual.y + "," + actual.z);
	}

	static Touch MakeTouch(int finger, float x, float y, TouchPhase phase)
	{
		Touch touch = new Touch();
		touch.fingerId = finger;
		touch.position = Program.ScreenPoint(new Vector3(x, y, 0f));
		touch.phase = phase;
		return touch;
	}

	[Fact]
	public void G10_ButtonScoreAddsThroughPopupsOrStraightToTheGame()
	{
		BaseGame game = new GameObject("Game").AddComponent<BaseGame>();
		Stand();
		// Each click is worth 5 points; the button sits at (1, 2).
		Button("ScoreButton", null, 1f, 2f, 0).gameObject.AddComponent<Button_Score>().scoreChange = 5;
		Engine.Step(frame);
		game.StartGame();
		Click("ScoreButton");
		// Until a popup manager exists, the 5 points go straight to the game score.
		Assert.Equal(5, game.score);
		ScorePopupManager popups = new GameObject("Popups").AddComponent<ScorePopupManager>();
		popups.poolPrefab = Engine.NewAsset("ScorePopup");
		popups.poolPrefab.AddComponent<ScorePopup>().text = Text(popups.poolPrefab);
		game.scoreMultiplier = 2f;
		Click("ScoreButton");
		// With the multiplier at 2 the click adds 10, so 5 + 10 = 15.
		Assert.Equal(15, game.score);
		ScorePopup popup = Object.FindObjectOfType<ScorePopup>();
		// The popup appears half a unit above the button.
		Assert.Equal(new Vector3(1f, 2.5f, 0f), popup.transform.position);
	}

	[Fact]
	public void G10_ExampleGameModeCountsLevelsAndKeepsHighScore()
	{
		Engine.AddScene("Level", delegate ()
		{
			new GameObject("Game").AddComponent<BaseGame>().gameObject.AddComponent<BaseGameResponse>();
		});
		Application.LoadLevel("Level");
		BaseMetaGame meta = new GameObject("MetaGame").AddComponent<BaseMetaGame>();
		ExampleGameMode mode = new GameObject("Mode").AddComponent<ExampleGameMode>();
		mode.transform.parent = meta.transform;
		mode.startingModeScene = "Level";
		meta.AddGameMode(mode);
		Engine.Step(frame);
		Assert.Same(mode, meta.currentGameMode);
		Assert.Equal(1, BaseMetaGame.GetMetaProgressIndex());
		BaseGame.baseGame.StartGame();
		BaseGame.baseGame.score = 30;
		BaseGame.baseGame.Victory();
		BaseGame.baseGame.NextGame();
		Engine.Step(frame);
		// NextGame after a victory moves the progress index from 1 to 2.
		Assert.Equal(2, BaseMetaGame.GetMetaProgressIndex());
		BaseGame.baseGame.StartGame();
		BaseGame.baseGame.score = 10;
		BaseGame.baseGame.Victory();
		// The 30 from the first level is kept as the high score over the later 10.
		Assert.Equal(30, BaseMetaGame.GetHighScore());
		meta.StartGameMode(mode);
		// Starting the mode again puts the progress index back at 1.
		Assert.Equal(1, BaseMetaGame.GetMetaProgressIndex());
	}

	[Fact]
	public void G10_ScaleDownShrinksWhileHeldAndGrowsBack()
	{
		Stand();
		C_BR_ScaleDown scale = Button("Button", null, 0f, 0f, 0).gameObject.AddComponent<C_BR_ScaleDown>();
		scale.lowerScale = 0.5f;
		scale.scaleSpeed = 1f;
		Engine.Step(frame);
		Point(0f, 0f);
		Engine.MouseDown(0);
		Wait(0.3f);
		// At 1 unit per second, 0.3 seconds of holding leaves the scale well above the 0.5 floor.
		Assert.InRange(scale.transform.localScale.x, 0.6f, 0.95f);
		Wait(1f);
		// After 1.3 seconds in total the scale has reached 0.5 and stays there.
		Assert.Equal(Vector3.one * 0.5f, scale.transform.localScale);
		Engine.MouseUp(0);
		Wait(0.3f);
		Assert.InRange(scale.transform.localScale.x, 0.55f, 0.9f);
		Wait(1f);
		Assert.Equal(Vector3.one, scale.transform.localScale);
	}

	[Fact]
	public void G10_SpreadBackgroundStretchesToTheScreenWidth()
	{
		Camera cam = Stand();
		cam.orthographicSize = 6f;
		AutoResolution autoRes = cam.gameObject.AddComponent<AutoResolution>();
		autoRes.useCamera = cam;
		autoRes.resolutionLock = new GameObject("Lock").transform;
		autoRes.resolutionLock.position = new Vector3(3.2f, 6f, 0f);
		SpreadBackground spread = new GameObject("Background").AddComponent<SpreadBackground>();
		spread.autoRes = autoRes;
		// 16 units shown across divided by the normal width of 6.4 gives the expected x scale of
		// 2.5.
		spread.normalWidth = 6.4f;
		Engine.Step(frame);
		// 1024 by 768 with a height of 12 shows 16 units across.
		Assert.Equal(2.5f, spread.transform.localScale.x, 4);
		Assert.Equal(1f, spread.transform.localScale.y);
	}

	[Fact]
	public void G10_TouchStalkerFollowsTheFirstTouchUntilItEnds()
	{
		TouchStalker stalker = new GameObject("Stalker").AddComponent<TouchStalker>();
		stalker.basedOnCam = Stand();
		stalker.speed = 10f;
		stalker.transform.position = new Vector3(0f, 0f, 3f);
		Engine.SetTouches(MakeTouch(1, 2f, 1f, TouchPhase.Began));
		Wait(0.5f);
		Near(new Vector3(2f, 1f, 3f), stalker.transform.position);
		// Finger 1 moves and finger 2 begins. The stalker follows finger 1, the first touch, and
		// keeps its z of 3.
		Engine.SetTouches(MakeTouch(1, -1f, -1f, TouchPhase.Moved), MakeTouch(2, 3f, 3f, TouchPhase.Began));
		Wait(0.3f);
		Near(new Vector3(-1f, -1f, 3f), stalker.transform.position);
		Engine.SetTouches(MakeTouch(1, -1f, -1f, TouchPhase.Ended), MakeTouch(2, 3f, 3f, TouchPhase.Stationary));
		Wait(0.3f);
		// Once finger 1 has ended, the stalker goes to finger 2's point.
		Near(new Vector3(3f, 3f, 3f), stalker.transform.position);
	}

	[Fact]
	public void G10_ProgressBarScalesToItsEndAndClamps()
	{
		C_ProgressBar bar = new GameObject("Bar").AddComponent<C_ProgressBar>();
		bar.transform.position = new Vector3(5f, 0f, 0f);
		bar.progressBar = new GameObject("Fill").transform;
		bar.progressBar.parent = bar.transform;
		bar.progressBar.localPosition = new Vector3(-2f, 0f, 0f);
		bar.endPoint = new GameObject("End").transform;
		bar.endPoint.parent = bar.transform;
		bar.endPoint.localPosition = new Vector3(2f, 0f, 0f);
		bar.UpdateProgressBar(0.25f);
		// Fill and end are 4 units apart, so a progress of 0.25 gives an x scale of 1, and y and z
		// stay 1.
		Assert.Equal(new Vector3(1f, 1f, 1f), bar.progressBar.localScale);
		bar.UpdateProgressBar(2f);
		// A progress of 2 is held to 1, which gives the full x scale of 4.
		Assert.Equal(4f, bar.progressBar.localScale.x);
		bar.UpdateProgressBar(-1f);
		Assert.Equal(0f, bar.progressBar.localScale.x);
	}
}
