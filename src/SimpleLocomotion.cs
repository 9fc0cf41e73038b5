/*
 * Drives the player while the game is neither over nor paused. Horizontal input sets the facing
 * and moves the player, Jump lifts it when grounded, gravity pulls it down, and X spawns a bullet.
 * Bullets copy the public side to pick their direction.
 */
using UnityEngine;

public class SimpleLocomotion : MonoBehaviour {
	
	public static SimpleLocomotion instance = null;
	
	CharacterController controller;
	
	public float speed;
	public float jumpPower;
	public float gravity;
	
	
	public Transform shootPosition;
	
	
	public GameObject bullet;
	
	[HideInInspector]
	public float side;
	
	Vector3 moveDirection = Vector3.zero;


	// Use this for initialization
	void Start () {
	
		controller = GetComponent<CharacterController>();
		
		
	}
	
	void Move ()
	{
		
		float delta = 0.1f;
		
		// Axis values within 0.1 of zero are ignored. Left input is negative, so -speed makes the
		// step positive along transform.right after Rotate has set side.
		if (Input.GetAxis("Horizontal") > delta) 
		{
			controller.Move (Input.GetAxis ("Horizontal") * speed * transform.right);
			animation.CrossFade("Run");
		}
		
		if (Input.GetAxis("Horizontal") < -delta) 
		{
			controller.Move (Input.GetAxis ("Horizontal") * -speed * transform.right);
			animation.CrossFade("Run");
		}
		
		if (!controller.isGrounded){
     		controller.Move (gravity * -transform.up);
		}
		
	}
	
	void Rotate()
	{
		if (Input.GetAxis ("Horizontal") > 0.1f) 
		{
			side = 0;
		}
		if (Input.GetAxis ("Horizontal") < -0.1f) 
		{
			side = -1;
		}
		
		transform.rotation = new Quaternion (0, side * 180, 0, 0);
	}
	
	void Jump ()
	{
		if(Input.GetButton ("Jump") && controller.isGrounded) 
		{   
		    moveDirection.y = jumpPower;   
		} 
		  
		// Gravity is taken off every frame and the result clamped at 0. For example, jumpPower 1.0
		// with gravity 0.25 moves the player up 0.75, 0.5, 0.25, then 0.
		moveDirection.y -= gravity;   
		  
		if(moveDirection.y <= 0)
		{  
			moveDirection.y = 0;
		}
		
		controller.Move(moveDirection);
	}
	
	// Update is called once per frame
	void Update () {
		
		GameManager gm = FindObjectOfType(typeof (GameManager)) as GameManager;
		
		if (gm.gameOver == false && gm.pause == false)
		{
			Rotate();
			Move ();
			Jump ();
		}
		
		if (Input.GetKeyDown(KeyCode.X) && gm.gameOver == false && gm.pause == false)
		{
			Instantiate (bullet, shootPosition.position, Quaternion.identity);
		}
		
		
	}
}
