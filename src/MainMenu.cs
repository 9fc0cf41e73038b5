/*
 * Draws a centred menu whose three buttons load the Game scene, load the Credits scene or quit the
 * application.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	

	void OnGUI ()
	{
		float w = Screen.width;
		float h = Screen.height;
		
		GUI.BeginGroup (new Rect(w/2 - 150, h/2 - 200, 300, 340));
		GUI.Box (new Rect(0, 0, 300, 400), "");
		
		if (GUI.Button (new Rect(10, 10, 280, 100), "Start"))
		{
			Application.LoadLevel ("Game");
		}
		if (GUI.Button (new Rect(10, 120, 280, 100), "Credits"))
		{
			Application.LoadLevel ("Credits");
		}
		if (GUI.Button (new Rect(10, 230, 280, 100), "Exit"))
		{
			Application.Quit ();
		}
		
		GUI.EndGroup();
	}
		
}
