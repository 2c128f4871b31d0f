/*
 * Drives a small level game and its menu through the xUnit engine host and checks what the player
 * would see. Load registers the menu scene and the two level scenes, each built from code, and
 * then loads one of them. Menu and Level both start with Common, so every scene gets its own
 * camera, button manager, debug switches, data link and transition animator. The tests read the
 * fields that the scene builders fill in: the Record log, the SpriteTexts and the static game and
 * manager instances. Reload relaunches the engine on the same save folder, so persisted progress
 * is read back from disk.
 */
using System.Collections.Generic;
using UnityEngine;
using DataLinks;
using GameLevels;
using GameStuff;
using Xunit;

public class GameFlowTests : EngineTest
{
	/// <summary>
	/// Adds one entry to log for each game stage callback, so a test can assert which stages ran
	/// and in what order.
	/// </summary>
	public class Record : BaseGameResponse
	{
		public List<string> log = new List<string>();
		public override void OnSetup() { log.Add("setup"); }
		public override void OnStart() { log.Add("start"); }
		public override void OnPause() { log.Add("pause"); }
		public override void OnVictory() { log.Add("victory"); }
		public override void OnDefeat() { log.Add("defeat"); }
		public override void OnQuit() { log.Add("quit"); }
	}

	Record record;
	SpriteText scoreText, timeText, progressText, highText, endText, runScoreText, runTimeText;

	/// <summary>
	/// Registers all three scenes on every call, because Relaunch empties the engine and drops
	/// scenes registered earlier.
	/// </summary>
	void Load(string scene)
	{
		Engine.AddScene("Menu", Menu);
		Engine.AddScene("L1", Level);
		Engine.AddScene("L2", Level);
		Application.LoadLevel(scene);
		Engine.Step(frame);
	}

	void Reload()
	{
		Relaunch();
		Load("Menu");
	}

	static void Common()
	{
		Stand();
		CoreDebug debug = new GameObject("CoreDebug").AddComponent<CoreDebug>();
		debug.debugEnabled = debug.gameplayCheatsEnabled = true;
		new GameObject("DataLink").AddComponent<DataLink>().gameObject.AddComponent<DataLinkAnalytics>();
		// The two 0.2-second clips send CloseAnimationComplete and OpenAnimationComplete when they
		// end, so a scene change takes several frames and the tests wait past it.
		SceneTransitioner transitioner = new GameObject("Transitioner").AddComponent<SceneTransitioner>();
		transitioner.transitionAnimator = transitioner.gameObject.AddComponent<Animator>();
		transitioner.transitionAnimator.AddClip("Close", true, 0.2f, "CloseAnimationComplete");
		transitioner.transitionAnimator.AddClip("Close", false, 0.2f, "OpenAnimationComplete");
	}

	void Menu()
	{
		Common();
		BaseMetaGame meta = new GameObject("Meta").AddComponent<BaseMetaGame>();
		meta.mainMenuScene = "Menu";
		GameMode_Levels levels = meta.gameObject.AddComponent<GameMode_Levels>();
		GameMode_SRLevels run = meta.gameObject.AddComponent<GameMode_SRLevels>();
		// Both modes return to Menu. GameModeButton index 1 picks the score run because it is
		// added second.
		levels.startingModeScene = run.startingModeScene = "Menu";
		run.savePlaythrough = true;
		meta.AddGameMode(levels);
		meta.AddGameMode(run);
		LevelChapter chapter = new LevelChapter() { levels = new List<Level>() };
		foreach (string scene in new[] { "L1", "L2" })
		{
			// Only L1 starts unlocked; L2 has to be unlocked by completing L1.
			chapter.levels.Add(new Level() { levelScene = scene, basicData = new LevelData() { unlocked = scene == "L1" } });
		}
		new GameObject("Levels").AddComponent<LevelManager>().chapters.Add(chapter);
		Button("RunButton", null, 0f, -3f, 0).gameObject.AddComponent<GameModeButton>().gameModeIndex = 1;
		GameCompletionUI completion = new GameObject("Completion").AddComponent<GameCompletionUI>();
		completion.completionScoreText = runScoreText = Text(new GameObject("RunScore"));
		completion.completionTimeText = runTimeText = Text(new GameObject("RunTime"));
	}

