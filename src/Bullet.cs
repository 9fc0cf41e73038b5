/*
 * Flies sideways in the player's facing direction, takes one health from the first enemy it
 * touches, and is removed after destroyTime seconds.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	
	SimpleLocomotion sl;
	
	public float shootPower;
	public float destroyTime;
	
	float side;
	
	void Start () {
		sl = GameObject.Find ("Player").GetComponent<SimpleLocomotion> ();
		// Facing is read once at spawn, so the bullet keeps its direction if the player turns
		// later.
		side = sl.side;
		
		Destroy (this.gameObject, destroyTime);
		
	}
	void Update () {
		
		transform.rotation = new Quaternion (0, side * 180, 0, 0);
		
		transform.Translate (shootPower * Time.timeScale, 0, 0);
	
	}
		
	void OnTriggerEnter(Collider hit)
	{
		if(hit.tag == "Enemy")
		{
			Enemy enemy = hit.GetComponent<Enemy>();
			
			enemy.health--;
			
			Destroy(this.gameObject);

		}
	}
}
