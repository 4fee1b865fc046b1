/*
 * Fail trigger. On Player entry it disables its BoxCollider so it fires only once, records the
 * reason and calls LevelFailHandler.
 */
using UnityEngine;

public class LevelOver : MonoBehaviour
{
	public GameManager gameManager;

	void OnTriggerEnter(Collider other)
	{
		Debug.Log (other.tag+" "+other.name);
		if (other.tag == "Player")
		{
			GetComponent<BoxCollider> ().enabled = false;
			MyGlobalVariables.gameOverReason = "Drooped from building!";
			MyGlobalVariables.isLevelFailed = true;
			gameManager.LevelFailHandler ();
		}
	}
}
