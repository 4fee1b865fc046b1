using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Counts activeSelf rather than activeInHierarchy, so an enemy under an inactive parent still
	/// counts as released.
	/// </summary>
	static int ActiveCount(GameObject[] objects)
	{
		return objects.Count (o => o.activeSelf);
	}

	[Fact]
	public void BriefingTypesItsLinesThenStartsTheMission()
	{
		PlayLevel (5);
		Run ("call Briefing SetActive true", "wait 2.1");
		Assert.True (Active ("BriefingDialog"));
		// After 2.1 s the line is still being typed, so only its start is checked and the next
		// button stays hidden.
		Assert.StartsWith ("G", Text ("BriefingText"));
		Assert.False (Active ("BriefingNext"));
		// Skipping finishes the current line at once and shows the next button.
		Run ("call Briefing SkipClicked");
		Assert.Equal ("Good to see you all so early in the morning at the training course.", Text ("BriefingText"));
		Assert.True (Active ("BriefingNext"));
		Assert.Equal ("MoveToIdle", Get<Animator> ("Commander").lastTrigger);

		Run ("call Briefing NextClicked", "wait 0.5");
		// Half a second into the second line it is only partly typed.
		Assert.StartsWith ("Welcom", Text ("BriefingText"));
		Assert.NotEqual ("Welcome to the Survival Island.", Text ("BriefingText"));
		Assert.Equal ("MoveToTalking2", Get<Animator> ("Commander").lastTrigger);
		// Seven skip-and-next pairs walk the remaining lines; the last one shows the commando
		// image.
		for (int i = 2; i <= 8; i++)
		{
			Run ("call Briefing SkipClicked", "call Briefing NextClicked");
		}
		Assert.Equal (Get<CutScene> ("Briefing").commando, Get<Image> ("BriefingImage").sprite);
		// The briefing closes within 2.6 s of the last line, and the objective dialog follows a
		// second later.
		Wait (2.6f);
		Assert.False (Find ("Briefing").activeSelf);
		Wait (1);
		Assert.True (Active ("ObjectiveDialog"));
	}

	[Fact]
	public void CutSceneTypesItsLinesRunsItsActorsAndSkipHandsOverToPlay()
	{
		UIHandler ui = StartLevel (1);
		ui.OkButtonClicked ();
		CutSceneController cutScene = Get<CutSceneController> ("CutScene1");
		Assert.True (MyGlobalVariables.isCutSceneEnabled);
		cutScene.showText (0);
		Wait (1.05f);
		Assert.True (Active ("CutSceneBox"));
		// Typing starts about a second after showText: one character at 1.05 s, three at 1.25 s.
		Assert.Equal ("A", Text ("CutSceneText"));
		Wait (0.2f);
		Assert.Equal ("A l", Text ("CutSceneText"));

		cutScene.CivillianPointingAndRun ();
		cutScene.PlayerTalking ();
		cutScene.CivillianJumpAndRun ();
		Assert.Equal ("MoveToTalking", Get<Animator> ("CutScene1/SceneData/CutScenePlayer").lastTrigger);
		Assert.Equal ("MoveToJump", Get<Animator> ("CutScene1/SceneData/CutSceneCivilian2").lastTrigger);
		cutScene.PlayPlayerVO ();
		AudioSource[] voices = Find ("CutScene1/SceneData/CutScenePlayer").GetComponents<AudioSource> ();
		Assert.True (voices [0].isPlaying);
		// Only the first of the player's two voice sources plays.
		Assert.False (voices [1].isPlaying);

		ui.SkipCutScene ();
		Assert.False (MyGlobalVariables.isCutSceneEnabled);
		Assert.Contains (Engine.Roots, root => root.GetComponent<LevelLoadFade> () != null);
		Assert.False (Find ("CutScene1").activeSelf);
		Assert.True (Active ("Levels/Level1/ActualData"));
		Assert.True (Active ("Control0"));
		Wait (2.1f);
		// The fade object removes itself within 2.1 s.
		Assert.DoesNotContain (Engine.Roots, root => root.GetComponent<LevelLoadFade> () != null);
	}

	[Fact]
	public void FinishingACutSceneParentsThePlayerToItsCarrier()
	{
		PlayLevel (7);
		Transform truck = Find ("Truck").transform;
		Assert.Equal (truck, Find ("Player").transform.parent);
		Assert.Equal (5, Find ("Player").transform.localPosition.y);
		Assert.Equal (truck, Find ("Camera").transform.parent);

		PlayLevel (8);
		Assert.Equal ("copter", Find ("Player").transform.parent.name);
		Assert.True (Get<SWS.splineMove> ("CopterPath").enabled);
	}

	[Fact]
	public void WavesReleaseOneEnemyATickAndPauseUntilTheDestinationIsReached()
	{
		PlayLevel (4);
		GameObject[] enemies = Get<EnemyActivationController> ("Levels/Level4").enemies;
		Wait (13);
		Assert.Equal (6, ActiveCount (enemies));
		// Still six after four more seconds, so the wave has paused rather than slowed.
		Wait (4);
		Assert.Equal (6, ActiveCount (enemies));

		for (int i = 0; i < 6; i++)
		{
			enemies [i].GetComponent<CharacterDamage> ().ApplyDamage (100);
		}
		Assert.True (Active ("GoToNextPosition"));
		Assert.False (Active ("Control0"));
		// Reaching the destination hides the prompt, restores the controls and resumes the wave;
		// the seventh enemy comes within 2.1 s.
		Run ("enter Levels/Level4/Destination1 Player", "wait 0.02");
		Assert.False (Active ("GoToNextPosition"));
		Assert.True (Active ("Control0"));
		Wait (2.1f);
		Assert.Equal (7, ActiveCount (enemies));
	}

	[Fact]
	public void SecondWaveControllerReleasesPairsFromItsTriggerAndPausesPastItsThreshold()
	{
		PlayLevel (2);
		GameObject[] enemies = Get<EnemyActivationController2> ("Levels/Level2").enemies;
		Wait (5);
		// Nothing is released before the follow zone is entered; after that enemies come out in
		// pairs, two and then four.
		Assert.Equal (0, ActiveCount (enemies));
		Run ("enter FollowZone Player", "wait 2.1");
		Assert.Equal (2, ActiveCount (enemies));
		Wait (6);
		Assert.Equal (4, ActiveCount (enemies));
		Assert.Equal (Find ("Levels/Level2/Destination1").transform, Get<GameManager> ("GameManager").currentDestination);
	}

	[Fact]
	public void FollowZoneMakesTheCiviliansFollowAndThanksOnce()
	{
		PlayLevel (2);
		Run ("enter FollowZone Player");
		Assert.True (Get<AI> ("Civilians/GoodCivilian1").followPlayer);
		Assert.Equal ("Thank You! We'll follow you.", Text ("WarningText"));
		Assert.True (Active ("NextPoint"));
		Assert.True (Get<EnemyActivationController2> ("Levels/Level2").enabled);
		Wait (0.02f);
		// The zone must be gone after the short wait, so its thanks cannot repeat; Find is
		// expected to throw for it.
		Assert.Throws<System.ArgumentException> (() => Find ("FollowZone"));
	}

	[Fact]
	public void ExplosiveOnLevelElevenPlaysTheNextCutSceneWhichEndsTheLevel()
	{
		PlayLevel (11);
		Run ("enter ExplosiveSpot Player");
		Assert.True (Active ("Explosive"));
		Assert.True (MyGlobalVariables.isLevelComplete);
		Assert.True (Active ("CutScene12"));
		Assert.False (Find ("CutScene12/SceneData").activeSelf);
		Assert.True (Active ("CutSceneDialog"));
		Assert.False (Active ("LevelCompleteDialog"));
		// The level-complete dialog waits until the ending cut scene is finished.
		Run ("wait 0.02", "call CutScene12/Ending FinishCutScene", "wait 2.1");
		Assert.True (Active ("LevelCompleteDialog"));
	}

	[Fact]
	public void ExitCompletesOnlyAfterEveryCheckpointAndAnEarlyEntryResetsThem()
	{
		PlayLevel (9);
		Run ("enter Checkpoint1 Player", "enter Exit Player");
		Assert.False (MyGlobalVariables.isLevelComplete);
		Assert.True (Active ("WarningBar"));
		// Entering the exit early re-arms Checkpoint1, so it has to be entered again before the
		// exit counts.
		Assert.True (Active ("Checkpoint1"));
		Run ("enter Checkpoint1 Player", "enter Checkpoint2 Player", "enter Exit Player");
		Assert.True (MyGlobalVariables.isLevelComplete);
		Assert.False (Active ("Exit"));
	}

	[Fact]
	public void CuttingTheTreeOpensTheFinishThatCompletesLevelOne()
	{
		PlayLevel (1);
		Run ("call Tree TreeHitted");
		Assert.False (Active ("Tree"));
		Assert.False (Active ("Arrow"));
		Assert.True (Active ("CutTree") && Active ("Log"));
		Run ("enter Finish Player", "wait 2.1");
		Assert.Equal (2, MyGlobalVariables.currentLevel);
		Assert.True (Active ("HUD/Loading"));
	}

	[Fact]
	public void BeingSeenAlertsTheZombies()
	{
		PlayLevel (1);
		Run ("enter SightZone Player");
		Assert.False (Get<MeshCollider> ("SightZone").enabled);
		Assert.True (Get<AI> ("Watcher").huntPlayer);
		Assert.Equal (40, Get<AI> ("Guard").attackRange);
	}

	[Fact]
	public void ZonesWakeEnemiesOpenDoorsWarnAndSwitchControlsOnce()
	{
		PlayLevel (4);
		Run ("enter AmbushZone Player");
		Assert.True (Active ("Runner"));
		Assert.False (Find ("AmbushZone").activeSelf);
		Run ("enter BoundaryAlert Player");
		Assert.Equal ("Restricted Area! Don't go away.", Text ("WarningText"));
		Wait (3.1f);
		Assert.Equal ("GoWarningBar", Get<Animation> ("WarningBar").lastPlayed);

		PlayLevel (3);
		Run ("enter DoorZone Player");
		Assert.False (Active ("LastGroup"));
		for (int i = 1; i <= 7; i++)
		{
			Kill ("Levels/Level3/BadZombie" + i);
		}
		// The door opens only once all seven BadZombies are dead; the first entry with them alive
		// changes nothing.
		Run ("enter DoorZone Player");
		Assert.True (Active ("LastGroup"));
		Assert.False (Active ("Door"));

		PlayLevel (9);
		Run ("enter ViewZone Player");
		// The flag array is indexed by level number.
		Assert.True (MyGlobalVariables.is3rdPesonArr [9]);
		Assert.False (Find ("ViewZone").activeSelf);
		Assert.True (Active ("Levels/Level9/ActualData"));
	}

	[Fact]
	public void CiviliansCallOut()
	{
		PlayLevel (3);
		AudioSource voice = Get<AudioSource> ("Level3/GoodCivilian1");
		Assert.True (voice.isPlaying);
		Assert.Contains (voice.clip, Get<CivillianController> ("Level3/GoodCivilian1").sounds);
	}

	[Fact]
	public void TruckStopsForItsTimeThenDrivesOn()
	{
		PlayLevel (7);
		Run ("call Truck StopTruckForSpecificTime 5");
		Assert.False (Get<SWS.splineMove> ("Truck").enabled);
		Assert.False (Get<Animator> ("Wheel1").enabled);
		Assert.True (Get<EnemyActivationController2> ("Levels/Level7").enabled);
		Wait (4.9f);
		Assert.False (Get<SWS.splineMove> ("Truck").enabled);
		Wait (0.2f);
		Assert.True (Get<SWS.splineMove> ("Truck").enabled);
		Assert.True (Get<Animator> ("Wheel1").enabled);

		Run ("call Truck StartFinalEnemyWave");
		Assert.False (Get<SWS.splineMove> ("Truck").enabled);
		Assert.True (Get<EnemyActivationController> ("Levels/Level7").enabled);
	}

	[Fact]
	public void WaypointHandlersSwapZombieGroups()
	{
		PlayLevel (8);
		Run ("call Levels/Level8 FifthPointReached", "call Levels/Level8 SixthPointReached");
		Assert.True (Active ("Levels/Level8/ZombiesGroup2"));
		Assert.False (Active ("Levels/Level8/ZombiesGroup1"));

		PlayLevel (9);
		Run ("call Levels/Level9 SeventhPointReached", "call Levels/Level9 ThirdPointReached");
		Assert.True (Active ("Levels/Level9/ZombiesGroup4"));
		Assert.False (Active ("Levels/Level9/ZombiesGroup1"));
	}

	[Fact]
	public void HudShowsHealthBulletsZoomAndControlRules()
	{
		MyGlobalVariables.isAnyWeaponUnlocked = true;
		UIHandler ui = PlayLevel (6);
		Run ("call Player ApplyDamage 65");
		ui.UpdateBulletsInMagzine (12, 30);
		// 65 damage leaves 0.35 of the bar, which fits a maximum of 100: (100 - 65) / 100.
		Assert.Equal (0.35f, Get<Image> ("HealthBar").fillAmount);
		Assert.Equal ("12/30", Text ("BulletCount"));
		Assert.True (Active ("Control4"));
		Assert.False (Active ("Control7"));
		Assert.False (Active ("Control9"));
		Assert.True (Active ("Control14"));
		Assert.False (Active ("Control5"));

		ui.SetZoomSlider (true);
		ui.SetControls (true);
		Assert.True (Active ("Control5"));
		ui.HideBasicControls (false);
		Assert.True (Active ("Control6"));
		Assert.False (Active ("Control0"));
		ui.ShowWarning ();
		Assert.Equal ("You Are Required to Complete Your Task", Text ("WarningText"));
		Assert.Equal (Get<SoundManager> ("SoundManager").dialogueBox, Get<SoundManager> ("SoundManager").fxSource.clip);
		ui.switchControls ();
		Assert.True (MyGlobalVariables.is3rdPesonArr [6]);
	}

	[Fact]
	public void CrossHairMarksAnEnemyInFront()
	{
		PlayLevel (0);
		Wait (0.02f);
		Assert.True (Get<FPSPlayer> ("Player").isEnemyCrossHair);
		Find ("Levels/Level0/BadZombie1").SetActive (false);
		Wait (0.02f);
		Assert.False (Get<FPSPlayer> ("Player").isEnemyCrossHair);
	}

	[Fact]
	public void TargetBoardsToggleAtRandomAndNearOnesStayShown()
	{
		PlayLevel (10);
		string[] boards = { "Board1", "Board2", "Board3" };
		bool hidden = false;
		// Toggling is random, so 150 frames give it many chances to hide a board, which counts
		// only when both its collider and its target renderer are off.
		for (int i = 0; i < 150; i++)
		{
			Engine.Step (Program.FrameStep);
			hidden |= boards.Any (board => !Get<BoxCollider> (board).enabled && !Get<MeshRenderer> (board + "/Target").enabled);
		}
		Assert.True (hidden);
		Run ("enter Board2 Player");
		for (int i = 0; i < 5; i++)
		{
			Wait (2.1f);
			Assert.True (Get<MeshRenderer> ("Board2/Target").enabled && Get<BoxCollider> ("Board2").enabled);
		}
	}

	[Fact]
	public void EffectsFlickerFadeDieDestroyAndHide()
	{
		PlayLevel (0);
		AudioSource spark = Get<AudioSource> ("Lights");
		Assert.False (spark.isPlaying);
		Wait (9.72f);
		Assert.True (spark.isPlaying);
		bool lightOn = Active ("Light1");
		Wait (0.2f);
		// The sparks start by 9.72 s; 0.2 s later Light1 has flipped, and 0.5 s after that the
		// sparks stop.
		Assert.NotEqual (lightOn, Active ("Light1"));
		Wait (0.5f);
		Assert.False (spark.isPlaying);

		Assert.StartsWith ("death", Get<Animation> ("Corpse").lastPlayed);

		GameObject zombie = Find ("Levels/Level0/BadZombie2");
		Run ("enter BulletCatcher Levels/Level0/BadZombie2", "wait 0.02");
		// Relies on the engine's null comparison, under which a destroyed object equals null; a
		// plain reference check would fail.
		Assert.True (zombie == null);

		Run ("call FadeOutSheet SetActive true", "wait 1");
		Assert.True (Get<Image> ("FadeOutSheet").color.a < 1);
		Wait (17);
		// Fading takes longer than one second but is done within 18, when the sheet's image is
		// switched off.
		Assert.False (Get<Image> ("FadeOutSheet").enabled);

		Run ("call WarningBar SetActive true", "call WarningBar HideIt");
		Assert.False (Active ("WarningBar"));
	}

	[Fact]
	public void CiviliansStandAtTheirPositions()
	{
		PlayLevel (2);
		Assert.Equal (Find ("CivilianPositions/Position2").transform.localPosition, Find ("Civilians/GoodCivilian2").transform.localPosition);
	}

	[Fact]
	public void TouchDragsAndSliderValuesReachTheirListeners()
	{
		PlayLevel (0);
		Vector2 moved = new Vector2 ();
		GSFPSTouchesHandler.TouchDelegate listener = touch => moved = touch;
		GSFPSTouchesHandler.onTouchMovEvent += listener;
		PointerEventData data = new PointerEventData ();
		data.position = new Vector2 (3, 4);
		Get<GSFPSTouchesHandler> ("TouchPad").OnDrag (data);
		// The event is static, so the listener is removed before the test ends to keep it from
		// outliving the level.
		GSFPSTouchesHandler.onTouchMovEvent -= listener;
		Assert.Equal (3, moved.x);

		Run ("slide CustomSlider 0.5");
		Assert.Equal ("0.5", Text ("SliderLabel"));

		// Level 0 is started again; a single slide must then write exactly one DemoSlider line.
		StartLevel (0);
		string log = Output (() => Run ("slide CustomSlider 0.7"));
		Assert.Single (log.Split ('\n'), line => line.StartsWith ("DemoSlider"));
	}
}
