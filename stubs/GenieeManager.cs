// Stands in for the Geniee ad SDK's Unity manager: banner, interstitial and native ads.
// Each call prints one line; the native ad is a plain placeholder.
using System;

public class GenieeManager
{
	public class GenieeNativeAd
	{
		public string title;
		public string description;
	}

	private static GenieeManager instance;
	public static GenieeManager Instance { get { return instance ?? (instance = new GenieeManager()); } }

	public void ShowRectangleBannerAd()
	{
		Console.WriteLine("ad: banner shown");
	}

	public void HideRectangleBannerAd()
	{
		Console.WriteLine("ad: banner hidden");
	}

	public void ShowInterstitialAd()
	{
		Console.WriteLine("ad: interstitial shown");
	}

	public GenieeNativeAd GetNativeAd()
	{
		Console.WriteLine("ad: native ad");
		GenieeNativeAd ad = new GenieeNativeAd();
		ad.title = "广告";
		ad.description = "这里显示广告内容。";
		return ad;
	}
}
