// Stand-in for the ad plug-in: prints the banner request and shows nothing.
using System;

public class AdMobPlugin
{
	public static void RequestBannerAd (bool isTesting)
	{
		Console.WriteLine ("ads: banner requested");
	}
}
