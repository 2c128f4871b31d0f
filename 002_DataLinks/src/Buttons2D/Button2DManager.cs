/*
 * Routes mouse and touch input to every registered Button2D each frame from a single manager that
 * persists across scenes. Buttons register and unregister through static queues that are applied
 * at the start of each Update, so the buttons list stays fixed while the input pass walks it. The
 * pointer is converted into world space through every camera captured at Awake or at the last
 * level load. The overlapping buttons with the highest collisionDepth get hover and press calls,
 * and every registered button gets release calls. No input is handled while this manager or
 * InputControl is locked.
 */
using System.Collections.Generic;
using UnityEngine;

using Buttons2D;

namespace Buttons2D
{
	public class Button2DManager : MonoBehaviour
	{
		/// <summary>
		/// Set by the first instance to Awake; any later instance destroys its own GameObject.
		/// LockInput and UnlockInput dereference it, so they need that Awake to have run.
		/// </summary>
		public static Button2DManager manager;
		public static List<Button2D> buttons;
		/// <summary>
		/// Pending registrations, moved into buttons by AddRemoveButtons at the start of the next
		/// Update.
		/// </summary>
		protected static List<Button2D> addButtons;
		protected static List<Button2D> removeButtons;
		protected bool lockInput;
		public List<Vector2> mousePos;
		protected List<Camera> checkCameras;
		protected List<Button2D> checkButtons;
		
		public bool inputLocked
		{
			get{return lockInput || InputControl.InputControls.locked;}
		}
		
		protected virtual void Awake()
		{
			if (manager == null)
			{
				manager = this;
				DontDestroyOnLoad(gameObject);
				
				mousePos = new List<Vector2>();
				
				if (buttons == null)
				{
					buttons = new List<Button2D>();
				}
				if (addButtons == null)
				{
					addButtons = new List<Button2D>();
				}
				if (removeButtons == null)
				{
					removeButtons = new List<Button2D>();
				}
				
				ReinitCheckCameras();
			}
			else
			{
				Destroy(gameObject);
			}
		}
		
		public static void AddButton(Button2D button)
		{
			if (addButtons == null)
			{
				addButtons = new List<Button2D>();
			}
			if (buttons == null)
			{
				buttons = new List<Button2D>();
			}
			
			// A duplicate registration is ignored, whether it is still pending or already applied.
			if (!addButtons.Contains(button) && !buttons.Contains(button))
			{
				addButtons.Add(button);
			}
			// A removal queued in the same frame is dropped, so a button hidden and shown again
			// stays.
			if (removeButtons != null)
			{
				removeButtons.Remove(button);
			}
		}
		public static void RemoveButton(Button2D button)
		{
			if (removeButtons == null)
			{
				removeButtons = new List<Button2D>();
			}
			if (buttons == null)
			{
				buttons = new List<Button2D>();
			}
			
			if (!removeButtons.Contains(button))
			{
				removeButtons.Add(button);
			}
		}
		
		public static void LockInput()
		{
			manager.lockInput = true;
		}
		public static void UnlockInput()
		{
			manager.lockInput = false;
		}
		
		/// <summary>
		/// This object survives scene changes, so the camera list is rebuilt each time a level
		/// loads.
		/// </summary>
		protected virtual void OnLevelWasLoaded(int level)
		{
			ReinitCheckCameras();
		}
		protected void ReinitCheckCameras()
		{
			checkCameras = new List<Camera>();
			// Only cameras that exist now are used; a camera created later is not checked until
			// the next level load.
			Camera[] cameras = FindObjectsOfType<Camera>();
			for (int i = 0; i < cameras.Length; i++)
			{
				checkCameras.Add(cameras[i]);
			}
		}
		
		protected virtual void Update()
		{
			UpdateButtonInput();
		}
		
		protected void UpdateButtonInput()
		{
			AddRemoveButtons();
			
			if (!inputLocked)
			{
				// Platforms other than PC and Mobile get no button input.
				switch (GameUtility.activePlatform)
				{
					case PlatformType.PC:
						PCInput();
						break;
					case PlatformType.Mobile:
						TouchInput();
						break;
					default:
						break;
				}
			}
		}
		
