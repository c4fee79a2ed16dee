/*
 * A collectible prize: it shows its value on a label and, on first contact with the trigger object
 * (by default the one tagged Player), adds that value to goalSkor.prizecol, plays its sound and
 * swaps to matOff; afterwards its label floats upward.
 */
using UnityEngine;

public class prizeGen : MonoBehaviour {
	public GameObject trigger;
	public int prizeValue;
	public Material matOff;
    public Transform label;
	/// <summary>
	/// Cleared by turnOff, so each prize scores at most once.
	/// </summary>
	[HideInInspector] public bool active=true;

	// Use this for initialization
	void Start () {
        label.position = transform.position + new Vector3(0, 0.65f, 0);
        label.GetComponent<TextMesh>().text = prizeValue.ToString();
        if (trigger==null){trigger=GameObject.FindGameObjectWithTag("Player");}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void LateUpdate()
    {
        if (!active)
        {
            if (label.position.y<20)
            {
             // Rises 1.5 units per second and stops once y reaches 20.
             label.position+=new Vector3(0,Time.deltaTime*1.5f);
            }
        }
    }
	void OnTriggerEnter (Collider collision){
	}

    void OnCollisionEnter(Collision collision)
    {
        if (!active)
        {
            // Any collision with a spent prize silences its audio source.
            if (GetComponent<AudioSource>().enabled) { GetComponent<AudioSource>().enabled = false; }
        }
        foreach (ContactPoint cp in collision.contacts)
        {
            if (cp.otherCollider.transform == trigger.transform && active)
            {
                turnOff(false);

            }
        }
    }

	public void turnOff(bool init){
        // With init true the prize is switched off without scoring, with its label hidden and
        // audio disabled.
        if (init)
        {
            label.gameObject.SetActive(false);
            GetComponent<AudioSource>().enabled = false;
        }
        else
        {
            goalSkor.prizecol += prizeValue;
            GetComponent<AudioSource>().Play();
        }
		
		active=false;
		transform.GetComponent<MeshRenderer>().material=matOff;

    }

}
