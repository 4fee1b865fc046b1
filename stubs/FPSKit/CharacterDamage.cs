// Stand-in for the FPS kit's character damage (outside code that can't be had): a character whose
// hit points run out dies, raising the civilian or the enemy death event.
using UnityEngine;

public class CharacterDamage : MonoBehaviour
{
	public static event System.Action<bool, GameObject> OnEnemyDeath;
	public static event System.Action OnFriendDeath;

	public float hitPoints = 100;
	public bool isRequiredEnemy = true;
	public bool isFriend;

	public void ApplyDamage(float damage)
	{
		if (hitPoints <= 0)
		{
			return;
		}
		hitPoints -= damage;
		if (hitPoints > 0)
		{
			return;
		}
		if (isFriend)
		{
			if (OnFriendDeath != null)
			{
				OnFriendDeath ();
			}
		}
		else if (OnEnemyDeath != null)
		{
			OnEnemyDeath (isRequiredEnemy, gameObject);
		}
	}
}
