// Stand-in for the ads SDK (outside code that can't be had): it prints what it would show, and a
// rewarded video, once shown, raises its event.
using UnityEngine;

public class ConsoliAds
{
	public static event System.Action onRewardedVideoAdShownEvent;

	public static readonly ConsoliAds Instance = new ConsoliAds ();

	public string productName = "Game";
	public string rateUsURL = "market://details?id=game";
	public string moreFunURL = "market://search?q=game";

	public string RateUsURL()
	{
		return rateUsURL;
	}

	public string MoreFunURL()
	{
		return moreFunURL;
	}

	public void LogScreen(string screen)
	{
		Debug.Log ("Ads: log screen " + screen);
	}

	public void ShowBanner()
	{
		Debug.Log ("Ads: banner shown");
	}

	public void HideBanner()
	{
		Debug.Log ("Ads: banner hidden");
	}

	public void ShowInterstitial(string placement)
	{
		Debug.Log ("Ads: interstitial shown at " + placement);
	}

	public void ShowRewardedVideo()
	{
		Debug.Log ("Ads: rewarded video shown");
		if (onRewardedVideoAdShownEvent != null)
		{
			onRewardedVideoAdShownEvent ();
		}
	}
}
