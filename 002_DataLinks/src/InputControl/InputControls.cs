using UnityEngine;
using System.Collections.Generic;

namespace InputControl
{
	/// <summary>
	/// Hands pressed keys to the InputControllers and keeps the live touches. It makes its own
	/// object when first needed and keeps it across scene loads.
	/// </summary>
	public class InputControls : MonoBehaviour
	{
		protected static InputControls _controls;
		
		// While locked no controller gets keys.
		public static bool locked;
		
		// The touches on the screen, first one first.
		public List<EasyTouch> touches = new List<EasyTouch>();
		// Most recently enabled first.
		protected List<InputController> controllers = new List<InputController>();
		
		protected static InputControls controls
		{
			get
			{
				if (_controls == null)
				{
					_controls = new GameObject("InputControls").AddComponent<InputControls>();
					DontDestroyOnLoad(_controls.gameObject);
				}
				
				return _controls;
			}
		}
		
		/// <summary>
		/// The touches are read as InputControls.touch.touches.
		/// </summary>
		public static InputControls touch
		{
			get { return controls; }
		}
		
		public static void LockInput()
		{
			locked = true;
		}
		
		public static void UnlockInput()
		{
			locked = false;
		}
		
		public static void AddController(InputController controller)
		{
			controls.controllers.Remove(controller);
			controls.controllers.Insert(0, controller);
		}
		
		public static void RemoveController(InputController controller)
		{
			// Not made again for a controller destroyed after it.
			if (_controls != null)
			{
				_controls.controllers.Remove(controller);
			}
		}
		
		void Update()
		{
			UpdateTouches();
			
			if (!locked)
			{
				UpdateKeys();
			}
		}
		
		protected void UpdateKeys()
		{
			List<KeyCode> downKeys = new List<KeyCode>();
			for (int i = 0; i < controllers.Count; i++)
			{
				if (IsLive(controllers[i]))
				{
					List<KeyCode> keys = controllers[i].UsedKeyCodes();
					for (int k = 0; k < keys.Count; k++)
					{
						if (!downKeys.Contains(keys[k]) && Input.GetKeyDown(keys[k]))
						{
							downKeys.Add(keys[k]);
						}
					}
				}
			}
			
			// A controller may show or hide others while it handles a key, so the order is taken
			// before any is called, and each is checked again when its turn comes.
			List<InputController> handlers = new List<InputController>(controllers);
			for (int k = 0; k < downKeys.Count; k++)
			{
				for (int i = 0; i < handlers.Count; i++)
				{
					if (IsLive(handlers[i]) &&
						handlers[i].UsedKeyCodes().Contains(downKeys[k]) &&
						handlers[i].KeyInputDown(downKeys[k]))
					{
						break;
					}
				}
			}
		}
		
		protected bool IsLive(InputController controller)
		{
			return controller != null && controller.enabled && controller.gameObject.activeInHierarchy;
		}
		
		protected void UpdateTouches()
		{
			Touch[] current = Input.touches;
			List<EasyTouch> ended = new List<EasyTouch>();
			
			// A finger that is no longer reported has lifted too.
			for (int i = touches.Count - 1; i >= 0; i--)
			{
				bool reported = false;
				for (int j = 0; j < current.Length; j++)
				{
					if (current[j].fingerId == touches[i].touch.fingerId)
					{
						reported = true;
						break;
					}
				}
				
				if (!reported)
				{
					ended.Add(touches[i]);
					touches.RemoveAt(i);
				}
			}
			
			for (int j = 0; j < current.Length; j++)
			{
				EasyTouch easyTouch = null;
				for (int i = 0; i < touches.Count; i++)
				{
					if (touches[i].touch.fingerId == current[j].fingerId)
					{
						easyTouch = touches[i];
						break;
					}
				}
				
				if (easyTouch == null)
				{
					easyTouch = new EasyTouch();
					touches.Add(easyTouch);
				}
				easyTouch.touch = current[j];
				
				if (current[j].phase == TouchPhase.Ended || current[j].phase == TouchPhase.Canceled)
				{
					touches.Remove(easyTouch);
					ended.Add(easyTouch);
				}
			}
			
			for (int i = 0; i < ended.Count; i++)
			{
				if (ended[i].onEnd != null)
				{
					ended[i].onEnd();
				}
			}
		}
	}
}
