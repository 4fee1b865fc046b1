// Stand-in for the FPS kit's explosive object (outside code that can't be had): its explosion
// counts as an enemy death.
using UnityEngine;

public class ExplosiveObject : MonoBehaviour
{
	public static event System.Action<bool, GameObject> OnEnemyDeath;

	public bool isRequiredEnemy = true;
	bool exploded;

	public void ApplyDamage(float damage)
	{
		if (exploded)
		{
			return;
		}
		exploded = true;
		if (OnEnemyDeath != null)
		{
			OnEnemyDeath (isRequiredEnemy, gameObject);
		}
	}
}
