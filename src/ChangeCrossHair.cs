/*
 * Each frame casts a ray from the screen centre along the camera's forward direction and
 * classifies a hit by collider name and layer. The resulting isEnemyDetected flag goes to
 * FPSPlayer.ChangeCrossHair to set the crosshair.
 */
using UnityEngine;
using System.Linq;

public class ChangeCrossHair : MonoBehaviour {
	public float DetectorLength = 20000f;
	public FPSPlayer fpsPlayer;
		
		public bool isEnemyDetected;
		public Camera myCamera;

		void Start() {
				myCamera = GetComponent<Camera> ();
		}

		void Update() {
		Vector3 midPoint = myCamera.ScreenToWorldPoint (new Vector3(Screen.width/2, Screen.height/2, 0));
				// RaycastAll returns hits in no guaranteed order, so they are sorted by distance
				// to make hits[0] the nearest.
				var hits = Physics.RaycastAll (midPoint, transform.forward, DetectorLength)
						.OrderBy (h => h.distance)
						.ToArray ();
				if (hits.Length == 0)
						isEnemyDetected = false;
				else {
						var hit = hits [0];
						if (hit.collider) {
								// Layer 17 hits are skipped: the loop moves to the first hit on
								// another layer. If every hit is on layer 17, hit stays on the
								// last one.
								if (hit.collider.gameObject.layer == 17) {

										isEnemyDetected = false;
										for (int i = 1; i < hits.Length; ++i) {
												hit = hits [i];
												if (hit.collider.gameObject.layer != 17)
														break;
										}
								}
								// A hit matching none of these cases leaves isEnemyDetected at its
								// value from the previous frame, unless a leading layer 17 hit
								// already reset it to false.
								if ((hit.collider.name.Contains("Bad") || hit.collider.name.Contains("Deer") || hit.collider.name.Contains("Mine")) && hit.collider.gameObject.layer == 13) {
										isEnemyDetected = true;
								}
								else if(hit.collider.name.Contains("Good") && hit.collider.gameObject.layer == 13){
									isEnemyDetected = false;	
								}
								else if(hit.collider.gameObject.layer == 10){
									isEnemyDetected = false;
								}
								else if(hit.collider.gameObject.layer == 0){
									isEnemyDetected = false;
								}
								
						}
				}
		fpsPlayer.ChangeCrossHair(isEnemyDetected);
		}
}
