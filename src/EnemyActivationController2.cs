/*
 * Works like EnemyActivationController, but releases two enemies on each tick. The count reported
 * at a wave boundary also adds alreadyKilledCounter. The coroutine starts in Start, which runs the
 * first time the component is enabled; FollowFriendController enables it on its parent.
 * nextWaveActivated resumes after a paused wave.
 */
using System.Collections;
using UnityEngine;

public class EnemyActivationController2 : MonoBehaviour
{
    public GameManager gameManager;

    public Transform[] destinations;
    public GameObject[] enemies;
    private WaitForSeconds delay;
    public float totalWave = 1;
    public float DelayTime = 2;
    private int currentEnemyIndex = -1;
    private int currentWave = 1;
    private bool isPostionCovered;
    public int alreadyKilledCounter;
    /// <summary>
    /// This is the loop counter for ActivateEnemies, kept as a field.
    /// </summary>
    int i;
    // Use this for initialization
    void Start()
    {
        currentEnemyIndex = -1;
        delay = new WaitForSeconds(DelayTime);
        StartCoroutine(ActivateEnemies());
    }

    IEnumerator ActivateEnemies()
    {
        yield return delay;
        if (!MyGlobalVariables.isCutSceneEnabled)
        {
            // Both steps advance the index even past the end of the array, so with an odd enemy
            // count the last tick releases one enemy.
            for (i = 0; i < 2; i++)
            {
                currentEnemyIndex++;
                if (currentEnemyIndex < enemies.Length)
                {
                    if (enemies[currentEnemyIndex] != null)
                    {
                        enemies[currentEnemyIndex].SetActive(true);
                        if (!enemies[currentEnemyIndex].GetComponent<AI>().huntPlayer)
                        {
                            enemies[currentEnemyIndex].GetComponent<AI>().huntPlayer = true;
                        }                       
                    }
                }
            }
            // The boundary is checked only after both enemies are released, so a wave can run one
            // enemy past it. With 8 enemies and 2 waves, the ticks reach index 1, then 3, then 5;
            // 5 is at least 4, so destinations[0] is sent with a count of 6 plus
            // alreadyKilledCounter.
            if (totalWave > 1 && currentEnemyIndex >= (enemies.Length * currentWave / totalWave))
            {
                currentWave++;
                isPostionCovered = true;
                if (currentEnemyIndex < enemies.Length)
                {
                    gameManager.setEnemiesWaveReleased(true, destinations[currentWave - 2], currentEnemyIndex + 1 + alreadyKilledCounter);
                }
            }
            // When a wave is paused, this coroutine chain ends until nextWaveActivated starts a
            // new one.
            if (!isPostionCovered)
            {
                StartCoroutine(ActivateEnemies());
            }
        }
        else
        {
            StartCoroutine(ActivateEnemies());
        }
    }

    public void nextWaveActivated()
    {
        isPostionCovered = false;
        gameManager.uiHandlerScript.SetControls(true);
        StartCoroutine(ActivateEnemies());
    }
}
