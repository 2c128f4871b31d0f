/*
 * Runs one round of play as a state machine, moving _status from pre to inProgress and then to
 * defeated, victory, restarting or quitting. Each public request first checks the current status,
 * then may be deferred while paused, then runs its On* hook. Each hook fires the matching
 * delegate, notifies every registered BaseGameResponse in list order, and reports to BaseMetaGame.
 * Awake sets up the static instance, Start runs SetUp, and Update advances game time. Score
 * changes go through AddScore and SubstractScore, which report the applied delta to onScoreChange.
 */
using UnityEngine;
using System.Collections.Generic;




namespace GameStuff
{
	public class BaseGame : MonoBehaviour
	{
		#region Static Instance
		
		protected static BaseGame _baseGame;
		
		/// <summary>
		/// Returns the instance set in AssembleGame. If a caller reads it before this Awake has
		/// run, the scene is searched once and the result is cached.
		/// </summary>
		public static BaseGame baseGame
		{
			get
			{
				if( _baseGame == null )
				{
					_baseGame = Object.FindObjectOfType<BaseGame>();
				}
				
				return _baseGame;
			}
		}
			
		
		#endregion
     
        
		
		/// <summary>
		/// The responses told of each stage; a game may have none.
		/// </summary>
		protected List<BaseGameResponse> responses = new List<BaseGameResponse>();
		
		
		public enum GameStateChange { none, start, pause, unpause, pauseToggle, restart, defeat, victory, quit, next, }
		
		/// <summary>
		/// Holds only the first state change requested while paused. OnUnpause replays it once and
		/// then clears it.
		/// </summary>
		protected GameStateChange nextState = GameStateChange.none;
		
		
		protected GameStatus _status;
		
		public GameStatus status
		{
			get
			{
				return _status;
			}
		}
		
		
		public float scoreMultiplier = 1.0f;
		
		protected float _gameTime;
		
		public float gameTime
		{
			get
			{
				return _gameTime;
			}
		}
		
		
		protected int _score;
		
		public int score
		{
			get
			{
				return _score;
			}
			// Routes through AddScore or SubstractScore, so the stored score can differ from the
			// value assigned. With a multiplier of 2 and a score of 4, assigning 10 adds
			// (int)(6*2)=12, giving 16. Assigning the current value calls SubstractScore(0). Use
			// ForceSetScore for an exact value.
			set
			{
				if( value > _score )
				{
					AddScore( value -_score );
				}
				else
				{
					SubstractScore( _score -value );
				}
			}
		}
		
		public BaseIntDelegate onScoreChange;
		
		public bool lockScoreToGameplay = true;
		
		
		protected bool _paused;
		
		[HideInInspector]
		public bool gameplayPaused;
		
		public bool paused
		{
			get
			{
				// True if the game paused itself or gameplayPaused is set from outside. Only
				// _paused controls pause handling and the game clock.
				return ( _paused || gameplayPaused );
			}
		}
		
		public bool selfPaused
		{
			get
			{
				return ( _paused );
			}
		}
		
		public bool pauseInhibitsStateChange = true;
		/// <summary>
		/// Set while an unpause is pending. BaseGame.OnUnpause only acts when this is set, so
		/// completion callbacks that arrive late or more than once run the unpause at most once.
		/// </summary>
		protected bool awaitingUnpause;
		
		/// <summary>
		/// When a subclass returns true, the game clock keeps running even while the game is
		/// self-paused.
		/// </summary>
		protected virtual bool WaitingOnGame ()
		{
			return false;
		}
		
		
		
		public bool defeatOnQuit = true;
		
		
		protected virtual bool NextAllowed()
		{
			return true;
		}
		
		
		public BaseDelegate onSetupCallback;
		public BaseDelegate onStartCallback;
		public BaseDelegate onPauseCallback;
		public BaseDelegate onUnpauseCallback;
		public BaseDelegate onVictoryCallback;
		public BaseDelegate onDefeatCallback;
		public BaseDelegate onRestartCallback;
		public BaseDelegate onQuitCallback;
		public BaseDelegate onNextCallback;
		
		
		void Awake()
		{
			AssembleGame();
		}
		
		/// <summary>
		/// Start runs after the Awake of the objects loaded with the scene, so responses that
		/// register in their own Awake receive OnSetup.
		/// </summary>
		void Start()
		{
			SetUp();
		}
		
		
		public void AddResponse( BaseGameResponse response )
		{
			if( responses == null )
			{
				responses = new List<BaseGameResponse>();
			}
			
			responses.Add( response );
		}
		
