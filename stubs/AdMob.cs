// Stand-in for the AdMob plugin, not the ad service: each call prints what it would show, no network.
using System;

public enum AdMobBanner { SmartBanner }

public enum AdMobLocation { TOP_LEFT, CENTER }

public static class AdMob
{
	static bool interstitialReady;

	public static void createBanner(string androidId, string iosId, AdMobBanner size, AdMobLocation location)
	{
		Console.WriteLine("ad: " + size + " banner " + androidId + " at " + location);
	}

	public static void destroyBanner()
	{
		Console.WriteLine("ad: banner removed");
	}

	public static void requestInterstital(string androidId, string iosId)
	{
		interstitialReady = true;
		Console.WriteLine("ad: interstitial " + androidId + " requested");
	}

	public static bool isInterstitalReady()
	{
		return interstitialReady;
	}

	public static void displayInterstital()
	{
		interstitialReady = false;
		Console.WriteLine("ad: interstitial shown");
	}
}
