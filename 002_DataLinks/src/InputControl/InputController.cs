using UnityEngine;
using System.Collections.Generic;

namespace InputControl
{
	/// <summary>
	/// Base for components that answer keys. InputControls hands a pressed key to the active,
	/// enabled controllers that use it, the most recently enabled first, until one returns true.
	/// </summary>
	public abstract class InputController : MonoBehaviour
	{
		protected void Awake()
		{
			ControllerAwake();
		}
		
		protected virtual void ControllerAwake()
		{
			InputControls.AddController(this);
		}
		
		protected void OnEnable()
		{
			// Enabling again puts the controller in front, so a popup shown over a menu gets the
			// key first.
			InputControls.AddController(this);
		}
		
		protected void OnDestroy()
		{
			InputControls.RemoveController(this);
		}
		
		public abstract List<KeyCode> UsedKeyCodes();
		
		/// <summary>
		/// Returns true when the key was used; no later controller gets it then.
		/// </summary>
		protected abstract bool OnKeyInputDown(KeyCode key);
		
		public bool KeyInputDown(KeyCode key)
		{
			return OnKeyInputDown(key);
		}
	}
}
