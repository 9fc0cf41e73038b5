/*
 * Holds the state that the player and enemy scripts read and change: health, score, pause and game
 * over. Every five seconds it spawns a row of four enemy prefabs at one of two spawn points. It
 * freezes time on game over or pause and toggles pause with Escape. It also draws the HUD and the
 * end and pause menus.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	
	public int health = 10;
	
	public bool pause;
	
	public GameObject taleban;
	public GameObject mahvare;
	public GameObject tv;
	public GameObject devil;
	
	public Transform spawnPos1;
	public Transform spawnPos2;
	
	public bool gameOver;
	
	public int score;
	
	/// <summary>
	/// Time of the last wave; starting at 0, the first wave comes five seconds after the level
	/// loads.
	/// </summary>
	float last;
	
	void Update()
	{
		if (Time.timeSinceLevelLoad >= last + 5.0f) 
		{
			// The integer Range excludes its maximum, so this yields 0 or 1, an even pick between
			// the two points.
			int randomSP = Random.Range (0, 2);
			
			Vector3 spawnPoint = new Vector3 ();
			
			if (randomSP == 1)
				spawnPoint = spawnPos1.position;
			else
				spawnPoint = spawnPos2.position;
			
			last = Time.timeSinceLevelLoad;
			
			Instantiate (taleban, spawnPoint, Quaternion.identity);
			// The wave is laid out 2 units apart, e.g. spawn x 10 gives 10, 12, 14 and 16.
			Instantiate (mahvare, spawnPoint + new Vector3(2.0f, 0, 0), Quaternion.identity);
			Instantiate (tv, spawnPoint + new Vector3(4.0f, 0, 0), Quaternion.identity);
			Instantiate (devil, spawnPoint + new Vector3(6.0f, 0, 0), Quaternion.identity);
		
		}
		
		
		if (health <= 0)
		{
			gameOver = true;
		}
		
		// Zero timeScale halts scaled time, so waves stop spawning and bullets stop moving.
		if (gameOver || pause) 
		{
			Time.timeScale = 0;
		} 
		else
		{
			Time.timeScale = 1;
		}
		
		
		
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			pause = !pause;
		}
	}
	
	void OnGUI ()
	{
		
		GUI.Box (new Rect (10, 10, 100, 60), "");
		
		GUI.Label (new Rect (20, 15, 80, 20), "Kills : " + score);
		GUI.Label (new Rect (20, 40, 80, 20), "Health : " + health);
		
		
		float w = Screen.width;
		float h = Screen.height;
		
		if (gameOver == true) 
		{
			GUI.BeginGroup (new Rect (w/2 - 75, h/2 - 100, 150, 130));
			
			GUI.Box (new Rect (0, 0, 150, 200), "GameOver");
			
			GUI.Label (new Rect (30, 20, 150, 20), "Your Score : " + score);
			
			if (GUI.Button (new Rect(10, 50, 130, 70), "Play Again")) 
			{
				Application.LoadLevel ("MainMenu");
			}
			
			GUI.EndGroup ();
		}
		
		
		if (pause == true)
		{
			GUI.BeginGroup (new Rect (w/2 - 60, h/2 - 35, 280, 130));
			
			GUI.Box (new Rect (0, 0, 120, 80), "Pause");
			
			if (GUI.Button (new Rect(20, 20, 80, 40), "Main Menu")) 
			{
				Application.LoadLevel ("MainMenu");
			}
			
			GUI.EndGroup ();
		}
	}
}
