/*
 * Pool of ScorePopup objects reached through the static popUps, which the last manager to wake
 * sets; AddScore changes the game score and shows the amount the game returns.
 */
using UnityEngine;

public class ScorePopupManager : ObjectPool
{
	public static ScorePopupManager popUps;
	
	void Awake()
	{
		PoolAwake();
		popUps = this;
	}
	
	public void AddScore(int score, Vector3 position)
	{
		if (score > 0)
			{ score = GameStuff.BaseGame.baseGame.AddScore(score); }
		else
			{ score = GameStuff.BaseGame.baseGame.SubstractScore(-score); }
		
		ShowScorePopup(score, position);
	}
	
	public void ShowScorePopup(int score, Vector3 position)
	{
		if (score != 0)
		{
			ScorePopup scorePopup = (ScorePopup)PullPoolObject();
			
			if (scorePopup != null)
				{ scorePopup.InitScore(score, position); }
		}
	}
}
