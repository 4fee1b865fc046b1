// Stand-in for the waypoint mover (outside code that can't be had): enabled moves the object along
// its path and Resume continues it. No path is followed here.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public void Resume()
		{
			enabled = true;
		}
	}
}
