// Stand-in for the FPS kit's character AI (outside code that can't be had): the settings the
// scripts change. No navigation or combat.
using UnityEngine;

public class AI : MonoBehaviour
{
	public bool huntPlayer;
	public bool followPlayer;
	public GameObject waypointGroup;
	public Vector3 startPosition;
	public int factionNum = 1;
	public float attackRange = 20;
	public float listenRange = 20;
}
