/*
 * HideIt deactivates the GameObject this component is attached to.
 */
using UnityEngine;

public class Hide : MonoBehaviour
{
	public void HideIt()
	{
		this.gameObject.SetActive (false);
	}
}
