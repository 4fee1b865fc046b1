/*
 * Switches four zombie groups through progress-point methods. Each new group is enabled one point
 * before the previous one is disabled (2 on at point 2, 1 off at point 3, and so on). Group 4 goes
 * off at point 11 and group 1 returns at point 14.
 */
using UnityEngine;

public class Level9Handler : MonoBehaviour
{
	public GameObject zombiesGroup1;
	public GameObject zombiesGroup2;
	public GameObject zombiesGroup3;
	public GameObject zombiesGroup4;

	public void SecondPointReached()
	{
		zombiesGroup2.SetActive (true);
	}

	public void ThirdPointReached()
	{
		zombiesGroup1.SetActive (false);
	}

	public void FifthReached()
	{
		zombiesGroup3.SetActive (true);
	}

	public void SixthReached()
	{
		zombiesGroup2.SetActive (false);
	}

	public void SeventhPointReached()
	{
		zombiesGroup4.SetActive (true);
	}

	public void EigthPointReached()
	{
		zombiesGroup3.SetActive (false);
	}

	public void EleventhPointReached()
	{
		zombiesGroup4.SetActive (false);
	}

	public void ForteenthPointReached()
	{
		zombiesGroup1.SetActive (true);
	}
}
