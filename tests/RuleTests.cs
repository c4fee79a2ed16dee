/*
 * Checks the step and play rules with parameterised cases: how the step budget is built from
 * stepInit, last-play steps and box steps up to stepMax, which steps finalCalcStep keeps, when
 * leaving an unfinished stage costs a play, and how stars and the nuTons bonus follow the score.
 * Each case sets PlayerPrefs before entering, because the stage reads them on entry, and then sets
 * ikutTouch2.langkah directly as the count of steps already taken.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Theory]
    // The box steps are cut so that the budget stops at stepMax 15.
    [InlineData("stage09", 2, 5, "Initial 10 + Last Play 2 + Save Box 3 = 15", "Last Play = 0, Save Box = 2")]
    // stepInit already fills stepMax, so no saved steps are offered.
    [InlineData("stage01", 4, 4, "Initial 10 + Last Play 0 + Save Box 0 = 10", "Last Play = 4, Save Box = 4")]
    public void CalcStepCutsTheBudgetAtStepMax(string scene, int last, int bank, string now, string rest)
    {
        // For stage09, 10 initial plus 2 last-play steps makes 12, so only 3 of the 5 box steps
        // fit and 2 stay in the box.
        PlayerPrefs.SetInt("steplast", last);
        PlayerPrefs.SetInt("stepbank", bank);
        Enter(scene);
        Assert.Equal(now, Text("Stage/Advert/textStepNow"));
        Assert.Equal(rest, Text("Stage/Advert/textStepRem"));
    }

    [Theory]
    // stage08: stepInit 7, with 2 last-play and 2 box steps offered.
    [InlineData(6, 4)]
    [InlineData(8, 3)]
    [InlineData(10, 1)]
    [InlineData(12, 0)]
    public void FinalCalcStepKeepsOnlyUnusedSteps(int steps, int stepLast)
    {
        // With 7 + 2 + 2 = 11 steps on offer, unused steps go back to steplast and the box is
        // emptied: 8 used leaves 3, 10 leaves 1 and 12 leaves 0. With 6 used, the 5 unused are
        // capped at the 4 saved steps that were offered.
        PlayerPrefs.SetInt("steplast", 2);
        PlayerPrefs.SetInt("stepbank", 2);
        Enter("stage08");
        ikutTouch2.langkah = steps;
        unityAds.finalCalcStep();
        Assert.Equal(stepLast, Pref("steplast"));
        Assert.Equal(0, Pref("stepbank"));
    }

    [Theory]
    [InlineData("stage09", 15, 7, 14)]
    [InlineData("stage09", 15, 6, 15)]
    [InlineData("stage06", 15, 9, 15)]
    [InlineData("stage09", 0, 7, 0)]
    public void AnUnfinishedAttemptUsesAPlayOnlyLateAndLong(string scene, int plays, int steps, int left)
    {
        // Home from the pause menu costs a play in just one of these cases, stage09 after 7 steps.
        // Stage09 after 6 steps and stage06 after 9 steps cost nothing, and with no plays left the
        // count stays 0.
        PlayerPrefs.SetInt("jatahMain", plays);
        Enter(scene);
        ikutTouch2.langkah = steps;
        Run("key Cancel", "click Stage/MenuPause/Home");
        Assert.Equal(left, Pref("jatahMain"));
    }

    [Theory]
    [InlineData(1, 0, 90, 3, 50)]
    [InlineData(3, 0, 70, 1, 10)]
    [InlineData(4, 0, 60, 0, 10)]
    [InlineData(1, 100, 100, 0, 50)]
    public void StarsComeWithANewHighScoreAndTheBonusWithinPrizedStep(int stepsBefore, int hiBefore, int hi, int stars, int nuTons)
    {
        // Stage02's score follows (10 - steps + 1) x 10. After 1 prior step the throw scores 90, a
        // new high with 3 stars and a bonus of 50. After 3 steps it scores 70 with 1 star and 10,
        // and after 4 it scores 60 with no stars and 10. In the last case 90 falls below the old
        // 100, so the record stays 100 and no stars are given, though the bonus is still 50.
        PlayerPrefs.SetInt("hi02", hiBefore);
        Playing();
        ikutTouch2.langkah = stepsBefore;
        Run("drag 0 -100", "wait 2");
        Assert.Equal(hi, Pref("hi02"));
        Assert.Equal(stars, Pref("star02"));
        Assert.Equal(nuTons, Pref("prizebank"));
    }
}
