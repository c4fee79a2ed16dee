/*
 * Pulls the Player-tagged object toward this object while the player's ikutTouch2 is disabled. On
 * trigger entry this object hides and stops colliding; if it is named "inti" it re-enables the
 * player's physics and ikutTouch2 after 1.5 seconds, otherwise it freezes the player and disables
 * ikutTouch2.
 */
using UnityEngine;

public class gravity : MonoBehaviour
{
	private GameObject pemain;
	public float speed = 25.0f;
	private Vector2 target;
	private float startTime;
	private float journeyLength;


	void Start ()
	{

		pemain = GameObject.FindGameObjectWithTag ("Player");
		startTime = Time.time;
		journeyLength = Vector3.Distance (pemain.transform.position, transform.position);
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (!(pemain.GetComponent<ikutTouch2> ().enabled)) {

			// The Lerp factor is speed times deltaTime: at 25 and 0.02 s per frame it closes half
			// the remaining gap each frame.
			pemain.transform.position = Vector3.Lerp (pemain.transform.position, transform.position, speed * Time.deltaTime);
		}
	}
	
	void FixedUpdate ()
	{
	}



	void OnTriggerEnter (Collider collision)
	{
		

		if (collision.transform == pemain.transform) {
			
			this.transform.GetComponent<Collider> ().enabled = false;
			
			this.transform.GetComponent<Renderer> ().enabled = false;
			
			if (transform.name == "inti") {
				Invoke ("turnonRigid", 1.5f);
			} else {

				pemain.GetComponent<ikutTouch2> ().enabled = false;
				
				pemain.GetComponent<Rigidbody> ().isKinematic = true; // Bekukan Dahulu Pergerakan
				
			}
		}
		
	}



	void turnonRigid ()
	{
		
		pemain.GetComponent<Rigidbody> ().isKinematic = false;


		pemain.GetComponent<ikutTouch2> ().enabled = true;

	}
}
