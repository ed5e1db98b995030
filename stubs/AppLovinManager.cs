// Stands in for the AppLovin ad SDK's Unity manager: a rewarded ad, always reported as watched.
using System;

public class AppLovinManager
{
	private static AppLovinManager instance;
	public static AppLovinManager Instance { get { return instance ?? (instance = new AppLovinManager()); } }

	public void ShowReward(Action onWatched, Action onFailed)
	{
		Console.WriteLine("ad: rewarded ad watched");
		if (onWatched != null) onWatched();
	}
}
