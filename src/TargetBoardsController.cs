/*
 * Drives pop-up target boards. Start collects every object tagged TargetBoard, then runs two
 * self-restarting coroutines that share one random wait. One toggles a random board's renderer and
 * its parent's BoxCollider together, so a hidden board can't be hit. The other makes every board
 * within 5 units of fpPlayer visible and hittable.
 */
using System.Collections;
using UnityEngine;

public class TargetBoardsController : MonoBehaviour {

    private Transform[] boards;
    public Transform fpPlayer;
    public float maxDelay = 2f;

    private WaitForSeconds delay;
    private int randomIndex;
    private int loopCount;

    // Use this for initialization
    void Start() {
        GameObject[] obj = GameObject.FindGameObjectsWithTag("TargetBoard");
        boards = new Transform[obj.Length];
        for(int i = 0; i < obj.Length; i++) {
            boards[i] = obj[i].transform;
        }
        // Picked once, between 0.5 and maxDelay seconds, so every cycle of both coroutines waits
        // this same time.
        delay = new WaitForSeconds(Random.Range(0.5f, maxDelay));
        StartCoroutine(showTargetBoards());
        StartCoroutine(showTargetInRange());
    }

    IEnumerator showTargetBoards() {
        yield return delay;
        loopCount = 0;

        // Tries up to 5 random indices to find a board that still exists; if all 5 picks land on
        // destroyed boards, nothing changes this cycle.
        while (true) {
            loopCount++;
            randomIndex = Random.Range(0, boards.Length);
            if(boards[randomIndex] != null) {
                boards[randomIndex].GetComponent<Renderer>().enabled = !boards[randomIndex].GetComponent<Renderer>().enabled;

                if (boards[randomIndex].GetComponent<Renderer>().enabled) {

                    boards[randomIndex].parent.GetComponent<BoxCollider>().enabled = true;
                }
                else {
                    boards[randomIndex].parent.GetComponent<BoxCollider>().enabled = false;
                }
                break;
            }
            if(loopCount >= 5) {
                break;
            }
        }
        // Starts a fresh copy of itself instead of looping, so the cycle repeats after another
        // wait.
        StartCoroutine(showTargetBoards());
    }

    IEnumerator showTargetInRange() {
        yield return delay;
        for(int i = 0; i < boards.Length; i++) {

            if (boards[i] != null && Vector3.Distance(fpPlayer.position, boards[i].position) < 5f) {
            
                boards[i].parent.GetComponent<BoxCollider>().enabled = true;
                boards[i].GetComponent<Renderer>().enabled = true;
            }
        }
        // Repeats the proximity check after each shared wait.
        StartCoroutine(showTargetInRange());
    }

}
