/*
 * Plays random civilian clips on a repeating timer and fails the level when a Flesh-tagged
 * collider reaches the civilian. Failure is shared through MyGlobalVariables, where isLevelFailed
 * guards LevelFailHandler so it runs once.
 */
using UnityEngine;
using System.Collections;

public class CivillianController : MonoBehaviour {

	public GameManager gameManager;
	public AudioClip[] sounds;
	private AudioSource audioSource;
	public float delayTime = 60;
	private bool isStartFailTimer = false;

	void Start () {
		audioSource = GetComponent<AudioSource> ();
		audioSource.volume = MyGlobalVariables.fxValue;
		// The inspector value is the upper bound. With 60, the interval is a random float from 20
		// to 60, chosen once and reused for every repeat.
		delayTime = Random.Range (20f, delayTime);
		StartCoroutine (PlaySoundEffect (new WaitForSeconds (delayTime)));
	}

	IEnumerator PlaySoundEffect(WaitForSeconds delay){
		// A large random number modulo the array length gives an index in range. An empty sounds
		// array throws here.
		audioSource.clip = sounds [(Random.Range (0, 10000) % sounds.Length)];
		audioSource.Play();
		yield return delay;
		// The loop ends for good once the level is failed or paused, and nothing in this class
		// restarts it.
		if(!MyGlobalVariables.isLevelFailed && !MyGlobalVariables.isLevelPaused)		
			StartCoroutine (PlaySoundEffect (delay));
	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "Flesh") {
			other.GetComponent<AI> ().waypointGroup = null;
			other.GetComponent<AI> ().startPosition = other.transform.position;
			// Disabling the collider stops the same contact from triggering again.
			GetComponent<CapsuleCollider>().enabled = false;
			MyGlobalVariables.gameOverReason = "Oh! You didn't save the Civilian.";
			if (!MyGlobalVariables.isLevelFailed){
				MyGlobalVariables.isLevelFailed = true;
				gameManager.LevelFailHandler ();
			}
		}
	}
	
	IEnumerator StartFailCounter(){
		yield return new WaitForSeconds(100);
		if (!MyGlobalVariables.isLevelFailed) {
			MyGlobalVariables.gameOverReason = "Oh! You didn't save the Civilian.";
			MyGlobalVariables.isLevelFailed = true;
			gameManager.LevelFailHandler ();
		}
	}
}
