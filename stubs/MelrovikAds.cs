// Stand-in for the SelteMex ad and analytics service, which cannot be reached here; not its code.
// Each call is logged, and no ad or report leaves the machine.
using UnityEngine;

namespace SelteMex
{
	public static class MelrovikAds
	{
		public static void logScreen(string name)
		{
			Debug.Log("MelrovikAds logScreen " + name);
		}

		public static void getInterestitial(string placement)
		{
			Debug.Log("MelrovikAds getInterestitial " + placement);
		}
	}
}
