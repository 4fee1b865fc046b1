/*
 * Xunit tests for the Game scene's mission flow: level setup from MyGlobalVariables, the objective
 * and cut-scene start, kill counting, completion rewards and unlocks, each failure reason, the
 * countdown timer, pause and resume, and restart and home navigation. Tests set statics or prefs
 * before loading, then check HUD objects, Time.timeScale, saved PlayerPrefs and global flags.
 * StartLevel and PlayLevel return the HUD's UIHandler for further calls.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
	[Fact]
	public void LevelStartAppliesUnlocksWeaponAndStartPositionThenFreezesOnTheObjective()
	{
		// These statics are set before LoadScene so level setup applies them: only Level3 is
		// active, the player starts at z 300 and Weapon3 is owned and equipped.
		MyGlobalVariables.weaponUnlockedArr [3] = true;
		MyGlobalVariables.gunNo = 3;
		MyGlobalVariables.currentLevel = 3;
		Engine.LoadScene ("Game");
		Assert.True (Find ("Levels/Level3").activeSelf);
		Assert.False (Find ("Levels/Level2").activeSelf);
		Assert.False (Find ("Levels/Level12").activeSelf);
		Assert.Equal (300, Find ("Player").transform.localPosition.z);
		Assert.True (Get<WeaponBehavior> ("Weapon3").haveWeapon);
		Assert.False (Get<WeaponBehavior> ("Weapon4").haveWeapon);
		Assert.Equal (3, Get<InputControl> ("Player").currentWeapon);
		Assert.True (MyGlobalVariables.isAnyWeaponUnlocked);
		Assert.False (Active ("ObjectiveDialog"));

		// The objective dialog appears after about one second and freezes time with timeScale 0.
		Wait (1.05f);
		Assert.True (Active ("ObjectiveDialog"));
		Assert.Equal (MyGlobalVariables.objectiveTexts [3], Text ("HUD/ObjectiveDialog/ObjectiveText"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void OkStartsTheCutSceneOrTheControlsAndTheTimer()
	{
		UIHandler ui = StartLevel (3);
		// Level 3 has a cut scene, so Ok resumes time but keeps controls hidden and the timer
		// blank.
		ui.OkButtonClicked ();
		Assert.Equal (1, Time.timeScale);
		Assert.True (Active ("CutSceneDialog"));
		Assert.False (Active ("Control0"));
		Assert.Equal ("", Text ("Timer"));

		// Level 5 has no cut scene; its controls appear and a 90-second timer counts down from "1
		// : 30".
		StartLevel (5).OkButtonClicked ();
		Assert.False (Active ("CutSceneDialog"));
		Assert.True (Active ("Control0"));
		Assert.True (Active ("Control12"));
		Assert.Equal ("1 : 30", Text ("Timer"));
		Wait (1.01f);
		Assert.Equal ("1 : 29", Text ("Timer"));
	}

	[Fact]
	public void KillsCountShowTheFinalSpotSlowTimeAndCompleteTheLevel()
	{
		PlayLevel (0);
		for (int i = 1; i <= 3; i++)
		{
			Kill ("Levels/Level0/BadZombie" + i);
		}
		// Level 0 needs four kills before FinalSpot shows; the fifth zombie, killed after that,
		// completes the level and slows time to 0.4.
		Assert.Equal ("3/4", Text ("KillCount"));
		Assert.False (Active ("Levels/Level0/FinalSpot"));
		Kill ("Levels/Level0/BadZombie4");
		Assert.True (Active ("Levels/Level0/FinalSpot"));
		Assert.Equal (1, Time.timeScale);
		Kill ("Levels/Level0/BadZombie5");
		Assert.Equal (0.4f, Time.timeScale);
		Assert.True (MyGlobalVariables.isLevelComplete);
		Assert.False (Get<UIHandler> ("HUD").fpControls [0].activeSelf);

		// The reward arrives about five seconds after completion: 150 + 0 * 30 = 150 coins, one
		// level unlocked, and level 1 loads through scene 2.
		Wait (4.9f);
		Assert.Equal (0, Pref (MyGameConstants.coins));
		Wait (0.2f);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (150, Pref (MyGameConstants.coins));
		Assert.Equal (1, Pref (MyGameConstants.levelsUnlocked));
		Assert.Equal (1, MyGlobalVariables.currentLevel);
		Assert.Equal (2, MyGlobalVariables.sceneToLoad);
		Assert.True (Active ("HUD/Loading"));
		Assert.False (Active ("LevelCompleteDialog"));
	}

	[Fact]
	public void LastKillOnALevelWithAnEndingPlaysItAndItCompletesTheLevel()
	{
		PlayLevel (7);
		for (int i = 1; i <= 8; i++)
		{
			Kill ("Levels/Level7/BadZombie" + i);
		}
		// On level 7 the last kill plays the ending cut scene instead of completing; controls hide
		// and the spline mover starts on the next frame.
		Assert.True (Active ("EndingCutScene"));
		Assert.False (MyGlobalVariables.isLevelComplete);
		Wait (0.05f);
		Assert.False (Active ("Control0"));
		Assert.True (Get<SWS.splineMove> ("EndingPlayer").enabled);

		Run ("call EndingCutScene FinishCutScene", "wait 2.1");
		Assert.True (Active ("LevelCompleteDialog"));
		Assert.Contains (Text ("LevelCompleteText"), new[] { "Great Job Sergeant Major!", "That's how A Solider Performs", "Task Completed! Great Job" });
		// Level 7 pays 150 + 7 * 30 = 360 coins.
		Assert.Equal (150 + 7 * 30, Pref (MyGameConstants.coins));
	}

	[Fact]
	public void CompletionUnlocksOnlyFromTheHighestLevelAndPaysOnlyUpToTheCap()
	{
		// Completing level 2 with 5 unlocked adds no unlock, and 10001 coins is over the cap, so
		// nothing is paid.
		PlayerPrefs.SetInt (MyGameConstants.levelsUnlocked, 5);
		PlayerPrefs.SetInt (MyGameConstants.coins, 10001);
		StartLevel (2).ShowLevelCompleteDialogue ();
		Assert.Equal (5, Pref (MyGameConstants.levelsUnlocked));
		Assert.Equal (10001, Pref (MyGameConstants.coins));

		PlayerPrefs.SetInt (MyGameConstants.coins, 10000);
		// At exactly 10000 the reward is still paid (10000 + 300 = 10300), and finishing the
		// highest level 5 unlocks 6.
		StartLevel (5).ShowLevelCompleteDialogue ();
		Assert.Equal (6, Pref (MyGameConstants.levelsUnlocked));
		Assert.Equal (10000 + 150 + 5 * 30, Pref (MyGameConstants.coins));
	}

	[Fact]
	public void NextLoadsTheNextLevelOrTheMenuAfterTheLastOrAWatchedVideoLevel()
	{
		StartLevel (2).NextButtonClicked ();
		Assert.Equal (3, MyGlobalVariables.currentLevel);
		Assert.Equal (2, MyGlobalVariables.sceneToLoad);
		Assert.True (Active ("HUD/Loading"));

		// After the last level, 12, Next goes to the menu scene 1; a watched-video level also
		// returns to the menu although currentLevel still advances.
		StartLevel (12).NextButtonClicked ();
		Assert.Equal (1, MyGlobalVariables.sceneToLoad);

		MyGlobalVariables.isWatchVideoLevel = true;
		StartLevel (4).NextButtonClicked ();
		Assert.Equal (5, MyGlobalVariables.currentLevel);
		Assert.Equal (1, MyGlobalVariables.sceneToLoad);
	}

	[Theory]
	[InlineData (2, "call Levels/Level2/BreakableCivilian ApplyDamage 100", "You were not supposed to Kill the Civillions.")]
	[InlineData (4, "call Player ApplyDamage 100", "You ran out of Health! Come Back and Try again.")]
	[InlineData (5, "wait 91.1", "Times Up! Try to complete the task in the provided time.")]
	[InlineData (1, "enter Levels/Level1/SightZone Player", "Oh! You've been caught.")]
	[InlineData (5, "enter Levels/Level5/Edge Player", "Drooped from building!")]
	[InlineData (5, "enter Levels/Level5/River Player", "You were supposed to Complete the task without getting into the river")]
	[InlineData (3, "enter Levels/Level3/GoodCivilian1 Levels/Level3/BadZombie1", "Oh! You didn't save the Civilian.")]
	public void EachFailureShowsTheFailDialogWithItsReason(int level, string command, string reason)
	{
		// Each row gives a level, a command that triggers one failure and its expected text; every
		// failure also releases the joystick.
		PlayLevel (level);
		Run (command);
		Assert.True (MyGlobalVariables.isLevelFailed);
		Assert.True (Active ("LevelFailDialog"));
		Assert.Equal (reason, Text ("LevelFailText"));
		Assert.True (Get<InputControl> ("Player").joystickValue.joystickUp);
	}

	[Fact]
	public void TimerFailsOnlyAfterShowingZero()
	{
		PlayLevel (5);
		// At 90.05 s the timer shows a red "0 : 00" without failing yet; the time-up row waits
		// 91.1 s.
		Wait (90.05f);
		Assert.Equal ("0 : 00", Text ("Timer"));
		Assert.Equal (Color.red, Get<Text> ("Timer").color);
		Assert.False (MyGlobalVariables.isLevelFailed);
	}

	[Fact]
	public void CompleteAndFailExcludeEachOther()
	{
		PlayLevel (6);
		// A dead player picking up all the meat does not complete, and on level 10 a completed
		// board break is not undone by a later death.
		Run ("call Player ApplyDamage 100");
		for (int i = 1; i <= 5; i++)
		{
			Run ("call Meat" + i + " PickUpItem");
		}
		Wait (2.1f);
		Assert.False (Active ("LevelCompleteDialog"));

		PlayLevel (10);
		for (int i = 0; i < 5; i++)
		{
			Run ("call Board1 ApplyDamage 10");
		}
		Run ("call Player ApplyDamage 100");
		Assert.False (Active ("LevelFailDialog"));
		Wait (2.1f);
		Assert.True (Active ("LevelCompleteDialog"));
	}

	[Fact]
	public void FoodCompletesTheMeatLevel()
	{
		PlayLevel (6);
		SoundManager soundManager = Get<SoundManager> ("SoundManager");
		for (int i = 1; i <= 5; i++)
		{
			Run ("call Meat" + i + " PickUpItem");
		}
		// Each pickup plays the meatPick clip and hides the item, and all five complete the level.
		Assert.Equal (soundManager.meatPick, soundManager.fxSource.clip);
		Assert.False (Active ("Meat1"));
		Assert.True (MyGlobalVariables.isLevelComplete);
		Wait (2.1f);
		Assert.True (Active ("LevelCompleteDialog"));
	}

	[Fact]
	public void PauseResumeCountsDownAndRestartAndHomeLoad()
	{
		UIHandler ui = PlayLevel (5);
		Run ("key Escape");
		Assert.True (Active ("PauseDialog"));
		// Pause uses a near-zero timeScale of 0.00001, not 0.
		Assert.Equal (0.00001f, Time.timeScale);
		Assert.False (Active ("Control0"));
		ui.ResumeButtonClicked ();
		Assert.False (Active ("PauseDialog"));
		// Resume counts 3, 2, 1, then shows "Go!" at about 4.1 s while time stays nearly frozen,
		// and restores full speed by about 5.1 s.
		Wait (1.1f);
		Assert.Equal ("3", Get<Text> ("ResumeText").text);
		Wait (3);
		Assert.Equal ("Go!", Get<Text> ("ResumeText").text);
		Assert.Equal (0.00001f, Time.timeScale);
		Wait (1);
		Assert.False (Active ("ResumeText"));
		Assert.Equal (1, Time.timeScale);
		Assert.False (MyGlobalVariables.isLevelPaused);
		Assert.True (Active ("Control0"));

		// Holding the objective button shows the dialog without its Ok button.
		ui.ObjectiveDown ();
		Assert.True (Active ("ObjectiveDialog"));
		Assert.False (Active ("OkButton"));
		ui.ObjectiveUp ();
		Assert.False (Active ("ObjectiveDialog"));
		ui.SettingsButtonClicked ();
		Assert.True (Active ("HUD/Settings"));

		ui.PauseButtonClicked ();
		MyGlobalVariables.enemyDeathCount = 2;
		ui.switchControls ();
		// Restart restores timeScale, clears the kill count and reloads the same level through
		// scene 2.
		ui.RestartButtonClicked ();
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (2, MyGlobalVariables.sceneToLoad);
		Assert.Equal (5, MyGlobalVariables.currentLevel);
		Assert.Equal (0, MyGlobalVariables.enemyDeathCount);
		Assert.False (MyGlobalVariables.Is3rdPerson ());
		Assert.True (Active ("HUD/Loading"));
		ui.HomeButtonClicked ();
		Assert.Equal (1, MyGlobalVariables.sceneToLoad);
		Wait (5.1f);
		Assert.Equal ("Menu", Engine.SceneName);
	}

	[Fact]
	public void ToMinuteSecondsPadsSeconds()
	{
		StartLevel (0);
		GameManager gameManager = Get<GameManager> ("GameManager");
		// Fractions are dropped and seconds padded: 75.4 gives "1 : 15" and 65 gives "1 : 05".
		Assert.Equal ("1 : 15", gameManager.ToMinuteSeconds (75.4f));
		Assert.Equal ("1 : 05", gameManager.ToMinuteSeconds (65));
		Assert.Equal ("0 : 00", gameManager.ToMinuteSeconds (0));
	}
}
