/*
 * Draws two overlapping Exit buttons at the bottom left in different styles on each GUI pass;
 * either one quits and sets wait, after which a centered "Cleaning.." box is drawn.
 */
using UnityEngine;

public class exitSplash : MonoBehaviour
{ 
	public GUISkin skin;
	private bool loading;
	private bool wait = false;

	void Awake ()
	{
	}


	void  Update ()
	{
	}


	void LateUpdate ()
	{
	}
	
	void OnGUI ()
	{
		GUI.skin = skin;
		
		int x = 388;
		int y = 225;
		
		if (GUI.Button (new Rect (80, Screen.height -100, 80, 80), "Exit", "btOff") || GUI.Button (new Rect (78, Screen.height -100-2, 80, 80), "Exit", "btOffFace")) {
			wait = true;
			Application.Quit ();
		}

		if (wait) {
			GUI.BeginGroup (new Rect (Screen.width / 2 - x / 2, Screen.height / 2 - y / 2, x, y), "<size=35>Cleaning..</size>", "credits");
			GUI.EndGroup ();
		}
		
	}

	
}
