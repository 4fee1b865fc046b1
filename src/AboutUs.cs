/*
 * Button handlers for an about panel. Every public method first plays the shared click sound
 * through soundManager. Most then open an external page with Application.OpenURL, while the close
 * button deactivates the panel's own GameObject.
 */
using UnityEngine;
using System.Collections;

public class AboutUs : MonoBehaviour {
	public SoundManager soundManager;

	public void FB(){
		soundManager.PlayButtonClickedSound ();
		Application.OpenURL ("https://www.facebook.com/theselrobexstudios");
	}
	
	public void YT(){
		soundManager.PlayButtonClickedSound ();
		Application.OpenURL ("https://www.youtube.com/user/theselrobexstudios");
	}
	
	public void GPlus(){
		soundManager.PlayButtonClickedSound ();
		Application.OpenURL ("https://plus.google.com/+TheSelroBexStudiosPvtLtdChannel");
	}
	
	public void TW(){
		soundManager.PlayButtonClickedSound ();
		Application.OpenURL ("https://plus.google.com/+TheSelroBexStudiosPvtLtdChannel");
	}

	public void MoreAppsButtonClicked(){
		soundManager.PlayButtonClickedSound ();
		// The address is fetched from ConsoliAds.Instance at click time, not stored in this class.
		Application.OpenURL(ConsoliAds.Instance.MoreFunURL ());
	}

	public void CrossButtonClicked(){
		soundManager.PlayButtonClickedSound ();
		// Deactivation hides the panel at once with no animation. Nothing in this class shows it
		// again.
		this.gameObject.SetActive (false);
	}
	
	IEnumerator HideAboutUsDialog()
	{
		this.gameObject.GetComponent<Animation>().Play("aboutUsAnimGone");
		yield return new WaitForSeconds(1);
		this.gameObject.SetActive(false);
	}

	public void PrivacyPolicyClicked(){
		soundManager.PlayButtonClickedSound ();
		Application.OpenURL("http://theixvorio.co/privacy/");
	}
}
