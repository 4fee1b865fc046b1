/*
 * When a Player-tagged collider enters, it marks the level complete, calls LevelCompleteHandler
 * and deactivates itself; once blocks repeat triggers.
 */
using UnityEngine;

public class LevelFinish : MonoBehaviour
{
	public GameManager gameManager;
	bool once;

	void OnTriggerEnter( Collider other)
	{
		if (other.CompareTag("Player") && !once)
		{
			once = true;
			MyGlobalVariables.isLevelComplete = true;
			gameManager.LevelCompleteHandler ();
			gameObject.SetActive(false);
		}
	}
}
