/*
 * While game time runs, bobs tutorBox up and down and telunjuk sideways along a sine of time; the
 * first mouse event destroys this component and all three referenced objects.
 */
using UnityEngine;

public class tutor : MonoBehaviour
{

	public Transform tutorBox;
	public Transform telunjuk;
	public Transform tutorText;


	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (Time.timeScale >= 1) {
			tutorBox.position += tutorBox.up * (Mathf.Sin (Time.time) * Time.deltaTime) / 6;
			telunjuk.position += telunjuk.right * -(Mathf.Sin (Time.time) * Time.deltaTime) / 10;
		}
	}

	void OnGUI ()
	{
		Event e = Event.current;
		if (e.isMouse) {

			Destroy (this);
			Destroy (tutorBox.gameObject);
			Destroy (telunjuk.gameObject);
			Destroy (tutorText.gameObject);
		}
	}

	void OnDestroy ()
	{
	}

}
