/*
 * Holds an enemy's health and draws its health bar. Once health reaches zero, it adds a kill to
 * GameManager's score and destroys the enemy.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	
	public int health;
	int startHealth;
	
	public Texture2D healthBG;
	public Texture2D healthFG;
	public Transform healthGUIPosition;
	
	// Use this for initialization
	void Start () {
		startHealth = health;
	}
	
	// Update is called once per frame
	void Update () {
		if (health <= 0) 
		{
			GameManager gm = FindObjectOfType(typeof(GameManager)) as GameManager;
			gm.score += 1;
			
			Destroy (this.gameObject);
		}
	}
	void OnGUI ()
	{
		Vector3 worldPos = Camera.main.WorldToScreenPoint (healthGUIPosition.position);
		
		GUI.DrawTexture (new Rect (worldPos.x - 20, worldPos.y + 150, startHealth * 25, 10), healthBG);
		// Each health point is 25 pixels wide, e.g. 3 of 4 health draws 75 pixels over a 100-pixel
		// background sized from startHealth.
		GUI.DrawTexture (new Rect (worldPos.x - 20, worldPos.y + 150, health * 25, 10), healthFG);
	}
}
