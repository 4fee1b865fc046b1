/*
 * A one-shot Player trigger that calls uiHandler.switchControls and hides its first child, which
 * must exist. It activates actualData when one is set, then deactivates itself.
 */
using UnityEngine;

public class ControlChanger : MonoBehaviour {

	public UIHandler uiHandler;
	public GameObject actualData;
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			GetComponent<BoxCollider>().enabled=false;
			uiHandler.switchControls();
			transform.GetChild(0).gameObject.SetActive(false);
			if(actualData != null){
				actualData.SetActive(true);
			}
			gameObject.SetActive(false);

		}
	}
}
