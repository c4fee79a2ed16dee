/*
 * Checks the screens the game opens on: first-start seeding of the play allowance, stage buttons
 * with numbers, scores and locks, the music and sound toggles, the exit paths and the level
 * runner. Each test inherits a fresh Game.Start on cleared PlayerPrefs from GameTest. It then
 * drives the game through Run commands and reads back scene objects, PlayerPrefs and the state
 * Engine records, such as quitting and the splash boxes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoardTests : GameTest
{
    [Fact]
    public void FirstStartSeedsPlaysAndASecondKeepsThem()
    {
        // The base constructor already started the game on cleared prefs, so 15 is the seeded
        // value; a second start after setting 3 must keep 3 rather than seed again.
        Assert.Equal(15, Pref("jatahMain"));
        PlayerPrefs.SetInt("jatahMain", 3);
        Game.Start();
        Assert.Equal(3, Pref("jatahMain"));
    }

    [Fact]
    public void StagesShowScoresAndOpenAfterAScoredOne()
    {
        // A score of 70 on stage 5 alone must unlock stage 5 and show it, open stage 6 after it,
        // keep stage 1 open with no score, and leave stages 2 and 7 locked.
        PlayerPrefs.SetInt("hi05", 70);
        Game.Start();
        Assert.Equal("5", Text("TheStage/5/Button/StageNum"));
        Assert.Equal("70", Text("TheStage/5/Button/HiScore"));
        Assert.Null(Find("TheStage/5/Button/Lock"));
        Assert.NotNull(Find("TheStage/2/Button/Lock"));
        foreach (var (stage, open) in new[] { (1, true), (2, false), (5, true), (6, true), (7, false) })
            Assert.Equal(open, Find("TheStage/" + stage + "/Button").GetComponent<Button>().interactable);

        // A locked stage's click leaves the board loaded, while an open one loads its zero-padded
        // scene and sets the same two digits as activeLevel, so 6 gives stage06 and 06.
        Run("click TheStage/7/Button");
        Assert.Equal("StageBoard", Application.loadedLevelName);
        Run("click TheStage/6/Button");
        Assert.Equal("stage06", Application.loadedLevelName);
        Assert.Equal("06", goalSkor.activeLevel);
    }

    [Fact]
    public void MusicAndSoundTogglesFlipSpritesAudioAndSettings()
    {
        // Both toggles go off on the dashboard and must be saved, because the stage entered next
        // starts from those saved settings.
        Run("click Dashboard/music", "click Dashboard/sound");
        AssertAudio("Dashboard", false);

        // The stage reads the saved settings, and its pause menu flips them back.
        Playing();
        // Cancel opens the pause menu, whose buttons must already show the saved off state before
        // they are flipped back on.
        Run("key Cancel");
        AssertAudio("Stage/MenuPause", false);
        Run("click Stage/MenuPause/music", "click Stage/MenuPause/sound");
        AssertAudio("Stage/MenuPause", true);
    }

    /// <summary>
    /// Checks one on or off state in five places: both button sprites named music or sound plus On
    /// or Off, SumberMusik playing, AudioListener paused, and the Musik and Suara prefs, which hold
    /// X when off.
    /// </summary>
    static void AssertAudio(string buttons, bool on)
    {
        string state = on ? "On" : "Off", saved = on ? "" : "X";
        Assert.Equal("music" + state, Find(buttons + "/music").GetComponent<Image>().sprite.name);
        Assert.Equal("sound" + state, Find(buttons + "/sound").GetComponent<Image>().sprite.name);
        Assert.Equal(on, Find("SumberMusik").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(!on, AudioListener.pause);
        Assert.Equal(saved, PlayerPrefs.GetString("Musik"));
        Assert.Equal(saved, PlayerPrefs.GetString("Suara"));
    }

    [Fact]
    public void EveryExitQuitsAndTheSplashesShowCleaning()
    {
        // Each of four exit paths must set Engine.quitting, so the flag is reset between them; the
        // Keluar object and a mouse press at 100,520 also record a Cleaning splash, the second one
        // with a size tag.
        Run("click Dashboard/exit");
        Assert.True(Engine.quitting);

        Engine.quitting = false;
        Run("click Keluar");
        Assert.True(Engine.quitting);
        Assert.Contains("Cleaning..", Engine.boxes);

        Engine.quitting = false;
        Run("mouse 100 520");
        Assert.True(Engine.quitting);
        Assert.Contains("<size=35>Cleaning..</size>", Engine.boxes);

        Engine.quitting = false;
        Enter("stage01");
        Object.FindObjectOfType<unityAds>().Keluar();
        Assert.True(Engine.quitting);
    }

    [Fact]
    public void RunLevelLoadsItsLevelAndShowsLoading()
    {
        // The RunLevel button loads level03 and records the sized Loading splash.
        Run("click RunLevel");
        Assert.Equal("level03", Application.loadedLevelName);
        Assert.Contains("<size=35>Loading...</size>", Engine.boxes);
    }
}
