/*
 * Xunit tests that drive the Menu scene through scripted commands and direct calls on its
 * LevelSelection, WeaponSelection, GameSettings and AboutUs components. They check active objects,
 * displayed text, saved PlayerPrefs and the static MyGlobalVariables state. Two helpers seed a
 * PlayerPrefs value, load the scene and then activate a panel, so the panel starts from the seeded
 * progress or coin count. Purchase tests call the buying method once before setting
 * GSSInAppPurchases.approve to true and once after, asserting that nothing changes until approval.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// The pref is written before LoadScene so the loaded menu starts with that unlock count; with
	/// 1, for example, the selection opens on level 1.
	/// </summary>
	static LevelSelection OpenLevelSelection(int levelsUnlocked)
	{
		PlayerPrefs.SetInt (MyGameConstants.levelsUnlocked, levelsUnlocked);
		Engine.LoadScene ("Menu");
		Run ("call LevelSelection SetActive true");
		return Get<LevelSelection> ("LevelSelection");
	}

	static WeaponSelection OpenWeaponSelection(int coins)
	{
		PlayerPrefs.SetInt (MyGameConstants.coins, coins);
		Engine.LoadScene ("Menu");
		Run ("call WeaponSelection SetActive true");
		return Get<WeaponSelection> ("WeaponSelection");
	}

	[Fact]
	public void LoadingScreenSwitchesToTheSceneToLoadAfterFiveSeconds()
	{
		Engine.LoadScene ("Menu");
		// Index 2 is the scene index that the test expects to end in the Game scene.
		MyGlobalVariables.sceneToLoad = 2;
		// Waiting 4.9 s and then 0.2 s more brackets the five-second delay: the scene must still
		// be Menu at 4.9 s and Game by 5.1 s.
		Run ("call Loading SetActive true", "wait 4.9");
		Assert.Equal ("Menu", Engine.SceneName);
		Wait (0.2f);
		Assert.Equal ("Game", Engine.SceneName);
	}

	[Fact]
	public void LevelSelectionWrapsAroundAndShowsObjectiveAndLock()
	{
		LevelSelection selection = OpenLevelSelection (0);
		Assert.False (Active ("LevelSelection/LockButton"));
		// With no levels unlocked, stepping back from level 0 wraps to 12, the last index. The
		// lock button appears because 12 is not unlocked, and only that level's image is shown.
		selection.showPreLevel ();
		Assert.Equal (12, selection.selectedLevel);
		Assert.Equal (MyGlobalVariables.objectiveTexts [12], Text ("LevelSelection/ObjectiveText"));
		Assert.True (Active ("LevelSelection/LockButton"));
		Assert.True (Active ("LevelSelection/Levels/LevelImage12"));
		Assert.False (Active ("LevelSelection/Levels/LevelImage0"));
		// Stepping forward from 12 wraps back to 0.
		selection.showNextLevel ();
		Assert.Equal (0, selection.selectedLevel);
	}

	[Fact]
	public void PlayOpensWeaponSelectionOnlyForAnUnlockedLevel()
	{
		LevelSelection selection = OpenLevelSelection (1);
		Assert.Equal (1, selection.selectedLevel);
		// Level 2 is past the single unlocked level, so play shows the locked dialog instead of
		// continuing.
		selection.showNextLevel ();
		selection.PlayLevel ();
		Assert.True (Active ("LevelLockedDialog"));
		selection.OkLevelLockedDialogClicked ();
		// Back on level 1, play records the level, sets scene 2 and swaps the level panel for the
		// weapon panel.
		selection.showPreLevel ();
		selection.PlayLevel ();
		Assert.Equal (1, MyGlobalVariables.currentLevel);
		Assert.Equal (2, MyGlobalVariables.sceneToLoad);
		Assert.True (Active ("WeaponSelection"));
		Assert.False (Active ("LevelSelection"));
	}

	[Fact]
	public void SurvivalLevelOpensOnceProgressReachesThree()
	{
		// With progress 2 the survival lock stays, and playing shows a caution dialog without
		// changing currentLevel; at 3 it opens and maps to level index 12.
		LevelSelection selection = OpenLevelSelection (2);
		Assert.True (Active ("SurvivalLockedImage"));
		selection.PlaySurvivalLevel ();
		Assert.True (Active ("CautionDialog"));
		Assert.Equal (0, MyGlobalVariables.currentLevel);

		selection = OpenLevelSelection (3);
		Assert.False (Active ("SurvivalLockedImage"));
		selection.PlaySurvivalLevel ();
		Assert.Equal (12, MyGlobalVariables.currentLevel);
		Assert.True (Active ("WeaponSelection"));
	}

	[Fact]
	public void BackReloadsTheMenu()
	{
		OpenLevelSelection (0).BackClicked ();
		// The short wait lets the reload finish before the test checks that the panel is inactive
		// again.
		Wait (0.02f);
		Assert.Equal ("Menu", Engine.SceneName);
		Assert.False (Active ("LevelSelection"));
	}

	[Fact]
	public void UnlockAllLevelsUnlocksOnlyWhenThePurchaseIsApproved()
	{
		LevelSelection selection = OpenLevelSelection (0);
		// Without approval both the saved unlock count and the button stay as they were.
		selection.UnloackAllClicked ();
		Assert.Equal (0, Pref (MyGameConstants.levelsUnlocked));
		Assert.True (Active ("UnlockAllLevelsButton"));

		GSSInAppPurchases.approve = true;
		selection.UnloackAllClicked ();
		// Approval stores totalLevels as the unlock count, so the wrapped-to level 12 now plays.
		Assert.Equal (MyGlobalVariables.totalLevels, Pref (MyGameConstants.levelsUnlocked));
		Assert.False (Active ("UnlockAllLevelsButton"));
		selection.showPreLevel ();
		selection.PlayLevel ();
		Assert.Equal (12, MyGlobalVariables.currentLevel);
	}

	[Fact]
	public void RewardedVideoStartsTheSelectedLockedLevelOnce()
	{
		LevelSelection selection = OpenLevelSelection (0);
		selection.showNextLevel ();
		// Level 1 is locked here, but the rewarded video starts it anyway and flags it as a
		// watched-video level.
		selection.WatchVideoToPlayClicked ();
		Assert.Equal (1, MyGlobalVariables.currentLevel);
		Assert.True (MyGlobalVariables.isWatchVideoLevel);
		Assert.True (Active ("WeaponSelection"));

		MyGlobalVariables.currentLevel = 0;
		// A second reward after currentLevel is reset leaves it at 0, so each watch starts the
		// level only once.
		ConsoliGSSUtills.showRewardedVideo ();
		Assert.Equal (0, MyGlobalVariables.currentLevel);
	}

	[Fact]
	public void WeaponSelectionWrapsAroundAndBuysWithEnoughCoins()
	{
		// With 600 coins weapon 0 shows its description unlocked, and wrapping back lands on the
		// locked weapon 6.
		WeaponSelection selection = OpenWeaponSelection (600);
		Assert.Equal (MyGlobalVariables.weaponDiscreptions [0], Text ("WeaponDescription"));
		Assert.False (Active ("WeaponLockButton"));
		selection.showPreWeapon ();
		Assert.Equal (6, MyGlobalVariables.gunNo);
		Assert.True (Active ("WeaponLockButton"));
		selection.showNextWeapon ();
		selection.showNextWeapon ();
		Assert.Equal (2, MyGlobalVariables.gunNo);

		selection.PlayLevel ();
		// Weapon 2 costs 500 here (600 to 100); it is saved under its per-weapon key and marked in
		// weaponUnlockedArr.
		selection.BuyWeapon ();
		Assert.Equal (100, Pref (MyGameConstants.coins));
		Assert.Equal (1, Pref (MyGameConstants.weaponUnlocked + 2));
		Assert.True (MyGlobalVariables.weaponUnlockedArr [2]);
		Assert.False (Active ("WeaponLockButton"));
		Assert.False (Active ("WeaponLockedDialog"));

		// With 100 coins left, weapon 3 cannot be bought: an alert shows and the coins and unlock
		// flag stay unchanged.
		selection.showNextWeapon ();
		selection.PlayLevel ();
		selection.BuyWeapon ();
		Assert.True (Active ("WeaponBuyAlert"));
		Assert.Equal (100, Pref (MyGameConstants.coins));
		Assert.False (MyGlobalVariables.weaponUnlockedArr [3]);
	}

	[Fact]
	public void PlayWithALockedWeaponShowsTheDialogAndWithAnUnlockedOneLoads()
	{
		WeaponSelection selection = OpenWeaponSelection (0);
		selection.showNextWeapon ();
		// A locked weapon opens its buy dialog with the matching weaponBuyTxts entry and does not
		// start loading.
		selection.PlayLevel ();
		Assert.True (Active ("WeaponLockedDialog"));
		Assert.Equal (MyGlobalVariables.weaponBuyTxts [1], Text ("WeaponBuyText"));
		Assert.False (Active ("Loading"));

		selection.OkWeaponLockedDialogClicked ();
		selection.showPreWeapon ();
		selection.PlayLevel ();
		Assert.True (Active ("Loading"));
		Assert.Equal (2, MyGlobalVariables.sceneToLoad);
	}

	[Fact]
	public void BackAndEscapeReturnToLevelSelection()
	{
		OpenWeaponSelection (0).BackClicked ();
		Assert.True (Active ("LevelSelection"));
		Assert.False (Active ("WeaponSelection"));

		// Escape also closes the weapon panel.
		Run ("call WeaponSelection SetActive true", "key Escape");
		Assert.False (Active ("WeaponSelection"));
	}

	[Fact]
	public void StoreAddsCoinsAndUnlocksWeaponsOnlyWhenApproved()
	{
		WeaponSelection selection = OpenWeaponSelection (0);
		selection.OpenStore ();
		// Unapproved, buying 1000 adds nothing and the store stays open; restoring does not unlock
		// weapon 6 either.
		selection.BuyItem (1000);
		Assert.Equal (0, Pref (MyGameConstants.coins));
		Assert.True (Active ("Store"));
		selection.RestorePurchases ();
		Assert.False (MyGlobalVariables.weaponUnlockedArr [6]);

		GSSInAppPurchases.approve = true;
		selection.BuyItem (2500);
		Assert.Equal (2500, Pref (MyGameConstants.coins));
		Assert.False (Active ("Store"));
		// Item 0 is the one that unlocks every weapon and hides the unlock-all button.
		selection.BuyItem (0);
		Assert.All (MyGlobalVariables.weaponUnlockedArr, Assert.True);
		Assert.Equal (1, Pref (MyGameConstants.weaponUnlocked + 6));
		Assert.False (Active ("UnlockAllWeaponsButton"));
	}

	[Fact]
	public void SettingsSlidersSetTheVolumesKeptAcrossScenes()
	{
		Engine.LoadScene ("Menu");
		// The sliders set the music source volume directly, while the sound value is stored in
		// fxValue and applied to fxSource when a sound plays.
		Run ("call Settings SetActive true", "wait 0.02", "slide MusicSlider 0.3", "slide SoundSlider 0.6");
		SoundManager soundManager = Get<SoundManager> ("SoundManager");
		Assert.Equal (0.3f, soundManager.musicSource.volume);
		Assert.Equal (0.6f, MyGlobalVariables.fxValue);
		soundManager.PlayButtonClickedSound ();
		Assert.Equal (0.6f, soundManager.fxSource.volume);

		// After loading Game, the HUD sliders and music volume still hold 0.3 and 0.6, so the
		// settings carry across the scene load.
		Engine.LoadScene ("Game");
		Run ("call HUD/Settings SetActive true", "wait 0.02");
		Assert.Equal (0.3f, Get<Slider> ("HUD/Settings/MusicSlider").value);
		Assert.Equal (0.6f, Get<Slider> ("HUD/Settings/SoundSlider").value);
		Assert.Equal (0.3f, Get<SoundManager> ("SoundManager").musicSource.volume);
	}

	[Fact]
	public void SettingsRateUsRemoveAdsAndClose()
	{
		Engine.LoadScene ("Menu");
		Run ("call Settings SetActive true");
		GameSettings settings = Get<GameSettings> ("Settings");
		// Output captures the log, where the URL handler prints an OpenURL line.
		Assert.Contains ("OpenURL: " + ConsoliAds.Instance.RateUsURL (), Output (settings.RateUsClicked));

		// Unapproved, the button stays and showAd(3) still logs an interstitial.
		settings.RemoveAdsClicked ();
		Assert.True (Active ("RemoveAdsButton"));
		Assert.Contains ("interstitial", Output (() => ConsoliGSSUtills.showAd (3)));

		GSSInAppPurchases.approve = true;
		settings.RemoveAdsClicked ();
		Assert.False (Active ("RemoveAdsButton"));
		Assert.Equal (1, Pref (MyGameConstants.removeAds));
		Assert.DoesNotContain ("interstitial", Output (() => ConsoliGSSUtills.showAd (3)));

		// Reopening settings after closing keeps the remove-ads button hidden.
		settings.CrossButtonClicked ();
		Assert.False (Active ("Settings"));
		Run ("call Settings SetActive true");
		Assert.False (Active ("RemoveAdsButton"));
	}

	[Fact]
	public void AboutLinksOpenTheirAddressesAndCrossCloses()
	{
		Engine.LoadScene ("Menu");
		Run ("call AboutUs SetActive true");
		AboutUs about = Get<AboutUs> ("AboutUs");
		// All four link handlers run inside one capture, so a single output holds all four OpenURL
		// lines.
		string output = Output (() => {
			about.FB ();
			about.YT ();
			about.PrivacyPolicyClicked ();
			about.MoreAppsButtonClicked ();
		});
		Assert.Contains ("OpenURL: https://www.facebook.com/", output);
		Assert.Contains ("OpenURL: https://www.youtube.com/", output);
		Assert.Contains ("OpenURL: http://theixvorio.co/privacy/", output);
		Assert.Contains ("OpenURL: " + ConsoliAds.Instance.MoreFunURL (), output);
		about.CrossButtonClicked ();
		Assert.False (Active ("AboutUs"));
	}
}
