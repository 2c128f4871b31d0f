// Stand-in for the GameAnalytics SDK (GA.API.GenericInfo): the user id is the device's id.
using UnityEngine;

namespace GA.API
{
	public static class GenericInfo
	{
		public static string UserID
		{
			get { return SystemInfo.deviceUniqueIdentifier; }
		}
	}
}
