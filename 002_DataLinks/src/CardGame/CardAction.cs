namespace CardGame
{
	/// <summary>
	/// One step of a card game's queue (CardManager.AddActionToQueue): it runs its action once the
	/// delay before it has passed.
	/// </summary>
	public class CardAction 
	{
		public float delay;
		public BaseDelegate action;
		
		public CardAction(float delay, BaseDelegate action)
		{
			this.delay = delay;
			this.action = action;
		}
		
		public void ExecuteAction()
		{
			if (action != null)
				action();
		}
	}
}
