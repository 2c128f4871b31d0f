using UnityEngine;

namespace GameStuff
{
// component for handling when game completion is announcing
public class GameCompletionUI : MonoBehaviour
{
	public Activators.Activation onAnnounceCompletion;
	public SpriteText completionScoreText;
	public SpriteText completionTimeText;

	///////////////
	//
	// Events

	void Start()
	{
		// TryAnnounceGameCompletion clears the flag, so only the first checker after a completion
		// announces it.
		CheckCompletionUI();
	}

	///////////////
	//
	// Component Methods

	protected void CheckCompletionUI()
	{
		BaseMetaGameMode	currMode = BaseMetaGame.metaGame.currentGameMode;
		if(currMode != null && currMode.TryAnnounceGameCompletion())
			AnnounceCompletion();
	}
	
	protected virtual void AnnounceCompletion()
	{
		onAnnounceCompletion.Activate(null);

		// Expects the current mode to be a GameMode_ScoreRun. Otherwise run is null.
		GameMode_ScoreRun run = BaseMetaGame.GetGameModeType<GameMode_ScoreRun>();

		if(completionScoreText != null)
			completionScoreText.text = string.Empty + run.GetLastPlayScore();

		if(completionTimeText != null)
			completionTimeText.text = GameUtility.TimeString(run.GetLastPlayTime(), true);
	}
}
}
