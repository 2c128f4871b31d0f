using UnityEngine;

namespace GameStuff
{
// a handler for a game button that deals with metagame game mode start or exit
public class GameModeButton : Buttons2D.Button2DResponse
{
	public int gameModeIndex;

	#region code
	public override void OnLeftClickUp()
	{
		// Any index outside the mode list, for example -1, exits to the menu instead.
		if(gameModeIndex >= 0 &&
		   gameModeIndex < BaseMetaGame.metaGame.gameModeCount)
		{
			BaseMetaGame.metaGame.StartGameMode(gameModeIndex);
		}
		else BaseMetaGame.metaGame.ExitGameMode();
	}
	#endregion
}
}
