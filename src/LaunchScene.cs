/*
 * Loads the scene at index MyGlobalVariables.sceneToLoad in the background and activates it after
 * five seconds.
 */
using UnityEngine;
using System.Collections;

public class LaunchScene : MonoBehaviour
{
	private AsyncOperation async;
	void Start ()
	{
		StartCoroutine (LoadSceneRequest ());
	}

	IEnumerator LoadSceneRequest()
	{
		async = Application.LoadLevelAsync (MyGlobalVariables.sceneToLoad);
		// The load stops short of activation, so the wait sets the minimum time spent on this
		// screen.
		async.allowSceneActivation = false;
		yield return new WaitForSeconds (5);
		LoadScene ();
	}

	void LoadScene()
	{
		async.allowSceneActivation = true;
	}
}
