/*
 * Settings panel. The sliders forward their values to SoundManager, rate-us saves a flag and opens
 * the store URL, and the remove-ads purchase goes through GSSInAppPurchases with this object
 * receiving the result.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameSettings : MonoBehaviour, IGSSInAppPurchases
{
	public GameObject settingsDialogue;
	public Slider musicSlider;
	public Slider soundSlider;
	public GameObject removeAdsButton;

	public SoundManager soundManager;
	public GameObject inAppSheet;
	string removeAds = "com.ixvorio.city.sniper.survival.zombieshooter.remove_ads";
	void OnEnable()
	{
		// Checked on every enable, so the button stays hidden once the saved flag is 1.
		if (PlayerPrefs.GetInt (MyGameConstants.removeAds, 0) == 1)
		{
			removeAdsButton.SetActive (false);
		}
	}
	// Use this for initialization
	void Start()
	{
		// The sliders start from SoundManager's current values.
		musicSlider.value = soundManager.musicValue;
		soundSlider.value = soundManager.soundValue;
	}

	public void CrossButtonClicked()
	{
		soundManager.PlayButtonClickedSound ();
		gameObject.SetActive (false);
	}

	public void HideSettingDialogue()
	{
		settingsDialogue.SetActive (false);
	}

	public void RateUsClicked()
	{
		soundManager.PlayButtonClickedSound ();
		PlayerPrefs.SetInt ("RateUs", 1);
		Application.OpenURL (ConsoliAds.Instance.RateUsURL ());
	}

	public void MusicSliderValueChanged()
	{
		soundManager.MusicValueChanged (musicSlider.value);

	}

	public void SoundSliderValueChanged()
	{
		soundManager.SoundValueChanged (soundSlider.value);
	}

	public void RestorePurchases() 
	{
		// inAppSheet stays visible until PurchaseSuccessful or PurchaseCanceled hides it.
		inAppSheet.SetActive (true);
		GSSInAppPurchases.restorePurchases (this);
	}

	public void RemoveAdsClicked() 
	{
		soundManager.PlayButtonClickedSound ();
		string id = removeAds;
		GSSInAppPurchases.PurchaseItem (id, this);
	}

	public void PurchaseSuccessful(string id) 
	{
		

		// Only the remove-ads id changes state; any other id just hides the sheet.
		if (id.Equals (removeAds)) {
			removeAdsButton.SetActive (false);
			ConsoliGSSUtills.removeAds ();
			ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Levels Purchased");
			Debug.Log ("Remove Ads Clicked");
		} 
		inAppSheet.SetActive (false);
	}

	public void PurchaseCanceled(string id)
	{
		inAppSheet.SetActive (false);
	}
}