		public void RemoveResponse( BaseGameResponse response )
		{
			responses.Remove( response );
		}
		
		
		/// <summary>
		/// Sets the cached static instance to this component, replacing any object found earlier by
		/// the lazy getter.
		/// </summary>
		protected virtual void AssembleGame()
		{
			_baseGame = this;
			
			_status = GameStatus.pre;
		}
		
		protected virtual void SetUp()
		{
			if( _status == GameStatus.quitting )
			{
				return;
			}
			
			_status = GameStatus.pre;
			
			BaseMetaGame.SetupGameplay();
			
			if( onSetupCallback != null )
			{
				onSetupCallback();
			}
			
			for( int i = 0; i < responses.Count; i++ )
			{
				responses[ i ].OnSetup();
			}
		}
		
		
		public void StartGame()
		{
			if( _status == GameStatus.quitting )
			{
				return;
			}
			
			if( AttemptStateChange( GameStateChange.start ) )
			{
				return;
			}
			
			OnStart();
		}
		
		protected virtual void OnStart()
		{
			if( onStartCallback != null )
			{
				onStartCallback();
			}
			
			for( int i = 0; i < responses.Count; i++ )
			{
				responses[ i ].OnStart( );
			}
			
			// Status becomes inProgress only after the callbacks and responses run, so Defeat or
			// Victory called from inside them returns early.
			_status = GameStatus.inProgress;
			
			BaseMetaGame.StartedGameplay();
		}
		
		
		public void PauseGame()
		{
			if( _status != GameStatus.inProgress )
			{
				return;
			}
			
			if( !_paused )
			{
				OnPause();
			}
		}
		
		protected virtual void OnPause()
		{
			_paused = true;
			
			if( onPauseCallback != null )
			{
				onPauseCallback();
			}
			
			for( int i = 0; i < responses.Count; i++ )
			{
				responses[ i ].OnPause();
			}
		}
		
		
		public void UnpauseGame()
		{
			if( _status == GameStatus.quitting )
			{
				return;
			}
			
			if( _paused )
			{
				awaitingUnpause = false;
				
				// Each response receives OnUnpause as its completion callback. If any response
				// returns true, the unpause waits for that response to call back. The first
				// callback to arrive completes the unpause.
				for( int i = 0; i < responses.Count; i++ )
				{
					if( responses[ i ].OnUnpause( OnUnpause ) )
					{
						awaitingUnpause = true;
					}
				}
				
				// No response deferred, so the flag is set just so the guard in OnUnpause lets
				// this direct call through.
				if( !awaitingUnpause )
				{
					awaitingUnpause = true;
					
					OnUnpause();
				}
			}
		}
		
		protected virtual void OnUnpause()
		{
			if( !awaitingUnpause )
			{
				return;
			}
			
			awaitingUnpause = false;
			
			_paused = false;
			
			if( onUnpauseCallback != null )
			{
				onUnpauseCallback();
			}
			
			// Replays the deferred change now that _paused is false, so AttemptStateChange lets it
			// through this time.
			switch( nextState )
			{
			case GameStateChange.start:
				StartGame();
				break;
				
			case GameStateChange.defeat:
				Defeat();
				break;
				
			case GameStateChange.victory:
				Victory();
				break;
				
			case GameStateChange.restart:
				RestartGame();
				break;
			}
			
			nextState = GameStateChange.none;
		}
		
		
		public void TogglePauseGame()
		{
			if( _paused )
			{
				UnpauseGame();
			}
			else
			{
				PauseGame();
			}
		}
		
		
		/// <summary>
		/// Returns true when the caller must stop because the game is paused and pauses block
		/// changes. Later requests while one is already queued are dropped, but they still return
		/// true.
		/// </summary>
		protected bool AttemptStateChange( GameStateChange stateChange )
		{
			if( _paused && pauseInhibitsStateChange )
			{
				if( nextState == GameStateChange.none )
				{
					nextState = stateChange;
				}
				
				return true;
			}
			
			return false;
		}
		
		
		public void Defeat()
		{
			if( _status != GameStatus.inProgress )
			{
				return;
			}
			
			if( AttemptStateChange( GameStateChange.defeat ) )
			{
				return;
			}
			
			_status = GameStatus.defeated;
			
			OnDefeat();
		}
		
		protected virtual void OnDefeat()
		{
			if( onDefeatCallback != null )
			{
				onDefeatCallback();
			}
			
			for( int i = 0; i < responses.Count; i++ )
			{
				responses[ i ].OnDefeat();	
			}
			
			FunctionalDefeat();
		}
		
