/*
 * Prepares each level before play and keeps the step and reward counts in PlayerPrefs. Awake
 * freezes time and fills the stepMax and stepInit tables, which are indexed by level number.
 * CalcStep then decides how many saved steps ("steplast" and "stepbank") this run adds to
 * stepInit, and sets PlayerHealth.currentHealth to the total. Start disables the play button while
 * the stored jatahMain count is zero; rewarded video results raise that count and prizebank. At
 * level end, goalSkor calls kurangiJatah and the static finalCalcStep, which relies on the
 * fromStep values CalcStep left, so CalcStep must run first in the same scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;


public class unityAds : MonoBehaviour
{
    public static int jatahMain;
    public static int fromStepBank;
    public static int fromStepLast;
    public Button goPlay;

    public RectTransform textAnim;
    private int repeated;

    public Text rewardText;

    public Text rewardSplash;
    public GameObject Tirai;
    public Text curStage;
    public bool stopAds = false;

    private bool paused, runPrizeAnim;
    private float delay, rewardAnimSpeed;

    // langkah calculation
    public static int[] stepMax;

    public static int[] stepInit;

    /// <summary>
    /// Reset to true in each Start, so kurangiJatah lowers jatahMain at most once per scene load.
    /// </summary>
    private static bool jatahMainBelumDikurang = true;
    public Slider StepSlider;
    public Text textStepMax, textStepNow, textStepRem;

    void Awake()
    {
        // Time stays frozen until Util.Resume sets it back to 1.
        Time.timeScale = 0;
        // For each level, stepInit is the base count and stepMax caps the total once saved steps
        // are added.
        stepMax = new int[] { 10, 10, 10, 10, 10, 10, 11, 7, 11, 15, 22, 50, 30, 10, 10, 10, 10, 10, 10, 10, 10 };
        stepInit = new int[] { 10, 10, 10, 10, 10 ,10 , 9, 6, 7, 10, 20,  45, 30, 10, 10, 10, 10, 10, 10, 10, 10 };
        CalcStep();
    }

    void Start()
	{
        rewardText.text = "You have <b><color=yellow>"+PlayerPrefs.GetInt("prizebank",0).ToString() + "</color></b> nuTons";
        rewardAnimSpeed = rewardSplash.transform.parent.GetComponent<Animator>().speed;

        jatahMainBelumDikurang = true;
        jatahMain = PlayerPrefs.GetInt("jatahMain", 0);
        
        if (goalSkor.activeLevel == null) goalSkor.activeLevel = "01";
        curStage.text = int.Parse(goalSkor.activeLevel).ToString();

        Tirai.transform.parent.gameObject.SetActive(true);
        
        CalcStep();

        // With a count of zero, the play button is disabled and PanelVisit is shown until a
        // rewarded video re-enables it.
        if (jatahMain == 0)
        {
            goPlay.interactable = false;
            Tirai.transform.FindChild("PanelVisit").gameObject.SetActive(true);
            Tirai.SetActive(true);
        }
        else
        {
            goPlay.interactable = true;
            // A reload from Util skips the ready screen by resuming right away; isReload is
            // cleared on both paths.
            if (Util.isReload)
            {
                Util.isReload = false;
                transform.GetComponent<Util>().Resume();
            }
        }

        Util.isReload = false;

        bool bolBtnNext = false;
        if (PlayerPrefs.GetInt("hi" + goalSkor.activeLevel) > 0) bolBtnNext = true;
        transform.Find("Advert/Next").GetComponent<Button>().interactable = bolBtnNext;
    }


    void OnApplicationPause(bool pauseStatus)
    {
        paused = pauseStatus;
    }

    void Update()
    {
        // Uses unscaled time because timeScale is 0 in this scene. The splash animator is held at
        // its first frame for half a second before it runs.
        if (runPrizeAnim && !paused)
        {
            runPrizeAnim = false;
            delay = Time.unscaledTime + .5f;

            rewardSplash.transform.parent.GetComponent<Animator>().SetTime(0);
            rewardSplash.transform.parent.GetComponent<Animator>().speed = 0;
            rewardSplash.transform.parent.gameObject.SetActive(true);
        }

        // While the app is paused, the half-second hold keeps moving forward, so the splash waits
        // until the app returns.
        if (paused && rewardSplash.IsActive())
        {
            delay = Time.unscaledTime + .5f;
            rewardSplash.transform.parent.GetComponent<Animator>().speed = 0;
        }

        if (Time.unscaledTime >= delay && rewardSplash.transform.parent.GetComponent<Animator>().speed == 0)
        {
            rewardSplash.transform.parent.GetComponent<Animator>().speed = rewardAnimSpeed;
        }
    }

    public void ShowRewardedAd()
    {
        // Shows the "rewardedVideo" placement, and its result arrives in HandleShowResult. If no
        // ad is ready, PanelVisit shows a red failure message instead.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };

            Advertisement.Show("rewardedVideo", options);

            GameObject.Find("warn").GetComponent<Text>().text = "Operator data charges may apply";
        }
        else
        {
            Tirai.transform.FindChild("PanelVisit/Text").GetComponent<Text>().color = Color.red;
            Tirai.transform.FindChild("PanelVisit/Text").GetComponent<Text>().text = "Failed. Make sure internet connection is available and try again";
            Tirai.transform.FindChild("PanelVisit").gameObject.SetActive(true);
            Tirai.SetActive(true);
            GameObject.Find("warn").GetComponent<Text>().text = "Failed.\nMake sure internet connection is available and try again";
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // A full view adds 15 to jatahMain and 100 to prizebank and counts the view in
            // vidPlay; a skip adds 4 and 15. Both re-enable the play button, while a failure only
            // shows the message.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                PlayerPrefs.SetInt("jatahMain", PlayerPrefs.GetInt("jatahMain", 0) + 15);
                PlayerPrefs.SetInt("vidPlay", PlayerPrefs.GetInt("vidPlay", 0) + 1);
                PlayerPrefs.SetInt("prizebank", PlayerPrefs.GetInt("prizebank",0) + 100);
                Tirai.SetActive(false);
                
                rewardSplash.text = "You earn <size=30><color=lime>+100</color></size> nuTons\nfor full-length video";
                runPrizeAnim = true;
                rewardSplash.transform.parent.gameObject.SetActive(true);
                goPlay.interactable = true;
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                PlayerPrefs.SetInt("jatahMain", PlayerPrefs.GetInt("jatahMain", 0) + 4);
                PlayerPrefs.SetInt("prizebank", PlayerPrefs.GetInt("prizebank", 0) + 15);
                Tirai.SetActive(false);
                
                rewardSplash.text = "The video was skipped\nYou earn only <size=30><color=magenta>+15</color></size> nuTons";
                runPrizeAnim = true;
                goPlay.interactable = true;
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                Tirai.transform.FindChild("PanelVisit/Text").GetComponent<Text>().color = Color.red;
                Tirai.transform.FindChild("PanelVisit/Text").GetComponent<Text>().text = "Failed. Make sure internet Connection is available and try again";
                GameObject.Find("warn").GetComponent<Text>().text = "Failed.\nMake sure internet connection is available and try again";
                break;
        }
    }

    public void goHome()
    {
        Application.LoadLevel("StageBoard");
    }

    public void Keluar()
    {
        Application.Quit();
    }

    public void ShowSliderValue()
    {

    }

    public void Exchange()
    {
        // Trades 30 from prizebank for one step in stepbank. With less than 30 nothing changes,
        // but CalcStep still refreshes the display.
        if (PlayerPrefs.GetInt("prizebank", 0) >= 30)
        {
            PlayerPrefs.SetInt("prizebank", PlayerPrefs.GetInt("prizebank", 0) - 30);
            PlayerPrefs.SetInt("stepbank", PlayerPrefs.GetInt("stepbank", 0) + 1);
        }
        CalcStep();
    }

    public static void finalCalcStep()
    {
        int i = int.Parse(goalSkor.activeLevel);
        int kurangiLast = 0, kurangiBank = 0;
        // Example: stepInit 7, fromStepLast 2, fromStepBank 2, 10 steps taken. The 3 extra steps
        // use both last-play steps and 1 box step, so kurangiLast is 2 and kurangiBank is 1.
        if (ikutTouch2.langkah > stepInit[i])
        {
            if (ikutTouch2.langkah - stepInit[i] > fromStepLast)
            {
                kurangiLast = fromStepLast;
                if (ikutTouch2.langkah - stepInit[i] - fromStepLast > fromStepBank)
                    kurangiBank = fromStepBank;
                else
                {
                    kurangiBank = 0;
                    if (ikutTouch2.langkah - stepInit[i] - fromStepLast > 0)
                        kurangiBank = ikutTouch2.langkah - stepInit[i] - fromStepLast;
                }
            }
            else
            {
                kurangiLast = 0;
                if (ikutTouch2.langkah - stepInit[i] > 0)
                	kurangiLast = ikutTouch2.langkah - stepInit[i];
            }
        }

        // stepbank loses every drawn box step, while steplast gains every unused drawn step and
        // then loses the drawn last-play steps. Example: stepInit 7, fromStepLast 2, fromStepBank
        // 2 and 8 steps give kurangiLast 1 and kurangiBank 0. So stepbank drops by 2 and steplast
        // ends 1 higher (2 + 1 - 2). The second steplast line reads what the first wrote.
        PlayerPrefs.SetInt("stepbank", PlayerPrefs.GetInt("stepbank", 0) - fromStepBank);
        PlayerPrefs.SetInt("steplast", PlayerPrefs.GetInt("steplast", 0) + (fromStepBank - kurangiBank) + (fromStepLast - kurangiLast));
        PlayerPrefs.SetInt("steplast", PlayerPrefs.GetInt("steplast", 0) - fromStepLast);
    }

    public void CalcStep()
    {
        goalSkor.activeLevel = Application.loadedLevelName.Substring(5);
        int x = int.Parse(goalSkor.activeLevel);

        fromStepLast = PlayerPrefs.GetInt("steplast", 0);
        fromStepBank = PlayerPrefs.GetInt("stepbank", 0);

        StepSlider.maxValue = stepMax[x];
        // Example: level "08" has stepInit 7 and stepMax 11. With steplast 6 and stepbank 5,
        // last-play is cut to 4 to reach 11, which leaves no room, so box becomes 0. The slider
        // shows 11 and the remainder shows "Last Play = 2, Save Box = 5". These caps keep stepInit
        // plus both draws at or below stepMax.
        if (stepInit[x] < StepSlider.maxValue)
        {
            int totalStep = fromStepLast + stepInit[x];
            if (totalStep > StepSlider.maxValue)
                fromStepLast = fromStepLast - (totalStep - stepMax[x]);
            totalStep = fromStepLast + stepInit[x];
            totalStep = totalStep + fromStepBank;
            if (totalStep > StepSlider.maxValue)
                fromStepBank = fromStepBank - (totalStep - stepMax[x]);
        }
        else
        {
            // Levels whose stepInit already equals stepMax, such as "01", draw no saved steps.
            fromStepLast = 0;
            fromStepBank = 0;
        }
        // The remainders are only displayed. PlayerPrefs is not written here, so finalCalcStep
        // settles the draw later.
        int playBank = PlayerPrefs.GetInt("steplast", 0)-fromStepLast;
        int storageBank = PlayerPrefs.GetInt("stepbank", 0)-fromStepBank;
        StepSlider.value = fromStepLast + fromStepBank + stepInit[x];

        textStepNow.text = "Initial " + stepInit[x] + " + Last Play " + fromStepLast + " + Save Box " + fromStepBank + " = " + StepSlider.value;
		textStepRem.text = "Last Play = " + playBank + ", Save Box = " + storageBank;
        textStepMax.text = "Max " + StepSlider.maxValue;

        PlayerHealth.currentHealth = stepInit[x] + fromStepBank + fromStepLast;
        FindObjectOfType<PlayerHealth>().resetSlider();

        rewardText.text = "You have <b><color=yellow>" + PlayerPrefs.GetInt("prizebank", 0).ToString() + "</color></b> nuTons";
    }

    public static void kurangiJatah(bool notFinish=false)
    {
        if (jatahMainBelumDikurang)
        {
            int x = int.Parse(goalSkor.activeLevel);
            // A notFinish call still counts on levels above 6 once langkah exceeds stepMax / 2.5.
            // On level "08" the limit is 4.4, so 5 steps counts. On level 6 or lower, a notFinish
            // call never lowers the count.
            if (notFinish && ikutTouch2.langkah > stepMax[x] / 2.5f && x > 6) notFinish = false;
            // Only a positive count is lowered, and the once-per-scene flag is set only when that
            // happens.
            if (!notFinish && PlayerPrefs.GetInt("jatahMain", 0) > 0)
            {
                PlayerPrefs.SetInt("jatahMain", PlayerPrefs.GetInt("jatahMain", 0) - 1);
                jatahMainBelumDikurang = false;
            }
        }
    }
}
