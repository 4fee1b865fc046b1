/*
 * Shows a one-time warning when the player enters this trigger. The collider is disabled on first
 * contact, and the message depends on currentAlert; it is sent through gameManager's UI handler.
 */
using UnityEngine;

public class WarningAlert : MonoBehaviour
{
    public GameManager gameManager;
    public bool isGunAlert;
    public AlertType currentAlert;

    public enum AlertType {
    	Explosive,
    	Gugs,
    	OutOfBoundary
    }

    private void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            GetComponent<BoxCollider>().enabled = false;

            if (currentAlert == AlertType.Gugs) {
                // This ShowWarning overload takes custom text and plays no dialog sound.
                gameManager.uiHandlerScript.ShowWarning("Beware from Gun Shoot!");
            } else if (currentAlert == AlertType.Explosive) {
                gameManager.uiHandlerScript.ShowWarning("Beware from Explosive!");
            } else if (currentAlert == AlertType.OutOfBoundary) {
                gameManager.uiHandlerScript.ShowWarning("Restricted Area! Don't go away.");
            }
        }
    }
}
