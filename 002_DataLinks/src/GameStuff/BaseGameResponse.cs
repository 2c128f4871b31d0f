/*
 * Base type for components that react to BaseGame stage events. Every hook is empty by default,
 * and OnUnpause returns false so the game unpauses without waiting. Each instance adds itself to
 * the game's response list in Awake and removes itself in OnDestroy. Both steps go through the
 * lazily found BaseGame.baseGame instance.
 */
using UnityEngine;
using GameStuff;




namespace GameStuff
{
    public class BaseGameResponse : MonoBehaviour
    {
        public virtual void OnSetup ()
        {
		
		}
		
		
        public virtual void OnStart ()
        {
		
		}
		
		
        public virtual void OnPause ()
        {
		
		}
		
        public virtual bool OnUnpause ( BaseDelegate onComplete )
        {
			/* Need to implement onComplete callback and return true if pausing parts of the game */
			
			return false;
		}
		
		
        public virtual void OnDefeat ()
        {
		
		}
		
        public virtual void OnVictory ()
        {
		
		}
		
		
        public virtual void OnQuit ()
        {
		
		}
		
		public virtual void OnRestart ()
		{
		
		}
		
		
		public virtual void OnNext ()
		{
			
		}
	
	
	
        void Awake ()
        {
            ResponseAwake();
        }
		
        void OnDestroy ()
        {
            ResponseDestroy();
        }
	
	
        protected virtual void ResponseAwake ()
        {
            BaseGame.baseGame.AddResponse( this );
        }
		
        protected virtual void ResponseDestroy ()
        {
            BaseGame.baseGame.RemoveResponse( this );
        }
	}
}
