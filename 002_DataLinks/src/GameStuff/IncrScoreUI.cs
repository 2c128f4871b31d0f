using UnityEngine;

namespace GameStuff
{
// simple ui for showing current score
public class IncrScoreUI : IncrValueUI
{
	// this is generally for opponent high scores
	public int gameModeHighscore = -1;

	///////////////
	//
	// Events

	void Start()
	{
		// Value, shown value and final value start equal, so the first display matches the score.
		value = BaseMetaGame.GetGameScore(gameModeHighscore);
		showValue = value;
		showFinalValue = showValue;
		showText.text = string.Empty + showFinalValue;

		if(BaseGame.baseGame != null)
		{
			BaseGame.baseGame.onScoreChange += ScoreChanged;
			BaseGame.baseGame.onSetupCallback += OnGameSetup;
		}
	}
	
	protected void OnGameSetup()
	{
		// The change amount is ignored. The score is always reread.
		ScoreChanged(0);
	}

	protected void ScoreChanged(int change)
	{
		value = BaseMetaGame.GetGameScore(gameModeHighscore);
	}
}
}
