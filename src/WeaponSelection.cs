/*
 * Runs the weapon-select screen and store. It loads unlock flags from PlayerPrefs into
 * MyGlobalVariables.weaponUnlockedArr and lets the player browse with wraparound. The player can
 * start the level with an unlocked weapon, buy one with coins, or buy store items through in-app
 * purchase callbacks. MyGlobalVariables.gunNo indexes weaponUnlockedArr from 1, while the images,
 * texts, descriptions, prices and buy texts are read at gunNo - 1. Each of those arrays therefore
 * needs at least one fewer entry than the unlock array.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSelection : MonoBehaviour, IGSSInAppPurchases
{
    public GameObject backMenu;
    public GameObject storeMenu, unlockAllWeaponBtn;
    public Image[] weaponTxt;
    public Image[] weaponImg;
    public GameObject lockBtn;
    public Text weaponDiscrption;
    public Text weaponBuyDialogTxt, weaponBuyDialogAlertTxt;
    public GameObject weapons, loading;
    public GameObject weaponLockedDialog;

    int weaponCount;
    public SoundManager soundManager;
    bool isTransitionLock;

    string unlockAllWeapons = "com.ixvorio.city.sniper.survival.zombieshooter.unlock_all_weapons";
    string buy1000Coins = "com.ixvorio.city.sniper.survival.zombieshooter.buy1000coins";
    string buy2500Coins = "com.ixvorio.city.sniper.survival.zombieshooter.buy2500coins";
    void OnEnable()
    {
        // gunNo ends on the highest unlocked index from 2 upward, or on 1 when none is unlocked.
        // Index 1 is not read from PlayerPrefs here, so its flag keeps its current value.
        MyGlobalVariables.gunNo = 1;
		for(int i = 2; i < MyGlobalVariables.weaponUnlockedArr.Length; i++) {
        	if(PlayerPrefs.GetInt(MyGameConstants.weaponUnlocked + i, 0) == 1) {
        		MyGlobalVariables.weaponUnlockedArr[i] = true;
                MyGlobalVariables.gunNo = i;
        	} else {
        		MyGlobalVariables.weaponUnlockedArr[i] = false;	
        	}
        }

        // Stores index 0 as unlocked, so the count below includes it.
        PlayerPrefs.SetInt(MyGameConstants.weaponUnlocked + 0, 1);

        // Counts stored unlock flags over all indices; at 6 or more, the unlock-all button is
        // hidden.
        weaponCount = 0;
        for (int i = 0; i < MyGlobalVariables.weaponUnlockedArr.Length; i++) {
            if (PlayerPrefs.GetInt(MyGameConstants.weaponUnlocked + i, 0) == 1) {
                weaponCount++;
            }
        }

        if(weaponCount >= 6) {
            unlockAllWeaponBtn.SetActive(false);
        }

        showWeapon(MyGlobalVariables.gunNo - 1);
    }

    /// <summary>
    /// pWeapon counts from 0: it picks the image, text and description at pWeapon but checks the
    /// lock at pWeapon+1, which matches gunNo. Every image is hidden and its Animator stopped, then
    /// only the chosen one is shown and animated, with the lock button shown when that weapon is
    /// locked.
    /// </summary>
    void showWeapon(int pWeapon) {
        

        for (int i = 0; i < weaponTxt.Length; i++) {
            weaponTxt[i].gameObject.SetActive(false);
            weaponImg[i].gameObject.SetActive(false);
            weaponImg[i].GetComponent<Animator>().enabled = false;
        }

        weaponDiscrption.text = MyGlobalVariables.weaponDiscreptions[pWeapon];

        if (MyGlobalVariables.weaponUnlockedArr[pWeapon+1]) {
            lockBtn.SetActive(false);
        }
        else {
            lockBtn.SetActive(true);
        }

        weaponImg[pWeapon].gameObject.SetActive(true);
        weaponTxt[pWeapon].gameObject.SetActive(true);
        weaponImg[pWeapon].GetComponent<Animator>().enabled = true;
        isTransitionLock = false;
    }

    public void showNextWeapon() {
        soundManager.PlayButtonClickedSound();
        if (isTransitionLock) {
            return;
        }

        isTransitionLock = true;
        MyGlobalVariables.gunNo++;
        // Wraps past the last index back to 1, skipping 0; with 7 entries, gunNo goes from 6 to 1.
        if (MyGlobalVariables.gunNo >= MyGlobalVariables.weaponUnlockedArr.Length) {
            MyGlobalVariables.gunNo = 1;
        }
        showWeapon(MyGlobalVariables.gunNo - 1);
    }

    public void showPreWeapon() {
        soundManager.PlayButtonClickedSound();
        if (isTransitionLock) {
            return;
        }

        isTransitionLock = true;
        MyGlobalVariables.gunNo--;
        // Wraps below 1 to the last index; with 7 entries, gunNo goes from 1 to 6.
        if (MyGlobalVariables.gunNo < 1) {
            MyGlobalVariables.gunNo = MyGlobalVariables.weaponUnlockedArr.Length-1;
        }
        showWeapon(MyGlobalVariables.gunNo - 1);
    }

    public void PlayLevel() {
        soundManager.PlayButtonClickedSound();
        // Scene 2 loads only when the weapon shown is unlocked; otherwise the buy dialog for it
        // opens.
        if (MyGlobalVariables.weaponUnlockedArr[MyGlobalVariables.gunNo]) {
            MyGlobalVariables.sceneToLoad = 2;
            ConsoliGSSUtills.hideBanner();
            loading.SetActive(true);
        } else {
            ShowWeaponLockedDialog();
        }
    }

    public void BuyItem(int id) {
        soundManager.PlayButtonClickedSound();
        string item = string.Empty;
        
        // Maps 0, 1000 and 2500 to store items; any other id sends the empty string as the item.
        if(id == 0) {
            item = unlockAllWeapons;
        } else if(id == 1000) {
            item = buy1000Coins;
        } else if(id == 2500) {
            item = buy2500Coins;
        }
        Debug.Log("Going to Purchase " + id);
        GSSInAppPurchases.PurchaseItem(item, this);
    }

    public void BackClicked() {
        soundManager.PlayButtonClickedSound();
        backMenu.SetActive(true);
        gameObject.SetActive(false);
    }

    public void ShowWeaponLockedDialog() {
        weaponBuyDialogTxt.text = MyGlobalVariables.weaponBuyTxts[MyGlobalVariables.gunNo - 1];
        weaponLockedDialog.SetActive(true);        
    }

    public void OkWeaponLockedDialogClicked() {
        soundManager.PlayButtonClickedSound();
        weaponLockedDialog.SetActive(false);
    }

    public void RestorePurchases() {
        GSSInAppPurchases.restorePurchases(this);
    }

    public void PurchaseSuccessful(string id)
    {
        // The purchase helper calls this with the bought item's id. Unlock-all sets every flag
        // from index 1 up and leaves gunNo on the last weapon. A coin pack adds to the stored
        // balance and saves it straight away.
        if (id.Equals(unlockAllWeapons)) {
            

            for (int i = 1; i < MyGlobalVariables.weaponUnlockedArr.Length; i++) {
                PlayerPrefs.SetInt(MyGameConstants.weaponUnlocked + i, 1);

                MyGlobalVariables.weaponUnlockedArr[i] = true;
                MyGlobalVariables.gunNo = i;
            }

            unlockAllWeaponBtn.SetActive(false);
            showWeapon(MyGlobalVariables.gunNo - 1);
            ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " => Store => Unlock All Weapons Purchased");
            Debug.Log("Unlock All Weapon Purchased");
        } else if(id.Equals(buy1000Coins)) {
            int c = PlayerPrefs.GetInt(MyGameConstants.coins, 0);
            PlayerPrefs.SetInt(MyGameConstants.coins, c + 1000);
            PlayerPrefs.Save();
            ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " => Store => 1000 coins Purchased");
            CloseStore();
        } else if (id.Equals(buy2500Coins)) {
            int c = PlayerPrefs.GetInt(MyGameConstants.coins, 0);
            PlayerPrefs.SetInt(MyGameConstants.coins, c + 2500);
            PlayerPrefs.Save();
            ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " => Store => 2500 coins Purchased");
            CloseStore();
        }
    }

    public void PurchaseCanceled(string id)
    {
        
    }

    public void BuyWeapon() {
        soundManager.PlayButtonClickedSound();
        // The alert is reset first, so each attempt starts with the message hidden.
        weaponBuyDialogAlertTxt.text = string.Empty;
        weaponBuyDialogAlertTxt.gameObject.SetActive(false);
        weaponBuyDialogAlertTxt.GetComponent<Animator>().enabled = false;

        int c = PlayerPrefs.GetInt(MyGameConstants.coins, 0);

        // Charges weaponPrices[gunNo - 1] for weapon gunNo: with 900 coins and a price of 700, 200
        // remain and flag gunNo is saved. With too few coins the alert text is shown and animated
        // instead.
        if (c >= MyGlobalVariables.weaponPrices[MyGlobalVariables.gunNo - 1]) {
            Debug.Log("WV:" + MyGameConstants.weaponUnlocked);
            PlayerPrefs.SetInt(MyGameConstants.coins, c - MyGlobalVariables.weaponPrices[MyGlobalVariables.gunNo - 1]);
            PlayerPrefs.SetInt(MyGameConstants.weaponUnlocked + MyGlobalVariables.gunNo, 1);
            PlayerPrefs.Save();
            MyGlobalVariables.weaponUnlockedArr[MyGlobalVariables.gunNo] = true;
            showWeapon(MyGlobalVariables.gunNo - 1);
            weaponLockedDialog.SetActive(false);
        }
        else {
            weaponBuyDialogAlertTxt.text = "Opps! You don't have sufficient coins to buy this weapon.";
            weaponBuyDialogAlertTxt.gameObject.SetActive(true);
            weaponBuyDialogAlertTxt.GetComponent<Animator>().enabled = true;
        }

        // Recounted after every attempt, so the unlock-all button hides once six weapons are
        // owned.
        weaponCount = 0;
        for (int i = 0; i < MyGlobalVariables.weaponUnlockedArr.Length; i++) {
            if (PlayerPrefs.GetInt(MyGameConstants.weaponUnlocked + i, 0) == 1) {
                weaponCount++;
            }
        }

        if (weaponCount >= 6) {
            unlockAllWeaponBtn.SetActive(false);
        }
    }

    public void OpenStore() {
        storeMenu.SetActive(true);
    }

    public void CloseStore() {
        storeMenu.SetActive(false);
    }

    private void Update()
    {
        // Escape, which Unity also reports for the Android back button, returns to backMenu.
        // ResetInputAxes clears input, and BackClicked deactivates this object, which stops
        // Update, so a held key acts only once.
        if(Input.GetKey(KeyCode.Escape))
        {
            Input.ResetInputAxes();
            BackClicked();
        }
    }
}
