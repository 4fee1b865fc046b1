// Stand-ins for the FPS kit's weapon holder, weapon and camera (outside code that can't be had):
// the settings the scripts change.
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
	public GameObject[] weaponOrder;
	public int firstWeapon;
}

public class WeaponBehavior : MonoBehaviour
{
	public bool haveWeapon;
}

public class CameraControl : MonoBehaviour
{
	public float camSmoothSpeed;
}
