/*
 * Xunit facts that check the game's rules by driving the gameplay scene's managers, scripted
 * commands and the shared Preferences instance, then reading back saved values, label text and
 * object state. Most facts set preferences first, act through a manager method or the base class's
 * Run command strings, and assert afterwards. Progress, a replay followed by LeveProgress(50), is
 * the step shared by the level and speed facts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The rules that the game rests on, a group of related cases a test.
/// </summary>
public class RuleTests : Play
{
    /// <summary>
    /// Every write here goes to the same instance the managers read, so values set before an action
    /// are its input.
    /// </summary>
    static Preferences Saved => Preferences.Instance;

    /// <summary>
    /// Restarts through the scripted replay command, then reports a distance of 50 to LeveProgress.
    /// Each call is one completed level in the facts below.
    /// </summary>
    static void Progress()
    {
        Run("replay");
        GamePlayScene.levelManager.LeveProgress(50);
    }

    [Fact]
    public void SpeedRisesFivePercentUnderTwentyAndEasesFivePercentAboveTen()
    {
        Saved.Speed = 16f;
        Saved.MidLayer = 4f;
        Progress();
        // 16 × 1.05 = 16.8 and 4 × 1.05 = 4.2. Rounding to four places absorbs float error.
        Assert.Equal((16.8, 4.2), (Math.Round(Saved.Speed, 4), Math.Round(Saved.MidLayer, 4)));
        Saved.Speed = 20f;
        Progress();
        // At 20 the speed no longer rises.
        Assert.Equal(20f, Saved.Speed);
        Saved.Speed = 15f;
        GamePlayScene.levelManager.ReduceComplexity();
        // 15 × 0.95 = 14.25, and MidLayer eases from the 4.2 it kept at speed 20: 4.2 × 0.95 =
        // 3.99.
        Assert.Equal((14.25, 3.99), (Math.Round(Saved.Speed, 4), Math.Round(Saved.MidLayer, 4)));
        Saved.Speed = 10f;
        GamePlayScene.levelManager.ReduceComplexity();
        // At 10 the easing stops.
        Assert.Equal(10f, Saved.Speed);
    }

    [Fact]
    public void EachLevelLengthensTheRunWrapsTheBackgroundsAndCapsThePerfectZoneAndBaseSet()
    {
        Saved.LevelStartDistance = 9;
        Saved.BackGroundCount = 11;
        Saved.PerfectXValue = 0.7f;
        Saved.Level = 2;
        Progress();
        // The level goes from 2 to 3, the background count wraps from 11 to 0, 0.7 stays as the
        // perfect-zone value, and the base set becomes 1.
        Assert.Equal((3, 9, 0, 0.7f, 1), (Saved.Level, Saved.LevelStartDistance, Saved.BackGroundCount, Saved.PerfectXValue, Saved.BasePartSetValue));
        // Without a replay in between, a second LeveProgress leaves the level at 3.
        GamePlayScene.levelManager.LeveProgress(50);
        Assert.Equal(3, Saved.Level);
        Progress();
        Assert.Equal((4, 1, 1), (Saved.Level, Saved.BackGroundCount, Saved.BasePartSetValue));
        Saved.Level = 5;
        Saved.BasePartSetValue = 8;
        Progress();
        // A base set value of 8 stays at 8 when the level advances.
        Assert.Equal((6, 8), (Saved.Level, Saved.BasePartSetValue));
    }

    [Fact]
    public void ARunShortOfTheHighScoreShowsBest()
    {
        Saved.HighScore = 60;
        GamePlayScene.levelManager.GameOverCalculations(50);
        // A distance of 50 against a high score of 60 shows "50m", the label "BEST" and 60, and
        // the saved high score is unchanged.
        Assert.Equal(("50m", "BEST", "60", 60), (GamePlayScene.levelManager.txtCurrentDistance.text, GamePlayScene.levelManager.txtHighDistance.text,
            GamePlayScene.levelManager.txtOverDistance.text, Saved.HighScore));
    }

    [Fact]
    public void OverAndCompleteExcludeEachOther()
    {
        GameManager game = GamePlayScene.gameManager;
        game.LevelComplet();
        game.GameOver();
        // Once the level is complete, GameOver neither sets over nor counts a failure.
        Assert.Equal((false, 0), (game.over, Saved.GameOverValue));
        Run("replay");
        game = GamePlayScene.gameManager;
        game.GameOver();
        game.ShowSpinner();
        game.LevelComplet();
        // After a game over with the spinner showing, completion is refused.
        Assert.False(game.complete);
        Run("wait 2");
        // Two seconds later neither panel has come up.
        Assert.Equal((false, false), (Panel("PanelLevelComplete").activeSelf, Panel("SpinWindow").activeSelf));
    }

    [Fact]
    public void EverySecondFailureInARowEasesTheSpeedAndACompletionRestartsTheCount()
    {
        Saved.Speed = 15f;
        GamePlayScene.gameManager.GameOver();
        // A first failure is counted, and the speed is untouched.
        Assert.Equal((1, 15f), (Saved.GameOverValue, Saved.Speed));
        Run("replay");
        GamePlayScene.gameManager.GameOver();
        // The second failure in a row, even across a replay, resets the count to 0 and eases 15 to
        // 14.25.
        Assert.Equal((0, 14.25f), (Saved.GameOverValue, Saved.Speed));
        GamePlayScene.gameManager.GameOver();
        Run("replay");
        GamePlayScene.gameManager.LevelComplet();
        // A completion after one further failure also puts the count back to 0.
        Assert.Equal(0, Saved.GameOverValue);
    }

    [Fact]
    public void StepsAreFollowedByLevelBasesAndAResetGivesTwoMore()
    {
        List<GameObject> track = GamePlayScene.environmentManager.workingParts;
        // The first four bases start level, at height 0.
        Assert.All(track.Take(4), b => Assert.Equal(0f, b.transform.position.y));
        // Far ahead of the whole track, so each base entered sends the oldest one to the front.
        Runner.transform.position = new Vector3(10000f, 0f, 0f);
        // The current heights come first, followed by one new height for each recycled base.
        List<int> heights = track.Select(b => Mathf.RoundToInt(b.transform.position.y)).ToList();
        for (int i = 0; i < 40; i++)
        {
            // The base with the smallest x is the one CalculateDistance sends forward, so its
            // height after the call is the new one.
            GameObject oldest = track.OrderBy(b => b.transform.position.x).First();
            GamePlayScene.environmentManager.CalculateDistance(track[0]);
            heights.Add(Mathf.RoundToInt(oldest.transform.position.y));
        }
        // The finishing call of the first build decides one height that no base takes.
        for (int i = 1; i < heights.Count; i++)
            if (i != track.Count)
                Assert.False(heights[i - 1] != 0 && heights[i] != 0, "a step is followed by a level base");
        // Past the first 20 heights, three level bases in a row must occur.
        Assert.Contains("000", string.Concat(heights.Skip(20).Select(h => h == 0 ? "0" : "1")));
    }

    [Fact]
    public void APressAlignsOnceLevelBasesGoDownAndFeverOrTheTutorialLockTaps()
    {
        // A speed of 1 keeps the runner on the bases while the presses are checked.
        Saved.Speed = 1f;
        AtLevel(1);
        Run("play", "wait 0.4");
        InputController input = GamePlayScene.inputController;
        input.OnPointerDown(true);
        input.OnPointerDown(true);
        Run("wait 0.3");
        // Two presses in a row move the runner down once, to -1.
        Assert.Equal(-1f, Runner.transform.position.y);
        input.fever = true;
        Run("tap", "wait 0.3");
        // While fever is on, a tap leaves the height as it is.
        Assert.Equal(-1f, Runner.transform.position.y);
        input.fever = false;
        Run("tap", "wait 0.3");
        // With fever off, a tap brings the runner back to 0.
        Assert.Equal(0f, Runner.transform.position.y);
        AtLevel(0);
        Run("play", "wait 0.4", "tap", "wait 0.3");
        // At level 0 a tap does not move the runner.
        Assert.Equal(0f, Runner.transform.position.y);
    }

    [Fact]
    public void EveryPreferenceIsLoadedFromTheKeyItIsSavedUnder()
    {
        // Only properties declared on Preferences itself are covered.
        PropertyInfo[] values = typeof(Preferences).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).ToArray();
        for (int i = 0; i < values.Length; i++)
            values[i].SetValue(Saved, Convert.ChangeType(i + 2, values[i].PropertyType));
        // Passing true allows a non-public constructor. The fresh instance has only stored values
        // to load from.
        Preferences reloaded = (Preferences) Activator.CreateInstance(typeof(Preferences), true);
        foreach (PropertyInfo value in values)
            Assert.Equal(value.GetValue(Saved), value.GetValue(reloaded));
    }

    [Fact]
    public void EachPriceUnlocksItsOwnCharacter()
    {
        Saved.Score = 7500;
        // 500 + 1000 + 1500 + 2000 + 2500 = 7500, so the score ends at exactly 0.
        int[] prices = { 500, 1000, 1500, 2000, 2500 };
        for (int i = 0; i < prices.Length; i++)
        {
            GamePlayScene.playersManager.BuyPlayer(prices[i]);
            Assert.Equal(1, SaveGame.Load("Player" + (i + 2), 0));
            // Each price sets its own key, Player(i + 2), and leaves the next key unset.
            Assert.Equal(0, SaveGame.Load("Player" + (i + 3), 0));
        }
        Assert.Equal(0, Saved.Score);
    }

    [Fact]
    public void ALockedCharacterCannotBeSelectedNorAnOwnedOneBoughtAgain()
    {
        Saved.Score = 1000;
        Run("shop", "buy 500");
        Assert.Contains("takes no click", Run("buy 500"));
        Assert.Contains("takes no click", Run("select 2"));
        // Only the one purchase of 500 went through. The selection stayed at 0, and Player3 is
        // still not owned.
        Assert.Equal((500, 0, 0), (Saved.Score, Saved.PlayerNo, SaveGame.Load("Player3", 0)));
        Assert.True(Panel("PanelPlayers").activeSelf);
    }

    [Fact]
    public void EachUpgradeDoublesTheCostAndTheButtonHidesAfterTwo()
    {
        Saved.Score = 3000;
        Run("replay", "upgrade", "replay", "upgrade");
        // The numbers fit a first cost of 1000 and a second of 2000, which spend all 3000 and
        // leave a next cost of 4000.
        Assert.Equal((0, 4000, 2), (Saved.Score, Saved.BackUpdateScore, Saved.BackUpdateValue));
        Assert.All(UnityEngine.Object.FindObjectsOfType<ObjectMovment>(), l => Assert.True(l.updatBackGrounds.All(d => d.activeSelf)));
        Run("replay");
        // After two upgrades, a replay hides the upgrade button.
        Assert.False(GamePlayScene.backGroundManager.btnUpdate.activeSelf);
    }

    [Fact]
    public void OnlyASkipFirstSequenceSkipsItsFirstCall()
    {
        AdSequence sequence = new AdSequence();
        // Reading IsFirst changes it: the first read gives true and the second false.
        Assert.Equal((true, false), (sequence.IsFirst, sequence.IsFirst));
        SceneManager.Register("GamePlay", () =>
        {
            GamePlayScene.Build();
            // The rebuilt scene's first ad sequence is set not to skip its first call.
            GamePlayScene.jsonGenerator.GamesList.Adsequence[0].skipFirst = false;
        });
        ForgetAdConfig();
        Run("replay");
        ZalrefenSdk.Instance.ShowSequence(0);
        // The very first ShowSequence(0) then logs an impression.
        Assert.Contains("FB Interstitial ad logged impression.", Log);
    }

    [Fact]
    public void TheHeadStopsAtTheEndOfTheMatch()
    {
        Run("play");
        Runner.parabolaControler.Speed = 5f;
        Run("wait 0.4");
        Assert.False(Runner.parabolaControler.Animation);
        // Checked to three decimal places once the parabola animation has stopped.
        Assert.Equal(0.5f, Runner.followHead.transform.localPosition.y, 3);
        Assert.All(Runner.matchStickParts, p => Assert.False(p.activeSelf));
    }

    [Fact]
    public void APickedStickStaysHiddenOnceTheRunHasEnded()
    {
        HideActivateAgain stick = UnityEngine.Object.FindObjectOfType<HideActivateAgain>();
        stick.Hide();
        GamePlayScene.gameManager.GameOver();
        Run("wait 2.5");
        // Hiding a stick, then 2.5 seconds after the game over, its first child is still inactive.
        Assert.False(stick.transform.GetChild(0).gameObject.activeSelf);
    }
}