		protected void PCInput()
		{
			// One world point per live camera, since buttons may sit under different cameras;
			// destroyed cameras compare equal to null and are skipped.
			mousePos = new List<Vector2>();
			for (int i = 0; i < checkCameras.Count; i++)
			{
				if (checkCameras[i] != null)
				{
					mousePos.Add((Vector2)checkCameras[i].ScreenToWorldPoint(Input.mousePosition));
				}
			}
			
			checkButtons = new List<Button2D>();
			// checkDepth holds the highest depth hit so far: a deeper hit replaces the list and an
			// equal one joins it. Example: overlapping buttons at depths 1, 3, 3 in that order
			// leave the two depth-3 buttons.
			int checkDepth = int.MinValue;
			for (int i = 0; i < buttons.Count; i++)
			{
				Button2D button = buttons[i];
				
				if (button.buttonCollider != null &&
					button.gameObject.activeSelf == true &&
					button.collisionDepth >= checkDepth)
				{
					for (int j = 0; j < mousePos.Count; j++)
					{
						if (button.buttonCollider.OverlapPoint(mousePos[j]))
						{
							if (button.collisionDepth > checkDepth)
							{
								checkButtons = new List<Button2D>();
								checkDepth = button.collisionDepth;
							}						
							checkButtons.Add(button);
							break;
						}
					}
				}
				
				// Release goes to every registered button, overlapping or not, so a button that
				// was pressed and then left by the pointer still gets its up call.
				if (Input.GetMouseButtonUp(0))
				{
					button.LeftClickedUp();
				}
				if (Input.GetMouseButtonUp(1))
				{
					button.RightClickedUp();
				}
			}
			
			for (int i = 0; i < checkButtons.Count; i++)
			{
				Button2D button = checkButtons[i];
				button.HoverOver();
				if (Input.GetMouseButtonDown(0))
				{
					button.LeftClickedDown();
				}
				if (Input.GetMouseButtonDown(1))
				{
					button.RightClickedDown();
				}
			}
		}
		
		protected void TouchInput()
		{
			// Each touch runs its own full pass, so checkButtons ends up holding only the last
			// touch's hits.
			foreach (Touch touch in Input.touches)
			{
				List<Vector2> checkPos = new List<Vector2>();
				for (int i = 0; i < checkCameras.Count; i++)
				{
					if (checkCameras[i] != null)
					{
						checkPos.Add((Vector2)checkCameras[i].ScreenToWorldPoint(touch.position));
					}
				}
				
				checkButtons = new List<Button2D>();
				int checkDepth = int.MinValue;
				for (int i = 0; i < buttons.Count; i++)
				{
					Button2D button = buttons[i];
					
					if (button.buttonCollider != null &&
						button.gameObject.activeSelf == true &&
						button.collisionDepth >= checkDepth)
					{
						for (int j = 0; j < checkPos.Count; j++)
						{
							if (button.buttonCollider.OverlapPoint(checkPos[j]))
							{
								if (button.collisionDepth > checkDepth)
								{
									checkButtons = new List<Button2D>();
									checkDepth = button.collisionDepth;
								}						
								checkButtons.Add(button);
								break;
							}
						}
					}
					
					// UpdateTouch, and TouchUp on Ended, go to every registered button for each
					// touch, whether it overlaps or not.
					button.UpdateTouch(touch);
					if (touch.phase == TouchPhase.Ended)
					{
						button.TouchUp(touch);
					}
				}
				
				for (int i = 0; i < checkButtons.Count; i++)
				{
					Button2D button = checkButtons[i];
					button.HoverTouchOver(touch);
					if (touch.phase == TouchPhase.Began)
					{
						button.TouchDown(touch);
					}
				}
			}
		}
		
		protected void AddRemoveButtons()
		{
			// Adds are applied before removes, so a button queued for both (RemoveButton after
			// AddButton in one frame) ends up unregistered.
			if (addButtons.Count > 0)
			{
				for (int i = 0; i < addButtons.Count; i++)
				{
					buttons.Add(addButtons[i]);
				}
				addButtons = new List<Button2D>();
			}
			if (removeButtons.Count > 0)
			{
				for (int i = 0; i < removeButtons.Count; i++)
				{
					buttons.Remove(removeButtons[i]);
				}
				removeButtons = new List<Button2D>();
			}
		}
	}
}
