using UnityEngine;

/// <summary>
/// The army commander's animations in the opening briefing.
/// </summary>
public class ChangeAnimation : MonoBehaviour
{
	public void PlayTalkingAnimation()
	{
		Play ("Talking");
	}

	public void PlayTalking2Animation()
	{
		Play ("Talking2");
	}

	public void PlayIdleAnimation()
	{
		Play ("Idle");
	}

	void Play(string state)
	{
		GetComponent<Animator> ().SetTrigger ("MoveTo" + state);
		GetComponent<Animator> ().SetBool ("is" + state, true);
	}
}
