/*
 * Level selection menu. It reads the highest unlocked index from PlayerPrefs and shows one level
 * card at a time with wrap-around. A level starts by storing it in MyGlobalVariables and
 * activating nextMenu. A rewarded video can start the selected level even while locked, and that
 * event is subscribed only while the menu is enabled. Buying the unlock-all item saves totalLevels
 * as the unlocked count, and the survival entry uses level 12 once index 3 is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour, IGSSInAppPurchases
{
	public GameObject nextMenu;
	public Image[] missionsTxt;
	public Image[] levelsImg;
	public GameObject lockBtn;
	public Text objectiveTxt;
	public GameObject levels;
	public GameObject unlockAll;
	public GameObject levelLockedDialog;
	public GameObject loading;
	public SoundManager soundManager;
	public int currentUnlockedLevel;
	public int selectedLevel;
	public GameObject cautionDialog;
	public GameObject lockedImage;

	bool isTransitionLock;
	string unlockAllLevels = "com.ixvorio.city.sniper.survival.zombieshooter.unlock_all_levels";

	void OnEnable()
	{
        ConsoliAds.onRewardedVideoAdShownEvent += StartWatchVideoLevel;

		// The stored value can equal totalLevels after the purchase. That hides unlock-all and is
		// then clamped to a valid index; for example, with 13 levels a stored 13 becomes 12.
		currentUnlockedLevel = PlayerPrefs.GetInt (MyGameConstants.levelsUnlocked, 0);
		if (currentUnlockedLevel >= MyGlobalVariables.totalLevels)
		{
			unlockAll.SetActive (false);
		}
		if(currentUnlockedLevel >= MyGlobalVariables.totalLevels)
		{
			currentUnlockedLevel = MyGlobalVariables.totalLevels-1;
		}

        

		showLevel (currentUnlockedLevel);
		// Cleared here so only a start from the video event carries the flag.
		MyGlobalVariables.isWatchVideoLevel = false;
	
		// Uses the same threshold that PlaySurvivalLevel checks.
		if (currentUnlockedLevel >= 3)
		{
			lockedImage.SetActive (false);
		}

	}

	void OnDisable()
	{
     	ConsoliAds.onRewardedVideoAdShownEvent -= StartWatchVideoLevel;
    }

    /// <summary>
    /// Hides every card and mission text, then shows only the selected ones. The lock button and
    /// the card animator are active only for a locked level. levelsImg and missionsTxt need
    /// totalLevels entries.
    /// </summary>
    void showLevel(int pLevel)
	{
		selectedLevel = pLevel;
		objectiveTxt.text = MyGlobalVariables.objectiveTexts [selectedLevel];
		lockBtn.SetActive (true);

		if (selectedLevel <= currentUnlockedLevel)
		{
			lockBtn.SetActive (false);
		}

		for (int i = 0; i < MyGlobalVariables.totalLevels; i++)
		{
            levelsImg[i].GetComponent<Animator>().enabled = false;
            levelsImg [i].gameObject.SetActive (false);
			missionsTxt [i].gameObject.SetActive (false); 
		}
		missionsTxt [selectedLevel].gameObject.SetActive (true);
        if (selectedLevel > currentUnlockedLevel)
        {
            levelsImg[selectedLevel].GetComponent<Animator>().enabled = true;
        }

        levelsImg[selectedLevel].gameObject.SetActive (true);

		isTransitionLock = false;
	}

	public void showNextLevel()
	{
		soundManager.PlayButtonClickedSound ();
		if (!isTransitionLock)
		{
			isTransitionLock = true;
			selectedLevel++;
			// Wraps from the last index back to 0.
			if (selectedLevel >= MyGlobalVariables.totalLevels)
			{
				selectedLevel = 0;
			}
			showLevel (selectedLevel);
		}
	}

	public void showPreLevel()
	{
		soundManager.PlayButtonClickedSound ();
		if (!isTransitionLock)
		{
			isTransitionLock = true;
			selectedLevel--;
			// Wraps from 0 to the last index.
			if (selectedLevel < 0)
			{
				selectedLevel = MyGlobalVariables.totalLevels-1;
			}
			showLevel (selectedLevel);
		}
	}

	public void PlayLevel()
	{
		soundManager.PlayButtonClickedSound ();
		// Only unlocked levels start here; a locked one opens the locked dialog instead.
		if (selectedLevel <= currentUnlockedLevel)
		{
			MyGlobalVariables.currentLevel = selectedLevel;
			MyGlobalVariables.sceneToLoad = 2;
			nextMenu.SetActive (true);
			this.gameObject.SetActive (false);
		}
		else
		{
			ShowLevelLockedDialog ();
		}
	}

	public void UnloackAllClicked()
	{
		soundManager.PlayButtonClickedSound ();
		string id = unlockAllLevels;
		Debug.Log ("Going to Purchase " + id);
		GSSInAppPurchases.PurchaseItem (id, this);
	}

	public void BackClicked()
	{
		soundManager.PlayButtonClickedSound();
		// Shows an ad, then loads the Menu scene by name.
		ConsoliGSSUtills.showAd (1);
		Application.LoadLevel ("Menu");
	}

	public void ShowLevelLockedDialog()
	{
		levelLockedDialog.SetActive (true);
	}

	public void OkLevelLockedDialogClicked()
	{
		soundManager.PlayButtonClickedSound ();
		levelLockedDialog.SetActive (false);
		cautionDialog.SetActive (false);
	}

	/// <summary>
	/// RestorePurchases and PurchaseCanceled satisfy IGSSInAppPurchases and do nothing here.
	/// </summary>
	public void RestorePurchases() {
	}

	public void PurchaseSuccessful(string id) {
		if (id.Equals (unlockAllLevels)) {
			// Saves totalLevels, which OnEnable treats as fully unlocked. The in-memory value is
			// left unclamped, so every index passes the unlock check, and the view returns to
			// level 0.
			PlayerPrefs.SetInt (MyGameConstants.levelsUnlocked, MyGlobalVariables.totalLevels);
			unlockAll.SetActive (false);
			currentUnlockedLevel = MyGlobalVariables.totalLevels;
			lockedImage.SetActive (false);
			showLevel (0);
			ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Levels Purchased");
			Debug.Log ("Unlock All Levels Purchased");
		} 
	}

	public void PurchaseCanceled(string id){
	}



    /// <summary>
    /// The level starts only when the rewarded-video shown event calls StartWatchVideoLevel.
    /// </summary>
    public void WatchVideoToPlayClicked()
    {
        soundManager.PlayButtonClickedSound();
        ConsoliGSSUtills.showRewardedVideo();
    }

    /// <summary>
    /// Starts selectedLevel without the unlock check and flags it as a video level.
    /// </summary>
    void StartWatchVideoLevel()
    {
        MyGlobalVariables.currentLevel = selectedLevel;
        MyGlobalVariables.sceneToLoad = 2;
        nextMenu.SetActive(true);
        MyGlobalVariables.isWatchVideoLevel = true;
        this.gameObject.SetActive(false);
    }

	/// <summary>
	/// Survival runs as level index 12. Below the unlock threshold, the caution dialog opens, and
	/// OkLevelLockedDialogClicked closes it.
	/// </summary>
	public void PlaySurvivalLevel()
	{
		soundManager.PlayButtonClickedSound ();
		if (currentUnlockedLevel >= 3)
		{
			MyGlobalVariables.currentLevel = 12;
			MyGlobalVariables.sceneToLoad = 2;
			nextMenu.SetActive (true);
			this.gameObject.SetActive (false);
		}
		else
		{
			cautionDialog.SetActive (true);
		}
	}
}
