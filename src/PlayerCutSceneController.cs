using UnityEngine;

/// <summary>
/// A cut-scene actor (the player model or a civilian): each action sets the actor's Animator.
/// </summary>
public class PlayerCutSceneController : MonoBehaviour
{
	public void PlayPointingAndRun()
	{
		GetComponent<Animator> ().SetTrigger ("MoveToPointing");
		GetComponent<Animator> ().SetBool ("isPointing", true);
	}

	public void Run()
	{
		GetComponent<Animator> ().SetTrigger ("MoveToRun");
		GetComponent<Animator> ().SetBool ("isRun", true);
	}

	public void Talking()
	{
		GetComponent<Animator> ().SetTrigger ("MoveToTalking");
		GetComponent<Animator> ().SetBool ("isTalking", true);
	}

	public void Idle()
	{
		GetComponent<Animator> ().SetTrigger ("MoveToIdle");
		GetComponent<Animator> ().SetBool ("isIdle", true);
	}

	public void JumpAndRun()
	{
		GetComponent<Animator> ().SetTrigger ("MoveToJump");
		GetComponent<Animator> ().SetBool ("isJump", true);
	}
}
