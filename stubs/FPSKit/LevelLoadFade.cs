// Stand-in for the FPS kit's screen fade (outside code that can't be had): a timed fade that
// removes itself when done. Nothing is drawn.
using UnityEngine;
using System.Collections;

public class LevelLoadFade : MonoBehaviour
{
	public void FadeAndLoadLevel(Color fadeColor, float fadeLength, bool fadeIn)
	{
		StartCoroutine (Fade (fadeLength));
	}

	IEnumerator Fade(float fadeLength)
	{
		yield return new WaitForSeconds (fadeLength);
		Destroy (gameObject);
	}
}
