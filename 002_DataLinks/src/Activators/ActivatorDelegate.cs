/*
 * Called by Activator.Complete with that activator once its activation has finished.
 */
namespace Activators
{
	public delegate void ActivatorDelegate(Activator activator);
}
