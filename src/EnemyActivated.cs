/*
 * Acts as a one-time detection zone for an enemy. When the player enters, the zone hides and
 * disables its own mesh collider, sets currentEnemy hunting, records "caught" as the failure
 * reason and alerts up to five more hostile enemies before calling the fail handler.
 */
using UnityEngine;

public class EnemyActivated : MonoBehaviour
{

    public Transform currentEnemy;
    public GameManager gameManager;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Disabling the MeshCollider stops further trigger events from this zone.
            GetComponent<MeshCollider>().enabled = false;
            GetComponent<MeshRenderer>().enabled = false;
            currentEnemy.GetComponent<AI>().huntPlayer = true;
            MyGlobalVariables.gameOverReason = "Oh! You've been caught.";
            MyGlobalVariables.isLevelFailed = true;

            // Activate all other
            int loopCount = 0;
            // Only Flesh-tagged objects whose AI has factionNum of 2 or higher are alerted. The
            // loop stops after five of them, and the order of FindGameObjectsWithTag decides which
            // five.
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Flesh");
            for (int i = 0; i < enemies.Length; i++)
            {
                AI humanScript = enemies[i].GetComponent<AI>();
                if (humanScript.factionNum >= 2)
                {
                    humanScript.huntPlayer = true;
                    // Attack and listen ranges are raised to 40 so the alerted enemies can find
                    // the player from farther away.
                    humanScript.attackRange = 40;
                    humanScript.listenRange = 40;
                    loopCount++;
                    if (loopCount >= 5)
                    {
                        break;
                    }
                }
            }

            gameManager.LevelFailHandler();
        }
    }
  

}
