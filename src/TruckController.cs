/*
 * Pauses and resumes a truck that follows a spline path. Stopping disables the Animators on its
 * direct children and its splineMove component. Resuming re-enables those Animators and calls
 * Resume on splineMove. A timed stop and the final wave also enable an enemy-activation component
 * on the truck's grandparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

public class TruckController : MonoBehaviour
{
    public bool isWheelStoped;

    // Start is called before the first frame update
    void Start()
    {
        // Requires an AudioSource on this object and sets it to the global effects volume.
        GetComponent<AudioSource>().volume = MyGlobalVariables.fxValue;
        if(isWheelStoped) {
            StopWheelMovement();
        }
    }

    public void StopWheelMovement() {
        foreach (Transform item in transform) {
        	if(item.GetComponent<Animator>() != null) {
                item.GetComponent<Animator>().enabled = false;
        	}
        }

        GetComponent<splineMove>().enabled = false;
    }

    /// <summary>
    /// Only restarts the wheel animation; the spline movement itself is resumed in TruckStartAgain.
    /// </summary>
    public void StartWheelMovement() {
        foreach (Transform item in transform) {
            if (item.GetComponent<Animator>() != null) {
                item.GetComponent<Animator>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Enables EnemyActivationController2 at once, while the truck waits delay seconds before it
    /// moves again.
    /// </summary>
    public void StopTruckForSpecificTime(float delay) {

        StopWheelMovement();
        StartCoroutine(TruckStartAgain(delay));
        this.transform.parent.parent.GetComponent<EnemyActivationController2>().enabled = true;
    }

    IEnumerator TruckStartAgain(float delay) {
    	yield return new WaitForSeconds(delay);
        StartWheelMovement();
        GetComponent<splineMove>().Resume();
    }

    public void StartFinalEnemyWave() {
        StopWheelMovement();
    	this.transform.parent.parent.GetComponent<EnemyActivationController>().enabled = true;
    }

}
