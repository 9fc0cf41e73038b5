/*
 * Draws a centred credits panel each frame with immediate-mode GUI, and loads the MainMenu scene
 * when Back is pressed.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	
	void OnGUI () 
	{
	
		
		// Every rect is offset from the screen centre, so the panel stays centred at any
		// resolution.
		GUI.Box (new Rect(Screen.width/2 - 150, Screen.height/2 - 110, 320, 190), "Credits");
		
		GUI.Label (new Rect(Screen.width/2 - 140, Screen.height/2 - 80, 300, 30), "Programmer : Alex Sample");
		GUI.Label (new Rect(Screen.width/2 - 140, Screen.height/2 - 50, 300, 30), "Idea : Jordan Example");
		GUI.Label (new Rect(Screen.width/2 - 140, Screen.height/2 - 20, 300, 30), "3D Modelers : Casey Demo - Riley Placeholder");
		
		if (GUI.Button (new Rect(Screen.width/2 - 30, Screen.height/2 + 40, 60, 30), "Back"))
		{
			Application.LoadLevel ("MainMenu");
		}
	}
}
