/*
 * Clicking quits the application and sets wait, which makes OnGUI draw a centered 388 by 225 box.
 */
using UnityEngine;

public class Keluar : MonoBehaviour
{
	
	private bool wait;

	void  Start ()
	{
	}


	void  Update ()
	{
	}
	
	void OnMouseDown ()
	{
		wait = true;
		Application.Quit ();
	}
	
	void OnGUI ()
	{
		if (wait) {
			int x = 388;
			int y = 225;
			GUI.BeginGroup (new Rect (Screen.width / 2 - x / 2, Screen.height / 2 - y / 2, x, y), "Cleaning..", "button");
			GUI.EndGroup ();
		}
	}
	
}
