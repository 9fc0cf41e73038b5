/*
 * Its Update body is empty, so it does nothing each frame.
 */
using UnityEngine;

public class ShootingSystem : MonoBehaviour {
	
	void Update () {
		
		
	
	}
}
