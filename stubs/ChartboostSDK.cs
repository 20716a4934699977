// Stand-in for the Chartboost ad SDK, which cannot run here; not the SDK's code. No ad is fetched
// or shown: caching makes one ready for its location, and showing logs it and uses it up.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		static HashSet<CBLocation> cached = new HashSet<CBLocation>();

		public static bool hasInterstitial(CBLocation location)
		{
			return cached.Contains(location);
		}

		public static void cacheInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost cacheInterstitial " + location);
			cached.Add(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			if(cached.Remove(location))
			{
				Debug.Log("Chartboost showInterstitial " + location);
			}
		}
	}
}
