using UnityEngine;

public class UbahBerat : MonoBehaviour {

	private float beratAwal;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerExit(Collider other) 
	{
		if(other.CompareTag("Player"))
		{
			other.GetComponent<Rigidbody>().mass = beratAwal;
		}
	}

	void OnTriggerEnter(Collider other) 
	{
		if(other.CompareTag("Player"))
		{
			// Saves the entry mass so exit can restore it; inside, mass is 5.5.
			beratAwal = other.GetComponent<Rigidbody>().mass;
			other.GetComponent<Rigidbody>().mass = 5.5f;
		}
	}
}
