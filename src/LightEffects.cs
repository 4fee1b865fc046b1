/*
 * Flicker loop: plays the spark sound at the global effects volume, toggles all children three
 * times 0.2 seconds apart, stops the sound, waits 10 seconds and starts again.
 */
using UnityEngine;
using System.Collections;

public class LightEffects : MonoBehaviour
{
	AudioSource spark;
	bool isLightStatus;
	int i, j;
    /// <summary>
    /// Both waits are cached once and reused every cycle.
    /// </summary>
    WaitForSeconds delay = new WaitForSeconds(10f);
    WaitForSeconds sparkDelay = new WaitForSeconds(0.2f);

	void Start ()
	{
		spark = GetComponent<AudioSource> ();
		StartCoroutine (StartLightEffects ());
	}

	IEnumerator StartLightEffects()
	{
		spark.volume = MyGlobalVariables.fxValue;
		spark.Play ();
		// isLightStatus carries over between cycles. Three flips from false end on true, leaving
		// the children on, and the next cycle ends with them off.
		for (i=0; i<3; i++)
		{
			isLightStatus = !isLightStatus;
			for(j=0; j<transform.childCount; j++)
				transform.GetChild(j).gameObject.SetActive(isLightStatus);

            yield return sparkDelay;
		}
		spark.Stop ();
        yield return delay;
        // Each cycle starts a fresh coroutine rather than looping in place.
        StartCoroutine (StartLightEffects ());
	}
}
