// Stand-in for the FPS kit's player (outside code that can't be had): hit points shown on the HUD's
// health bar, the death event and the crosshair state. No movement.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public static event System.Action OnPlayerDeath;

	public float hitPoints = 100;
	public bool isEnemyCrossHair;
	public UIHandler uiHandler;

	public void ApplyDamage(float damage)
	{
		if (hitPoints <= 0)
		{
			return;
		}
		hitPoints -= damage;
		uiHandler.UpdateHealthBar (hitPoints);
		if (hitPoints <= 0 && OnPlayerDeath != null)
		{
			OnPlayerDeath ();
		}
	}

	public void ChangeCrossHair(bool isEnemy)
	{
		isEnemyCrossHair = isEnemy;
	}
}
