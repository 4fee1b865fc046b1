/*
 * Opens the way to the next group of enemies. Its audio sources take the global effects volume at
 * start. When the player enters its trigger after the required kills, it activates nextGroup,
 * plays its sounds and hides the doors.
 */
using UnityEngine;

public class SubSceneActivator : MonoBehaviour
{
    public GameObject[] doors;
    public GameObject nextGroup;
    
    bool isTrigger;


    private void Start() {
        AudioSource[] sources = GetComponents<AudioSource>();

        for (int i = 0; i < sources.Length; i++)
        {
            sources[i].volume = MyGlobalVariables.fxValue;
        }
    }

    private void OnTriggerEnter(Collider other) {

        // Fires once, and only when the kill count equals EnemyDeathCount() minus one; for
        // example, if that returns 5, exactly 4 kills are needed.
        if(other.tag == "Player" && !isTrigger && MyGlobalVariables.enemyDeathCount == MyGlobalVariables.EnemyDeathCount()-1) {

            isTrigger = true;

            nextGroup.SetActive(true);

            // Disabling the collider and setting isTrigger both keep this from running a second
            // time.
            GetComponent<BoxCollider>().enabled = false;

            if(doors != null) {
                AudioSource[] sources = GetComponents<AudioSource>();

                for (int i = 0; i < sources.Length; i++)
                {
                	sources[i].Play();
                }

                for (int i = 0; i < doors.Length; i++) {
                    doors[i].SetActive(false);
                }
            }
        }
    }
}
