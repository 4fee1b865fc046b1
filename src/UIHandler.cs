/*
 * Runs the in-level HUD and dialogs. It shows and hides the control buttons, updates the health,
 * bullet and kill counters, and runs an optional level countdown. It also handles the pause,
 * resume, restart, home, next-level, complete and fail flows. Pausing and objectives slow or
 * freeze play through Time.timeScale, and each exit path sets it back to 1 before activating the
 * loading object. Level progress, coins and the scene choice go through MyGlobalVariables and
 * PlayerPrefs, while gameManager and soundManager handle cutscenes, failure and audio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIHandler : MonoBehaviour
{
    public GameObject sniperBG;

    public GameObject objDialogue, pauseDialogue, settingsDialog, levelFailDialogue, levelCompleteDialogue, cutSceneDialogue;
    public Text objText;
    public GameObject okButton, resumeText;
    public Text levelFailText, levelCompText, cutSceneTxt;
    public GameObject loading, goToNextPosition;
    public GameObject[] fpControls, extraControls;
    private bool enableZoomSlider;

    private bool noReload;
    public Image fire1stPerson;

    public SoundManager soundManager;
    public GameManager gameManager;

    //HealthBar
    public Image healthFiller;

    //Texts
    public Text criminalCountText, bulletCountText, timeText;

    /// <summary>
    /// Seconds left on the level timer; it is replaced by the level's levelTimeArr entry before
    /// ShowTimer runs.
    /// </summary>
    float time = 45f;

    public GameObject warningBar;
    public Text warningText;
    public GameObject fadeOutSheet;


    private void Awake() {
        // Controls start hidden until a later SetControls(true), such as from OkButtonClicked or a
        // resume.
        SetControls(false);
    }
    // Start is called before the first frame update
    void Start()
    {
        // A stored value of 1 sets noReload; any other value leaves it false.
        if (PlayerPrefs.GetInt(MyGameConstants.noReload, 0) == 1) {
            noReload = true;
        }

        UpdateCriminalCount();
    }

    public void UpdateHealthBar(float hitPoints) {
        // hitPoints is on a 0 to 100 scale; for example, 40 gives a fill of 0.4.
        healthFiller.fillAmount = hitPoints / 100;
    }

    public void UpdateCriminalCount() {
        
        // Below level 6 the target shown is one less than EnemyDeathCount(); with 3 kills and a
        // count of 8, it reads 3/7 before level 6 and 3/8 from level 6 on.
        if(MyGlobalVariables.currentLevel < 6) {
            criminalCountText.text = MyGlobalVariables.enemyDeathCount + "/" + (MyGlobalVariables.EnemyDeathCount()-1);
        } else {
            criminalCountText.text = MyGlobalVariables.enemyDeathCount + "/" + MyGlobalVariables.EnemyDeathCount();
        }
    }

    public void UpdateBulletsInMagzine(int bulletsLeft, int bulletsInMagzine) {
        bulletCountText.text = bulletsLeft + "/" + bulletsInMagzine;
    }

    public void ShowObjectiveDialogue() {
        StartCoroutine(ShowObjective());
    }

    IEnumerator ShowObjective() {
        // Waits one second of scaled time, then fills in the objective and freezes the game with
        // timeScale 0 until OkButtonClicked sets it back to 1.
        yield return new WaitForSeconds(1f);
        objText.text = MyGlobalVariables.objectiveTexts[MyGlobalVariables.currentLevel];
        
        objDialogue.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Sets every first-person control to val, forces fixed indices off, then switches some back on
    /// by rule, so fpControls must hold at least 15 entries. In third-person mode only
    /// extraControls change.
    /// </summary>
    public void SetControls(bool val) {

        if (MyGlobalVariables.Is3rdPerson()) {

        } else {

            for (int i = 0; i < fpControls.Length; i++) {
                fpControls[i].SetActive(val);
            }

            fpControls[4].SetActive(false);
            fpControls[6].SetActive(false);
            fpControls[8].SetActive(false);
            fpControls[12].SetActive(false);
            fpControls[13].SetActive(false);
            fpControls[14].SetActive(false);

            // Index 5 is the zoom slider, and it stays off unless SetZoomSlider enabled it.
            if (!enableZoomSlider)
                fpControls[5].SetActive(false);

            // The control at index 9 is hidden when this level's enemyDeathArr entry is zero or
            // less.
            if (MyGlobalVariables.enemyDeathArr[MyGlobalVariables.currentLevel] <= 0)
                fpControls[9].SetActive(false);

            // These overrides run after the forced-off list, so index 14 follows val only when a
            // weapon is unlocked, and index 4 only from level 6.
            if (MyGlobalVariables.isAnyWeaponUnlocked) {
                fpControls[14].SetActive(val);
            }

            if (MyGlobalVariables.currentLevel >= 6) {
                fpControls[4].SetActive(val);

            }

            // On levels 6 and 10, index 7 stays off whatever val is.
            if(MyGlobalVariables.currentLevel == 6 || MyGlobalVariables.currentLevel == 10) {
                fpControls[7].SetActive(false);
            }
        }

        for (int i = 0; i < extraControls.Length; i++) {
            extraControls[i].SetActive(val);
        }
    }

    /// <summary>
    /// Works like SetControls, but also forces index 7 off, always ends with index 6 on, and leaves
    /// extraControls untouched.
    /// </summary>
    public void HideBasicControls(bool val) {
        for (int i = 0; i < fpControls.Length; i++) {
            fpControls[i].SetActive(val);
        }

        fpControls[4].SetActive(false);
        fpControls[6].SetActive(false);
        fpControls[7].SetActive(false);
        fpControls[8].SetActive(false);
        fpControls[12].SetActive(false);
        fpControls[13].SetActive(false);
        fpControls[14].SetActive(false);

        if (!enableZoomSlider)
            fpControls[5].SetActive(false);
        fpControls[6].SetActive(true);
    }

    public void SetZoomSlider(bool val) {
        // Remembered so that later SetControls and HideBasicControls calls keep index 5 off while
        // this is false.
        enableZoomSlider = val;
        fpControls[5].SetActive(val);
    }

    public void ObjectiveDown() {
        // Reopens the objective without its OK button and without touching timeScale, so play goes
        // on; ObjectiveUp closes it.
        soundManager.PlayButtonClickedSound();
        objText.text = MyGlobalVariables.objectiveTexts[MyGlobalVariables.currentLevel];
        okButton.SetActive(false);
        objDialogue.SetActive(true);
    }

    public void ObjectiveUp() {
        objDialogue.SetActive(false);
    }

    public void PauseButtonClicked() {
        soundManager.PlayButtonClickedSound();
        soundManager.PauseGP();
        MyGlobalVariables.isLevelPaused = true;
        SetControls(false);
        pauseDialogue.SetActive(true);

        ConsoliGSSUtills.showAd(3); //Interstial

        // The scale is tiny but not 0, so scaled waits still elapse: ResumeCoroutine's
        // WaitForSeconds(0.00001) calls each last about one real second.
        Time.timeScale = 0.00001f;
    }

    public void OkButtonClicked() {
        soundManager.PlayButtonClickedSound();
        soundManager.PlayGP();
        Time.timeScale = 1f;
        objDialogue.SetActive(false);

        //SHOWING CUTSCENE
        if(gameManager.cutScenes[MyGlobalVariables.currentLevel] != null && MyGlobalVariables.currentLevel != 12) {
            // Reached only when the level has a cutscene and is not level 12; the controls stay
            // hidden while the cutscene dialog shows.
            SetControls(false);
            cutSceneDialogue.SetActive(true);
        }
        else {
            SetControls(true);
            // A level with a positive levelTimeArr entry gets a countdown, and the timer display
            // at index 12 is shown.
            if (MyGlobalVariables.levelTimeArr[MyGlobalVariables.currentLevel] > 0) {
                time = MyGlobalVariables.levelTimeArr[MyGlobalVariables.currentLevel];
                StartCoroutine(ShowTimer());
                fpControls[12].SetActive(true);
            }
        }

    }

    public void setLevelTimer() {

        // The entry is not checked here: a negative value skips the countdown loop and fails the
        // level at once.
        time = MyGlobalVariables.levelTimeArr[MyGlobalVariables.currentLevel];
        StartCoroutine(ShowTimer());

    }

    /// <summary>
    /// Counts down once per scaled second, so pausing stops the clock, and the text turns red under
    /// 10 seconds. The loop includes 0, so a 45-second limit shows 45 down to 0 and fails the level
    /// after 46 waits.
    /// </summary>
    IEnumerator ShowTimer() {
        while (time >= 0) {

            if (time < 10)
                timeText.color = Color.red;

            timeText.text = gameManager.ToMinuteSeconds(time);
            yield return new WaitForSeconds(1f);
            time--;
        }

        MyGlobalVariables.gameOverReason = "Times Up! Try to complete the task in the provided time.";
        MyGlobalVariables.isLevelFailed = true;
        gameManager.LevelFailHandler();

    }

    public void SettingsButtonClicked() {
        soundManager.PlayButtonClickedSound();
        settingsDialog.SetActive(true);
    }

    public void ResumeButtonClicked() {
        soundManager.PlayButtonClickedSound();
        pauseDialogue.SetActive(false);
        resumeText.SetActive(true);
        StartCoroutine(ResumeCoroutine());
    }

    IEnumerator ResumeCoroutine() {
        // Because timeScale is still 0.00001 from PauseButtonClicked, each of these waits lasts
        // about one real second, which gives a visible 3, 2, 1, Go! count before play restores.
        yield return new WaitForSeconds(0.00001f);
        resumeText.GetComponent<Animation>().Play();
        resumeText.GetComponent<Text>().text = "3";
        
        yield return new WaitForSeconds(0.00001f);
        resumeText.GetComponent<Text>().text = "2";
        
        yield return new WaitForSeconds(0.00001f);
        resumeText.GetComponent<Text>().text = "1";
        
        yield return new WaitForSeconds(0.00001f);
        resumeText.GetComponent<Text>().text = "Go!";
        
        yield return new WaitForSeconds(0.00001f);
        resumeText.SetActive(false);
        resumeText.GetComponent<Text>().text = string.Empty;

        SetControls(true);
        MyGlobalVariables.isLevelPaused = false;
        Time.timeScale = 1f;
        soundManager.PlayGP();
    }

    /// <summary>
    /// Has the same ending as ResumeCoroutine, but runs at once with no countdown.
    /// </summary>
    public void ResumeIt() {
        resumeText.SetActive(false);
        resumeText.GetComponent<Text>().text = string.Empty;
        
        SetControls(true);
        MyGlobalVariables.isLevelPaused = false;
        Time.timeScale = 1f;
        soundManager.PlayGP();
    }

    public void RestartButtonClicked() {
        soundManager.PlayButtonClickedSound();
        Time.timeScale = 1f;
        // Restart reloads scene 2 with shouldSkip set to true, while HomeButtonClicked chooses
        // scene 1 with it false.
        MyGlobalVariables.shouldSkip = true;
        MyGlobalVariables.sceneToLoad = 2;
        MyGlobalVariables.Reset();
        loading.SetActive(true);
    }

    public void HomeButtonClicked() {
        soundManager.PlayButtonClickedSound();
        Time.timeScale = 1f;
        ConsoliGSSUtills.showAd(1); //Banner
        MyGlobalVariables.shouldSkip = false;
        MyGlobalVariables.sceneToLoad = 1;
        MyGlobalVariables.Reset();
        loading.SetActive(true);
    }

    public void NextButtonClicked() {
        soundManager.PlayButtonClickedSound();
        Time.timeScale = 1f;
        MyGlobalVariables.shouldSkip = false;
        // currentLevel advances before Reset. Scene 2 is chosen for a normal next level, and scene
        // 1 once the last level is passed or the next level is a watch-video level.
        MyGlobalVariables.currentLevel++;
        MyGlobalVariables.Reset();
        if (MyGlobalVariables.currentLevel < MyGlobalVariables.totalLevels && !MyGlobalVariables.isWatchVideoLevel) {
            MyGlobalVariables.sceneToLoad = 2;
        } else {
            MyGlobalVariables.sceneToLoad = 1;
        }
        loading.SetActive(true);
    }

    public void ShowLevelCompleteDialogue() {
        soundManager.StopGP();
        soundManager.PlayLevelComplete();

        //Unlocking Level

        if(MyGlobalVariables.currentLevel == PlayerPrefs.GetInt(MyGameConstants.levelsUnlocked, 0)) {
            // Runs only when this level equals the stored unlocked count, so replaying an earlier
            // level unlocks nothing more.
            PlayerPrefs.SetInt(MyGameConstants.levelsUnlocked, PlayerPrefs.GetInt(MyGameConstants.levelsUnlocked, 0)+1);
        }

        //Calculating Coins

        if(PlayerPrefs.GetInt(MyGameConstants.coins, 0) <= 10000) {
        	// The reward is 150 plus 30 per level index, so level 4 gives 150 + 4*30 = 270. It is
        	// paid only while the stored balance is 10000 or less, so one payment can push the
        	// balance past 10000.
        	PlayerPrefs.SetInt(MyGameConstants.coins, PlayerPrefs.GetInt(MyGameConstants.coins, 0)+150+(MyGlobalVariables.currentLevel*30));
        }

        //Showing LL Dialogue
        if(MyGlobalVariables.currentLevel <= 1) {
            // Levels 0 and 1 skip the dialog and go straight to the next level.
            NextButtonClicked();
        } else {
            // Integer Random.Range excludes the upper bound, so ran is 0, 1 or 2.
            int ran = Random.Range(0, 3);
        
            if (ran == 0) {
                MyGlobalVariables.gameOverReason = "Great Job Sergeant Major!";
            } else if (ran == 1) {
                MyGlobalVariables.gameOverReason = "That's how A Solider Performs";
            } else {
                MyGlobalVariables.gameOverReason = "Task Completed! Great Job";
            }

            levelCompText.text = MyGlobalVariables.gameOverReason;
            levelCompleteDialogue.SetActive(true);
            // Invoke finds the method by its name string, so the ad and log call run 2 seconds
            // later only while that name matches.
            Invoke("DisplayADAndLogEventLevelComplete", 2);
            
        }
    }

    void DisplayADAndLogEventLevelComplete() {
        // The level is logged one-based, so index 0 reads as Level 1.
        ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " => Level " + (MyGlobalVariables.currentLevel + 1) + " Completed");
                
        ConsoliGSSUtills.showAd(2); //LL AD
    }

    public void ShowLevelFailDialogue() {
        soundManager.StopGP();
        soundManager.PlayLevelFail();
        SetControls(false);
        levelFailText.text = MyGlobalVariables.gameOverReason;
        levelFailDialogue.SetActive(true);

        // Enemy fire is stopped through gameManager, and the ad follows 2 seconds later, as in the
        // complete flow.
        gameManager.StopEnemyShooting();
        Invoke("DisplayADAndLogEventLevelFail", 2);
    }

	void DisplayADAndLogEventLevelFail() {
        ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " => Level " + (MyGlobalVariables.currentLevel + 1) + " Failed");

        ConsoliGSSUtills.showAd(2); //LL AD
	}

    public void ShowWarning() {
        warningText.text = "You Are Required to Complete Your Task";
        warningBar.SetActive(true);
        soundManager.DialogueBoxSound();
        StartCoroutine(HideWarningBar());
    }

    public void ShowWarning(string warningTxt) {
        // Works like ShowWarning() with custom text, but plays no dialog sound.
        warningText.text = warningTxt;
        warningBar.SetActive(true);

        StartCoroutine(HideWarningBar());
    }

    IEnumerator HideWarningBar() {
        // After 3 seconds it plays GoWarningBar on the bar; the bar object itself is left active.
        yield return new WaitForSeconds(3f);
        warningBar.GetComponent<Animation>().Play("GoWarningBar");
    }

    public void switchControls() {
        
        // Flips this level's view-mode flag, then rebuilds the controls with SetControls(true).
        MyGlobalVariables.is3rdPesonArr[MyGlobalVariables.currentLevel] = !MyGlobalVariables.is3rdPesonArr[MyGlobalVariables.currentLevel];

        SetControls(true);
    }

    public void SkipCutScene() {
        soundManager.PlayButtonClickedSound();
        // Ends the current level's cutscene through its CutSceneController, then restarts the
        // gameplay music.
        gameManager.cutScenes[MyGlobalVariables.currentLevel].GetComponent<CutSceneController>().FinishCutScene();
        soundManager.PlayGP();
    }

}
