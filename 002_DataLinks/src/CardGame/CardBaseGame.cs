using UnityEngine;
using GameStuff;

namespace CardGame
{
	/// <summary>
	/// The BaseGame of a card game, counting the player's moves.
	/// </summary>
	public class CardBaseGame : BaseGame 
	{
		public static CardBaseGame baseCardGame{
			get{ return baseGame as CardBaseGame; }
		}
		
		public BaseDelegate onMovesChange;
		
		protected int _moves;
		
		public int moves{
			get{ return _moves; }
			set
			{
				_moves = value;
				if (onMovesChange != null)
					onMovesChange();
			}
		}
	}
}
