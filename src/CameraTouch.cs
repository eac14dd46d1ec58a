/*
 * For each touch that begins this frame, casts a ray from this object's camera through the touch
 * point and sends Onmouse to the first collider hit.
 */
using UnityEngine;

[System.Serializable]
public class CameraTouch : MonoBehaviour {
	
	public RaycastHit hit;
	public Ray ray;

	public void Update () {
		for (int i = 0; i < Input.touchCount; i++) {
		if (Input.GetTouch(i).phase == TouchPhase.Began) {
			// Construct a ray from the current touch coordinates
			ray = camera.ScreenPointToRay(Input.GetTouch(i).position);
			if (Physics.Raycast (ray, out hit)) {
				hit.transform.gameObject.SendMessage("Onmouse");
			}	
			}
			}	
		}
}
