/*
 * Pauses and resumes play through Time.timeScale, opens the pause and score panels, and switches
 * scenes. Reload, back and home also call unityAds.kurangiJatah(true). Music and sound states are
 * strings in PlayerPrefs, where empty means on and "X" means off, so a missing key reads as empty
 * and both start on. setAudio applies and saves these states. The static isReload flag is set by
 * Reload before the scene loads, and unityAds.Start reads it to call Resume at once. Cancel
 * toggles the pause menu until goalSkor.goal is set.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class Util : MonoBehaviour
{
    public GUISkin skin;

    private bool freeze;
    private string Musik;
    private string Suara;
    public Sprite soundOff, soundOn, musicOff, musicOn;
    public Image soundButton, musicButton;
    public static bool isReload = false;
    public RectTransform menuPanel, menuPause, menuSkor, advert;
    private static AndroidJavaObject jAds;
    void Awake()
    {
        Suara = PlayerPrefs.GetString("Suara");
        Musik = PlayerPrefs.GetString("Musik");
        setAudio();
    }

    void Start()
    {
        freeze = false;
    }
    private void Update()
    {
        if (Input.GetButtonUp("Cancel") && !goalSkor.goal)
        {
            if (freeze) Resume(); else showMenu();
        }
    }

    void OnGUI()
    {
    }
    void OnDestroy()
    {
    }

    void OnApplicationPause(bool pauseStatus)
    {

    }

    public void showMenu()
    {
        Pause();
        menuPanel.gameObject.SetActive(true);
        menuPause.gameObject.SetActive(true);
    }

    public void showSkor()
    {
        Pause();
        menuPanel.gameObject.SetActive(true);
        menuSkor.gameObject.SetActive(true);
    }

    private void Pause()
    {
        freeze = true;
        Time.timeScale = 0;
    }
    public void Resume()
    {
        bool finish = true;
        // On level "01", the first Resume sets showTutor and shows FirstTutor while time stays
        // frozen. The next Resume finds the key, hides the tutorial and unfreezes.
        if (goalSkor.activeLevel == "01")
        {
            if (!PlayerPrefs.HasKey("showTutor"))
            {
                PlayerPrefs.SetInt("showTutor", 1);
                this.transform.FindChild("FirstTutor").gameObject.SetActive(true);
                finish = false;
            }
            else this.transform.FindChild("FirstTutor").gameObject.SetActive(false);
        }
        menuPanel.gameObject.SetActive(false);
        menuPause.gameObject.SetActive(false);
        menuSkor.gameObject.SetActive(false);
        advert.gameObject.SetActive(false);
        // When the tutorial was just shown, freeze stays true and timeScale stays 0, so the next
        // Cancel calls Resume again.
        if (finish)
        {
            freeze = false;
            isReload = false;
            Time.timeScale = 1;
        }
    }

    public void Reload()
    {
        isReload = true;
        unityAds.kurangiJatah(true);
        Application.LoadLevel(Application.loadedLevel);
    }

    public void Back()
    {
        unityAds.kurangiJatah(true);
        Application.LoadLevel(Application.loadedLevel);
    }

    public void goHome()
    {
        unityAds.kurangiJatah(true);
        Application.LoadLevel("StageBoard");
    }
    public void playNext()
    {
        // The level number comes from activeLevel, so "03" loads "stage04"; ToString("00") keeps
        // the two-digit form.
        Application.LoadLevel("stage" + (int.Parse(goalSkor.activeLevel) + 1).ToString("00"));
    }

    public void setMusic()
    {
        if (Musik == string.Empty) Musik = "X"; else Musik = string.Empty;
        setAudio();
    }

    public void setSound()
    {
        if (Suara == string.Empty) Suara = "X"; else Suara = string.Empty;
        setAudio();
    }

    /// <summary>
    /// Runs from Awake and after each toggle. It saves both states every time and plays or stops
    /// the SumberMusik source; turning sound off pauses the whole AudioListener.
    /// </summary>
    private void setAudio()
    {
        if (Musik == string.Empty)
        {
            musicButton.sprite = musicOn;
            GameObject.Find("SumberMusik").GetComponent<AudioSource>().Play();
            PlayerPrefs.SetString("Musik", Musik);
        }
        else
        {
            musicButton.sprite = musicOff;
            GameObject.Find("SumberMusik").GetComponent<AudioSource>().Stop();
            PlayerPrefs.SetString("Musik", Musik);
        }

        if (Suara == string.Empty)
        {
            soundButton.sprite = soundOn;
            AudioListener.pause = false;
            PlayerPrefs.SetString("Suara", Suara);
        }
        else
        {
            soundButton.sprite = soundOff;
            AudioListener.pause = true;
            PlayerPrefs.SetString("Suara", Suara);
        }
    }

    public void share()
    {

    }
}
