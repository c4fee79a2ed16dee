using UnityEngine;

public class MassCenter : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Local space: 0.1 units below the pivot, so the body tips less.
		GetComponent<Rigidbody> ().centerOfMass = new Vector3 (0f, -0.1f, 0);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
