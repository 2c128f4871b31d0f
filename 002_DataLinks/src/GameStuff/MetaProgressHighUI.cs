/*
 * Shows the high meta progress index of the current mode, or of mode gameModeHighscore, as a
 * one-based number, refreshed at Start and on each setup.
 */
using UnityEngine;

namespace GameStuff
{
public class MetaProgressHighUI : MonoBehaviour
{
	public SpriteText progressText;
	public int minLength = 0;
	// this is generally for opponent high scores
	public int gameModeHighscore = -1;

	#region code

	// Use this for initialization
	void Start ()
	{
		if(BaseGame.baseGame != null)
			BaseGame.baseGame.onSetupCallback += UpdateMetaProgressUI;
		UpdateMetaProgressUI();
	}
	
	protected void UpdateMetaProgressUI()
	{
		// Zero-padded to minLength: index 4 with minLength 3 shows 005.
		string str = string.Empty + (BaseMetaGame.GetMetaProgressHighIndex(gameModeHighscore) + 1);
		while(str.Length < minLength) str = "0" + str;
		progressText.text = str;
	}
	#endregion
}
}
