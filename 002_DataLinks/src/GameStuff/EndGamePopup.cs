using UnityEngine;

namespace GameStuff
{
// simple component used for updating text fields on game end with game results

public class EndGamePopup : MonoBehaviour
{
	public enum UpdateOn
	{
		both,
		victory,
		defeat
	}
	public UpdateOn updateOn = UpdateOn.both;
	
	// updated time
	public SpriteText timeText;
	
	// updated score
	public SpriteText scoreText;
		
	// updated highscore
	public SpriteText highscoreText;
		
	// on game end, always set this activation
	public Activators.Activation 	onResetHighscoreRecord;
		
	// if there is a new highscore, set this activation (after the one above)
	public Activators.Activation	onHighscoreRecord;

	#region code

	public SpriteText progressionIndexText;
	public SpriteText progressionIndexHighText;

	public GameSounds.GameSound playOnEnd;
	public float soundDelay;
	protected float soundDelayLeft;

	// register for game callbacks
	void Awake()
	{
		// Requires BaseGame.baseGame to exist at Awake. Registering here hooks the callbacks
		// before any Start code runs.
		BaseGame.baseGame.onSetupCallback += SetupCallback;
		BaseGame.baseGame.onVictoryCallback += VictoryCallback;
		BaseGame.baseGame.onDefeatCallback += DefeatCallback;
	}

	protected void SetupCallback()
	{
		// Shown 1-based: index 0 displays "1".
		if(progressionIndexText != null)
			progressionIndexText.text = string.Empty + (BaseMetaGame.GetMetaProgressIndex() + 1);

		if(progressionIndexHighText != null)
			progressionIndexHighText.text = string.Empty + (BaseMetaGame.GetMetaProgressHighIndex() + 1);
	}
	
	// called when we win
	protected void VictoryCallback()
	{
		// Both, the default, updates on victory and on defeat.
		if(updateOn != UpdateOn.defeat)
		{
			EndGame();
			EndGameVictory();
		}
	}
	
	// called when we die
	protected void DefeatCallback()
	{
		if(updateOn != UpdateOn.victory)
		{
			EndGame();
			EndGameDefeat();
		}
	}

	protected virtual void EndGame()
	{
		if(timeText != null)
			timeText.text = GameUtility.TimeString(BaseMetaGame.GetGameTime(), true);

		if(scoreText != null)
			scoreText.text = string.Empty + BaseMetaGame.GetGameScore();
	
		if(highscoreText != null)
			highscoreText.text = string.Empty + BaseMetaGame.GetHighScore();

		// The reset activation always runs first, so the record activation can override it.
		onResetHighscoreRecord.Activate(null);

		// Strictly greater: a score equal to the high score is not a record.
		if(BaseMetaGame.GetGameScore() > BaseMetaGame.GetHighScore())
			onHighscoreRecord.Activate(null);

		// A positive delay is counted down in Update. Zero or less plays at once.
		if(soundDelay > 0f)
		{
			soundDelayLeft = soundDelay;
		}
		else
		{
			PlaySound();
		}
	}
	
	protected virtual void EndGameVictory()
	{

	}
	
	protected virtual void EndGameDefeat()
	{

	}

	void Update()
	{
		if(soundDelayLeft > 0f)
		{
			soundDelayLeft -= Time.deltaTime;
			if(soundDelayLeft <= 0f)
			{
				PlaySound();
			}
		}
	}

	protected virtual void PlaySound()
	{
		if(playOnEnd != null)
		   playOnEnd.Play();
	}
	#endregion
}

}
