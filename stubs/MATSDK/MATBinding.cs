// Stand-in for the MobileAppTracking SDK (MATSDK.MATBinding): records the calls and logs the measured session, sends nothing.
using System.Collections.Generic;
using UnityEngine;

namespace MATSDK
{
	public static class MATBinding
	{
		// Stand-in only: every call so far, in order, as "Name(arguments)".
		public static readonly List<string> calls = new List<string>();

		static string packageName;
		static string userId;

		public static void Init(string advertiserId, string conversionKey)
		{
			calls.Add("Init(" + advertiserId + ", " + conversionKey + ")");
		}

		public static void SetPackageName(string name)
		{
			packageName = name;
			calls.Add("SetPackageName(" + name + ")");
		}

		public static void SetUserId(string id)
		{
			userId = id;
			calls.Add("SetUserId(" + id + ")");
		}

		public static void SetDebugMode(bool debug)
		{
			calls.Add("SetDebugMode(" + debug + ")");
		}

		public static void SetAllowDuplicates(bool allow)
		{
			calls.Add("SetAllowDuplicates(" + allow + ")");
		}

		public static void MeasureSession()
		{
			calls.Add("MeasureSession()");
			Debug.Log("MAT: session measured for " + packageName + ", user " + userId);
		}
	}
}
