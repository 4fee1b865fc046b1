/*
 * Releases enemies one at a time, one every DelayTime seconds, through a coroutine that
 * reschedules itself. While a cut scene runs it only waits and retries. When totalWave is greater
 * than 1, the enemies are split into equal waves. At each wave boundary the chain stops and
 * GameManager.setEnemiesWaveReleased gets the next destination and the number of enemies released
 * so far. nextWaveActivated restores controls and restarts the chain.
 */
using UnityEngine;
using System.Collections;

public class EnemyActivationController : MonoBehaviour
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
    // Use this for initialization
    void Start()
    {
        isPostionCovered = false;
        currentEnemyIndex = -1;
        currentWave = 1;
        // One WaitForSeconds is cached and reused for every tick.
        delay = new WaitForSeconds(DelayTime);
        StartCoroutine(ActivateEnemies());
    }

    IEnumerator ActivateEnemies()
    {
        yield return delay;
        if (!MyGlobalVariables.isCutSceneEnabled)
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
                    // int times int divided by float gives a fractional boundary. With 10 enemies
                    // and 2 waves, the boundary is 10 * 1 / 2 = 5, so after index 5 (the sixth
                    // enemy) the wave becomes 2, destinations[0] is sent with a count of 6, and
                    // spawning pauses. The next boundary, 10, is never reached.
                    if (totalWave > 1 && currentEnemyIndex >= (enemies.Length * currentWave / totalWave))
                    {
                        currentWave++;
                        isPostionCovered = true;
                        if (currentEnemyIndex < enemies.Length)
                        {
                            gameManager.setEnemiesWaveReleased(true, destinations[currentWave - 2], currentEnemyIndex + 1);
                        }
                    }
                }
                // The chain ends while a wave is paused and after the last enemy, so only
                // nextWaveActivated can restart it.
                if (!isPostionCovered)
                {
                    StartCoroutine(ActivateEnemies());
                }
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
        gameManager.uiHandlerScript.SetControls(true) ;
        StartCoroutine(ActivateEnemies());
    }
}
