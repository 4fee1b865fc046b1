using UnityEngine;

/// <summary>
/// The game's calls to the ads SDK. Once ads are removed (saved under MyGameConstants.removeAds),
/// showAd shows nothing.
/// </summary>
public static class ConsoliGSSUtills
{
	public static void hideBanner()
	{
		ConsoliAds.Instance.HideBanner ();
	}

	/// <summary>
	/// 1 shows the banner, 2 the level-end interstitial, 3 the pause interstitial.
	/// </summary>
	public static void showAd(int type)
	{
		if (PlayerPrefs.GetInt (MyGameConstants.removeAds, 0) == 1)
		{
			return;
		}
		if (type == 1)
		{
			ConsoliAds.Instance.ShowBanner ();
		}
		else if (type == 2)
		{
			ConsoliAds.Instance.ShowInterstitial ("LevelEnd");
		}
		else if (type == 3)
		{
			ConsoliAds.Instance.ShowInterstitial ("Pause");
		}
	}

	public static void showRewardedVideo()
	{
		ConsoliAds.Instance.ShowRewardedVideo ();
	}

	public static void logScreen(string screen)
	{
		ConsoliAds.Instance.LogScreen (screen);
	}

	public static void removeAds()
	{
		PlayerPrefs.SetInt (MyGameConstants.removeAds, 1);
		PlayerPrefs.Save ();
		ConsoliAds.Instance.HideBanner ();
	}
}
