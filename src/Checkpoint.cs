/*
 * A one-shot trigger for the Player. With an explosive assigned, it reveals that explosive, counts
 * it in MyGlobalVariables.explosiveCounter and may finish the level. With none assigned, it only
 * deactivates itself.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {

	public bool once = false;
	public GameObject explosive;
	public GameManager gameManager;

	void OnTriggerEnter(Collider other) {
	
		if(other.CompareTag("Player") && !once){
			
			once = true;
			if(explosive != null){
				MyGlobalVariables.explosiveCounter++;
				if(GetComponent<MeshRenderer>())
					GetComponent<MeshRenderer>().enabled = false;
				explosive.SetActive(true);
				// Level 11 completes on the first explosive. It plays the cut scene at index
				// currentLevel+1 (12) instead of calling LevelCompleteHandler, and only if that
				// scene's sceneData is set.
				if(MyGlobalVariables.currentLevel == 11){						//LEVEL 11
				
					MyGlobalVariables.isLevelComplete = true;
					if(gameManager.cutScenes[MyGlobalVariables.currentLevel+1].GetComponent<CutSceneController>().sceneData != null){
						gameManager.uiHandlerScript.SetControls(false);
						gameManager.cutScenes[MyGlobalVariables.currentLevel+1].GetComponent<CutSceneController>().sceneData.SetActive(false);
						gameManager.cutScenes[MyGlobalVariables.currentLevel+1].SetActive(true);
						gameManager.uiHandlerScript.cutSceneDialogue.SetActive(true);
					}
				}else if(MyGlobalVariables.explosiveCounter >= 2 ){
							// Other levels need two explosives, and time is slowed to 0.4 before
							// LevelCompleteHandler runs.
							Time.timeScale = 0.4f; 
							MyGlobalVariables.isLevelComplete = true;
							gameManager.LevelCompleteHandler();
					}
			}else{
				gameObject.SetActive(false);
			}
		}
	}
}
