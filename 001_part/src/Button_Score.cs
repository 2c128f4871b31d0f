/*
 * Releasing a left click adds scoreChange through a popup at the collider's top edge, or straight
 * to the game score when there are no popups.
 */
using UnityEngine;
using Buttons2D;

public class Button_Score: Button2DResponse
{
	public int scoreChange;

	public override void OnLeftClickUp()
	{
		if(ScorePopupManager.popUps != null)
		{
			ScorePopupManager.popUps.AddScore(scoreChange, transform.position + Vector3.up * (button.GetComponent<Collider2D>().bounds.size.y/2));
		}
		else
		{
			GameStuff.BaseGame.baseGame.score+=scoreChange;
		}
	}

}
