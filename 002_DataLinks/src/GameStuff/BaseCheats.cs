/*
 * When CoreDebug.cheats is on, holding left Shift enables debug keys: O calls Victory on the
 * current game, X deletes saved data, and Q unlocks every level in the current chapter. Subclasses
 * add keys by overriding CheckCheatsUpdate.
 */
using UnityEngine;
using DataPersist;

namespace GameStuff
{
	public class BaseCheats : MonoBehaviour 
	{	
		private bool cheating;
		
		void Update()
		{	CheatUpdate(); }
		
		protected void CheatUpdate()
		{
			// Returning here also stops Shift tracking, so the cheating flag keeps its last value
			// while cheats are off.
			if(!CoreDebug.cheats)
			{	return; }
			
			if(Input.GetKeyDown(KeyCode.LeftShift))
			{
				cheating = true;
			}
			if(Input.GetKeyUp(KeyCode.LeftShift))
			{
				cheating = false;
			}
			
			if(cheating)
			{
				CheckCheatsUpdate();
			}
		}
		
		protected virtual void CheckCheatsUpdate()
		{
			if(Input.GetKeyDown(KeyCode.O) && BaseGame.baseGame != null)
			{
				BaseGame.baseGame.Victory();
			}
			
			if(Input.GetKeyDown(KeyCode.X))
			{
				DataPersistence.DeletePersistence();
			}
			
			if(Input.GetKeyDown(KeyCode.Q))
			{
				GameLevels.LevelChapter chapter = GameLevels.LevelManager.manager.currentChapter;
				if(chapter != null)
				{
					for(int i = 0; i < chapter.levels.Count; i++)
					{
						chapter.GetLevel(i).UnlockLevel();
					}
				}
			}
		}
	}
}
