using System.Collections.Generic;
using UnityEngine;

namespace Buttons2D
{
	/// <summary>
	/// A 2D button. Button2DManager sends it the pointer, and it passes hover, press, release and
	/// lock on to the Button2DResponses on its object. It is registered with the manager only while
	/// enabled, so a button in a hidden menu takes no clicks.
	/// </summary>
	public class Button2D : MonoBehaviour
	{
		// Under the pointer only the buttons of the highest depth respond.
		public int collisionDepth;
		// Left empty, the Collider2D on this object is used.
		public Collider2D buttonCollider;
		
		protected List<Button2DResponse> responses = new List<Button2DResponse>();
		protected bool isLocked;
		protected bool leftDown;
		protected bool rightDown;
		protected bool isHovered;
		protected bool hoveredThisFrame;
		protected Touch currentTouch;
		protected int touchFingerId;
		
		/// <summary>
		/// A locked button hovers but takes no clicks; a change is passed on as OnLock or OnUnlock.
		/// </summary>
		public bool locked
		{
			get{return isLocked;}
			set
			{
				if (value != isLocked)
				{
					isLocked = value;
					for (int i = 0; i < responses.Count; i++)
					{
						if (isLocked)
						{
							responses[i].OnLock();
						}
						else
						{
							responses[i].OnUnlock();
						}
					}
				}
			}
		}
		
		public bool clicked
		{
			get{return leftDown || rightDown;}
		}
		
		public bool hoverOver
		{
			get{return isHovered;}
		}
		
		/// <summary>
		/// The touch that pressed the button, or else the last one over it.
		/// </summary>
		public Touch touch
		{
			get{return currentTouch;}
		}
		
		protected void Awake()
		{
			if (buttonCollider == null)
			{
				buttonCollider = gameObject.GetComponent<Collider2D>();
			}
		}
		
		protected void OnEnable()
		{
			Button2DManager.AddButton(this);
		}
		
		protected void OnDisable()
		{
			Button2DManager.RemoveButton(this);
			// A press does not outlast the button being hidden, so its release elsewhere does not
			// count as a click.
			leftDown = false;
			rightDown = false;
		}
		
		protected void LateUpdate()
		{
			// The manager calls HoverOver in its Update; a frame without it ends the hover.
			if (isHovered && !hoveredThisFrame)
			{
				isHovered = false;
				for (int i = 0; i < responses.Count; i++)
				{
					responses[i].OnHoverOff();
				}
			}
			hoveredThisFrame = false;
		}
		
		public void AddResponse(Button2DResponse response)
		{
			if (!responses.Contains(response))
			{
				responses.Add(response);
			}
		}
		
		public void RemoveResponse(Button2DResponse response)
		{
			responses.Remove(response);
		}
		
		public void HoverOver()
		{
			hoveredThisFrame = true;
			if (!isHovered)
			{
				isHovered = true;
				for (int i = 0; i < responses.Count; i++)
				{
					responses[i].OnHover();
				}
			}
		}
		
		public void LeftClickedDown()
		{
			if (!isLocked)
			{
				leftDown = true;
				for (int i = 0; i < responses.Count; i++)
				{
					responses[i].OnLeftClick();
				}
			}
		}
		
		public void RightClickedDown()
		{
			if (!isLocked)
			{
				rightDown = true;
				for (int i = 0; i < responses.Count; i++)
				{
					responses[i].OnRightClick();
				}
			}
		}
		
		/// <summary>
		/// Sent to every button: a pressed one is released, and unless it is locked its responses
		/// hear it wherever the pointer is, so a press that drags off the button still ends.
		/// </summary>
		public void LeftClickedUp()
		{
			if (leftDown)
			{
				leftDown = false;
				if (!isLocked)
				{
					for (int i = 0; i < responses.Count; i++)
					{
						responses[i].OnLeftClickUp();
					}
				}
			}
		}
		
		public void RightClickedUp()
		{
			if (rightDown)
			{
				rightDown = false;
				if (!isLocked)
				{
					for (int i = 0; i < responses.Count; i++)
					{
						responses[i].OnRightClickUp();
					}
				}
			}
		}
		
		/// <summary>
		/// A touch press counts as a left click, for the finger that pressed.
		/// </summary>
		public void TouchDown(Touch touch)
		{
			if (!isLocked)
			{
				currentTouch = touch;
				touchFingerId = touch.fingerId;
				LeftClickedDown();
			}
		}
		
		public void UpdateTouch(Touch touch)
		{
			if (leftDown && touch.fingerId == touchFingerId)
			{
				currentTouch = touch;
			}
		}
		
		public void HoverTouchOver(Touch touch)
		{
			if (!leftDown)
			{
				currentTouch = touch;
			}
			HoverOver();
		}
		
		public void TouchUp(Touch touch)
		{
			if (leftDown && touch.fingerId == touchFingerId)
			{
				currentTouch = touch;
				LeftClickedUp();
			}
		}
	}
}
