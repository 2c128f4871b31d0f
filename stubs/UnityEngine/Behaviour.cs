// Stand-in for Unity: a component that can be enabled; every Behaviour gets the lifecycle calls.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		// Lifecycle state: Awake sent, OnEnable sent (and no OnDisable since), Start sent.
		internal bool awoken;
		internal bool onEnabled;
		internal bool started;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value)
					{ return; }
				enabledValue = value;
				Lifecycle.RefreshComponent(this);
			}
		}
	}
}
