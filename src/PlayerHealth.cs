/*
 * Keeps one health value shared by all instances and shows it on a slider. Start sets the slider
 * maximum from unityAds.stepMax at the active level number and shows currentHealth. TakePower
 * subtracts, updates the slider held in hSlider, and sets isHabis once health reaches zero or
 * below.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
	public int startingHealth;
	public static int currentHealth;
	public Slider healthSlider;
	public Image damageImage;
	public float flashSpeed = 5f;
	public Color flashColour = new Color (1f, 0f, 0f, 0.1f);
	public AudioClip deathClip;

	private static Slider hSlider;
	public static bool isHabis;
	public static bool isDeath;
	

	void Awake ()
	{
		isHabis = isDeath = false;

	}

	void Start ()
	{

		if (healthSlider == null)
			healthSlider = GameObject.Find ("/Canvas/EnergySlider").GetComponent<Slider> ();

		healthSlider.maxValue = unityAds.stepMax [int.Parse (goalSkor.activeLevel)];
		resetSlider ();
	}

	public void resetSlider ()
	{

		healthSlider.value = currentHealth;
		// TakePower is static and reads hSlider, so resetSlider must run before any TakePower
		// call.
		hSlider = healthSlider;
		hSlider.GetComponentInChildren<Text> ().text = currentHealth + "";
	}


	void Update ()
	{
	
	}
    
	public static void TakePower (int amount)
	{
		
		currentHealth -= amount;
		hSlider.value = currentHealth;
			if (!goalSkor.goal	)
				hSlider.GetComponentInChildren<Text> ().text = currentHealth + "";
				
		if (currentHealth <= 0 && !isHabis) {
			
			Habis ();
			
		}
	}

	static void Habis ()
	{
		
		isHabis = true;
	
	}
}