	void Level()
	{
		Common();
		record = new GameObject("Record").AddComponent<Record>();
		new GameObject("Game").AddComponent<BaseGame>();
		GameButton("StartButton", -3f, BaseGame.GameStateChange.start);
		// gameInProgressOnly makes WinButton refuse clicks before Start and after the game ends,
		// as F5 asserts.
		GameButton("WinButton", -1f, BaseGame.GameStateChange.victory).gameInProgressOnly = true;
		GameButton("NextButton", 1f, BaseGame.GameStateChange.next);
		new GameObject("Esc").AddComponent<EscInput>();
		new GameObject("Cheats").AddComponent<BaseCheats>();
		scoreText = new GameObject("Score").AddComponent<IncrScoreUI>().showText = Text(null);
		timeText = new GameObject("Time").AddComponent<GameTimeUI>().showText = Text(null);
		progressText = new GameObject("Progress").AddComponent<MetaProgressUI>().progressText = Text(null);
		highText = new GameObject("High").AddComponent<HighscoreUI>().highscoreText = Text(null);
		endText = new GameObject("End").AddComponent<EndGamePopup>().scoreText = Text(null);
		GameObject popup = Engine.NewAsset("Popup");
		ScorePopup scorePopup = popup.AddComponent<ScorePopup>();
		scorePopup.text = Text(popup);
		// With a lifetime of 1 second, F5's 1.5-second wait is long enough for the popup to be
		// pooled away.
		scorePopup.lifeTime = 1f;
		scorePopup.constantVelocity = Vector3.up;
		new GameObject("Popups").AddComponent<ScorePopupManager>().poolPrefab = popup;
	}

	static GameButton GameButton(string name, float x, BaseGame.GameStateChange change)
	{
		GameButton button = Button(name, null, x, -3f, 0).gameObject.AddComponent<GameButton>();
		button.gameStateChange = change;
		return button;
	}

	static BaseGame game
	{
		get { return BaseGame.baseGame; }
	}

	// Starts the loaded level, scores and wins it; returns its time.
	static float Play(int score)
	{
		Click("StartButton");
		game.AddScore(score);
		Wait(1f);
		Click("WinButton");
		return game.gameTime;
	}

	static void StartLevel(int index)
	{
		LevelManager.manager.StartLevel(LevelManager.manager.currentChapter.GetLevel(index));
		// 0.6 seconds covers the closing and opening transitions plus the first frames of the new
		// scene.
		Wait(0.6f);
	}

	[Fact]
	public void F5_GameButtonsRunTheStagesAndTheTextsFollow()
	{
		Load("L1");
		Assert.Equal(GameStatus.pre, game.status);
		Assert.False(Program.Click("WinButton", 1));
		Click("StartButton");
		game.scoreMultiplier = 2f;
		// With the multiplier at 2, a 5 point popup reads "+10", and the score text later shows
		// 10.
		ScorePopupManager.popUps.AddScore(5, Vector3.zero);
		ScorePopup popup = Object.FindObjectOfType<ScorePopup>();
		Assert.Equal("+10", popup.text.text);
		Assert.Single(Object.FindObjectsOfType<ScorePopupManager>());
		Wait(1.5f);
		Assert.False(popup.gameObject.activeSelf);
		Assert.Equal("10", scoreText.text);
		Assert.Equal("0:01", timeText.text);
		Click("WinButton");
		Assert.Equal(GameStatus.victory, game.status);
		Assert.Equal("10", endText.text);
		Assert.False(Program.Click("WinButton", 1));
		Assert.Equal(new[] { "setup", "start", "victory" }, record.log);
	}

	[Fact]
	public void PausedGameHoldsAVictoryUntilUnpauseAndEscapeThenQuits()
	{
		Load("L1");
		Click("StartButton");
		Program.Key(KeyCode.Escape);
		Assert.True(game.selfPaused);
		float time = game.gameTime;
		// Victory and then Defeat while paused; once unpaused the status is victory, so only the
		// first result is kept.
		game.Victory();
		game.Defeat();
		Wait(1f);
		Assert.Equal(GameStatus.inProgress, game.status);
		// gameTime stands still for the whole one-second pause.
		Assert.Equal(time, game.gameTime);
		Program.Key(KeyCode.Escape);
		Assert.Equal(GameStatus.victory, game.status);
		Program.Key(KeyCode.Escape);
		Assert.Equal(GameStatus.quitting, game.status);
		Assert.Equal(new[] { "setup", "start", "pause", "victory", "quit" }, record.log);
	}

