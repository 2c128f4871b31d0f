using UnityEngine;
using GameStuff;

public class ExampleGameMode: BaseMetaGameMode
{
	protected int levelIndex;
	protected int highScore;


	protected override void OnStartGameMode()
	{
		//Reset all stuff to start of level
		levelIndex = 0;


	}

	public override int GetMetaProgressIndex()
	{
		// The index is reported from one, so level 0 shows as 1.
		return levelIndex+1;//for busy bar
	}

	public override int GetHighScore()
	{
		return highScore;
	}


	public override void VictoryGameplay()
	{
		//Check for high score, etc.
		if(BaseGame.baseGame.score > highScore)
		{
			highScore = BaseGame.baseGame.score;
		}
	}

	public override void QuitGameplay()
	{
		ExitGameMode();

	}

	public override void NextGameplay()
	{
		levelIndex++;
		// The same starting scene is reloaded for every level, so levelIndex must be kept by an
		// object that survives the scene load.
		Application.LoadLevel(startingModeScene);//use if each level is a unique scene, more comple in larger games
	}
}
