/*
 * Builds the Menu and Game scenes out of plain GameObjects, adding each script's components and
 * filling the fields those scripts read. Register hands the two builders to the engine under
 * indexes 1 and 2, and Program.Main calls it before its first LoadScene. Small Make helpers create
 * objects at a parent's origin or at a local offset. Other helpers stack those objects into sound
 * managers, settings dialogs, zombies, civilians, triggers and cut scenes. BuildGame lays out the
 * player, HUD and level roots, then BuildLevels fills each level, with level i built around z = i
 * * 100 to match its start position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds scene 1 "Menu" and scene 2 "Game" in code and wires every field that
/// the scripts read, as the scenes would. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// The delegates are passed, not called, so nothing is built here; each builder runs only
		// when its scene is loaded.
		Engine.RegisterScene (1, "Menu", BuildMenu);
		Engine.RegisterScene (2, "Game", BuildGame);
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
		{
			// Assigning the parent and then zeroing localPosition puts every child at its parent's
			// origin, whatever the parent's own position is.
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		// Activation is applied last, so an object asked for as inactive still ends up inactive
		// even though its parent was set first; children can still be added to it later.
		go.SetActive (active);
		return go;
	}

	static GameObject Make(string name, GameObject parent, Vector3 position)
	{
		// This calls the first overload with active left true, so positioned objects are always
		// built active.
		GameObject go = Make (name, parent);
		go.transform.localPosition = position;
		return go;
	}

	static Text MakeText(string name, GameObject parent, bool active = true)
	{
		return Make (name, parent, active).AddComponent<Text> ();
	}

	static Image MakeImage(string name, GameObject parent, bool animated = false)
	{
		// The Animator is added only when asked, so only the selectable level and weapon images
		// get one and their caption images stay plain.
		Image image = Make (name, parent).AddComponent<Image> ();
		if (animated)
		{
			image.gameObject.AddComponent<Animator> ();
		}
		return image;
	}

	static AudioClip Clip(string name)
	{
		// Each call makes a new named clip with no sound data, so two clips with the same name are
		// still distinct objects.
		AudioClip clip = new AudioClip ();
		clip.name = name;
		return clip;
	}

	static SoundManager BuildSoundManager()
	{
		GameObject go = Make ("SoundManager");
		SoundManager soundManager = go.AddComponent<SoundManager> ();
		// The first AudioSource added becomes musicSource and the second fxSource; both sit on the
		// same object. Only the music source gets a clip here, and the effect clips are kept as
		// fields for the manager to play.
		soundManager.musicSource = go.AddComponent<AudioSource> ();
		soundManager.fxSource = go.AddComponent<AudioSource> ();
		soundManager.musicSource.clip = Clip ("GamePlay");
		soundManager.buttonClicked = Clip ("ButtonClicked");
		soundManager.levelComplete = Clip ("LevelComplete");
		soundManager.levelFail = Clip ("LevelFail");
		soundManager.dialogueBox = Clip ("DialogueBox");
		soundManager.meatPick = Clip ("MeatPick");
		soundManager.applePick = Clip ("ApplePick");
		return soundManager;
	}

	static GameObject BuildSettings(GameObject parent, SoundManager soundManager)
	{
		// The same builder serves the Menu, where parent is null and the dialog is a root, and the
		// HUD, where it hangs under the HUD object. In both cases the dialog starts hidden and
		// points to itself as settingsDialogue.
		GameObject go = Make ("Settings", parent, false);
		GameSettings settings = go.AddComponent<GameSettings> ();
		settings.settingsDialogue = go;
		settings.soundManager = soundManager;
		settings.musicSlider = Make ("MusicSlider", go).AddComponent<Slider> ();
		settings.soundSlider = Make ("SoundSlider", go).AddComponent<Slider> ();
		// The listeners drop the new slider value and call the handlers with no argument, so any
		// change to a slider's value, including one set by the slide command, reaches the settings
		// script.
		settings.musicSlider.onValueChanged.AddListener (value => settings.MusicSliderValueChanged ());
		settings.soundSlider.onValueChanged.AddListener (value => settings.SoundSliderValueChanged ());
		settings.removeAdsButton = Make ("RemoveAdsButton", go);
		settings.inAppSheet = Make ("InAppSheet", go, false);
		return go;
	}

	static GameObject BuildLoading(GameObject parent)
	{
		GameObject go = Make ("Loading", parent, false);
		// One Loading object is built per scene and shared by every screen that shows it:
		// LevelSelection and WeaponSelection in the Menu, and UIHandler in the Game.
		go.AddComponent<LaunchScene> ();
		return go;
	}

	static void BuildMenu()
	{
		// Each scene builds its own SoundManager, so one is made in BuildMenu and another in
		// BuildGame, and the screens of a scene all share that one.
		SoundManager soundManager = BuildSoundManager ();
		Make ("MainMenu");
		GameObject loading = BuildLoading (null);
		BuildSettings (null, soundManager);
		// AboutUs, LevelSelection and WeaponSelection start inactive and MainMenu starts active,
		// so Menu shows only MainMenu until a script switches panels.
		GameObject about = Make ("AboutUs", null, false);
		about.AddComponent<Animation> ();
		about.AddComponent<AboutUs> ().soundManager = soundManager;

		GameObject levelPanel = Make ("LevelSelection", null, false);
		GameObject weaponPanel = Make ("WeaponSelection", null, false);

		LevelSelection levelSelection = levelPanel.AddComponent<LevelSelection> ();
		levelSelection.soundManager = soundManager;
		// The two panels point at each other: LevelSelection goes forward to weaponPanel, and
		// WeaponSelection's backMenu returns to levelPanel.
		levelSelection.nextMenu = weaponPanel;
		levelSelection.loading = loading;
		levelSelection.levels = Make ("Levels", levelPanel);
		// Both arrays get one slot per level, index i holding LevelImage i and MissionText i, with
		// names counted from 0. This differs from the weapon images below, whose names are counted
		// from 1.
		levelSelection.missionsTxt = new Image[MyGlobalVariables.totalLevels];
		levelSelection.levelsImg = new Image[MyGlobalVariables.totalLevels];
		for (int i = 0; i < MyGlobalVariables.totalLevels; i++)
		{
			levelSelection.levelsImg [i] = MakeImage ("LevelImage" + i, levelSelection.levels, true);
			levelSelection.missionsTxt [i] = MakeImage ("MissionText" + i, levelSelection.levels);
		}
		levelSelection.lockBtn = Make ("LockButton", levelPanel);
		levelSelection.objectiveTxt = MakeText ("ObjectiveText", levelPanel);
		levelSelection.unlockAll = Make ("UnlockAllLevelsButton", levelPanel);
		levelSelection.levelLockedDialog = Make ("LevelLockedDialog", levelPanel, false);
		levelSelection.cautionDialog = Make ("CautionDialog", levelPanel, false);
		levelSelection.lockedImage = Make ("SurvivalLockedImage", levelPanel);

		WeaponSelection weaponSelection = weaponPanel.AddComponent<WeaponSelection> ();
		weaponSelection.soundManager = soundManager;
		weaponSelection.backMenu = levelPanel;
		weaponSelection.loading = loading;
		weaponSelection.storeMenu = Make ("Store", weaponPanel, false);
		weaponSelection.unlockAllWeaponBtn = Make ("UnlockAllWeaponsButton", weaponPanel);
		weaponSelection.weapons = Make ("Weapons", weaponPanel);
		// The weapon arrays are fixed at 6 entries, so index 0 holds WeaponImage1 and WeaponText1,
		// and index 5 holds WeaponImage6.
		weaponSelection.weaponTxt = new Image[6];
		weaponSelection.weaponImg = new Image[6];
		for (int i = 0; i < 6; i++)
		{
			weaponSelection.weaponImg [i] = MakeImage ("WeaponImage" + (i + 1), weaponSelection.weapons, true);
			weaponSelection.weaponTxt [i] = MakeImage ("WeaponText" + (i + 1), weaponSelection.weapons);
		}
		weaponSelection.lockBtn = Make ("WeaponLockButton", weaponPanel);
		weaponSelection.weaponDiscrption = MakeText ("WeaponDescription", weaponPanel);
		weaponSelection.weaponLockedDialog = Make ("WeaponLockedDialog", weaponPanel, false);
		weaponSelection.weaponBuyDialogTxt = MakeText ("WeaponBuyText", weaponSelection.weaponLockedDialog);
		// The alert text sits inside the locked-weapon dialog but starts inactive itself, so it
		// stays hidden even when the dialog is shown.
		weaponSelection.weaponBuyDialogAlertTxt = MakeText ("WeaponBuyAlert", weaponSelection.weaponLockedDialog, false);
		weaponSelection.weaponBuyDialogAlertTxt.gameObject.AddComponent<Animator> ();
	}

	static void BuildGame()
	{
		SoundManager soundManager = BuildSoundManager ();
		GameObject managerObj = Make ("GameManager");
		GameManager gameManager = managerObj.AddComponent<GameManager> ();
		// The HUD is built before the manager's fields are filled, and BuildHud already gives
		// UIHandler the manager, so the two hold references to each other.
		UIHandler ui = BuildHud (soundManager, gameManager);
		gameManager.uiHandlerScript = ui;
		gameManager.soundManager = soundManager;
		gameManager.dayMat = new Material ();
		gameManager.rainAndSnowMat = new Material ();

		GameObject fade = Make ("LevelLoadFade");
		fade.AddComponent<LevelLoadFade> ();
		Engine.MakePrefab (fade);
		// The same fade object is later passed to every level cut scene as levelLoadFadeObj.
		gameManager.levelLoadFadeObj = fade.transform;

		GameObject environment = Make ("Environment", null, false);
		gameManager.liveEnvironment = environment;
		GameObject lights = Make ("Lights", environment);
		lights.AddComponent<AudioSource> ();
		lights.AddComponent<LightEffects> ();
		Make ("Light1", lights);
		Make ("Light2", lights);
		GameObject bulletCatcher = Make ("BulletCatcher", environment);
		bulletCatcher.AddComponent<BoxCollider> ();
		bulletCatcher.AddComponent<BulletResolved> ();

		// FirstPersonData starts inactive and holds both the player and the weapons, so switching
		// it on shows the player together with its guns.
		GameObject firstPersonData = Make ("FirstPersonData", null, false);
		gameManager.firstPersonData = firstPersonData;
		GameObject player = Make ("Player", firstPersonData);
		player.tag = "Player";
		player.AddComponent<BoxCollider> ();
		gameManager.inputControlsHandler = player.AddComponent<InputControl> ();
		FPSPlayer fpsPlayer = player.AddComponent<FPSPlayer> ();
		fpsPlayer.uiHandler = ui;
		gameManager.fpsPlayer = player;
		// The camera sits 1.6 units above the player's origin and moves with the player as its
		// child; it serves as both fpsCamera and mainCam.
		GameObject camera = Make ("Camera", player, new Vector3 (0, 1.6f, 0));
		camera.AddComponent<Camera> ();
		camera.AddComponent<CameraControl> ();
		camera.AddComponent<ChangeCrossHair> ().fpsPlayer = fpsPlayer;
		gameManager.fpsCamera = camera;
		gameManager.mainCam = camera;
		PlayerWeapons gunHandler = Make ("Weapons", firstPersonData).AddComponent<PlayerWeapons> ();
		// There is one weapon object per entry of weaponUnlockedArr, so weaponOrder[i] is Weapon i
		// under the Weapons object.
		gunHandler.weaponOrder = new GameObject[MyGlobalVariables.weaponUnlockedArr.Length];
		for (int i = 0; i < gunHandler.weaponOrder.Length; i++)
		{
			gunHandler.weaponOrder [i] = Make ("Weapon" + i, gunHandler.gameObject);
			gunHandler.weaponOrder [i].AddComponent<WeaponBehavior> ();
		}
		gameManager.gunHandler = gunHandler;

		GameObject startPositions = Make ("StartPositions");
		gameManager.firstPersonPositions = startPositions.transform;
		GameObject levels = Make ("Levels");
		gameManager.levelObject = levels;
		gameManager.FinalSpot = new GameObject[MyGlobalVariables.totalLevels];
		for (int i = 0; i < MyGlobalVariables.totalLevels; i++)
		{
			// Start i sits at local z = i * 100, for example Start3 at z 300, which matches the
			// offsets the level content below is placed around.
			Make ("Start" + i, startPositions, new Vector3 (0, 0, i * 100));
			Make ("Level" + i, levels, false);
			// A FinalSpot is made only for levels whose enemyDeathArr entry is above zero, so the
			// other FinalSpot slots stay null. GetChild(i) finds Level i because exactly one Level
			// is added to Levels on each pass, in order.
			if (MyGlobalVariables.enemyDeathArr [i] > 0)
			{
				gameManager.FinalSpot [i] = Make ("FinalSpot", levels.transform.GetChild (i).gameObject, false);
			}
		}
		// BuildLevels indexes levels 0 to 12, so totalLevels must be at least 13. The cut scene
		// helpers also write into gameManager.cutScenes and endingCutScenes without creating them,
		// so those arrays must already exist and be long enough.
		BuildLevels (gameManager, levels, fade);

		GameObject briefing = Make ("Briefing", null, false);
		CutScene cutScene = briefing.AddComponent<CutScene> ();
		cutScene.gameManager = gameManager;
		cutScene.soundManager = soundManager;
		GameObject commander = Make ("Commander", briefing);
		commander.AddComponent<Animator> ();
		cutScene.armyCommanderAnimations = commander.AddComponent<ChangeAnimation> ();
		cutScene.dialogObj = Make ("BriefingDialog", briefing, false);
		cutScene.dialogImage = MakeImage ("BriefingImage", cutScene.dialogObj);
		cutScene.dialogText = MakeText ("BriefingText", cutScene.dialogObj);
		cutScene.nextButton = Make ("BriefingNext", cutScene.dialogObj);
		// The two speaker sprites are blank new instances, so the briefing can change its dialog
		// image without any art.
		cutScene.sargent = new Sprite ();
		cutScene.commando = new Sprite ();

		Make ("TouchPad").AddComponent<GSFPSTouchesHandler> ();
		GameObject sliderDemo = Make ("SliderDemo");
		sliderDemo.AddComponent<DemoSlider> ().sliderValueLabel = MakeText ("SliderLabel", sliderDemo);
		// The custom slider sits under SliderDemo, so the slide command can reach it as
		// SliderDemo/CustomSlider through the SliderController branch of Program.Slide.
		Make ("CustomSlider", sliderDemo).AddComponent<IMICustomeSlider.SliderController> ();
	}

	static UIHandler BuildHud(SoundManager soundManager, GameManager gameManager)
	{
		GameObject hud = Make ("HUD");
		UIHandler ui = hud.AddComponent<UIHandler> ();
		ui.soundManager = soundManager;
		ui.gameManager = gameManager;
		ui.sniperBG = Make ("SniperBG", hud, false);
		ui.objDialogue = Make ("ObjectiveDialog", hud, false);
		ui.objText = MakeText ("ObjectiveText", ui.objDialogue);
		ui.okButton = Make ("OkButton", ui.objDialogue);
		ui.pauseDialogue = Make ("PauseDialog", hud, false);
		ui.settingsDialog = BuildSettings (hud, soundManager);
		ui.levelFailDialogue = Make ("LevelFailDialog", hud, false);
		ui.levelFailText = MakeText ("LevelFailText", ui.levelFailDialogue);
		ui.levelCompleteDialogue = Make ("LevelCompleteDialog", hud, false);
		ui.levelCompText = MakeText ("LevelCompleteText", ui.levelCompleteDialogue);
		ui.cutSceneDialogue = Make ("CutSceneDialog", hud, false);
		ui.cutSceneTxt = MakeText ("CutSceneText", Make ("CutSceneBox", ui.cutSceneDialogue, false));
		ui.resumeText = Make ("ResumeText", hud, false);
		ui.resumeText.AddComponent<Text> ();
		ui.resumeText.AddComponent<Animation> ();
		ui.loading = BuildLoading (hud);
		ui.goToNextPosition = Make ("GoToNextPosition", hud, false);
		GameObject controls = Make ("Controls", hud);
		// There are 15 control slots. Slot 9 later holds the kill count text and slot 12 the
		// timer, so hiding either slot also hides its text.
		ui.fpControls = new GameObject[15];
		for (int i = 0; i < ui.fpControls.Length; i++)
		{
			ui.fpControls [i] = Make ("Control" + i, controls);
		}
		ui.extraControls = new GameObject[] { Make ("ExtraControl", controls) };
		ui.fire1stPerson = MakeImage ("Fire", hud);
		ui.healthFiller = MakeImage ("HealthBar", hud);
		ui.criminalCountText = MakeText ("KillCount", ui.fpControls [9]);
		ui.bulletCountText = MakeText ("BulletCount", hud);
		ui.timeText = MakeText ("Timer", ui.fpControls [12]);
		ui.warningBar = Make ("WarningBar", hud, false);
		ui.warningBar.AddComponent<Animation> ();
		ui.warningBar.AddComponent<Hide> ();
		ui.warningText = MakeText ("WarningText", ui.warningBar);
		ui.fadeOutSheet = Make ("FadeOutSheet", hud, false);
		ui.fadeOutSheet.AddComponent<Image> ();
		// The fade sheet's BrightUp starts with isDestroyed false, and the sheet itself stays
		// inactive until a script shows it.
		ui.fadeOutSheet.AddComponent<BrightUp> ().isDestroyed = false;
		return ui;
	}

	static GameObject Zombie(string name, GameObject parent, Vector3 position, bool active = true, bool required = true)
	{
		GameObject zombie = Make (name, parent, position);
		zombie.tag = "Flesh";
		// Zombies and civilians share layer 13. Zombies get factionNum 2, while Civilian sets 1.
		zombie.layer = 13;
		BoxCollider box = zombie.AddComponent<BoxCollider> ();
		box.center = new Vector3 (0, 1, 0);
		box.size = new Vector3 (1, 2, 1);
		zombie.AddComponent<AI> ().factionNum = 2;
		zombie.AddComponent<CharacterDamage> ().isRequiredEnemy = required;
		// The zombie is built active and switched to the requested state only after all its
		// components exist, so inactive zombies are complete and can be turned on later by a wave
		// controller or a group.
		zombie.SetActive (active);
		return zombie;
	}

	static GameObject[] Zombies(GameObject parent, int count, bool active, int z)
	{
		GameObject[] zombies = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			// Zombies stand 3 units apart on x, 20 past z, in the parent's local space. For
			// example, Zombies(level[3], 7, false, 300) places BadZombie1 to BadZombie7 at x 0, 3,
			// ..., 18 and z 320.
			zombies [i] = Zombie ("BadZombie" + (i + 1), parent, new Vector3 (i * 3, 0, z + 20), active);
		}
		return zombies;
	}

	static GameObject Civilian(string name, GameObject parent, Vector3 position, GameManager gameManager)
	{
		GameObject civilian = Make (name, parent, position);
		civilian.layer = 13;
		civilian.AddComponent<CapsuleCollider> ();
		civilian.AddComponent<AI> ().factionNum = 1;
		civilian.AddComponent<CharacterDamage> ().isFriend = true;
		civilian.AddComponent<AudioSource> ();
		CivillianController controller = civilian.AddComponent<CivillianController> ();
		controller.gameManager = gameManager;
		// Each civilian gets its own two clips, with Help at index 0 and Scream at index 1.
		controller.sounds = new AudioClip[] { Clip ("Help"), Clip ("Scream") };
		return civilian;
	}

	static T Trigger<T>(string name, GameObject parent, Vector3 position) where T : MonoBehaviour, new()
	{
		GameObject go = Make (name, parent, position);
		go.AddComponent<BoxCollider> ();
		go.AddComponent<MeshRenderer> ();
		// The trigger script is returned rather than the object, so callers set its fields
		// directly. Callers that need the object reach it through .gameObject.
		return go.AddComponent<T> ();
	}

	static GameObject Actor(string name, GameObject parent)
	{
		GameObject actor = Make (name, parent);
		actor.AddComponent<Animator> ();
		// The spline mover starts disabled, so the actor stands still until the cut scene enables
		// it.
		actor.AddComponent<SWS.splineMove> ().enabled = false;
		actor.AddComponent<PlayerCutSceneController> ();
		return actor;
	}

	/// <summary>
	/// A level's intro cut scene: its actors, the scene-only data and what play hands over to.
	/// </summary>
	static CutSceneController CutScene(GameManager gameManager, GameObject level, int index, GameObject fade, int civilians)
	{
		GameObject go = Make ("CutScene" + index, level);
		go.AddComponent<AudioSource> ();
		go.AddComponent<Animator> ().enabled = false;
		CutSceneController cutScene = go.AddComponent<CutSceneController> ();
		cutScene.uiHandler = gameManager.uiHandlerScript;
		cutScene.gameManager = gameManager;
		cutScene.levelLoadFadeObj = fade;
		// SceneData is a child of the cut scene and holds the actors. ActualData is a separate
		// inactive child of the level.
		cutScene.sceneData = Make ("SceneData", go);
		cutScene.actualData = Make ("ActualData", level, false);
		cutScene.player = Actor ("CutScenePlayer", cutScene.sceneData);
		// Two AudioSources are added to the cut scene player, and neither plays on awake.
		cutScene.player.AddComponent<AudioSource> ().playOnAwake = false;
		cutScene.player.AddComponent<AudioSource> ().playOnAwake = false;
		cutScene.civillians = new GameObject[civilians];
		for (int i = 0; i < civilians; i++)
		{
			cutScene.civillians [i] = Actor ("CutSceneCivilian" + (i + 1), cutScene.sceneData);
		}
		// The group arrays are empty but not null, so loops over them do nothing.
		cutScene.groupsToDeactivate = new GameObject[0];
		cutScene.groupsToActivate = new GameObject[0];
		// The slot is set by the index argument, not by the level. Level 11 uses slot 12, and
		// levels with no cut scene leave their slots unset.
		gameManager.cutScenes [index] = go;
		return cutScene;
	}

	/// <summary>
	/// The wave stops of a level whose player starts at z: one destination between two waves.
	/// </summary>
	static Transform[] Destinations(GameObject level, int totalWave, float z)
	{
		// There is one destination fewer than the number of waves, so totalWave must be at least
		// 1. A value of 1 gives an empty array, and 2 at z 400 gives Destination1 at z 430.
		Transform[] destinations = new Transform[totalWave - 1];
		for (int i = 0; i < destinations.Length; i++)
		{
			destinations [i] = Make ("Destination" + (i + 1), level, new Vector3 (0, 0, z + 30 * (i + 1))).transform;
		}
		return destinations;
	}

	static EnemyActivationController Waves(GameObject level, GameManager gameManager, GameObject[] enemies, int totalWave, float z)
	{
		EnemyActivationController waves = level.AddComponent<EnemyActivationController> ();
		waves.gameManager = gameManager;
		waves.enemies = enemies;
		waves.totalWave = totalWave;
		waves.destinations = Destinations (level, totalWave, z);
		// Waves and Waves2 fill the same four fields and differ only in the controller type they
		// add to the level.
		return waves;
	}

	static EnemyActivationController2 Waves2(GameObject level, GameManager gameManager, GameObject[] enemies, int totalWave, float z)
	{
		EnemyActivationController2 waves = level.AddComponent<EnemyActivationController2> ();
		waves.gameManager = gameManager;
		waves.enemies = enemies;
		waves.totalWave = totalWave;
		waves.destinations = Destinations (level, totalWave, z);
		return waves;
	}

	static void BuildLevels(GameManager gameManager, GameObject levels, GameObject fade)
	{
		GameObject[] level = new GameObject[MyGlobalVariables.totalLevels];
		for (int i = 0; i < level.Length; i++)
		{
			// This relies on Levels holding only Level objects, in index order, as BuildGame
			// created them.
			level [i] = levels.transform.GetChild (i).gameObject;
		}
		// Level 0: kill the zombies, after an intro that drops the player from a copter.
		CutScene (gameManager, level [0], 0, fade, 0);
		// Level 0's five zombies start active at z 20 and count as required enemies.
		Zombies (level [0], 5, true, 0);
		GameObject corpse = Make ("Corpse", level [0]);
		corpse.AddComponent<Animation> ();
		corpse.AddComponent<Death> ();

		// Level 1: sneak past the watchers, cut the tree to cross and reach the stuck people.
		CutScene (gameManager, level [1], 1, fade, 2);
		// Both zombies here are built with required false. The sight zone at z 130 watches only
		// Watcher, not Guard.
		GameObject watched = Zombie ("Watcher", level [1], new Vector3 (0, 0, 140), true, false);
		Zombie ("Guard", level [1], new Vector3 (6, 0, 140), true, false);
		GameObject sight = Make ("SightZone", level [1], new Vector3 (0, 0, 130));
		sight.AddComponent<MeshCollider> ();
		sight.AddComponent<MeshRenderer> ();
		sight.AddComponent<EnemyActivated> ().currentEnemy = watched.transform;
		sight.GetComponent<EnemyActivated> ().gameManager = gameManager;
		TreeCutting tree = Make ("Tree", level [1], new Vector3 (5, 0, 110)).AddComponent<TreeCutting> ();
		tree.treeToBeCutted = tree.gameObject;
		tree.cuttedTree = Make ("CutTree", level [1], false);
		tree.balanceObj = Make ("Log", level [1], false);
		tree.arrow = Make ("Arrow", level [1]);
		tree.levelFinisher = Trigger<LevelFinish> ("Finish", level [1], new Vector3 (5, 0, 150)).gameObject;
		tree.levelFinisher.GetComponent<LevelFinish> ().gameManager = gameManager;
		// The Finish trigger is built, linked to the manager and then hidden. TreeCutting keeps it
		// as levelFinisher.
		tree.levelFinisher.SetActive (false);

		// Level 2: lead the civilians; the zombie waves start when they follow.
		CutScene (gameManager, level [2], 2, fade, 2);
		GameObject friends = Make ("Civilians", level [2]);
		GameObject friendsPos = Make ("CivilianPositions", level [2]);
		AI[] followers = new AI[2];
		for (int i = 0; i < followers.Length; i++)
		{
			followers [i] = Civilian ("GoodCivilian" + (i + 1), friends, Vector3.zero, gameManager).GetComponent<AI> ();
			Make ("Position" + (i + 1), friendsPos, new Vector3 (i * 2, 0, 205));
		}
		HasFriends hasFriends = level [2].AddComponent<HasFriends> ();
		hasFriends.friends = friends.transform;
		hasFriends.friendsPos = friendsPos.transform;
		// The six wave zombies start inactive at z 220, with one destination at z 230 between the
		// two waves. The controller is disabled from the start.
		Waves2 (level [2], gameManager, Zombies (level [2], 6, false, 200), 2, 200).enabled = false;
		GameObject breakable = Make ("BreakableCivilian", level [2], new Vector3 (4, 0, 205));
		breakable.layer = 13;
		breakable.AddComponent<CapsuleCollider> ();
		breakable.AddComponent<BreakableObject> ().isFriend = true;
		FollowFriendController follow = Trigger<FollowFriendController> ("FollowZone", level [2], new Vector3 (0, 0, 205));
		follow.uiHandler = gameManager.uiHandlerScript;
		follow.friends = followers;
		// The FollowZone flags ask it to show text, start the enemy waves and show NextPoint.
		// NextPoint is built inactive.
		follow.isShowText = true;
		follow.isStartEnemiesWave = true;
		follow.showNextPoint = true;
		follow.NextPoint = Make ("NextPoint", level [2], false);

		// Level 3: guard the civilians; the doors open before the last zombie.
		CutScene (gameManager, level [3], 3, fade, 1);
		Civilian ("GoodCivilian1", level [3], new Vector3 (0, 0, 305), gameManager);
		Civilian ("GoodCivilian2", level [3], new Vector3 (2, 0, 305), gameManager);
		// This is a single wave, so there are no destinations. BadZombie1 to BadZombie7 stand
		// inactive at z 320.
		Waves (level [3], gameManager, Zombies (level [3], 7, false, 300), 1, 300);
		GameObject lastGroup = Make ("LastGroup", level [3], false);
		Zombie ("BadZombie8", lastGroup, new Vector3 (0, 0, 330));
		SubSceneActivator doors = Trigger<SubSceneActivator> ("DoorZone", level [3], new Vector3 (0, 0, 320));
		doors.gameObject.AddComponent<AudioSource> ();
		// BadZombie8 is built active but inside the inactive LastGroup, so it appears only when
		// the group is switched on. DoorZone holds that group.
		doors.nextGroup = lastGroup;
		doors.doors = new GameObject[] { Make ("Door", level [3]) };

		// Level 4: two waves with a position to take between them.
		CutScene (gameManager, level [4], 4, fade, 0);
		// Ten inactive zombies at z 420 and two waves give one destination, at z 430.
		Waves (level [4], gameManager, Zombies (level [4], 10, false, 400), 2, 400);
		Trigger<WarningAlert> ("ExplosiveAlert", level [4], new Vector3 (0, 0, 410)).gameManager = gameManager;
		GameObject barrel = Make ("ExplosiveBarrel", level [4], new Vector3 (2, 0, 410));
		barrel.AddComponent<BoxCollider> ();
		barrel.AddComponent<ExplosiveObject> ().isRequiredEnemy = false;
		WarningAlert boundary = Trigger<WarningAlert> ("BoundaryAlert", level [4], new Vector3 (10, 0, 410));
		boundary.gameManager = gameManager;
		boundary.currentAlert = WarningAlert.AlertType.OutOfBoundary;
		ActivateEnemy ambush = Trigger<ActivateEnemy> ("AmbushZone", level [4], new Vector3 (0, 0, 440));
		// Runner is built inactive and not required, and it is listed only in the ambush zone at z
		// 440.
		ambush.enemies = new List<GameObject> { Zombie ("Runner", level [4], new Vector3 (0, 0, 445), false, false) };

		// Level 5: timed, no intro; the river and the edge fail it.
		Zombies (level [5], 6, true, 500);
		Trigger<DrownEffect> ("River", level [5], new Vector3 (-20, 0, 510)).gameManager = gameManager;
		Trigger<LevelOver> ("Edge", level [5], new Vector3 (20, 0, 510)).gameManager = gameManager;

		// Level 6: collect the meat.
		for (int i = 0; i < MyGlobalVariables.foodArr [6]; i++)
		{
			// foodArr[6] sets the number of meat pickups, spaced 2 apart on x at z 610; a count of
			// 0 builds none.
			Make ("Meat" + (i + 1), level [6], new Vector3 (i * 2, 0, 610)).AddComponent<PickUp> ();
		}

		// Level 7: ride the truck; it stops for a wave, then the final wave and the ending.
		CutSceneController truckScene = CutScene (gameManager, level [7], 7, fade, 0);
		GameObject truck = Make ("Truck", Make ("TruckPath", level [7]), new Vector3 (0, 0, 700));
		truck.AddComponent<AudioSource> ();
		truck.AddComponent<SWS.splineMove> ();
		truck.AddComponent<TruckController> ();
		Make ("Wheel1", truck).AddComponent<Animator> ();
		Make ("Wheel2", truck).AddComponent<Animator> ();
		truckScene.carringObject = truck.transform;
		GameObject[] truckZombies = Zombies (level [7], 8, false, 700);
		// The eight truck zombies are split four and four. The first four go to a Waves2
		// controller and the last four to a Waves controller, and both controllers start disabled.
		Waves2 (level [7], gameManager, new GameObject[] { truckZombies [0], truckZombies [1], truckZombies [2], truckZombies [3] }, 1, 700).enabled = false;
		Waves (level [7], gameManager, new GameObject[] { truckZombies [4], truckZombies [5], truckZombies [6], truckZombies [7] }, 1, 700).enabled = false;
		GameObject ending = Make ("EndingCutScene", level [7], false);
		ending.AddComponent<AudioSource> ();
		EndingCutSceneController endingScene = ending.AddComponent<EndingCutSceneController> ();
		endingScene.gameManager = gameManager;
		// The ending reuses the truck cut scene's ActualData object, so both controllers point at
		// the same object.
		endingScene.actualData = truckScene.actualData;
		endingScene.player = Actor ("EndingPlayer", ending);
		gameManager.endingCutScenes [7] = ending;

		// Level 8: cover the copter; zombie groups switch on and off along its path.
		CutSceneController copterScene = CutScene (gameManager, level [8], 8, fade, 0);
		GameObject copterPath = Make ("CopterPath", level [8]);
		copterPath.AddComponent<SWS.splineMove> ().enabled = false;
		copterScene.carringObject = Make ("copter", copterPath, new Vector3 (0, 20, 800)).transform;
		Level8Handler handler8 = level [8].AddComponent<Level8Handler> ();
		handler8.cutSceneHandler = copterScene;
		handler8.zombiesGroup1 = Make ("ZombiesGroup1", level [8]);
		// Only group 1 starts active. Zombies built inside groups 2 and 3 are active themselves,
		// so each group's zombies appear as soon as the group is switched on.
		handler8.zombiesGroup2 = Make ("ZombiesGroup2", level [8], false);
		handler8.zombiesGroup3 = Make ("ZombiesGroup3", level [8], false);
		Zombies (handler8.zombiesGroup1, 4, true, 800);
		Zombies (handler8.zombiesGroup2, 3, true, 830);
		Zombies (handler8.zombiesGroup3, 3, true, 860);

		// Level 9: land on the building, pass the checkpoints and reach the exit.
		CutSceneController landScene = CutScene (gameManager, level [9], 9, fade, 0);
		Level9Handler handler9 = level [9].AddComponent<Level9Handler> ();
		handler9.zombiesGroup1 = Make ("ZombiesGroup1", level [9]);
		handler9.zombiesGroup2 = Make ("ZombiesGroup2", level [9], false);
		handler9.zombiesGroup3 = Make ("ZombiesGroup3", level [9], false);
		handler9.zombiesGroup4 = Make ("ZombiesGroup4", level [9], false);
		Checkpoint[] checkpoints = new Checkpoint[2];
		for (int i = 0; i < checkpoints.Length; i++)
		{
			// The checkpoints sit at z 910 and 920, and the exit at z 940 holds both of them.
			checkpoints [i] = Trigger<Checkpoint> ("Checkpoint" + (i + 1), level [9], new Vector3 (0, 0, 910 + i * 10));
			checkpoints [i].gameManager = gameManager;
		}
		LevelFinishCheckpoint exit = Trigger<LevelFinishCheckpoint> ("Exit", level [9], new Vector3 (0, 0, 940));
		exit.gameManager = gameManager;
		exit.checkpoints = checkpoints;
		Trigger<LevelOver> ("Edge", level [9], new Vector3 (20, 0, 920)).gameManager = gameManager;
		ControlChanger changer = Trigger<ControlChanger> ("ViewZone", level [9], new Vector3 (0, 0, 905));
		changer.uiHandler = gameManager.uiHandlerScript;
		changer.actualData = landScene.actualData;
		// Marker is a plain child of the view zone. The zone shares ActualData with the landing
		// cut scene.
		Make ("Marker", changer.gameObject);

		// Level 10: hit the target boards with the bow.
		TargetBoardsController boards = level [10].AddComponent<TargetBoardsController> ();
		boards.fpPlayer = gameManager.fpsPlayer.transform;
		for (int i = 0; i < 3; i++)
		{
			// The boards sit at x 0, 4 and 8, z 1015. Each board has a child named Target carrying
			// the TargetBoard tag and a renderer.
			GameObject board = Make ("Board" + (i + 1), level [10], new Vector3 (i * 4, 0, 1015));
			board.AddComponent<BoxCollider> ();
			board.AddComponent<ArcheryDamage> ();
			GameObject target = Make ("Target", board);
			target.tag = "TargetBoard";
			target.AddComponent<MeshRenderer> ();
		}

		// Level 11: plant the explosive; the cut scene of index 12 then ends the level.
		Checkpoint plant = Trigger<Checkpoint> ("ExplosiveSpot", level [11], new Vector3 (0, 0, 1110));
		plant.gameManager = gameManager;
		plant.explosive = Make ("Explosive", level [11], false);
		// Level 11's cut scene is stored in slot 12 and switched off at once. Its Ending child,
		// reached through that slot, is created inactive in the hierarchy with it.
		CutScene (gameManager, level [11], 12, fade, 0).gameObject.SetActive (false);
		GameObject escapeEnding = Make ("Ending", gameManager.cutScenes [12]);
		escapeEnding.AddComponent<AudioSource> ();
		EndingCutSceneController escapeScene = escapeEnding.AddComponent<EndingCutSceneController> ();
		escapeScene.gameManager = gameManager;

		// Level 12: survival, timed; the zombies come two at a time.
		Waves2 (level [12], gameManager, Zombies (level [12], 20, false, 1200), 1, 1200);
	}
}
