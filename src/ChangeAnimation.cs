using UnityEngine;

/// <summary>
/// The army commander's animations in the opening briefing.
/// </summary>
public class ChangeAnimation : MonoBehaviour
{
	public void PlayTalkingAnimation()
	{
		GetComponent<Animator> ().SetTrigger ("MoveToTalking");
		GetComponent<Animator> ().SetBool ("isTalking", true);
	}

	public void PlayTalking2Animation()
	{
		GetComponent<Animator> ().SetTrigger ("MoveToTalking2");
		GetComponent<Animator> ().SetBool ("isTalking2", true);
	}

	public void PlayIdleAnimation()
	{
		GetComponent<Animator> ().SetTrigger ("MoveToIdle");
		GetComponent<Animator> ().SetBool ("isIdle", true);
	}
}
