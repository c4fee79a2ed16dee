/*
 * Tests the stage intro panel, the pause menu and leaving a stage, using the helpers inherited
 * from GameTest to enter scenes, run scripted clicks, keys and waits, and read texts and
 * PlayerPrefs. Each test seeds any PlayerPrefs it needs before calling Enter, so the intro panel
 * sees those values when the stage opens. The Advert panel keeps time frozen until play begins.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class StageTests : GameTest
{
    [Fact]
    public void IntroShowsTheFrozenStageAndItsStepBudget()
    {
        // With 5 steps from the last play and 3 in the save box, stage06 takes 2 from the last
        // play and none from the box. That leaves 3 and 3, and the budget is 9 + 2 + 0 = 11.
        PlayerPrefs.SetInt("steplast", 5);
        PlayerPrefs.SetInt("stepbank", 3);
        Enter("stage06");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("6", Text("Stage/Advert/curStage"));
        Assert.Equal("Initial 9 + Last Play 2 + Save Box 0 = 11", Text("Stage/Advert/textStepNow"));
        Assert.Equal("Last Play = 3, Save Box = 3", Text("Stage/Advert/textStepRem"));
        Assert.Equal("Max 11", Text("Stage/Advert/textStepMax"));
        // The slider, the player's health and the energy text all show the same budget of 11.
        Assert.Equal(11, Find("Stage/Advert/StepSlider").GetComponent<Slider>().value);
        Assert.Equal(11, PlayerHealth.currentHealth);
        Assert.Equal("11", Text("Canvas/EnergySlider/Text"));
        // Next stays disabled until hi06 holds a value; the second half of this test sets it and
        // then Next loads stage07.
        Assert.False(Find("Stage/Advert/Next").GetComponent<Button>().interactable);
        Assert.True(Find("Stage/Advert/Play").GetComponent<Button>().interactable);

        PlayerPrefs.SetInt("hi06", 10);
        Enter("stage06");
        Run("click Stage/Advert/Next");
        Assert.Equal("stage07", Application.loadedLevelName);
    }

    [Fact]
    public void WithNoPlaysLeftPlayIsOffAndTheVisitPanelShows()
    {
        PlayerPrefs.SetInt("jatahMain", 0);
        Enter("stage02");
        Assert.False(Find("Stage/Advert/Play").GetComponent<Button>().interactable);
        Assert.NotNull(Find("Stage/Advert/Tirai/PanelVisit"));
        // Clicking the disabled Play does nothing, so time stays at 0.
        Run("click Stage/Advert/Play");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ExchangeBuysASavedStepForThirtyNuTons()
    {
        PlayerPrefs.SetInt("prizebank", 65);
        Enter("stage06");
        // Each exchange takes 30 nuTons and adds one saved step: 65 becomes 35, then 5, and
        // stepbank goes up to 2.
        Run("click Stage/Advert/Exchange", "click Stage/Advert/Exchange");
        Assert.Equal(5, Pref("prizebank"));
        Assert.Equal(2, Pref("stepbank"));
        Assert.Equal("Initial 9 + Last Play 0 + Save Box 2 = 11", Text("Stage/Advert/textStepNow"));
        // With only 5 nuTons left, a third exchange changes neither count.
        Run("click Stage/Advert/Exchange");
        Assert.Equal(5, Pref("prizebank"));
        Assert.Equal(2, Pref("stepbank"));
    }

    [Fact]
    public void AnAdThatIsNotReadyGivesNoReward()
    {
        Enter("stage02");
        // No testResult is set here, so the ad fails; the warning is shown in red and the counts
        // stay at 15 plays and 0 nuTons.
        Run("click Stage/Advert/Watch");
        Assert.StartsWith("Failed.", Text("Stage/Advert/Tirai/PanelVisit/Text"));
        Assert.Equal(Color.red, Find("Stage/Advert/Tirai/PanelVisit/Text").GetComponent<Text>().color);
        Assert.StartsWith("Failed.", Text("Stage/warn"));
        Assert.Equal(15, Pref("jatahMain"));
        Assert.Equal(0, Pref("prizebank"));
    }

    [Theory]
    [InlineData(ShowResult.Finished, 30, 100)]
    [InlineData(ShowResult.Skipped, 19, 15)]
    public void AWatchedAdGivesPlaysNuTonsAndTheSplash(ShowResult result, int plays, int nuTons)
    {
        Advertisement.testResult = result;
        Enter("stage02");
        // The short wait gives the ad result time to arrive; a finished ad gives 30 plays and 100
        // nuTons, a skipped one 19 and 15.
        Run("click Stage/Advert/Watch", "wait 0.1");
        Assert.Equal(plays, Pref("jatahMain"));
        Assert.Equal(nuTons, Pref("prizebank"));
        Assert.Contains("+" + nuTons, Text("Stage/RewardSplash/rewardSplash"));
        // The nuTons text still shows 0 until the splash finishes.
        Assert.Contains(">0<", Text("Stage/Advert/rewardText"));

        // The splash's animation event refreshes the nuTons text and hides the splash.
        Run("wait 2.5");
        Assert.Null(Find("Stage/RewardSplash"));
        Assert.Contains(">" + nuTons + "<", Text("Stage/Advert/rewardText"));
    }

    [Fact]
    public void FirstPlayOfStageOneShowsTheTutorialThenResumeStartsTheClock()
    {
        Enter("stage01");
        // On the first play of stage01 the tutorial replaces the Advert panel, and time stays
        // frozen until its button is clicked.
        Run("click Stage/Advert/Play");
        Assert.NotNull(Find("Stage/FirstTutor"));
        Assert.Null(Find("Stage/Advert"));
        Assert.Equal(0, Time.timeScale);
        Run("click Stage/FirstTutor/Button");
        Assert.Null(Find("Stage/FirstTutor"));
        Assert.Equal(1, Time.timeScale);

        // Cancel opens the pause menu and freezes time; a second Cancel closes it and resumes.
        Run("key Cancel");
        Assert.NotNull(Find("Stage/MenuPause"));
        Assert.Equal(0, Time.timeScale);
        Run("key Cancel");
        Assert.Null(Find("Stage/MenuPause"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LeavingLoadsTheRightSceneAndReloadSkipsTheIntro()
    {
        Playing();
        // Reload opens stage02 again, skips the intro and leaves the clock running; Back returns
        // to the frozen intro.
        Run("key Cancel", "click Stage/MenuPause/Reload");
        Assert.Equal("stage02", Application.loadedLevelName);
        Assert.Null(Find("Stage/Advert"));
        Assert.Equal(1, Time.timeScale);

        Run("key Cancel", "click Stage/MenuPause/Back");
        Assert.NotNull(Find("Stage/Advert"));
        Assert.Equal(0, Time.timeScale);

        Run("click Stage/Advert/Home");
        Assert.Equal("StageBoard", Application.loadedLevelName);
        Playing();
        Run("key Cancel", "click Stage/MenuPause/Home");
        Assert.Equal("StageBoard", Application.loadedLevelName);
        // After leaving through Home, the plays count still reads 15.
        Assert.Equal(15, Pref("jatahMain"));
    }
}
