// Stand-in for the GameAnalytics SDK (GA.API.Design): design events are kept in a list and logged, not sent.
using System.Collections.Generic;
using UnityEngine;

namespace GA.API
{
	public static class Design
	{
		// Stand-in only: every event so far, in order.
		public static readonly List<DesignEvent> events = new List<DesignEvent>();

		public static void NewEvent(string eventName)
		{
			events.Add(new DesignEvent(eventName, null));
			Debug.Log("GA: " + eventName);
		}

		public static void NewEvent(string eventName, float eventValue)
		{
			events.Add(new DesignEvent(eventName, eventValue));
			Debug.Log("GA: " + eventName + " = " + eventValue);
		}
	}
}
