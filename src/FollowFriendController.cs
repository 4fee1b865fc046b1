/*
 * Runs a one-time checkpoint when the player walks into it. It makes the listed friendly AIs
 * follow the player, then either completes the level in slow motion or shows a thank-you message.
 * It can also start the parent's enemy waves and reveal the next checkpoint, and it destroys
 * itself at the end.
 */
using UnityEngine;

public class FollowFriendController : MonoBehaviour {

    public bool isStartEnemiesWave;
    public bool isShowText;
    public bool isLevelComplete;
    public UIHandler uiHandler;
    public AI[] friends;
    public bool isTrigger;

    public bool showNextPoint;
    public GameObject NextPoint;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !isTrigger)
        {
            // Destroy takes effect at the end of the frame, so this flag stops another overlap in
            // the same frame from running the checkpoint twice.
            isTrigger = true;
            for (int i = 0; i < friends.Length; i++)
            {              
                    friends[i].followPlayer = true;
            }
            if (isLevelComplete)
            {                
                // Slow motion at 0.4 speed stays on until EndingCutSceneController.FinishCutScene
                // sets the time scale back to 1.
                Time.timeScale = 0.4f;
                MyGlobalVariables.isLevelComplete = true;             
                uiHandler.gameManager.LevelCompleteHandler();

            }
            else if (isShowText)
            {
                if (friends != null && friends.Length > 0)
                {
                    // The plural message is used only for more than one friend; one or no friends
                    // get the singular message.
                    if (friends.Length > 1)
                    {
                        uiHandler.ShowWarning("Thank You! We'll follow you.");
                    }
                    else
                    {
                        uiHandler.ShowWarning("Thank You! I'll follow you.");
                    }
                }
                else
                {
                    uiHandler.ShowWarning("Thank You! I'll follow you.");
                }
            }
            if (isStartEnemiesWave)
            {                
               // The parent must have an EnemyActivationController2. Enabling it for the first
               // time runs its Start, which begins releasing enemies.
               transform.parent.GetComponent<EnemyActivationController2>().enabled = true;                
            }
            if (showNextPoint)
            {
                NextPoint.SetActive(true);
            }
            Destroy(this.gameObject);
        }
    }
}
