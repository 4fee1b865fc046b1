/*
 * Fails the level the first time the player enters this trigger. It sets the failure reason and
 * flag, calls the manager's fail handler, starts a black fade and calls TurnOffRelatedController.
 */
using UnityEngine;

public class DrownEffect : MonoBehaviour
{
    public GameManager gameManager;
    bool once;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !once)
        {
            // The once flag stops later entries from failing the level again or creating more fade
            // objects.
            once = true;
            MyGlobalVariables.gameOverReason = "You were supposed to Complete the task without getting into the river";
            MyGlobalVariables.isLevelFailed = true;
            gameManager.LevelFailHandler();
            Transform fade = Instantiate(gameManager.levelLoadFadeObj);
            fade.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 100, true);
            gameManager.TurnOffRelatedController();
        }
            
    }
}
