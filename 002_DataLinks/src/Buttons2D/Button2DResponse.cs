/*
 * Base for behaviours that react to a Button2D on the same GameObject: Awake registers the
 * response with that button, OnDestroy removes it, and the virtual hooks do nothing by default.
 */
using UnityEngine;

namespace Buttons2D
{
	public abstract class Button2DResponse : MonoBehaviour
	{
		protected Button2D button;
		
		public Button2D responseButton
		{
			get{return button;}
		}
		
		protected void Awake()
		{
			ButtonResponseAwake();
		}
		
		/// <summary>
		/// Overrides must call this base first, because it sets button and performs the
		/// registration.
		/// </summary>
		protected virtual void ButtonResponseAwake()
		{
			button = gameObject.GetComponent<Button2D>();
			button.AddResponse(this);
		}
		
		protected void OnDestroy()
		{
			ButtonResponseDestroy();
		}
		
		protected virtual void ButtonResponseDestroy()
		{
			button.RemoveResponse(this);
		}
		
		public virtual void OnLock() {}
		public virtual void OnUnlock() {}
		public virtual void OnHover() {}
		public virtual void OnHoverOff() {}
		
		public virtual void OnLeftClick() {}
		public virtual void OnLeftClickUp() {}
		public virtual void OnRightClick() {}
		public virtual void OnRightClickUp() {}
	}
}
