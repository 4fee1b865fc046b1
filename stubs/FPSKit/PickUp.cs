// Stand-in for the FPS kit's pick-up item (outside code that can't be had): picking up food raises
// the food event and hides the item.
using UnityEngine;

public class PickUp : MonoBehaviour
{
	public static event System.Action OnFoodEaten;

	public void PickUpItem()
	{
		gameObject.SetActive (false);
		if (OnFoodEaten != null)
		{
			OnFoodEaten ();
		}
	}
}
