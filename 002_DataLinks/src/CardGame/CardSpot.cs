using UnityEngine;
using System.Collections.Generic;

namespace CardGame
{
	/// <summary>
	/// A place on the table where cards stack in order. A card lies stackOffset further per
	/// stackIndex than the spot: with (0, -0.3, -0.01) the third card is 0.6 lower.
	/// </summary>
	public class CardSpot : MonoBehaviour 
	{
		/// <summary>
		/// Every enabled spot, in the order they were enabled.
		/// </summary>
		public static List<CardSpot> spots = new List<CardSpot>();
		
		public Collider2D spotCollider;
		public Vector3 stackOffset = new Vector3(0, -0.3f, -0.01f);
		
		protected List<CardInstance> cards = new List<CardInstance>();

		void Awake()
		{
			if (spotCollider == null)
				spotCollider = GetComponent<Collider2D>();
		}
		
		void OnEnable()
		{
			spots.Add(this);
		}
		
		void OnDisable()
		{
			spots.Remove(this);
		}
		
		// A plain spot does nothing when clicked; a game's own spot overrides this.
		public virtual void ClickSpot()
		{
		}
		
		/// <summary>
		/// Puts the cards on top of this stack, in order, taking them off their old spots. Unless
		/// forced, a stack that already lies here is refused, so dropping it back is no move.
		/// </summary>
		public virtual bool DropCardStack(List<CardInstance> stack, bool force)
		{
			if (stack.Count == 0 || (!force && stack[0].spot == this))
				return false;
			
			for (int i = 0; i < stack.Count; i++)
			{
				CardInstance card = stack[i];
				if (card.spot != null)
					card.spot.RemoveCard(card);
				
				card.spot = this;
				card.stackIndex = cards.Count;
				cards.Add(card);
				card.PlaceOnSpot();
			}
			return true;
		}
		
		/// <summary>
		/// The card at stackIndex and every card above it, bottom first.
		/// </summary>
		public List<CardInstance> GetStackFrom(int stackIndex)
		{
			return cards.GetRange(stackIndex, cards.Count - stackIndex);
		}
		
		/// <summary>
		/// The cards above the removed one move down to close the gap.
		/// </summary>
		public void RemoveCard(CardInstance card)
		{
			int index = cards.IndexOf(card);
			if (index < 0)
				return;
			
			cards.RemoveAt(index);
			for (int i = index; i < cards.Count; i++)
			{
				cards[i].stackIndex = i;
				cards[i].PlaceOnSpot();
			}
		}
		
		public Vector3 GetCardPosition(int stackIndex)
		{
			return transform.position + stackOffset * stackIndex;
		}
	}
}
