/*
 * Shows the game's move count in a text sprite, set at start and refreshed on every onMovesChange
 * event.
 */
using UnityEngine;

namespace CardGame
{
	public class CardMovesUI : MonoBehaviour 
	{
		public SpriteText movesText;
		
		void Start () 
		{
			CardBaseGame.baseCardGame.onMovesChange += OnMovesChange;
			movesText.text = "" + CardBaseGame.baseCardGame.moves;
		}
		
		protected void OnMovesChange()
		{
			movesText.text = "" + CardBaseGame.baseCardGame.moves;
		}
	}
}
