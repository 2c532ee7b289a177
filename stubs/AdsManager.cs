// Stand-in for the ad service plugin the menu calls: nothing is shown; each request is printed and kept for the host to read.
using System;
using System.Collections.Generic;

public class AdsManager
{
	static readonly AdsManager instance = new();
	public static readonly List<string> requests = new();

	public static AdsManager GetInstance() => instance;
	public void InitiateAds() => Ask("InitiateAds");
	public static void ShowBannerBC() => Ask("ShowBannerBC");
	public static void ShowAd() => Ask("ShowAd");
	public static void ShowMore() => Ask("ShowMore");
	public static void ShowRate() => Ask("ShowRate");

	static void Ask(string request)
	{
		Console.WriteLine("AdsManager: " + request);
		requests.Add(request);
	}
}
