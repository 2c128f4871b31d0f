namespace Activators
{
	/// <summary>
	/// An inspector slot: the activator to set off and the index it gets. With no activator it
	/// does nothing, and no callback comes.
	/// </summary>
	[System.Serializable]
	public class Activation
	{
		public Activator activator;
		public int activationIndex;
		
		public void Activate()
		{
			Activate(null);
		}
		
		public void Activate(ActivatorDelegate callback)
		{
			if (activator != null)
			{
				activator.Activate(activationIndex, callback);
			}
		}
	}
}
