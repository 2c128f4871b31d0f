using UnityEngine;
using System.Collections.Generic;

namespace CardGame
{
	/// <summary>
	/// A card, pooled by CardManager. It lies on its spot at its stackIndex, is tinted while the
	/// pointer is over it, and cannot be clicked while it is dragged.
	/// </summary>
	public class CardInstance : MonoBehaviour 
	{
		public Collider2D cardCollider;
		public SpriteRenderer cardRenderer;
		public Color hoverColor = new Color(0.8f, 0.8f, 0.8f);
		
		[HideInInspector]
		public CardSpot spot;
		[HideInInspector]
		public int stackIndex;
		
		protected Color normalColor;
		protected bool hovering;
		
		protected bool dragging;
		protected Vector3 dragStartPosition;
		
		protected CardPlayerInput playerInput;
		
		public bool isClickable{
			get{ return !dragging; }
		}

		void Awake()
		{
			if (cardCollider == null)
				cardCollider = GetComponent<Collider2D>();
			if (cardRenderer == null)
				cardRenderer = GetComponent<SpriteRenderer>();
			
			normalColor = cardRenderer.color;
		}
		
		void OnDisable()
		{
			// A card back in the pool is free, so it leaves its spot.
			if (spot != null)
			{
				spot.RemoveCard(this);
				spot = null;
			}
		}
		
		public void HoverOver()
		{
			if (!hovering)
			{
				hovering = true;
				cardRenderer.color = hoverColor;
			}
		}
		
		public void HoverOff()
		{
			if (hovering)
			{
				hovering = false;
				cardRenderer.color = normalColor;
			}
		}
		
		/// <summary>
		/// Picks up this card with every card stacked on it.
		/// </summary>
		public void ClickDownCard()
		{
			List<CardInstance> stack;
			if (spot != null)
			{
				stack = spot.GetStackFrom(stackIndex);
			}
			else
			{
				stack = new List<CardInstance>();
				stack.Add(this);
			}
			
			if (playerInput == null)
				playerInput = FindObjectOfType<CardPlayerInput>();
			
			playerInput.PickUpCards(stack);
		}
		
		public void StartDragging(int dragIndex)
		{
			dragging = true;
			dragStartPosition = transform.position;
		}
		
		/// <summary>
		/// Settles the card on its spot: the new one after a drop, otherwise the one it came from.
		/// </summary>
		public void EndDragging(int dragIndex)
		{
			dragging = false;
			
			if (spot != null)
			{
				PlaceOnSpot();
			}
			else
			{
				transform.position = dragStartPosition;
				transform.rotation = Quaternion.identity;
			}
		}
		
		/// <summary>
		/// Drops the stack onto this card's spot.
		/// </summary>
		public bool DropCardStack(List<CardInstance> stack, bool force)
		{
			return spot != null && spot.DropCardStack(stack, force);
		}
		
		public void PlaceOnSpot()
		{
			transform.position = spot.GetCardPosition(stackIndex);
			transform.rotation = Quaternion.identity;
		}
	}
}
