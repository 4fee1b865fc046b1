// Stand-in for the FPS kit's touch input state (outside code that can't be had).
using UnityEngine;

public class InputControl : MonoBehaviour
{
	public class JoystickValue
	{
		public bool joystickUp;
	}

	public JoystickValue joystickValue = new JoystickValue ();
	public bool fireHold;
	public bool meleePress;
	public bool sprintHold;
	public int currentWeapon;

	/// <summary>
	/// The sprint button's state: "Down" holds it, "Up" releases it.
	/// </summary>
	public void sprintState(string state)
	{
		sprintHold = state == "Down";
	}
}
