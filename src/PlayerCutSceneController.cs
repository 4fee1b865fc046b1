using UnityEngine;

/// <summary>
/// A cut-scene actor (the player model or a civilian): each action sets the actor's Animator, the
/// way CutSceneController sets it ("MoveTo" trigger and "is" flag of the state).
/// </summary>
public class PlayerCutSceneController : MonoBehaviour
{
	public void PlayPointingAndRun()
	{
		Play ("Pointing");
	}

	public void Run()
	{
		Play ("Run");
	}

	public void Talking()
	{
		Play ("Talking");
	}

	public void Idle()
	{
		Play ("Idle");
	}

	public void JumpAndRun()
	{
		Play ("Jump");
	}

	void Play(string state)
	{
		GetComponent<Animator> ().SetTrigger ("MoveTo" + state);
		GetComponent<Animator> ().SetBool ("is" + state, true);
	}
}
