/*
 * Turns mouse or touch input into card hover, clicks and dragging each frame, doing nothing while
 * the game is paused. When no drag is under way, ClickingInput checks every pointer position,
 * highlights the cards under them and forwards clicks to a card or else a spot. PickUpCards starts
 * a drag from a given list. DragCardsToPos then eases that stack toward the pointer, and on mouse
 * release it drops the stack on a card or spot, adding one move if the drop is accepted.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CardGame
{
	public class CardPlayerInput : MonoBehaviour 
	{
		public Vector2 mousePos;
		
		protected List<Vector2> pickupPositions;
		protected List<CardInstance> hoverOver; 

		protected List<CardInstance> pickedUpCards;
		public Vector3 initialDraggingOffset;
		public Vector3 draggingStackOffset;
		public float 	draggingSpeed;
		
		public float 	draggingRotationEffect;

		void Awake()
		{
			hoverOver = new List<CardInstance>();
		}
		
		void Update () 
		{
			CardInputUpdate();
		}
		
		protected void CardInputUpdate()
		{
			if (CardBaseGame.baseCardGame.paused)
				return;
			
			PlatformType platform = GameUtility.activePlatform;
			
			// Platforms other than PC and Mobile get no input.
			switch(platform)
			{
				case (PlatformType.PC): 			PCInput();		break;
				case (PlatformType.Mobile): 		TouchInput();	break;
			}
		}
		
		protected void PCInput()
		{
			mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			if (!draggingCards)
			{
				pickupPositions = new List<Vector2>();
				pickupPositions.Add(mousePos);
				
				ClickingInput();
			}
			else
			{
				DragCardsToPos(mousePos);
			}
		}
		
		protected void TouchInput()
		{
			Touch[] touches = Input.touches;
			
			if (!draggingCards)
			{
				// Every touch is a pickup position.
				pickupPositions = new List<Vector2>();
				for (int i = 0; i < touches.Length; i++)
				{
					pickupPositions.Add(Camera.main.ScreenToWorldPoint(touches[i].position));
				}
				
				ClickingInput();
			}
			else if (touches.Length > 0)
			{
				DragCardsToPos(Camera.main.ScreenToWorldPoint(touches[0].position));
			}
		}
		
		/// <summary>
		/// Returns the index of the first position over a card, else the first over a spot, else
		/// -1; while queued actions are counting down it returns -1 without touching hover states.
		/// </summary>
		protected int ClickingInput()
		{
			if (CardManager.cards.isExecutingActions)
				return -1;
			
			int pickupIndex = -1;
			
			hoverOver = new List<CardInstance>();
			for (int i = 0; i < pickupPositions.Count; i++)
			{
				CardInstance inst = CheckCardCollisionAtPos(pickupPositions[i]);
				if (inst != null)
				{
					inst.HoverOver();
					hoverOver.Add(inst);
					
					if (pickupIndex < 0)
						pickupIndex = i;
				}
			}
			
			if (hoverOver.Count > 0)
			{
				if (Input.GetMouseButtonDown(0))
				{
					// Only the first hovered card gets the click, even with several touches.
					hoverOver[0].ClickDownCard();
				}
			}
			else
			{
				for (int i = 0; i < pickupPositions.Count; i++)
				{
					CardSpot spot = CheckSpotCollisionAtPos(pickupPositions[i]);
					if (spot != null)
					{
						if (Input.GetMouseButtonDown(0))
						{
							spot.ClickSpot();
						}
						pickupIndex = i;
						break;
					}
				}
			}
			
			// Clears hover on every pooled card not hit this frame, inactive ones included.
			for (int i = 0; i < CardManager.cards.currentPoolSize; i++)
			{
				CardInstance inst = CardManager.cards.GetCardInPool(i);
				if (!hoverOver.Contains(inst))
				{
					inst.HoverOff();
				}
			}
			
			return pickupIndex;
		}
		
		public CardInstance CheckCardCollisionAtPos(Vector2 position)
		{
			// Starting at int.MinValue lets any card qualify; the highest stackIndex wins and ties
			// keep the earlier pool card, so overlapping cards at 2 and 5 return the one at 5.
			int clickPriority = int.MinValue;
			CardInstance returnInst = null;
			
			for (int i = 0; i < CardManager.cards.currentPoolSize; i++)
			{
				CardInstance inst = CardManager.cards.GetCardInPool(i);
				if (inst.gameObject.activeSelf && 
					inst.isClickable &&
					inst.stackIndex > clickPriority &&
					inst.cardCollider.OverlapPoint(position))
				{
					returnInst = inst;
					clickPriority = inst.stackIndex;
				}
			}
			
			return returnInst;
		}
		
		public CardSpot CheckSpotCollisionAtPos(Vector2 position)
		{
			// The first spot in list order wins; spots have no priority.
			for (int i = 0; i < CardSpot.spots.Count; i++)
			{
				if (CardSpot.spots[i].spotCollider.OverlapPoint(position))
				{
					return CardSpot.spots[i];
				}
			}
			return null;
		}

		public void PickUpCards(List<CardInstance> pickedUp)
		{
			// Ignored while already dragging or for an empty list; the given list itself is kept.
			if (!draggingCards && pickedUp.Count > 0)
			{
				pickedUpCards = pickedUp;

				for (int i = 0; i < pickedUpCards.Count; i++)
				{
					pickedUpCards[i].StartDragging(i);
				}
				
				//Turn off hover effects for all other cards
				for (int i = 0; i < CardManager.cards.currentPoolSize; i++)
				{
					CardManager.cards.GetCardInPool(i).HoverOff();
				}
			}
		}
		
		protected void DragCardsToPos(Vector2 position)
		{
			Vector3 baseOffset = new Vector3(position.x + initialDraggingOffset.x, position.y + initialDraggingOffset.y, initialDraggingOffset.z);
			Vector3 rotation = Vector3.zero;
			
			// Tilt grows with the horizontal gap to the first card: an effect of 2 with the
			// pointer 1.5 units right gives 3 degrees, shrinking as the card catches up.
			rotation.z = draggingRotationEffect * (position.x - pickedUpCards[0].transform.position.x);
			
			for (int i = 0; i < pickedUpCards.Count; i++)
			{
				// Each frame closes the fraction draggingSpeed*deltaTime of the gap, e.g. 10 at
				// 0.016 s moves 16%.
				pickedUpCards[i].transform.position = Vector3.Lerp(pickedUpCards[i].transform.position, baseOffset, draggingSpeed * Time.deltaTime);
				pickedUpCards[i].transform.rotation = Quaternion.Euler(rotation);
				// Each following card sits one more draggingStackOffset away.
				baseOffset += draggingStackOffset;
			}
			
			if (Input.GetMouseButtonUp(0))
			{
				// A card under the pointer takes precedence over a spot.
				CardInstance instance = CheckCardCollisionAtPos(position);
				if (instance != null)
				{
					if (instance.DropCardStack(pickedUpCards, false))
					{
						CardBaseGame.baseCardGame.moves += 1;
					}
				}
				else
				{
					CardSpot spot = CheckSpotCollisionAtPos(position);
					if (spot != null && spot.DropCardStack(pickedUpCards, false))
					{
						CardBaseGame.baseCardGame.moves += 1;
					}
				}
				// EndDragging runs whether or not the drop was accepted; nulling the list ends the
				// drag.
				for (int i = 0; i < pickedUpCards.Count; i++)
				{
					pickedUpCards[i].EndDragging(i);
				}
				pickedUpCards = null;
			}
		}
		
		public bool draggingCards
		{
			get{return (pickedUpCards != null && pickedUpCards.Count > 0);}
		}
	}
}
