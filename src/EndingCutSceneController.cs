/*
 * Plays the ending of a level. Start disables the player's controls, hides the gameplay objects
 * and starts the ending player's animator and spline path. StopPlayer switches that player to idle
 * and silences this object's AudioSource. FinishCutScene restores normal game speed and reports
 * the level as complete to the GameManager.
 */
using UnityEngine;

public class EndingCutSceneController : MonoBehaviour
{
    public GameObject actualData;
    public GameManager gameManager;
    public GameObject player;
 
    void Start()
    {
        gameManager.uiHandlerScript.SetControls(false);
        if (actualData != null)
        {
            actualData.SetActive(false);
        }
        if (player != null)
        {
            player.GetComponent<Animator>().enabled = true;
            player.GetComponent<SWS.splineMove>().enabled = true;
        }
    }

    public void StopPlayer()
    {
        if (player != null)
        {
            player.GetComponent<Animator>().enabled = true;
            player.GetComponent<Animator>().SetTrigger("MoveToIdle");
            player.GetComponent<Animator>().SetBool("isIdle", true);
            this.GetComponent<AudioSource>().enabled = false;
        }
    }

    public void FinishCutScene()
    {
        // The time scale is reset because FollowFriendController slows it to 0.4 before calling
        // LevelCompleteHandler.
        Time.timeScale = 1;
        Debug.Log("Finish Cut Scene");
        MyGlobalVariables.isLevelComplete = true;
        gameManager.LevelCompleteHandler();
    }

}
