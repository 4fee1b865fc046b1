// Stand-in for the FPS kit's breakable object (outside code that can't be had): breaking it raises
// the civilian or the enemy death event and removes it.
using UnityEngine;

public class BreakableObject : MonoBehaviour
{
	public static event System.Action<bool, GameObject> OnEnemyDeath;
	public static event System.Action OnFriendDeath;

	public bool isRequiredEnemy = true;
	public bool isFriend;
	bool broken;

	public void ApplyDamage(float damage)
	{
		if (broken)
		{
			return;
		}
		broken = true;
		if (isFriend)
		{
			if (OnFriendDeath != null)
			{
				OnFriendDeath ();
			}
		}
		else if (OnEnemyDeath != null)
		{
			OnEnemyDeath (isRequiredEnemy, null);
		}
		Destroy (gameObject);
	}
}
