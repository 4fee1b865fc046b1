/*
 * Switches three zombie groups on and off through methods named after progress points. When
 * avoidCutScene is set, Start ends the cut scene at once.
 */
using UnityEngine;

public class Level8Handler : MonoBehaviour
{
	public GameObject zombiesGroup1;
	public GameObject zombiesGroup2;
	public GameObject zombiesGroup3;
	public bool avoidCutScene;
	public CutSceneController cutSceneHandler;
	void Start()
	{
		if (avoidCutScene)
		{
			// Skips the level's cut scene by finishing it on the first frame.
			cutSceneHandler.FinishCutScene ();
		}
	}
	public void FifthPointReached()
	{
		zombiesGroup2.SetActive (true);
	}

	public void SixthPointReached()
	{
		zombiesGroup1.SetActive (false);	
	}

	public void EighthPointReached()
	{
		zombiesGroup3.SetActive (true);
	}

	public void NinthPointReached()
	{
		zombiesGroup2.SetActive (false);
	}

	public void FifteenthPointReached()
	{
		zombiesGroup3.SetActive (false);
		zombiesGroup1.SetActive (true);
	}
}
