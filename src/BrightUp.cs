/*
 * Each time it is enabled, fades this object's Image from opaque black to transparent. After that
 * it either destroys the object or only hides the image.
 */
using UnityEngine;

public class BrightUp : MonoBehaviour {

	private UnityEngine.UI.Image image;
	public bool isDestroyed = true;

	private float currentTrans = 255;
	
	void OnEnable(){
		image = GetComponent<UnityEngine.UI.Image> ();
		currentTrans = 255;
		image.enabled = true;
	}

	void LateUpdate () {
		if (currentTrans > 0) {
						image.color = new Color (0, 0, 0, currentTrans/255);
						// Alpha drops by 0.3/255 per frame, so a full fade takes 850 frames
						// whatever the frame time.
						currentTrans -= 0.3f;
		}
					
		else if (isDestroyed)
						Destroy (this.gameObject);
		else
						image.enabled = false;
	}
}
