/*
 * Eases the camera toward the player's x each frame, closing a tenth of the gap, while y and z
 * stay fixed.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	
	public Transform player;
	
	void Update () {
		
		transform.position = Vector3.Lerp (transform.position, new Vector3 (player.position.x, transform.position.y, transform.position.z), 0.1f);
	
	}
}