	[Fact]
	public void ScoreTakesTheMultiplierAndIsLockedOutsidePlay()
	{
		Load("L1");
		Assert.Equal(0, game.AddScore(5));
		Click("StartButton");
		game.scoreMultiplier = 1.5f;
		// 3 times 1.5 is 4.5 and is cut down to 4. Subtracting 10 from 4 returns -4, so the score
		// stops at 0; adding 2 then gives 3, the final score.
		Assert.Equal(4, game.AddScore(3));
		Assert.Equal(-4, game.SubstractScore(10));
		game.AddScore(2);
		game.Victory();
		Assert.Equal(0, game.AddScore(5));
		ScorePopupManager.popUps.AddScore(5, Vector3.zero);
		Assert.Null(Object.FindObjectOfType<ScorePopup>());
		Assert.Equal(3, game.score);
	}

	[Fact]
	public void CheatWinsOnlyWhileShiftIsHeld()
	{
		// The cheat key only answers in a debug build, so this flag is set before the scene loads.
		Debug.isDebugBuild = true;
		Load("L1");
		Click("StartButton");
		Program.Key(KeyCode.O);
		Assert.Equal(GameStatus.inProgress, game.status);
		Engine.KeyDown(KeyCode.LeftShift);
		Program.Key(KeyCode.O);
		Assert.Equal(GameStatus.victory, game.status);
	}

	[Fact]
	public void F6_ModeButtonRunsAScoreRunThroughTheLevelsAndKeepsItsTotals()
	{
		Load("Menu");
		Click("RunButton");
		GameMode_SRLevels run = BaseMetaGame.GetGameModeType<GameMode_SRLevels>();
		Assert.NotNull(run);
		StartLevel(0);
		float time = Play(10);
		Assert.Equal(10, run.scoreRunData.score);
		Click("NextButton");
		Wait(0.6f);
		Assert.Equal("L2", Application.loadedLevelName);
		// The progress text shows 2 once the run has reached the second level.
		Assert.Equal("2", progressText.text);
		time += Play(20);
		Click("NextButton");
		Wait(0.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("30", runScoreText.text);
		Assert.Equal(GameUtility.TimeString(time, true), runTimeText.text);
		// The run totals go to the completion texts, and the live score in scoreRunData returns to
		// 0.
		Assert.Equal(0, run.scoreRunData.score);

		Reload();
		ScoreRunData data = DataPersist.DataPersistence.GetDataFile<ScoreRunData>();
		Assert.Equal(30, data.lastScore);
		Assert.Equal(time, data.lastTime, 3);
		// After the reload, the last run's score and time are kept and the level index is back at
		// 0.
		Assert.Equal(0, data.levelIndex);
	}

	[Fact]
	public void CompletingALevelUnlocksTheNextAndKeepsTheBestScoreAcrossAReload()
	{
		Load("Menu");
		Assert.IsType<GameMode_Levels>(BaseMetaGame.metaGame.currentGameMode);
		StartLevel(0);
		Play(30);
		Click("NextButton");
		Wait(0.6f);
		Assert.Equal("L2", Application.loadedLevelName);

		Reload();
		List<Level> levels = LevelManager.manager.currentChapter.levels;
		Assert.Equal(30, levels[0].basicData.highScore);
		Assert.True(levels[0].completed && levels[1].IsPlayable());
		StartLevel(0);
		Assert.Equal("30", highText.text);
		Play(10);
		Reload();
		// The saved high score stays 30 after a later win that scores only 10.
		Assert.Equal(30, LevelManager.manager.currentChapter.levels[0].basicData.highScore);

		// The last level completes the chapter; the menu announces it without a score run.
		StartLevel(1);
		Play(10);
		Click("NextButton");
		Wait(0.6f);
		Assert.Equal("Menu", Application.loadedLevelName);
		// No score run was played, so the completion score text stays empty.
		Assert.Equal(string.Empty, runScoreText.text);
	}
}
