using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoardTests : GameTest
{
    [Fact]
    public void FirstStartSeedsPlaysAndASecondKeepsThem()
    {
        Assert.Equal(15, Pref("jatahMain"));
        PlayerPrefs.SetInt("jatahMain", 3);
        Game.Start();
        Assert.Equal(3, Pref("jatahMain"));
    }

    [Fact]
    public void StagesShowScoresAndOpenAfterAScoredOne()
    {
        PlayerPrefs.SetInt("hi05", 70);
        Game.Start();
        Assert.Equal("5", Text("TheStage/5/Button/StageNum"));
        Assert.Equal("70", Text("TheStage/5/Button/HiScore"));
        Assert.Null(Find("TheStage/5/Button/Lock"));
        Assert.NotNull(Find("TheStage/2/Button/Lock"));
        foreach (var (stage, open) in new[] { (1, true), (2, false), (5, true), (6, true), (7, false) })
            Assert.Equal(open, Find("TheStage/" + stage + "/Button").GetComponent<Button>().interactable);

        Run("click TheStage/7/Button");
        Assert.Equal("StageBoard", Application.loadedLevelName);
        Run("click TheStage/6/Button");
        Assert.Equal("stage06", Application.loadedLevelName);
        Assert.Equal("06", goalSkor.activeLevel);
    }

    [Fact]
    public void MusicAndSoundTogglesFlipSpritesAudioAndSettings()
    {
        Run("click Dashboard/music", "click Dashboard/sound");
        Assert.Equal("musicOff", Find("Dashboard/music").GetComponent<Image>().sprite.name);
        Assert.Equal("soundOff", Find("Dashboard/sound").GetComponent<Image>().sprite.name);
        Assert.False(Find("SumberMusik").GetComponent<AudioSource>().isPlaying);
        Assert.True(AudioListener.pause);
        Assert.Equal("X", PlayerPrefs.GetString("Musik"));
        Assert.Equal("X", PlayerPrefs.GetString("Suara"));

        // The stage reads the saved settings, and its pause menu flips them back.
        Playing();
        Run("key Cancel");
        Assert.Equal("musicOff", Find("Stage/MenuPause/music").GetComponent<Image>().sprite.name);
        Run("click Stage/MenuPause/music", "click Stage/MenuPause/sound");
        Assert.Equal("musicOn", Find("Stage/MenuPause/music").GetComponent<Image>().sprite.name);
        Assert.Equal("soundOn", Find("Stage/MenuPause/sound").GetComponent<Image>().sprite.name);
        Assert.True(Find("SumberMusik").GetComponent<AudioSource>().isPlaying);
        Assert.False(AudioListener.pause);
        Assert.Equal("", PlayerPrefs.GetString("Musik"));
        Assert.Equal("", PlayerPrefs.GetString("Suara"));
    }

    [Fact]
    public void EveryExitQuitsAndTheSplashesShowCleaning()
    {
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
        Run("click RunLevel");
        Assert.Equal("level03", Application.loadedLevelName);
        Assert.Contains("<size=35>Loading...</size>", Engine.boxes);
    }
}
