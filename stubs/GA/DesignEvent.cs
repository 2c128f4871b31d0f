// Stand-in for the GameAnalytics SDK: one design event as GA.API.Design keeps it (stand-in only).
namespace GA.API
{
	public class DesignEvent
	{
		public readonly string eventName;
		// Null for an event sent without a value.
		public readonly float? eventValue;

		public DesignEvent(string eventName, float? eventValue)
		{
			this.eventName = eventName;
			this.eventValue = eventValue;
		}
	}
}
