using UnityEngine;

namespace GameStuff
{
// simple ui for showing current game time
public class GameTimeUI : MonoBehaviour
{
	public SpriteText showText;
	public bool twoDigitMinutes = false;
	// this is generally for opponent high scores
	public int gameModeHighscore = -1;

	///////////////
	//
	// Events

	void Start()
	{
		if(BaseGame.baseGame != null)
			BaseGame.baseGame.onSetupCallback += UpdateGameTimeUI;
		UpdateGameTimeUI();
	}

	void Update()
	{
		// Refreshes every frame only while in progress. The setup callback covers the reset before
		// play.
		if(BaseGame.baseGame != null &&
		   BaseGame.baseGame.status == GameStatus.inProgress)
		{
			UpdateGameTimeUI();
		}
	}

	///////////////
	//
	// Component Methods

	protected void UpdateGameTimeUI()
	{
		// -1 shows the current mode's time.
		showText.text = GameUtility.TimeString(BaseMetaGame.GetGameTime(gameModeHighscore), twoDigitMinutes);
	}
}
}
