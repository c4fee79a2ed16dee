/*
 * Builds the stage select screen and holds the music and sound toggles. Start pauses time,
 * restores both audio settings, then numbers each child of TheStage, wires its button to load that
 * stage's scene, and unlocks it from the saved scores. Both settings are strings saved in
 * PlayerPrefs: empty means on and "X" means off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dashboard : MonoBehaviour
{

	public Sprite soundOff;
	public Sprite soundOn;
	public Sprite musicOff;
	public Sprite musicOn;
	public Sprite textureBintang;
	public Image soundButton;
	public Image musicButton;
	private string Musik;
	private string Suara;
	public Transform TheStage;

	void Awake ()
	{
	

		// Seeds jatahMain with 15 only on first run, so a saved value is never overwritten.
		if (!PlayerPrefs.HasKey ("jatahMain"))
			PlayerPrefs.SetInt ("jatahMain", 15);




	}


	void Start ()
	{
		Time.timeScale = 0;
		// A missing key reads as an empty string, which setAudio treats as on.
		Suara = PlayerPrefs.GetString ("Suara");
		Musik = PlayerPrefs.GetString ("Musik");

		setAudio ();

		for (int i = 0; i < TheStage.childCount; i++) {
			Transform child = TheStage.GetChild (i);
			child = child.Find ("Button");
			// Copied on each pass so every click listener captures its own stage number; child 0
			// becomes stage 1.
			int lvl = i + 1;
			child.Find ("StageNum").GetComponent<Text> ().text = lvl.ToString ();
			child.Find ("HiScore").GetComponent<Text> ().text = 0.ToString ();


			child.GetComponent<Button> ().onClick.AddListener (() => {
						
				// Pads to two digits, e.g. lvl 3 gives "03" and loads scene "stage03".
				goalSkor.activeLevel = string.Format ("{0:00}", lvl);	
				Application.LoadLevel ("stage" + goalSkor.activeLevel);
			});




			int skor = PlayerPrefs.GetInt ("hi" + string.Format ("{0:00}", lvl));
			int bintang = PlayerPrefs.GetInt ("star" + string.Format ("{0:00}", lvl));
			
	
			if (skor > 0) {
			
				child.GetComponent<Button> ().interactable = true;			
				child.Find ("Lock").gameObject.SetActive (false);
				child.Find ("HiScore").GetComponent<Text> ().text = skor.ToString ();
			
				// Stars are shown only in play mode 1, and GlobalSet.playMode starts at 2.
				if (GlobalSet.playMode == 1) {							
					if (bintang >= 1)						
						child.Find ("Bintang1").GetComponent<Image> ().sprite = textureBintang;							
					if (bintang >= 2)					
						child.Find ("Bintang2").GetComponent<Image> ().sprite = textureBintang;							
					if (bintang >= 3)						
						child.Find ("Bintang3").GetComponent<Image> ().sprite = textureBintang;							
					if (bintang >= 4)						
						child.Find ("Bintang4").GetComponent<Image> ().sprite = textureBintang;
										
				}
										
			} else if (i == 0 || PlayerPrefs.GetInt ("hi" + string.Format ("{0:00}", i)) > 0) {
			
				// Reached when this stage has no score; i is the previous stage's number, e.g. i =
				// 2 checks "hi02" for stage 3, so a stage opens once the one before it is scored,
				// and the first always opens.
				child.GetComponent<Button> ().interactable = true;		
				child.Find ("Lock").gameObject.SetActive (false);
			}
		}
	}


	void Update ()
	{

    
	}

	/// <summary>
	/// Flips between empty and "X"; setAudio then applies the change and saves it.
	/// </summary>
	public void setMusic ()
	{
		// Set the Global Variables;
		if (Musik == "")
			Musik = "X";
		else
			Musik = "";
    
		// Set the settings;
		setAudio ();
	}
    
	public void setSound ()
	{
		// Set the Global Variables;
		if (Suara == "")
			Suara = "X";
		else
			Suara = "";
    
		// Set the settings;
		setAudio ();
	}
    
	/// <summary>
	/// Updates both button sprites, plays or stops the AudioSource on the scene object named
	/// SumberMusik, pauses or resumes AudioListener, and saves both strings.
	/// </summary>
	private void setAudio ()
	{
		if (Musik == "") {
			musicButton.sprite = musicOn;
			GameObject.Find ("SumberMusik").GetComponent<AudioSource> ().Play ();
			PlayerPrefs.SetString ("Musik", Musik);
		} else {
			musicButton.sprite = musicOff;
			GameObject.Find ("SumberMusik").GetComponent<AudioSource> ().Stop ();
			PlayerPrefs.SetString ("Musik", Musik);
		}
        
		if (Suara == "") {
			soundButton.sprite = soundOn;
			AudioListener.pause = false;
			PlayerPrefs.SetString ("Suara", Suara);
		} else {
			soundButton.sprite = soundOff;
			AudioListener.pause = true;
			PlayerPrefs.SetString ("Suara", Suara);
		}
	}

	public void Keluar ()
	{
		Application.Quit ();
	}
}

/* Membuat GlobalSettings Class Agar Semuanya Bisa Di Ases */

public class GlobalSet
{
	/// <summary>
	/// A value of 1 turns on the star sprites in the stage list.
	/// </summary>
	public static int playMode = 2;
 //1 play per level   // 2. play selamanya
}
