/*
 * Finish trigger that completes the level only if every listed Checkpoint has its once flag set.
 * Otherwise it warns the player and re-arms all checkpoints, so the route must be repeated.
 */
using UnityEngine;
using System.Collections;

public class LevelFinishCheckpoint : MonoBehaviour
{
	public GameManager gameManager;
	public Checkpoint[] checkpoints;
	bool once, showWarning;
	void OnTriggerEnter( Collider other)
	{
		if (other.tag == "Player" && !once)
		{
			if (AreAllCheckpointsCleared ())
			{
				once = true;
				MyGlobalVariables.isLevelComplete = true;
				gameManager.LevelCompleteHandler ();
				gameObject.SetActive(false);
			}
			else
			{
				// showWarning stays true for 10 seconds in ResetShowWarning, so re-entering within
				// that window neither warns again nor resets the checkpoints.
				if(!showWarning)
				{
					showWarning = true;
					StartCoroutine (ResetShowWarning ());
					ResetCheckpointsStatus ();
				}
			}
		}
	}
	/// <summary>
	/// An empty checkpoints array counts as cleared.
	/// </summary>
	bool AreAllCheckpointsCleared()
	{
		for (int i = 0; i < checkpoints.Length; i++)
		{
			if (!checkpoints [i].once)
			{
				return false;
			}
		}
		return true;
	}

	IEnumerator ResetShowWarning()
	{
		gameManager.uiHandlerScript.ShowWarning ();
		yield return new WaitForSeconds (10f);
		showWarning = false;
	}

	void ResetCheckpointsStatus()
	{
		for (int i = 0; i < checkpoints.Length; i++)
		{
			checkpoints [i].once = false;
			// Reactivates each checkpoint's GameObject so it can be passed again.
			checkpoints [i].gameObject.SetActive (true);
		}
	}
}
