// Stand-in for the FPS kit's archery target (outside code that can't be had): an arrow's hit raises
// the hit event.
using UnityEngine;

public class ArcheryDamage : MonoBehaviour
{
	public static event System.Action OnArcheryHit;

	public void ApplyDamage(float damage)
	{
		if (OnArcheryHit != null)
		{
			OnArcheryHit ();
		}
	}
}
