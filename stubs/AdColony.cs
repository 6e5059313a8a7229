// Stands in for the AdColony video ad SDK: no video to show unless a test turns Fill on.
using System;

public static class AdColony
{
	public static bool Fill;

	public static event Action<bool> OnVideoFinished;
	public static event Action<bool, string, int> OnV4VCResult;

	public static void Configure(string version, string appId, string[] zoneIds)
	{
	}

	public static void ShowVideoAd()
	{
		if (OnVideoFinished != null) OnVideoFinished(Fill);
	}

	public static void ShowV4VC(bool popup)
	{
		ShowVideoAd();
		if (Fill && OnV4VCResult != null) OnV4VCResult(true, "coins", 100);
	}
}
