using UnityEngine;

namespace GameStuff
{
public class HighscoreUI : MonoBehaviour
{
	public SpriteText highscoreText;
	// this is generally for opponent high scores
	public int gameModeHighscore = -1;

	#region code

	// Use this for initialization
	void Start ()
	{
		// Refreshed at start and after each game setup. With -1 it shows the current mode's high
		// score.
		if(BaseGame.baseGame != null)
			BaseGame.baseGame.onSetupCallback += UpdateHighscoreUI;
		UpdateHighscoreUI();
	}
	
	protected void UpdateHighscoreUI()
	{
		highscoreText.text = string.Empty + BaseMetaGame.GetHighScore(gameModeHighscore);
	}
	#endregion
}
}
