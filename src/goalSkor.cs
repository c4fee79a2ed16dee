/*
 * Runs a level's goal object. Start reads the level number from the scene name, gathers the
 * children of a "Prizes" object and restores their saved state. When triggerGoal enters and the
 * player is alive, OnTriggerEnter computes the score from unityAds.stepMax and ikutTouch2.langkah.
 * It saves score, totals, prize states, high score and stars to PlayerPrefs, then calls
 * unityAds.kurangiJatah and finalCalcStep. OnGUI then reveals one score text every half second and
 * calls kasihSkor once the last animation ends; a death also leads to kasihSkor. The static goal
 * and activeLevel are read by Util and unityAds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class goalSkor : MonoBehaviour
{
    public bool onTest;
    public ParticleSystem mercon;
    public Transform triggerGoal;
    public GUISkin MasterSkin;
    public Text flyingScore, DefaultScore;
    private Text[] flyingScores;
    public AudioClip pointSound;
    public static bool goal;
    public static int inv;
    float delayer, animLength;
    float[] delayers;
    int viewSkorTurn;
    GUIStyle[] newGUIStyle;
    bool scored;
    public int[] SkorBintang = new int[] { 70, 80, 90, 100 };
    public Transform menuSkor;
    public Sprite bintangKuning;
    public int prizedStep;

    private int jmlSkor = -1;
    public static string activeLevel = null;

    [HideInInspector]
    public static int prizecol;
    public GameObject[] prizeObject = new GameObject[0];
    void Awake()
    {

    }
    void Start()
    {
        if (triggerGoal == null) triggerGoal = GameObject.FindWithTag("Player").transform;
        goal = false;
        prizecol = 0;

        // Drops the first five characters, so "stage07" gives "07", which unityAds parses as an
        // index into its step tables.
        activeLevel = Application.loadedLevelName.Substring(5);

        if (GameObject.Find("Prizes") != null)
        {
            Transform gp = GameObject.Find("Prizes").transform;
            prizeObject = new GameObject[gp.childCount];
            for (int i = 0; i < gp.childCount; i++)
                prizeObject[i] = gp.GetChild(i).gameObject;
        }

        if (PlayerPrefs.HasKey("prizeStat" + activeLevel))
        {
            // Holds one char per prize child. A '0' turns that prize off and removes its prizeGen;
            // chars or children beyond the shorter length are ignored.
            char[] prizestats = PlayerPrefs.GetString("prizeStat" + activeLevel).ToCharArray();
            for (int i = 0; i < prizeObject.Length && i < prizestats.Length; i++)
                if (prizestats[i] == '0' && prizeObject[i].GetComponentInChildren<prizeGen>() != null)
                {
                    prizeObject[i].GetComponentInChildren<prizeGen>().turnOff(true);
                    Destroy(prizeObject[i].GetComponentInChildren<prizeGen>());
                }
        }

        // Takes the length of the first clip on the flying score's animator. It is the wait before
        // hiding each score and before the summary opens.
        animLength = flyingScore.GetComponent<Animator>().runtimeAnimatorController.animationClips[0].length;
    }
    void Update()
    {
    }
    
    void LateUpdate()
    {

        transform.Rotate(0f, Time.deltaTime * 50f, 0f);

    }

    void OnTriggerEnter(Collider collision)
    {
        if (!PlayerHealth.isDeath && collision.transform == triggerGoal)
        {
            goal = true;
            Destroy(GetComponent<Collider>());
            // Example: level "07" has stepMax 7, so with langkah 5 this gives 3, saved as 30
            // points. jmlSkor starts at -1, so it is set only once; removing the collider above
            // also keeps the goal from firing again.
            if (jmlSkor == -1) jmlSkor = unityAds.stepMax[int.Parse(activeLevel)] - ikutTouch2.langkah + 1;
            flyingScores = new Text[jmlSkor];
            delayers = new float[jmlSkor];

            PlayerPrefs.SetInt("lvl" + activeLevel, (jmlSkor * 10));
            PlayerPrefs.SetInt("acumScore" + activeLevel, PlayerPrefs.GetInt("acumScore" + activeLevel, 0) + (jmlSkor * 10));

            // prizecol gets 40 more when the goal is reached within prizedStep, and whatever it
            // then holds is added to prizebank.
            if (ikutTouch2.langkah <= prizedStep)
                prizecol = prizecol + 40;

            PlayerPrefs.SetInt("prizebank", PlayerPrefs.GetInt("prizebank", 0) + prizecol);

            PlayerPrefs.SetInt("menang", PlayerPrefs.GetInt("menang", 0) + 1);
            // Each prize child gets '1' if its prizeGen is still active, else '0'. Every prizeGen
            // is then turned off and removed, and Start reads the string back next time.
            char[] prizestats = new char[prizeObject.Length];
            for (int i = 0; i < prizeObject.Length; i++)
            {
                prizeGen xpot = prizeObject[i].GetComponentInChildren<prizeGen>();
                if (xpot == null) prizestats[i] = '0';
                else {
                    prizestats[i] = xpot.active ? '1' : '0';
                    xpot.turnOff(true);
                Destroy(xpot);
            }
            }
            PlayerPrefs.SetString("prizeStat" + activeLevel, new string(prizestats));

            // Stars are recounted only on a new high score. With SkorBintang 70, 80, 90, 100, a
            // score of 80 meets two thresholds and gives 2 stars. PlayerPrefs.Save runs only in
            // this branch.
            if (PlayerPrefs.GetInt("hi" + activeLevel) < (jmlSkor * 10))
            {
                PlayerPrefs.SetInt("hi" + activeLevel, (jmlSkor * 10));
                int jmlStar = 0;
                for (int i = 0; i < SkorBintang.Length; i++)
                    if ((jmlSkor * 10) >= SkorBintang[i]) jmlStar++;
                PlayerPrefs.SetInt("star" + activeLevel, jmlStar);
                PlayerPrefs.Save();
            }
            unityAds.kurangiJatah();
            unityAds.finalCalcStep();

            mercon.gameObject.SetActive(true);
        }
    }

    void OnGUI()
    {
        // Nothing animates while paused or after kasihSkor has run.
        if (Time.timeScale == 0 || scored) return;
        if (goal && PlayerHealth.currentHealth >= 0)
        {
            // Takes one step per half second. Index 0 reuses DefaultScore; later ones clone
            // flyingScore under the same parent, keeping world position.
            if (Time.time > delayer && viewSkorTurn < jmlSkor)
            {
                delayer = Time.time + .5f;
                int i = viewSkorTurn;
                if (i == 0)
                    flyingScores[i] = DefaultScore;
                else
                {
                    flyingScores[i] = Instantiate(flyingScore);
                    flyingScores[i].rectTransform.SetParent(flyingScore.rectTransform.parent, true);
                }

                flyingScores[i].gameObject.SetActive(true);
                delayers[i] = delayer;
                GetComponent<AudioSource>().clip = pointSound;
                GetComponent<AudioSource>().Play();

                // Counts down on EnergySlider: with jmlSkor 3 it shows 2, 1, then 0.
                flyingScore.transform.parent.Find("EnergySlider").GetComponentInChildren<Text>().text = (jmlSkor - viewSkorTurn-1) + "";

                viewSkorTurn++;
            }
            if (Time.time > delayer+animLength && viewSkorTurn == jmlSkor && !scored)
            {
                kasihSkor();
            }
        }
        if (delayers != null)
            for (int i = 0; i < delayers.Length; i++)
            {
                // Once the previous text's animation has passed, text i shows (i+1)*10, such as 30
                // for i of 2, and the previous text hides. Index 0 keeps its own text.
                if (delayers[i] != 0 && i > 0 && Time.time > delayers[i-1] + animLength)
                    if (flyingScores[i-1].gameObject.activeSelf)
                    {
                        flyingScores[i].text = ((i + 1) * 10) + "";
                        flyingScores[i - 1].gameObject.SetActive(false);
                    }
            }
        // A death is handled once, since scored stops repeats; the loss is counted under "kalah".
        if (PlayerHealth.isDeath && !scored)
        {
            scored = true;
            unityAds.kurangiJatah();
            unityAds.finalCalcStep();
            PlayerPrefs.SetInt("kalah", PlayerPrefs.GetInt("kalah", 0) + 1);
            kasihSkor();
        }
    }

    void FixedUpdate()
    {
    }
    void OnDestroy()
    {
    }

    /// <summary>
    /// Pauses through Util.showSkor and fills the panel from the saved hi and star values. Stars
    /// fill cumulatively, and only when GlobalSet.playMode is 1.
    /// </summary>
    void kasihSkor()
    {
        scored = true;

        FindObjectOfType<Util>().showSkor();
        int high = PlayerPrefs.GetInt("hi" + activeLevel);
        int star = PlayerPrefs.GetInt("star" + activeLevel);

        if (GlobalSet.playMode == 1)
        {
            if (star >= 4) menuSkor.Find("Bintang (4)").GetComponent<Image>().sprite = bintangKuning;
            if (star >= 3) menuSkor.Find("Bintang (3)").GetComponent<Image>().sprite = bintangKuning;
            if (star >= 2) menuSkor.Find("Bintang (2)").GetComponent<Image>().sprite = bintangKuning;
            if (star >= 1) menuSkor.Find("Bintang (1)").GetComponent<Image>().sprite = bintangKuning;
        }

        menuSkor.Find("hiScore").GetComponent<Text>().text = "High Score: " + high;

        // After a death, Next is enabled only if a positive high score exists, and the shown score
        // and prizecol drop to zero.
        if (PlayerHealth.isDeath)
        {
            menuSkor.Find("Pesan").gameObject.SetActive(true);
            bool bolBtnNext = false;
            if (PlayerPrefs.GetInt("hi" + activeLevel) > 0) bolBtnNext = true;
            menuSkor.Find("buttons/Next").GetComponent<Button>().interactable = bolBtnNext;
            jmlSkor = 0;
            prizecol = 0;
        }

        menuSkor.Find("curScore").GetComponent<Text>().text = "Score: " + jmlSkor * 10;
        if (prizecol > 0)
        {
            menuSkor.Find("Energy").GetComponent<Text>().text = "nuTons + " + prizecol;
        }
    }
}
