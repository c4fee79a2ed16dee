/*
 * Releasing the mouse over this object loads scene "level" plus the two-digit stage, e.g. stage 7
 * loads "level07", and sets loading so OnGUI draws a centered box.
 */
using UnityEngine;

public class RunLevel : MonoBehaviour
{
	public GUISkin masterSkin;
	public int stage;
	private bool loading;


	void  Start ()
	{
		loading = false;
	}


	void  Update ()
	{
	}
	
	void OnMouseUp ()
	{
		Application.LoadLevel ("level" + string.Format ("{0:00}", stage));
		loading = true;
	}
	
	void OnGUI ()
	{
		GUI.skin = masterSkin;
		
		if (loading) {
			int x = 388;
			int y = 225;
			GUI.BeginGroup (new Rect (Screen.width / 2 - x / 2, Screen.height / 2 - y / 2, x, y), "<size=35>Loading...</size>", "credits");
			GUI.EndGroup ();
		}
	}
	
}
