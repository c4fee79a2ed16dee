/*
 * Plays stages through drags, waits and clicks, and checks the ball throw and step count, the wall
 * material, prizes, the goal's scoring and saved records, running out of power, the gravity ring
 * and heavy zone, and several small scripts. Most tests begin with Playing, which enters a stage
 * and presses its Play button. Drags throw the ball and waits let game time pass. Results are read
 * from static fields such as ikutTouch2.langkah and PlayerHealth.currentHealth, from PlayerPrefs,
 * and from scene objects found by path.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>
    /// Name of the wall's current material, used to see it switch from the transparent material to
    /// the solid one once a throw has settled.
    /// </summary>
    static Material WallMaterial => Find("Wall").GetComponent<MeshRenderer>().material;

    [Fact]
    public void ADragThrowsTheBallItsWayAndSpendsAStep()
    {
        Playing();
        Assert.Equal("bentengTransparan", WallMaterial.name);
        // A straight drag of 100 spends one step and one power point, 10 to 9, which the energy
        // slider's text shows. After two seconds the ball is 7 to 9 units along z with x still at
        // 0, so it moved only along the drag's axis.
        Run("drag 0 -100");
        Assert.Equal(1, ikutTouch2.langkah);
        Assert.Equal(9, PlayerHealth.currentHealth);
        Assert.Equal("9", Text("Canvas/EnergySlider/Text"));
        Run("wait 2");
        Assert.InRange(Ball.position.z, 7, 9);
        Assert.InRange(Ball.position.x, -0.01f, 0.01f);
        Assert.Equal("benteng", WallMaterial.name);
    }

    [Fact]
    public void NoThrowOffTheGroundAndNoPowerSpentOnStageTwelve()
    {
        // Stage 12 counts the step but leaves power at 30. Once the ball is lifted 5 units, a
        // second drag adds no step.
        Playing("stage12");
        Run("drag 0 -100");
        Assert.Equal(1, ikutTouch2.langkah);
        Assert.Equal(30, PlayerHealth.currentHealth);

        Ball.position += new Vector3(0, 5, 0);
        Run("drag 0 -100");
        Assert.Equal(1, ikutTouch2.langkah);
    }

    [Fact]
    public void APrizeAddsItsValueAndStaysOffAfterAWin()
    {
        // This stage's prize group also holds a plain child, which the goal stores as '0'.
        MethodInfo stage = typeof(Scenes).GetMethod("Stage", BindingFlags.NonPublic | BindingFlags.Static);
        // Rebuilds stage02 with the private Scenes.Stage and then adds a plain Hiasan child under
        // Prizes, so the saved prize string has to cover that child as well.
        Engine.AddScene("stage02", () => { stage.Invoke(null, null); new GameObject("Hiasan").transform.SetParent(Find("Prizes").transform); });
        Playing();
        Run("drag 0 -100", "wait 0.5");
        // Half a second after the throw the ball has reached Prize10: its value of 10 is
        // collected, its sound plays and it switches to prizeOff.
        Assert.Equal(10, goalSkor.prizecol);
        Assert.True(Find("Prizes/Prize10").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("prizeOff", Find("Prizes/Prize10").GetComponent<MeshRenderer>().material.name);
        Run("wait 2");
        Assert.Equal("010", PlayerPrefs.GetString("prizeStat02"));

        // Entering again reads prizeStat02. The taken Prize10 loses its prizeGen and label and
        // starts as prizeOff, while Prize20 keeps its prizeGen.
        Playing();
        Assert.Null(Find("Prizes/Prize10").GetComponent<prizeGen>());
        Assert.Null(Find("Prizes/Prize10/label"));
        Assert.Equal("prizeOff", Find("Prizes/Prize10").GetComponent<MeshRenderer>().material.name);
        Assert.NotNull(Find("Prizes/Prize20").GetComponent<prizeGen>());
    }

    [Fact]
    public void TheGoalScoresSavesRecordsAndCountsUp()
    {
        // A steplast of 2 set beforehand must still be 2 after this one-step win.
        PlayerPrefs.SetInt("steplast", 2);
        Playing("stage09");
        Run("drag 0 -100", "wait 2");
        Assert.True(goalSkor.goal);
        // stepMax 15, one step: (15 - 1 + 1) x 10.
        Assert.Equal(150, Pref("hi09"));
        Assert.Equal(150, Pref("lvl09"));
        Assert.Equal(4, Pref("star09"));
        Assert.Equal(50, Pref("prizebank"));
        Assert.Equal(1, Pref("menang"));
        Assert.Equal(14, Pref("jatahMain"));
        Assert.Equal(2, Pref("steplast"));
        Assert.Null(Find("Stage/MenuSkor"));

        // The score menu appears only after eight more seconds. It shows the score, the record and
        // the 50 nuTons bonus, the energy text reads 0, a single flying score clone shows 150, and
        // time is stopped at timeScale 0. Going Home must not take a second play beyond the 14
        // already left.
        Run("wait 8");
        Assert.NotNull(Find("Stage/MenuSkor"));
        Assert.Equal("Score: 150", Text("Stage/MenuSkor/curScore"));
        Assert.Equal("High Score: 150", Text("Stage/MenuSkor/hiScore"));
        Assert.Equal("nuTons + 50", Text("Stage/MenuSkor/Energy"));
        Assert.Equal("0", Text("Canvas/EnergySlider/Text"));
        Assert.Equal("150", Assert.Single(Object.FindObjectsOfType<Text>(), t => t.name == "flyingScore(Clone)").text);
        Assert.Equal(0, Time.timeScale);
        Run("click Stage/MenuSkor/buttons/Home");
        Assert.Equal(14, Pref("jatahMain"));
    }

    [Fact]
    public void RunningOutOfPowerLosesTheStage()
    {
        Playing();
        // Eleven drags leave langkah at 10, with power starting at 10 as the first test shows. The
        // loss appears only after the wait: isDeath, kalah 1, a score menu with a message, score
        // 0, Next disabled and one play used.
        for (int i = 0; i < 9; i++) Run("drag 5 0");
        Run("drag 100 0", "drag 0 -100");
        Assert.Equal(10, ikutTouch2.langkah);
        Assert.Null(Find("Stage/MenuSkor"));
        Run("wait 2");
        Assert.True(PlayerHealth.isDeath);
        Assert.Equal(1, Pref("kalah"));
        Assert.NotNull(Find("Stage/MenuSkor/Pesan"));
        Assert.Equal("Score: 0", Text("Stage/MenuSkor/curScore"));
        Assert.False(Find("Stage/MenuSkor/buttons/Next").GetComponent<Button>().interactable);
        Assert.Equal(14, Pref("jatahMain"));
    }

    [Fact]
    public void TheGravityRingHoldsTheBallAndItsCoreLetsGo()
    {
        Playing();
        // Half a second after a diagonal drag the ring holds the ball, kinematic at its centre
        // with ikutTouch2 disabled. It is still held a second later and released after one more.
        Run("drag -60 -60", "wait 0.5");
        Assert.False(Ball.GetComponent<ikutTouch2>().enabled);
        Assert.True(Ball.GetComponent<Rigidbody>().isKinematic);
        Assert.InRange(Vector3.Distance(Ball.position, Find("Gravity").transform.position), 0, 0.01f);
        Run("wait 1");
        Assert.False(Ball.GetComponent<ikutTouch2>().enabled);
        Run("wait 1");
        Assert.True(Ball.GetComponent<ikutTouch2>().enabled);
        Assert.False(Ball.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void TheHeavyZoneSetsMassWhileInside()
    {
        Playing();
        // Mass is 5.5 while the ball rests in the zone after a diagonal drag, and it is back to 1
        // after a straight drag moves the ball on.
        Run("drag 60 -60", "wait 2");
        Assert.Equal(5.5f, Ball.GetComponent<Rigidbody>().mass);
        Run("drag 0 -100", "wait 2");
        Assert.Equal(1f, Ball.GetComponent<Rigidbody>().mass);
    }

    [Fact]
    public void SmallScriptsDoTheirParts()
    {
        // Stage01 is used here because its tutorial and FirstTutor button are needed below.
        Enter("stage01");
        Assert.Equal(new Vector3(0, -0.1f, 0), Ball.GetComponent<Rigidbody>().centerOfMass);

        // reCalcCubeTexture writes the ground's x and y scale into the second uv: first the
        // scene's 20 by 0.1, then 4 by 2 after rescaling. The texture must wrap with Repeat so
        // that uv values above 1 tile it.
        GameObject ground = Find("Ground");
        ground.GetComponent<tilerquad>().reCalcCubeTexture();
        Assert.Equal(new Vector2(20, 0.1f), ground.GetComponent<MeshFilter>().mesh.uv[1]);
        ground.transform.localScale = new Vector3(4, 2, 1);
        ground.GetComponent<tilerquad>().reCalcCubeTexture();
        Assert.Equal(new Vector2(4, 2), ground.GetComponent<MeshFilter>().mesh.uv[1]);
        Assert.Equal(TextureWrapMode.Repeat, ground.GetComponent<Renderer>().sharedMaterial.mainTexture.wrapMode);

        // Any mouse press removes both the tutorial box and the tutor component itself.
        Assert.NotNull(Find("Tutor/tutorBox"));
        Run("mouse 10 10");
        Assert.Null(Find("Tutor/tutorBox"));
        Assert.Null(Find("Tutor").GetComponent<tutor>());

        // testA writes Time.time and Time.fixedTime into a Text on the same object, in the form
        // Time=a+b.
        var clock = new GameObject("clock");
        clock.AddComponent<Text>();
        clock.AddComponent<testA>().curTime();
        Assert.Equal("Time=" + Time.time + "+" + Time.fixedTime, clock.GetComponent<Text>().text);
        // A bare Rigidbody on the clock must end above y 0 within 2.1 seconds once Play and the
        // first tutorial are dismissed.
        clock.AddComponent<Rigidbody>();
        Run("click Stage/Advert/Play", "click Stage/FirstTutor/Button", "wait 2.1");
        Assert.True(clock.transform.position.y > 0);

        // Exactly one call must reach the handler, and the log must record the Showing Ad line;
        // the handler is removed afterwards so the static event is left as it was found for later
        // tests.
        int shown = 0;
        System.EventHandler count = (sender, args) => shown++;
        events.ShowAd += count;
        events.FireShowAd();
        events.ShowAd -= count;
        Assert.Equal(1, shown);
        Assert.Contains("Showing Ad......", Engine.log);
    }
}