		protected virtual void FunctionalDefeat()
		{
			BaseMetaGame.DefeatedGameplay();	
		}
		
		
		public void Victory()
		{
			if( _status != GameStatus.inProgress )
			{
				return;
			}
			
			if( AttemptStateChange( GameStateChange.victory ) )
			{
				return;
			}
			
			_status = GameStatus.victory;
			
			OnVictory();
		}
		
		protected virtual void OnVictory()
		{
			if( onVictoryCallback != null )
			{
				onVictoryCallback();
			}
			
			for( int i = 0; i < responses.Count; i++ )
			{
				responses[ i ].OnVictory();	
			}
			
			BaseMetaGame.VictoryGameplay();
		}
		
		
		public void RestartGame()
		{
			if( _status == GameStatus.restarting )
			{
				return;
			}
			
			if( AttemptStateChange( GameStateChange.restart ) )
			{
				return;
			}
			
			// A restart from active play records a defeat with BaseMetaGame without running the
			// defeat callbacks or responses. QuitGame and NextGame do the same.
			if( _status == GameStatus.inProgress )
			{
				FunctionalDefeat();
			}
			
			_status = GameStatus.restarting;
			
			OnRestart();
		}
		
		protected virtual void OnRestart()
		{
			if( onRestartCallback != null )
			{
				onRestartCallback();
			}
			
			for( int i = 0; i < responses.Count; i++ )
			{
				responses[ i ].OnRestart();
			}
			
			BaseMetaGame.RestartedGameplay();
		}
		
		
		public void QuitGame()
		{
			if( _status == GameStatus.quitting )
			{
				return;
			}
			
			if( _status == GameStatus.inProgress && defeatOnQuit )
			{
				FunctionalDefeat();
			}
			
			_status = GameStatus.quitting;
			
			OnQuit();
		}
		
		protected virtual void OnQuit()
		{
			if( onQuitCallback != null )
			{
				onQuitCallback();
			}
			
			for( int i = 0; i < responses.Count; i++ )
			{
				responses[ i ].OnQuit();
			}
			
			BaseMetaGame.QuitGameplay();
		}
		
		
		public void NextGame()
		{
			if( _status == GameStatus.quitting )
			{
				return;
			}
			
			if( !NextAllowed() )
			{
				return;
			}
			
			if( _status == GameStatus.inProgress )
			{
				FunctionalDefeat();
			}
			
			// Setting the status to quitting makes later SetUp, StartGame, UnpauseGame, QuitGame
			// and NextGame calls return early.
			_status = GameStatus.quitting;
			
			OnNext();
		}
		
		protected virtual void OnNext()
		{
			if( onNextCallback != null )
			{
				onNextCallback();
			}
			
			for( int i = 0; i < responses.Count; i++ )
			{
				responses[ i ].OnNext();
			}
			
			BaseMetaGame.NextGameplay();
		}
		
		
		void Update()
		{
			GameUpdate();
		}
		
		protected virtual void GameUpdate()
		{
			if( _status == GameStatus.inProgress )
			{
				// Checks only _paused, so gameplayPaused alone does not stop the clock.
				if( !_paused || WaitingOnGame() )
				{
					_gameTime += Time.deltaTime;
				}
			}
		}
		
		
		
		public virtual int AddScore( int add )
		{
			// While locked, score changes outside active play are ignored and 0 is returned.
			if( lockScoreToGameplay && _status != GameStatus.inProgress )
			{
				return 0;
			}
			
			// The cast truncates toward zero: 5 at a multiplier of 1.5 gives 7, and 1 at 0.5 gives
			// 0. The multiplied amount is both applied and returned.
			add = (int)( add * scoreMultiplier );
			
			_score += add;
			
			if( onScoreChange != null )
			{
				onScoreChange( add );
			}
			
			return add;
		}
		
		public virtual int SubstractScore( int sub )
		{
			if( lockScoreToGameplay && _status != GameStatus.inProgress )
			{
				return 0;
			}
			
			// The multiplier is not applied here. The amount is clamped so the score never drops
			// below zero: with a score of 10, subtracting 15 removes 10. The returned value is
			// negative.
			sub = Mathf.Min( sub, _score );
			
			_score -= sub;
			
			if( onScoreChange != null )
			{
				onScoreChange( -sub );
			}
			
			return -sub;
		}
		
		/// <summary>
		/// Skips the gameplay lock and the multiplier, and reports a delta of 0 to listeners.
		/// </summary>
		public virtual void ForceSetScore( int set )
		{
			_score = set;
			
			if( onScoreChange != null )
			{
				onScoreChange( 0 );
			}
		}
		
		
	}
}
