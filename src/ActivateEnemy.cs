/*
 * A trigger that, when a Player-tagged collider enters, activates every object in the enemies
 * list. It then disables its collider and deactivates itself, so it fires at most once.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivateEnemy : MonoBehaviour {

	public List<GameObject> enemies;
	public bool isFinalPoint = false;

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			if(isFinalPoint){
				// For example, if EnemyDeathCount() returns 5, a final point fires only while
				// enemyDeathCount is exactly 4. Otherwise entering does nothing and the trigger
				// stays armed.
				if(MyGlobalVariables.enemyDeathCount == MyGlobalVariables.EnemyDeathCount()-1){
					SetObjects();
				}
			}else{
				SetObjects();
			}
		}
	}

	void SetObjects(){
		GetComponent<BoxCollider>().enabled = false;
		foreach (GameObject obj in enemies) {
						obj.SetActive (true);
		}
		this.gameObject.SetActive (false);
	}
}
