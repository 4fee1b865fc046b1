/*
 * Runs a scripted cut scene and then hands control back to the player. Start marks the cut scene
 * as running and enemies as inactive in shared global flags, and sets the volume of this object's
 * audio sources. The public methods are entry points that switch the player's and civilians'
 * animations, type out a dialogue line, or end the scene. FinishCutScene, called directly or after
 * a delay through FinishCutSceneWithDelay, clears the running flag once, restores player controls,
 * swaps the scene objects for the gameplay objects and can attach the player and camera to a
 * carrier.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class CutSceneController : MonoBehaviour
{
    public UIHandler uiHandler;
    public GameManager gameManager;
    public GameObject sceneData;
    public GameObject actualData;
    public GameObject levelLoadFadeObj;

    public GameObject player;
    public GameObject[] civillians;
    public Transform carringObject;
    AudioSource[] audioSources;
    int txtCounter;
    public GameObject[] groupsToDeactivate, groupsToActivate;

    /// <summary>
    /// Dialogue table with one row per level and three lines per row. showText picks the row by
    /// MyGlobalVariables.currentLevel and the column by its id, so the level must be 0 to 14 and
    /// the id 0 to 2, or the lookup throws. An empty entry still shows the box for 2.5 seconds with
    /// no text.
    /// </summary>
    public string[,] cutSceneTxts = new string[,] {   {         "Welcome Sergeant Major! You are on a Mission.",
                                                                "Clear the area by kill all of these deadly zombies!",
                                                                "Jump and take the position!" },
                                                            {   "A lot of people are stuck in this building. You can safe all of them. Come with me!",
                                                                "Beware of them! Hint: Don't use your gun otherwise they'll be alerted!",
                                                                "They are relying on you for help!" },
                                                            {   "Follow me, I'll protect all of you!",
                                                                "They are coming inside the building, protect the civillians from them and reach at the safe place.",
                                                                "This is the safe place for civillians." },
                                                            {   "You are safe here! Don't go anywhere, I'll be back soon.",
                                                                "Be careful, we are waiting for you.",
                                                                string.Empty },
                                                            {   "Be careful and take the next position!",
                                                                string.Empty,
                                                                string.Empty },
                                                            {   "Be careful and take the next position!",
                                                                string.Empty,
                                                                string.Empty },
                                                            {   "A rescue truck is coming to pick up the civillians!",
                                                                string.Empty,
                                                                string.Empty },
                                                            {   "Hurry up! ride with me on the truck.",
                                                                string.Empty,
                                                                string.Empty },
                                                            {   "A chopper is ready for rescue!",
                                                                string.Empty,
                                                                string.Empty },
                                                            {   "Get ready to land on a building!",
                                                                string.Empty,
                                                                string.Empty },
                                                            {   "Stat here and wait for me to come back!",
                                                                string.Empty,
                                                                string.Empty },
                                                            {   "Be careful and take the next position!",
                                                                string.Empty,
                                                                string.Empty },
                                                            {   "Be careful and take the next position!",//Group 12
                                                                string.Empty,
                                                                string.Empty },
                                                            {   "Be careful and take the next position!", //Group 13
                                                                string.Empty,
                                                                string.Empty },
                                                            {   "Be careful and take the next position!", //Group 14
                                                                string.Empty,
                                                                string.Empty } };



    void Start()
    {
        // The enemy spawners below wait while isCutSceneEnabled is true, so setting it here holds
        // back every wave until FinishCutScene clears it.
        MyGlobalVariables.isEnemyActivated = false;
        MyGlobalVariables.isCutSceneEnabled = true;
        txtCounter = 0;
        audioSources = GetComponents<AudioSource>();
        foreach (AudioSource audio in audioSources)
        {
            // The volume is copied once at start, so later changes to fxValue do not reach these
            // sources.
            audio.volume = MyGlobalVariables.fxValue;
        }
    }

    public void showText(int id)
    {
        uiHandler.cutSceneTxt.text = string.Empty;
        uiHandler.cutSceneTxt.transform.parent.gameObject.SetActive(true);
        // For example, with currentLevel 1 and id 2, the line typed is "They are relying on you
        // for help!".
        StartCoroutine(StartTextAnimation(cutSceneTxts[MyGlobalVariables.currentLevel, id], id));
    }

    public void FinishCutScene()
    {
        // The flag guard means the fade object is created only once, even if FinishCutScene runs
        // both directly and through the delayed coroutine.
        if (MyGlobalVariables.isCutSceneEnabled)
        {
            MyGlobalVariables.isCutSceneEnabled = false;
            GameObject go = Instantiate(levelLoadFadeObj);
            go.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 2, true);
        }
        if (player != null)
        {
            // Stops the cut-scene player from moving along its spline.
            player.GetComponent<SWS.splineMove>().enabled = false;
        }
        uiHandler.cutSceneDialogue.SetActive(false);
        uiHandler.SetControls(true);
        if (sceneData != null)
        {
            sceneData.SetActive(false);
        }
        if (actualData != null)
        {
            actualData.SetActive(true);
        }
        // When a carrier is set, the FPS player and camera are parented to it so they move with
        // it.
        if (carringObject != null)
        {
            gameManager.fpsPlayer.transform.parent = carringObject;
            
            // The check is case-sensitive. For a "copter" carrier, the parent's spline movement
            // starts the flight. For any other carrier, the player is placed 5 units up in the
            // carrier's local space, keeping x and z.
            if (carringObject.name.Contains("copter"))
            {
                carringObject.parent.GetComponent<SWS.splineMove>().enabled = true;
            }
            else
            {
                gameManager.fpsPlayer.transform.localPosition = new Vector3(gameManager.fpsPlayer.transform.localPosition.x, 5, gameManager.fpsPlayer.transform.localPosition.z);
            }
            gameManager.fpsCamera.transform.parent = carringObject;
        }
        // Groups are deactivated before others are activated, so an object listed in both arrays
        // ends up active.
        for (int i = 0; i < groupsToDeactivate.Length; i++)
        {
            groupsToDeactivate[i].SetActive(false);
        }
        for (int i = 0; i < groupsToActivate.Length; i++)
        {
            groupsToActivate[i].SetActive(true);
        }
        // Hides this level's cut-scene root. If this controller sits under it, deactivating it
        // also stops any coroutine still running here.
        gameManager.cutScenes[MyGlobalVariables.currentLevel].SetActive(false);
      
    }

    /// <summary>
    /// Timing is 1 second before the first letter, 0.1 seconds per character and a 1.5-second hold.
    /// For "Jump and take the position!" (27 characters) that is 1 + 2.7 + 1.5 = 5.2 seconds.
    /// </summary>
    IEnumerator StartTextAnimation(string str, int id)
    {
        yield return new WaitForSeconds(1);
        uiHandler.cutSceneDialogue.SetActive(true);
        uiHandler.cutSceneTxt.transform.parent.gameObject.SetActive(true);
        for (int i = 0; i < str.Length; i++)
        {
            // The first AudioSource on this object plays once per character as a typing sound, so
            // the object needs at least one source.
            audioSources[0].Play();
            uiHandler.cutSceneTxt.text += str[i];
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(1.5f);
        // Only the text's parent is hidden here; cutSceneDialogue stays active until
        // FinishCutScene turns it off.
        uiHandler.cutSceneTxt.transform.parent.gameObject.SetActive(false);
        uiHandler.cutSceneTxt.text = string.Empty;
        txtCounter++;
    }

    public void JumpPlayerFromCopter()
    {
        if (player != null)
        {
            // Restarts the spline movement that FinishCutScene disables, and sets both the trigger
            // and the bool so the animator can move into the jump state.
            player.GetComponent<SWS.splineMove>().enabled = true;
            player.GetComponent<Animator>().SetTrigger("MoveToJump");
            player.GetComponent<Animator>().SetBool("isJump", true);
        }
    }

    public void RunPlayerForPosition()
    {
        if (player != null)
        {
            player.GetComponent<Animator>().SetTrigger("MoveToSitting");
            player.GetComponent<Animator>().SetBool("isSitting", true);
        }
    }

    public void PlayPlayerVO()
    {
        if (player != null)
        {
            // Plays the first source not flagged playOnAwake and then flags it. Each call
            // therefore plays the next voice line in component order, and once all are flagged,
            // calls play nothing.
            AudioSource[] sources = player.GetComponents<AudioSource>();
            foreach (AudioSource source in sources)
            {
                if (!source.playOnAwake)
                {
                    source.Play();
                    source.playOnAwake = true;
                    break;
                }
            }
        }
    }

    public void CivillianPointingAndRun()
    {
        if (civillians != null && civillians.Length > 0)
        {
            // Only the first civilian points; the others keep their current animation.
            civillians[0].GetComponent<PlayerCutSceneController>().PlayPointingAndRun();
        }
    }

    public void PlayerRun()
    {
        if (player != null)
        {
            player.GetComponent<PlayerCutSceneController>().Run();
        }
    }

    public void CivilliansRun()
    {
        if (civillians != null && civillians.Length > 0)
        {
            for (int i = 0; i < civillians.Length; i++)
            {
                civillians[i].GetComponent<PlayerCutSceneController>().Run();
            }
        }
    }

    public void PlayerTalking()
    {
        if (player != null)
        {
            player.GetComponent<PlayerCutSceneController>().Talking();
        }
    }

    public void ActivateCutCeneCamera()
    {
        // The camera animation starts only when this Animator is enabled, so it has to be disabled
        // until this call.
        this.GetComponent<Animator>().enabled = true;
    }
    public void CivilliansIdle()
    {
        if (civillians != null && civillians.Length > 0)
        {
            for (int i = 0; i < civillians.Length; i++)
            {
                civillians[i].GetComponent<PlayerCutSceneController>().Idle();
            }
        }
    }

    public void CivilliansTalking()
    {
        if (civillians != null && civillians.Length > 0)
        {
            civillians[0].GetComponent<PlayerCutSceneController>().Talking();
        }
    }

    public void CivillianJumpAndRun()
    {
        if (civillians != null && civillians.Length > 0)
        {
            for (int i = 0; i < civillians.Length; i++)
            {
                civillians[i].GetComponent<PlayerCutSceneController>().JumpAndRun();
            }
        }
    }

    public void FinishCutSceneWithDelay(float delay)
    {
        StartCoroutine(EndCutScene(delay));
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, so a lowered Time.timeScale makes this delay take longer in
    /// real time.
    /// </summary>
    IEnumerator EndCutScene(float delay )
    {
        yield return new WaitForSeconds(delay);
        FinishCutScene();

    }

    public void PlayerIdle()
    {
        if (player != null)
        {
            player.GetComponent<PlayerCutSceneController>().Idle();
        }
    }
}
