/*
 * Runs one level of the game. Awake copies weapon unlocks from the global state, places the
 * first-person player at the level's start marker and activates only that level's child object.
 * While enabled it listens to static kill, pickup, archery and player-death events. Each handler
 * raises a counter in MyGlobalVariables and compares it with the target that the matching method
 * returns, then ends the level through LevelCompleteHandler or LevelFailHandler. Between waves,
 * setEnemiesWaveReleased stores a kill target and a destination: reaching the target points the
 * player there, and LateUpdate starts the next wave when the player arrives.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class GameManager : MonoBehaviour
{
	public GameObject firstPersonData;
	public GameObject fpsPlayer;
	public GameObject fpsCamera;
	public Transform firstPersonPositions;
	public int currentLevel;
	public GameObject levelObject;

	public Material dayMat;
	public Material rainAndSnowMat;
	public Transform levelLoadFadeObj;

	public GameObject[] cutScenes = new GameObject[MyGlobalVariables.totalLevels];
	/// <summary>
	/// Indexed by MyGlobalVariables.currentLevel. A null entry makes the final kill complete the
	/// level directly instead of activating a cut scene.
	/// </summary>
	public GameObject[] endingCutScenes = new GameObject [MyGlobalVariables.totalLevels];
	public UIHandler uiHandlerScript;
	public SoundManager soundManager;
	public PlayerWeapons gunHandler;
	public InputControl inputControlsHandler;
	public GameObject mainCam;
	public GameObject liveEnvironment;
	/// <summary>
	/// Indexed by the current level. It is activated when one required kill remains; null entries
	/// are skipped.
	/// </summary>
	public GameObject[] FinalSpot;

	/// <summary>
	/// isEnemiesWaveReleased and releasedCounter are set only through setEnemiesWaveReleased, and
	/// OnEnemyDeath clears both once the wave's kill target is reached.
	/// </summary>
	private bool isEnemiesWaveReleased;
	private int releasedCounter;
	/// <summary>
	/// Null means no pending move, so LateUpdate and StopFiring leave the player alone.
	/// </summary>
	public Transform currentDestination;

	/// <summary>
	/// Each subscription here is removed one-for-one in OnDisable, so a disabled or destroyed
	/// manager is no longer called by these static events.
	/// </summary>
	void OnEnable()
	{
		CharacterDamage.OnEnemyDeath += OnEnemyDeath;
		CharacterDamage.OnFriendDeath += OnFriendDeath;

		BreakableObject.OnEnemyDeath += OnEnemyDeath;
		BreakableObject.OnFriendDeath += OnFriendDeath;

		ExplosiveObject.OnEnemyDeath += OnEnemyDeath;

		PickUp.OnFoodEaten += OnFoodEaten;

		ArcheryDamage.OnArcheryHit += OnArcheryHit;

		FPSPlayer.OnPlayerDeath += OnPlayerDeath;
	}

	void OnDisable()
	{
		CharacterDamage.OnEnemyDeath -= OnEnemyDeath;
		CharacterDamage.OnFriendDeath -= OnFriendDeath;

		BreakableObject.OnEnemyDeath -= OnEnemyDeath;
		BreakableObject.OnFriendDeath -= OnFriendDeath;

		ExplosiveObject.OnEnemyDeath -= OnEnemyDeath;

		PickUp.OnFoodEaten -= OnFoodEaten;

		ArcheryDamage.OnArcheryHit -= OnArcheryHit;

		FPSPlayer.OnPlayerDeath -= OnPlayerDeath;
	}

	// Use this for initialization
	void Awake()
	{
		ConsoliGSSUtills.hideBanner ();
		liveEnvironment.SetActive (true);
		currentLevel = MyGlobalVariables.currentLevel;
		ConsoliGSSUtills.logScreen (ConsoliAds.Instance.productName + " => Level " + (MyGlobalVariables.currentLevel+1) +" Started");
		Debug.Log ("CL" + currentLevel);
		mainCam.GetComponent<CameraControl>().camSmoothSpeed = 0.2f;
		// Weapon slot i follows weaponUnlockedArr[i], so weaponOrder needs at least as many
		// entries as that array.
		for (int i = 0; i < MyGlobalVariables.weaponUnlockedArr.Length; i++)
		{
			if (MyGlobalVariables.weaponUnlockedArr [i])
			{
				gunHandler.weaponOrder [i].GetComponent<WeaponBehavior>().haveWeapon = true;
				// Slots 0 and 1 never set isAnyWeaponUnlocked; only an unlocked slot 2 or higher
				// does, and nothing here resets it to false.
				if (i > 1)
				{
					MyGlobalVariables.isAnyWeaponUnlocked = true;
				}
			}
			else
			{
				gunHandler.weaponOrder [i].GetComponent<WeaponBehavior>().haveWeapon = false;
			}
		}
		// The weapon is set and the player is placed and enabled before the level child is chosen.
		// currentDestination starts null so LateUpdate waits for a wave.
		Select1stPersonController ();
		SetLevel ();
		uiHandlerScript.ShowObjectiveDialogue ();
		SetEnvironmentEffects ();
		currentDestination = null;
	}

	void Update()
	{
		// Escape opens the pause menu only while the loading screen is hidden.
		if (Input.GetKeyDown (KeyCode.Escape))
		{	if(!uiHandlerScript.loading.activeSelf)
			uiHandlerScript.PauseButtonClicked ();
		}
	}

	void LateUpdate()
	{
		// Within 5 units of the wave destination, once its wave is cleared, the destination is
		// cleared first so the next wave is triggered only once.
		if (currentDestination != null && !isEnemiesWaveReleased)
		if (Vector3.Distance (fpsPlayer.transform.localPosition, currentDestination.localPosition) <= 5)
		{
			currentDestination = null;
			fpsPlayer.GetComponent<InputControl> ().sprintState ("Up");
			uiHandlerScript.goToNextPosition.SetActive (false);
			// The level child may carry either controller type: the first one found gets
			// nextWaveActivated, and nothing is called if neither exists.
			if (levelObject.transform.GetChild (currentLevel).GetComponent<EnemyActivationController> () != null)
				levelObject.transform.GetChild (currentLevel).GetComponent<EnemyActivationController> ().nextWaveActivated ();
			else if (levelObject.transform.GetChild (currentLevel).GetComponent<EnemyActivationController2> () != null)
				levelObject.transform.GetChild (currentLevel).GetComponent<EnemyActivationController2> ().nextWaveActivated ();
			fpsPlayer.GetComponent<InputControl> ().sprintState ("Up");
		}
	}

	public void SetEnvironmentEffects()
	{
		RenderSettings.skybox = rainAndSnowMat;
		// Channels are divided by 255 to map 0–255 values into Unity's 0–1 range, for example
		// 129/255 ≈ 0.51.
		RenderSettings.ambientLight = new Color(129f/255f, 120f/255f, 104f/255f);
	}

	/// <summary>
	/// levelObject needs at least totalLevels children. Child 12 is switched on explicitly, which
	/// covers level 12 when the loop does not reach index 12.
	/// </summary>
	public void SetLevel()
	{
		for (int i = 0; i < MyGlobalVariables.totalLevels; i++)
		{
			if(currentLevel == i)
			{
				levelObject.transform.GetChild (i).gameObject.SetActive (true);
			}
			else
			{
				levelObject.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		if (currentLevel == 12)
		{
			levelObject.transform.GetChild (12).gameObject.SetActive (true);
		}
	}

	public void setActiveEnemyWave()
	{
		if (MyGlobalVariables.isEnemyActivated)
		{
			// The current level's child must carry EnemyActivationController, or this line throws.
			levelObject.transform.GetChild (MyGlobalVariables.currentLevel).GetComponent<EnemyActivationController> ().enabled = true;
		}
	}

	void Select1stPersonController()
	{
		SetWeapon ();
		SpawnAtStartPosition1stPerson ();
		firstPersonData.SetActive (true);
	}

	public void SetWeapon()
	{
		gunHandler.firstWeapon = MyGlobalVariables.gunNo;
		inputControlsHandler.currentWeapon = gunHandler.firstWeapon;
	}

	public void SpawnAtStartPosition1stPerson()
	{
		// The player takes the marker's local position, while the camera takes the marker's world
		// Euler angles.
		fpsPlayer.transform.localPosition = new Vector3 (firstPersonPositions.transform.GetChild (currentLevel).transform.localPosition.x,
			firstPersonPositions.transform.GetChild (currentLevel).transform.localPosition.y ,
			firstPersonPositions.transform.GetChild (currentLevel).transform.localPosition.z);
		fpsCamera.transform.eulerAngles = new Vector3 (firstPersonPositions.transform.GetChild (currentLevel).transform.eulerAngles.x,
			firstPersonPositions.transform.GetChild (currentLevel).transform.eulerAngles.y, 
			firstPersonPositions.transform.GetChild (currentLevel).transform.eulerAngles.z);
	}

	/// <summary>
	/// Enemy objects are destroyed 3 seconds after death. Only required kills raise the count, but
	/// every kill refreshes the counter UI and checks for completion. Example with a target of 5:
	/// the 4th required kill brings the count to 4 and shows FinalSpot. The 5th finds the count at
	/// 4, so it sets slow motion at 0.4; the count becomes 5, which equals the target. If the
	/// target is 0 or less, only the destroy happens.
	/// </summary>
	void OnEnemyDeath(bool isRequiredEnemy, GameObject enemyObj)
	{
		Debug.Log ("OnEnemyDeath ("+isRequiredEnemy+")");
		if (enemyObj != null)
		{
			Destroy (enemyObj, 3);
		}
		if (MyGlobalVariables.EnemyDeathCount () > 0)
		{
			if (isRequiredEnemy)
			{
				if (MyGlobalVariables.EnemyDeathCount () - 1 == MyGlobalVariables.enemyDeathCount)
				{
					Time.timeScale = 0.4f;
					MyGlobalVariables.isLevelPaused = true;
				}
				MyGlobalVariables.enemyDeathCount++;
				if (MyGlobalVariables.enemyDeathCount == MyGlobalVariables.EnemyDeathCount () - 1)
				{
					if(FinalSpot[MyGlobalVariables.currentLevel]!=null)
					FinalSpot[MyGlobalVariables.currentLevel].SetActive (true);
				}
			}

			uiHandlerScript.UpdateCriminalCount ();
			if (MyGlobalVariables.EnemyDeathCount () == MyGlobalVariables.enemyDeathCount)
			{
				// With an ending cut scene, only the scene is activated and isLevelComplete is not
				// set here.
				if(endingCutScenes[MyGlobalVariables.currentLevel]!=null)
					endingCutScenes[MyGlobalVariables.currentLevel].SetActive(true);
				else
				{
					MyGlobalVariables.isLevelComplete = true;
					LevelCompleteHandler ();
				}
			}
			else if (isEnemiesWaveReleased && releasedCounter == MyGlobalVariables.enemyDeathCount)
			{
				// releasedCounter is compared with the cumulative global kill count. StopFiring
				// runs while currentDestination is still set, so the player is turned toward it
				// before the next-position prompt appears.
				StopFiring ();
				isEnemiesWaveReleased = false;
				releasedCounter = 0;
				uiHandlerScript.HideBasicControls (false);
				fpsPlayer.transform.LookAt (currentDestination);
				uiHandlerScript.goToNextPosition.SetActive (true);
			}
		}
	}

	void OnFriendDeath()
	{
		Debug.Log ("OnFriendDeath ()");
		// The test is equality, so the fail fires only when the count hits the limit exactly.
		MyGlobalVariables.friendDeathCount++;
		if (MyGlobalVariables.FriendDeathCount () == MyGlobalVariables.friendDeathCount)
		{			
			MyGlobalVariables.gameOverReason = "You were not supposed to Kill the Civillions.";
			MyGlobalVariables.isLevelFailed = true;
			LevelFailHandler ();
		}
	}

	void OnFoodEaten()
	{
		Debug.Log ("OnFoodEaten ()");
		// Level 6 plays the meat sound; every other level plays the apple sound.
		if(currentLevel == 6)
		{
			soundManager.PlayMeatPick();	
		}
		else
		{
			soundManager.PlayApplePick ();
		}

		MyGlobalVariables.foodCount++;
		if (MyGlobalVariables.FoodCount () == MyGlobalVariables.foodCount)
		{
			MyGlobalVariables.isLevelComplete = true;
			LevelCompleteHandler ();
		}
	}

	void OnArcheryHit()
	{
		Debug.Log ("OnArcheryHit ()");
		MyGlobalVariables.archeryHitCount++;
		if (MyGlobalVariables.ArcheryHitCount () == MyGlobalVariables.archeryHitCount)
		{
			MyGlobalVariables.isLevelComplete = true;
			LevelCompleteHandler ();
		}
	}

	void OnPlayerDeath()
	{
		Debug.Log ("OnPlayerDeath ()");
		MyGlobalVariables.gameOverReason = "You ran out of Health! Come Back and Try again.";
		MyGlobalVariables.isLevelFailed = true;
		LevelFailHandler ();
	}

	public string ToMinuteSeconds (float time)
	{
		// Example: 125.7 gives 2 minutes and 5 seconds, shown as "2 : 05". Seconds below 10 get a
		// leading zero; minutes are never padded.
		int minutes = (int)(time / 60);
		int seconds = (int)(time % 60);
		if (seconds >= 10)
		{
			return minutes+ " : "+ seconds;
		}
		else
		{
			return minutes+ " : 0"+ seconds;
		}
	}

	public void LevelFailHandler()
	{
		Debug.Log ("LevelFailHandler ()");
		// A failure after the level is already complete is ignored. Third-person mode skips
		// stopping the player.
		if (MyGlobalVariables.isLevelFailed && !MyGlobalVariables.isLevelComplete)
		{
			if (!MyGlobalVariables.Is3rdPerson ())
			{
				StopPlayer ();
				StopFiring ();
			}
			uiHandlerScript.ShowLevelFailDialogue ();
		}
	}
	public void LevelCompleteHandler()
	{
		Debug.Log ("LevelCompleteHandler ()");
		// Mirrors the fail guard, so whichever of complete or failed is set first wins.
		if (!MyGlobalVariables.isLevelFailed && MyGlobalVariables.isLevelComplete)
		{
			StartCoroutine (LevelCompleteHandlingRoutine ());
		}
	}
	/// <summary>
	/// WaitForSeconds uses scaled time, so at the 0.4 slow-motion scale the 2 seconds take about 5
	/// real seconds. timeScale is restored to 1 before the dialogue appears.
	/// </summary>
	IEnumerator LevelCompleteHandlingRoutine()
	{  
		uiHandlerScript.SetControls (false);
		if (!MyGlobalVariables.Is3rdPerson ())
		{
			StopPlayer ();
			StopFiring ();
		}
		yield return new WaitForSeconds (2);
		Time.timeScale = 1;
		uiHandlerScript.ShowLevelCompleteDialogue ();
	}

	public void StopPlayer()
	{
		// Marks the joystick as released through InputControl.
		fpsPlayer.GetComponent<InputControl> ().joystickValue.joystickUp = true;
	}

	public void StopFiring()
	{
		fpsPlayer.GetComponent<InputControl> ().fireHold = false;
		fpsPlayer.GetComponent<InputControl> ().meleePress = false;
		if (currentDestination != null)
		{
			for (int i = 0; i < 10; i++)
			{
				fpsPlayer.transform.LookAt (currentDestination);
				// Faces the player toward the destination and copies its local Euler angles onto
				// the camera's world angles.
				fpsCamera.transform.eulerAngles = currentDestination.localEulerAngles;
			}
		}
	}

	public void StopEnemyShooting()
	{
		// Only first-person levels above 10 are affected. The whole levelObject is turned off,
		// including the current level.
		if (!MyGlobalVariables.Is3rdPerson () && currentLevel > 10)
		{
			levelObject.SetActive (false);
		}
	}

	public void TurnOffRelatedController()
	{
		firstPersonData.SetActive (false);
	}

	/// <summary>
	/// currentReleasedCounter must be the total kill count at which this wave ends, because
	/// OnEnemyDeath compares it with the global count and not a per-wave one.
	/// </summary>
	public void  setEnemiesWaveReleased(bool isReleased, Transform destination, int currentReleasedCounter)
	{
		isEnemiesWaveReleased = isReleased;
		currentDestination = destination;
		releasedCounter = currentReleasedCounter;
	}
}
