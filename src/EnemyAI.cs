/*
 * Walks an enemy toward the object named HOUSE while the game is neither over nor paused, and
 * applies gravity. When it touches the player, it costs GameManager one health and destroys
 * itself.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour {
	
	GameObject house;
	
	CharacterController controller;
	
	public float speed;
	public float gravity;

	float side;

	// Use this for initialization
	void Start () {
	
		controller = GetComponent <CharacterController> ();
		
		house = GameObject.Find ("HOUSE");
	}
	
	void WalkToHouse ()
	{
		Vector3 housePos = house.transform.position;
		
		// Both branches move along transform.right; only side differs, and it feeds the rotation
		// set below.
		if (housePos.x > transform.position.x)
		{
			side = 0;
			controller.Move (speed * transform.right);
		}
		else
		{
			side = -1;
			controller.Move (speed * transform.right);
		}
		
		transform.rotation = new Quaternion (0, side * 180, 0, 0);
		
		animation.Play ("Run");
	}
	
	// Update is called once per frame
	void Update () {
		
		GameManager gm = FindObjectOfType(typeof (GameManager)) as GameManager; 
		
		if (gm.gameOver == false && gm.pause == false) 
		{
			WalkToHouse ();
		}
		
		// Gravity sits outside the pause check, so it runs every frame whatever the game state.
		if (!controller.isGrounded) 
		{
			controller.Move (gravity * -transform.up);
		}	
		
		// Pins z to a fixed value after all movement, so only x and y change.
		transform.position = new Vector3 (transform.position.x, transform.position.y, -7.83f);
	}
	
	void OnTriggerEnter(Collider hit)
	{
		if (hit.tag == "Player")
		{
			GameManager gm = FindObjectOfType(typeof (GameManager)) as GameManager; 
			
			gm.health--;
			
			Destroy (this.gameObject);
		}
	}
}
