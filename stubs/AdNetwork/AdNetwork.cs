// Stand-in for the ad network behind DataLink.ads: shows nothing, and a show is answered at once.
using System;
using System.Collections.Generic;

public static class AdNetwork
{
	// Stand-in only: false means the network has no ad to give, so every show fails; and every
	// request so far, in order ("Cache", "Show").
	public static bool fill = true;
	public static readonly List<string> calls = new List<string>();

	public static void CacheInterstitial()
	{
		calls.Add("Cache");
	}

	// onClosed when there is an ad (it closes at once), onFailed when there is none.
	public static void ShowInterstitial(Action onClosed, Action onFailed)
	{
		calls.Add("Show");
		if (fill)
			{ onClosed(); }
		else
			{ onFailed(); }
	}
}
