/*
 * Destroys any GameObject that enters this trigger, with no tag or layer check.
 */
using UnityEngine;

public class BulletResolved : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		Destroy (other.gameObject);
	}
}
