/*
 * Keeps one game-wide object that owns a list of game modes, tracks which one is current, and
 * remembers the menu scene to return to. The first instance to wake becomes the static metaGame
 * and survives scene loads, and later copies destroy themselves. Starting a mode records the menu
 * scene and hands control to the mode. Exiting clears the mode and transitions to the remembered
 * menu scene or mainMenuScene. Static accessors pass queries and gameplay events to the current
 * mode, or to a mode picked by index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameStuff
{
// simple meta-game for handling multiple scenes and transitions

public class BaseMetaGame : MonoBehaviour
{
	public bool dontLoadCurrentGameModeScene;
	public string mainMenuScene;
	public bool useLastMenuScene = true;

	/// <summary>
	/// Set only by the first instance in MetaGameAwake and null until then, so the static accessors
	/// check it first.
	/// </summary>
	protected static BaseMetaGame _metaGame;
	public static BaseMetaGame metaGame { get { return _metaGame; } }

	[SerializeField]
	protected List<BaseMetaGameMode> gameModes;
	public int gameModeCount { get { return gameModes != null ? gameModes.Count : 0; } }

	public BaseMetaGameMode currentGameMode;

	protected string lastMenuScene;

	///////////////
	//
	// Component States

	// access a current game mode
	public BaseMetaGameMode GetGameMode(int i)
	{
		// Out-of-range indices such as -1 give null rather than throwing.
		if(i >= 0 && i < gameModes.Count)
		   return gameModes[i];
		return null;
	}

	// access the current game mode as the specific type
	// returns null if current game mode is not of specified type
	static public T GetGameModeType<T>() where T : BaseMetaGameMode
	{
		if(_metaGame != null)
			return ConvertGameModeType<T>(_metaGame.currentGameMode);
		return null;
	}

	// gets a specific game mode as the specific type, even if not current mode
	// returns null if specified game mode is not of specified type
	static public T GetGameModeType<T>(int i) where T : BaseMetaGameMode
	{
		if(_metaGame != null)
		{
			BaseMetaGameMode mode = _metaGame.GetGameMode(i);
			// An out-of-range index falls back to the current mode, so index -1 behaves like the
			// overload without an index.
			if(mode == null) mode = _metaGame.currentGameMode;
			return ConvertGameModeType<T>(mode);
		}
		return null;
	}

	// only converts type if possible
	protected static T ConvertGameModeType<T>(BaseMetaGameMode mode) where T : BaseMetaGameMode
	{
		if(mode != null && GameUtility.IsOfType(mode, typeof(T)))
		   return (T)mode;
		return null;
	}

	///////////////
	//
	// Events

	// called on Awake
	void Awake()
	{
		MetaGameAwake();
	}
	
	// internal methods called by the component (if not complex)
	protected void MetaGameAwake()
	{
		// only first online game will persist
		if(_metaGame == null)
		{
			// set global instance
			_metaGame = this;

			// Records the scene the metagame first woke in as the menu to return to on exit.
			lastMenuScene = Application.loadedLevelName;

			// persist game across scenes
			DontDestroyOnLoad(gameObject);
		}
		// if multiple, destory self
		else Destroy(gameObject);
	}

	// called on Start
	void Start()
	{
		MetaGameStart();
	}

	// internal methods called by the component (if not complex)
	protected void MetaGameStart()
	{
		string levelName = Application.loadedLevelName;

		if(currentGameMode != null)
		{
			StartGameMode(currentGameMode);
		}
		else
		{
			// With no mode preassigned, the first mode whose startingModeScene matches the loaded
			// scene is started, as when play begins directly in a mode scene.
			for(int i = 0; i < gameModes.Count; i++)
			{
				if(gameModes[i].startingModeScene == levelName)
				{
					StartGameMode(gameModes[i]);
					// StartGameMode has just stored this mode scene as the menu scene; clearing it
					// makes ExitGameMode use mainMenuScene instead.
					lastMenuScene = string.Empty;
					break;
				}
			}
		}

		// Unless CoreDebug.debug is set, the flag is cleared after the first start, so modes
		// started later do load their startingModeScene.
		if(!CoreDebug.debug)
		{
			dontLoadCurrentGameModeScene = false;
		}
	}

	///////////////
	//
	// Handle Game Mode Changes
	
	public void AddGameMode(BaseMetaGameMode gameMode)
	{
		if(gameModes == null)
		   gameModes = new List<BaseMetaGameMode>();
		gameModes.Add(gameMode);
	}

	public void StartGameMode(int i)
	{
		if(i >= 0 && i < gameModes.Count)
		{
			StartGameMode(gameModes[i]);
		}
	}

	public void StartGameMode(BaseMetaGameMode gameMode)
	{
		if(currentGameMode == null)
		{
			// Captured only when no mode is running, so switching straight from one mode to
			// another keeps the original menu scene.
			lastMenuScene = Application.loadedLevelName;
		}

		currentGameMode = gameMode;
		// The mode's StartGameMode now finds itself current and runs OnStartGameMode; when called
		// on a mode that is not current, it first routes back through here.
		currentGameMode.StartGameMode();
	}

	public void ExitGameMode()
	{
		if(currentGameMode != null)
		{
			BaseMetaGameMode gameMode = currentGameMode;
			// Cleared before calling the mode, because the mode's ExitGameMode calls back here
			// while it is still current; once cleared, it runs OnExitGameMode instead.
			currentGameMode = null;
			gameMode.ExitGameMode();
		}

		string sceneName = mainMenuScene;
		// An empty lastMenuScene, or useLastMenuScene off, sends the player to mainMenuScene.
		if(useLastMenuScene && lastMenuScene != string.Empty)
			sceneName = lastMenuScene;

		SceneTransitioner.transition.StartTransition(sceneName);
	}

	///////////////
	//
	// Quick Accessors to MetaGame State

	static public int GetMetaProgressIndex()
	{
		// Index -1 is never a list position, so GameModeByIndex resolves it to the current mode.
		return GetMetaProgressIndex(-1);
	}

	static public int GetMetaProgressIndex(int index)
	{
		BaseMetaGameMode mode = GameModeByIndex(index);
		if(mode != null)
			return mode.GetMetaProgressIndex();
		return 0;
	}

	static public int GetMetaProgressHighIndex()
	{
		return GetMetaProgressHighIndex(-1);
	}
	
	static public int GetMetaProgressHighIndex(int index)
	{
		BaseMetaGameMode mode = GameModeByIndex(index);
		if(mode != null) return mode.GetMetaProgressHighIndex();
		return 0;
	}

	static public int GetGameScore()
	{
		return GetGameScore(-1);
	}

	static public int GetGameScore(int index)
	{
		BaseMetaGameMode mode = GameModeByIndex(index);
		if(mode != null) return mode.GetGameScore();
		// With no mode to ask, the score comes straight from BaseGame, or is 0 without one.
		return BaseGame.baseGame != null ? BaseGame.baseGame.score : 0;
	}

	static public int GetHighScore()
	{
		return GetHighScore(-1);
	}

	static public int GetHighScore(int index)
	{
		BaseMetaGameMode mode = GameModeByIndex(index);
		if(mode != null) return mode.GetHighScore();
		return 0;
	}

	static public float GetGameTime()
	{
		return GetGameTime(-1);
	}

	static public float GetGameTime(int index)
	{
		BaseMetaGameMode mode = GameModeByIndex(index);
		if(mode != null) return mode.GetGameTime();
		return BaseGame.baseGame != null ? BaseGame.baseGame.gameTime : 0f;
	}

	///////////////
	//
	// Map to BaseMetaGameMode Methods

	static public BaseMetaGameMode GameModeByIndex(int index)
	{
		// Any index outside the list, including -1, resolves to the current mode, which may itself
		// be null.
		if(_metaGame != null)
		{
			if(index >= 0 && index < _metaGame.gameModes.Count)
			   return _metaGame.gameModes[index];
			else return _metaGame.currentGameMode;
		}
		return null;
	}

	static public bool GameIsInProgress()
	{
		if(_metaGame == null || _metaGame.currentGameMode == null) return false;
		return _metaGame.currentGameMode.GameIsInProgress();
	}

	static public void SetupGameplay()
	{
		// These forwarders do nothing when there is no metagame or no current mode.
		if(_metaGame != null && _metaGame.currentGameMode != null)
		   _metaGame.currentGameMode.SetupGameplay();
	}

	static public void StartedGameplay()
	{
		if(_metaGame != null && _metaGame.currentGameMode != null)
			_metaGame.currentGameMode.StartedGameplay();
	}

	static public void VictoryGameplay()
	{
		if(_metaGame != null && _metaGame.currentGameMode != null)
		   _metaGame.currentGameMode.VictoryGameplay();
	}

	static public void DefeatedGameplay()
	{
		if(_metaGame != null && _metaGame.currentGameMode != null)
		   _metaGame.currentGameMode.DefeatedGameplay();
	}

	static public void RestartedGameplay()
	{
		if(_metaGame != null && _metaGame.currentGameMode != null)
		   _metaGame.currentGameMode.RestartedGameplay();
	}

	static public void QuitGameplay()
	{
		if(_metaGame != null && _metaGame.currentGameMode != null)
		   _metaGame.currentGameMode.QuitGameplay();
	}

	static public void NextGameplay()
	{
		if(_metaGame != null && _metaGame.currentGameMode != null)
		   _metaGame.currentGameMode.NextGameplay();
	}
}

}
