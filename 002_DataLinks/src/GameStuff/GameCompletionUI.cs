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

		// Only a score run (GameMode_ScoreRun) has a score and time to show; other modes leave them.
		GameMode_ScoreRun run = BaseMetaGame.GetGameModeType<GameMode_ScoreRun>();

		if(completionScoreText != null && run != null)
			completionScoreText.text = string.Empty + run.GetLastPlayScore();

		if(completionTimeText != null && run != null)
			completionTimeText.text = GameUtility.TimeString(run.GetLastPlayTime(), true);
	}
}
}
