/*
 * Plays the game through the host's text commands and single frames, one test per feature, and
 * checks what the scene, the saved Preferences and the captured log show afterwards. Each test
 * starts from the fresh scene and save folder that Play's constructor prepares. Time is driven
 * either by "wait" commands or by Until, which steps 1/60-second frames until a condition holds.
 * Many checks reach objects by child index on the track's bases and the runner, so those child
 * orders are fixed by these tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test for each thing the game does, played through the host's scene and commands.
/// </summary>
public class GameTests : Play
{
    /// <summary>
    /// The bases that make up the track; the first test shows 20 of them right after start.
    /// </summary>
    static List<GameObject> Track => GamePlayScene.environmentManager.workingParts;

    /// <summary>
    /// Takes the last match, so where several labels share a name (a clone of a prefab, for
    /// instance), the one FindObjectsOfType lists last is read.
    /// </summary>
    static Text Label(string name) => Object.FindObjectsOfType<Text>().Last(t => t.name == name);

    /// <summary>
    /// The "show" command returns lines of the form name: "value", which is why the labels are
    /// matched with their quotes.
    /// </summary>
    [Fact]
    public void StartShowsTapToPlayOverTheBuiltTrack()
    {
        string screen = Run("show");
        Assert.Contains("txtLevelInitial: \"0\"", screen);
        Assert.Contains("txtLevelFinal: \"1\"", screen);
        Assert.Contains("txtScore: \"0\"", screen);
        Assert.True(Panel("TapToPlay").activeSelf);
        Assert.False(Panel("BlackScreen").activeSelf);
        Assert.Equal(20, Track.Count);
        Assert.Equal(new[] { true, false, false, false, false, false }, GamePlayScene.players.Select(p => p.gameObject.activeSelf));
        Assert.Equal(4f, Preferences.Instance.Speed);
        Assert.Equal(100, Preferences.Instance.LevelStartDistance);
        Transform tapText = GamePlayScene.gameManager.tapToPlayText.transform;
        float scale = tapText.localScale.x;
        // A changed scale after 0.1 s shows that the tap text is animated while it waits for the
        // first tap.
        Run("wait 0.1");
        Assert.NotEqual(scale, tapText.localScale.x);
    }

    [Fact]
    public void RunMovesTheRunnerTheLayersAndTheCameras()
    {
        // Speed starts at 4, so 2 s of running gives x = 8. The ranges check the runner, its
        // distance text and bar, the "Mid" layer moving the other way by the same 8 units, and a
        // camera that stays on the runner's x.
        Run("play", "wait 2");
        Assert.InRange(Runner.transform.position.x, 7.9f, 8.1f);
        Assert.Equal("8m", Runner.txtDistance.text);
        Assert.InRange(Runner.distanceFillImage.fillAmount, 0.079f, 0.081f);
        Assert.InRange(Object.FindObjectsOfType<ObjectMovment>().Single(l => l.name == "Mid").transform.localPosition.x, -8.1f, -7.9f);
        Assert.InRange(Object.FindObjectOfType<CameraFollow>().transform.position.x, 10f, 13f);
        Assert.Equal(Runner.transform.position.x, Object.FindObjectOfType<CameraController>().transform.position.x);
    }

    [Fact]
    public void BasesFarBehindMoveToTheFrontWithNewHeights()
    {
        // Set before "replay" so the rebuilt scene uses a level long enough that it does not end
        // during the 30 s that are played.
        Preferences.Instance.LevelStartDistance = 1000;
        Run("replay", "play");
        GameObject first = Track[0];
        float front = Track.Max(b => b.transform.position.x);
        // The first base passing every base that was ahead of it at the start means it was moved
        // from behind to the front; tapping at the tutorial's pauses keeps the run going.
        Assert.True(Until(() => first.transform.position.x > front, 30f, tapAtPauses: true));
        Assert.InRange(Runner.transform.position.x, 15f, 20f);
        List<GameObject> ahead = Track.Where(b => b.transform.position.x > Runner.transform.position.x + 3f).OrderBy(b => b.transform.position.x).ToList();
        for (int i = 0; i + 1 < ahead.Count; i++)
        {
            // Heights are rounded because positions are floats. For heights 0 then 1, child 2 of
            // the first base must be active; for 0 then 0, it must be inactive.
            int height = Mathf.RoundToInt(ahead[i].transform.position.y), next = Mathf.RoundToInt(ahead[i + 1].transform.position.y);
            Assert.False(height != 0 && next != 0, "a step is followed by a level base");
            Assert.Equal(height != next, ahead[i].transform.GetChild(2).gameObject.activeSelf);
        }
    }

    [Fact]
    public void TutorialPausesAtAStepUntilATap()
    {
        // A tap made after 1 s, with no step to climb, leaves the runner at height 0.
        Run("play", "wait 1", "tap");
        Assert.Equal(0f, Runner.transform.position.y);
        Assert.True(Until(() => Time.timeScale == 0f, 20f));
        Assert.True(Panel("TutorialHint").activeSelf);
        float x = Runner.transform.position.x, hand = Panel("TutorialHint").transform.GetChild(0).localScale.x;
        // At timeScale 0 the runner's x must not change, but the hand's scale still does, so the
        // hint animates on unscaled time.
        Run("wait 0.5");
        Assert.Equal(x, Runner.transform.position.x);
        Assert.NotEqual(hand, Panel("TutorialHint").transform.GetChild(0).localScale.x);
        float next = NextBase(BaseUnder(x)).transform.position.y;
        Run("tap", "wait 0.3");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Panel("TutorialHint").activeSelf);
        Assert.Equal(next, Runner.transform.position.y);
        Assert.Equal("PERFECT X1", Label("TxtPerfect(Clone)").text);
    }

    [Fact]
    public void TapMovesBaseAndRunnerOneUnitTowardTheNextBase()
    {
        // Level 1 has no tutorial pause: with no tap, a step ends the run there (see
        // NoTapAtAStepEndsTheRun).
        AtLevel(1);
        Run("play");
        // Runner.perfect marks the window where a tap counts; at that moment the next base is
        // exactly one unit higher or lower.
        Assert.True(Until(() => Runner.perfect, 10f));
        GameObject part = BaseUnder(Runner.transform.position.x);
        float target = NextBase(part).transform.position.y;
        Assert.Equal(1f, Math.Abs(target - part.transform.position.y));
        Run("tap", "wait 0.3");
        Assert.Equal(target, part.transform.position.y);
        Assert.Equal(target, Runner.transform.position.y);
    }

    [Fact]
    public void FourPerfectTapsStartAFeverOfFifteenBases()
    {
        // A level of 1000 keeps the house out of reach during the four taps and the fever.
        Preferences.Instance.LevelStartDistance = 1000;
        AtLevel(1);
        Run("play");
        List<string> shown = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            Assert.True(Until(() => Runner.perfect, 10f));
            Run("tap");
            shown.Add(Label("TxtPerfect(Clone)").text);
            // Waiting for perfect to clear makes each tap fall in its own window, so the label
            // counts X1 to X4 and not the same window twice.
            Until(() => !Runner.perfect, 5f);
        }
        Assert.Equal(new[] { "PERFECT X1", "PERFECT X2", "PERFECT X3", "PERFECT X4" }, shown);
        Player runner = Runner;
        Assert.True(runner.fever);
        Assert.InRange(runner.speed, 9f, 9.1f);
        Assert.True(GamePlayScene.inputController.fever);
        Assert.Equal("FEVER", Label("txtFever").text);
        float start = runner.transform.position.x;
        bool blinked = false;
        // Once a frame with the runner's first child hidden has been seen, the |= keeps blinked
        // true, so the wait ends only after a blink and then the end of the fever.
        Assert.True(Until(() => (blinked |= !runner.transform.GetChild(0).gameObject.activeSelf) && !runner.fever, 20f));
        // The bounds are 58.5 and 72, a margin around 15 bases × 4.5 = 67.5.
        Assert.InRange(runner.transform.position.x - start, 13 * 4.5f, 16 * 4.5f);
        Assert.InRange(runner.speed, 4f, 4.1f);
        Assert.True(runner.running);
    }

    [Fact]
    public void SticksScoreAndComeBackAndHeartsRestartTheMatch()
    {
        Run("play");
        // Child 3 of a base is its stick; the first active one beyond x = 3 is one the runner has
        // not reached yet.
        GameObject stick = Track.Select(b => b.transform.GetChild(3).gameObject).First(s => s.activeSelf && s.transform.position.x > 3f);
        // The stick's collider going off marks the pickup.
        Assert.True(Until(() => !stick.GetComponent<BoxCollider2D>().enabled, 30f, tapAtPauses: true));
        Assert.Equal("1", GamePlayScene.levelManager.txtScore.text);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Coin(Clone)");
        Assert.False(stick.transform.GetChild(0).gameObject.activeSelf);
        float hidden = Time.time;
        Assert.True(Until(() => stick.GetComponent<BoxCollider2D>().enabled, 3f, tapAtPauses: true));
        // About 2 s, with up to roughly one frame of 1/60 s late, before the stick and its child 0
        // come back.
        Assert.InRange(Time.time - hidden, 1.99f, 2.02f);
        Assert.True(stick.transform.GetChild(0).gameObject.activeSelf);
        // Child 4 of the ninth base is a heart; its being hidden marks the pickup, after which the
        // whole match is shown again with the head back near the top.
        GameObject heart = Track[8].transform.GetChild(4).gameObject;
        Assert.True(Until(() => !heart.activeSelf, 30f, tapAtPauses: true));
        Assert.All(Runner.matchStickParts, p => Assert.True(p.activeSelf));
        Assert.True(Runner.parabolaControler.Animation);
        Assert.InRange(Runner.followHead.transform.localPosition.y, 1.45f, 1.5f);
    }

    [Fact]
    public void TheHeadBurnsDownTheMatchHidingThePartsItTouches()
    {
        // After 3 s the head has burned down to between 1.2 and 1.35, and only the first match
        // part, the one it passed, is hidden.
        Run("play", "wait 3");
        Assert.True(Runner.parabolaControler.Animation);
        Assert.InRange(Runner.followHead.transform.localPosition.y, 1.2f, 1.35f);
        Assert.False(Runner.matchStickParts[0].activeSelf);
        Assert.True(Runner.matchStickParts[1].activeSelf);
    }

    [Theory]
    [InlineData(1, "Pieces")]
    [InlineData(5, "Fall")]
    public void NoTapAtAStepEndsTheRun(int seed, string pieces)
    {
        // The seed picks which way the runner dies, leaving either a "Pieces" or a "Fall" object
        // at the root.
        UnityEngine.Random.InitState(seed);
        AtLevel(1);
        Run("play");
        // Unity's null check on a destroyed object: the wait ends when players[0] has been
        // destroyed.
        Assert.True(Until(() => !GamePlayScene.players[0], 20f));
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == pieces && t.parent == null);
        // Until(1.95) runs 117 frames and the next one 6 more, so the panel must appear between
        // about 1.95 s and 2.05 s after the death.
        Assert.False(Until(() => Panel("PanelGameOver").activeSelf, 1.95f));
        Assert.True(Until(() => Panel("PanelGameOver").activeSelf, 0.1f));
        string distance = Label("txtCurrentDistance").text;
        // On a fresh save the first distance becomes the high score, hence NEW RECORD.
        Assert.Equal(Preferences.Instance.HighScore + "m", distance);
        Assert.Equal("NEW RECORD", Label("txtHighDistance").text);
        Assert.Contains("GameAnalytics.NewProgressionEvent Fail \"Level Failed 1\"", Log);
    }

    [Fact]
    public void ReachingTheHouseCompletesTheLevelAndTheWheelPays()
    {
        Run("play");
        Assert.True(Until(() => Runner.celebrateParticles.activeSelf, 60f, tapAtPauses: true));
        // The house stands at the x of the single base tagged "Last".
        Assert.Equal(Track.Single(b => b && b.tag == "Last").transform.position.x, Object.FindObjectOfType<Handi>().transform.position.x);
        Assert.False(Panel("SpinWindow").activeSelf);
        Assert.True(Until(() => Panel("SpinWindow").activeSelf, 1.6f));
        // After level 0 is completed, the level is 1, speed goes from 4 to 4.2, and the start
        // distance goes from 100 to 110.
        Assert.Equal((1, 4.2f, 110, 1, 0.05f, 0), (Preferences.Instance.Level, Preferences.Instance.Speed, Preferences.Instance.LevelStartDistance,
            Preferences.Instance.BackGroundCount, Preferences.Instance.PerfectXValue, Preferences.Instance.BasePartSetValue));
        int score = Preferences.Instance.Score;
        Run("spin");
        Assert.True(Until(() => Panel("PanelLevelComplete").activeSelf, 30f));
        // The wheel's arrow shows the amount it stopped on, which must be one of the seven prizes
        // and is added to the score.
        int won = int.Parse(GamePlayScene.spinner.arrow.windScore.text);
        Assert.Contains(won.ToString(), new[] { "10", "50", "75", "100", "200", "300", "500" });
        Assert.Equal(score + won, Preferences.Instance.Score);
        Assert.Contains("GameAnalytics.NewProgressionEvent Complete \"Level Completed 1\"", Log);
    }

    [Fact]
    public void ReplayBuildsTheSceneWithTheSavedValues()
    {
        // Written before "replay" so the rebuilt scene reads them from Preferences.
        Preferences.Instance.Level = 3;
        Preferences.Instance.Score = 42;
        Preferences.Instance.Speed = 6f;
        string screen = Run("replay", "show");
        Assert.Contains("txtLevelInitial: \"3\"", screen);
        Assert.Contains("txtLevelFinal: \"4\"", screen);
        Assert.Contains("txtScore: \"42\"", screen);
        Assert.Equal(6f, Runner.speed);
    }

    [Fact]
    public void TheShopSellsAndSelectsCharacters()
    {
        Preferences.Instance.Score = 500;
        // 500 exactly buys Player2: it is saved as 1, its child 1 is hidden and the score drops to
        // 0.
        Run("shop", "buy 500");
        Assert.Equal(1, SaveGame.Load("Player2", 0));
        Assert.False(Named("Player2").transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(0, Preferences.Instance.Score);
        // With a score of 0 a 1000 purchase fails: the score icon is animated, and Player3's child
        // 1 stays shown.
        Run("buy 1000", "wait 0.3");
        Assert.NotEqual(1f, Panel("ScoreIcon").transform.localScale.x);
        Assert.True(Named("Player3").transform.GetChild(1).gameObject.activeSelf);
        Run("close");
        Assert.True(Panel("TapToPlay").activeSelf);
        Run("shop", "select 1");
        Assert.Equal(1, Preferences.Instance.PlayerNo);
        Assert.Same(GamePlayScene.players[1], Runner);
    }

    /// <summary>
    /// Single throws if the name is missing or used more than once.
    /// </summary>
    static GameObject Named(string name) => Object.FindObjectsOfType<Transform>().Single(t => t.name == name).gameObject;

    [Fact]
    public void AnUpgradeTakesItsCostAndFadesInTheNextDecorations()
    {
        Preferences.Instance.Score = 1500;
        // 1500 pays the 1000 upgrade, leaving 500, and the next upgrade costs 2000.
        Run("replay", "upgrade", "wait 0.05");
        Assert.Equal((500, 2000), (Preferences.Instance.Score, Preferences.Instance.BackUpdateScore));
        List<GameObject> shown = Object.FindObjectsOfType<ObjectMovment>().Select(l => l.updatBackGrounds[0]).ToList();
        Assert.Equal(3, shown.Count);
        // One decoration for each of the three moving layers, shown but still almost transparent
        // 0.05 s in.
        Assert.All(shown, d => Assert.True(d.activeSelf && d.GetComponent<SpriteRenderer>().color.a < 0.1f));
        Run("wait 3.1");
        Assert.All(shown, d => Assert.Equal((1f, 1f), (d.GetComponent<SpriteRenderer>().color.a, d.transform.localScale.x)));
        // 500 does not cover the 2000 upgrade, so nothing changes.
        Run("upgrade");
        Assert.Equal((500, 2000, 1), (Preferences.Instance.Score, Preferences.Instance.BackUpdateScore, Preferences.Instance.BackUpdateValue));
    }

    [Fact]
    public void AnAwardCountsFiveHundredIntoTheScore()
    {
        Run("award", "wait 1");
        // After 1 s about 20 of the 500 have been counted in; by 31 s all of them have.
        Assert.InRange(Preferences.Instance.Score, 19, 21);
        Run("wait 30");
        Assert.Equal(500, Preferences.Instance.Score);
    }

    [Fact]
    public void ARewardedVideoRewardsTheButtonThatAsked()
    {
        GameObject button = GamePlayScene.rewardButton.child;
        Assert.True(button.activeSelf);
        // The button's child is hidden while the reward is given and shown again 0.1 s later.
        Run("reward");
        Assert.Contains("Doubling coins DOUBLECOINS", Log);
        Assert.False(button.activeSelf);
        Run("wait 0.1");
        Assert.True(button.activeSelf);
    }

    [Fact]
    public void TheFirstGameOverShowsNoInterstitialAndTheNextOneAcrossAReplayDoes()
    {
        // Split gives one more piece than there are matches, hence the −1.
        int Impressions() => Log.Split("FB Interstitial ad logged impression.").Length - 1;
        AtLevel(1);
        Run("play");
        Assert.True(Until(() => Panel("PanelGameOver").activeSelf, 25f));
        Assert.Equal(0, Impressions());
        // The count carries across the rebuilt scene, so the second game over shows the first
        // interstitial.
        Run("replay", "play");
        Assert.True(Until(() => Panel("PanelGameOver").activeSelf, 25f));
        Assert.Equal(1, Impressions());
        ZalrefenSdk.Instance.ShowSequence(0);
        Assert.Contains("FB Ad not loaded", Log);
    }

    [Fact]
    public void TheNativeAdPanelShowsTheLoadedAd()
    {
        Assert.True(Panel("NativeAdPanel").activeSelf);
        foreach (string text in new[] { "txtAdvertiser", "txtSocialContext", "txtBody", "txtSponsored", "txtCallToAction" })
            Assert.NotEqual("", Label(text).text);
    }

    [Fact]
    public void AnalyticsSendGameStartAfterFourTenths()
    {
        // Split gives one more piece than there are matches; only the difference is compared, so
        // the offset cancels out.
        int Starts() => Log.Split("\"Game Start\"").Length;
        int before = Starts();
        SceneManager.LoadScene("GamePlay");
        // No start event is logged by 0.35 s; one is logged by 0.45 s.
        Host.Wait(0.35f);
        Assert.Equal(before, Starts());
        Host.Wait(0.1f);
        Assert.Equal(before + 1, Starts());
    }

    [Fact]
    public void TheToggleSwitchesMenuAndPanel()
    {
        Run("toggle on");
        Assert.Equal((true, false), (Panel("Menu").activeSelf, Panel("Panel").activeSelf));
        Run("toggle off");
        Assert.Equal((false, true), (Panel("Menu").activeSelf, Panel("Panel").activeSelf));
    }

    [Fact]
    public void SpaceSlowsTimeAndAPutsItBack()
    {
        // Space sets timeScale to 0.2, and "a" brings it back to 1.
        Run("key space", "wait 0.1");
        Assert.Equal(0.2f, Time.timeScale);
        Run("key a", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheAdConfigIsWrittenAsJsonOnlyWithData()
    {
        // Expected output of the "json" command: one ad sequence and one bundle id, followed by a
        // newline.
        Assert.Equal("{\"Adsequence\":[{\"adSequence\":[0],\"skipFirst\":true}],\"AllBundleIds\":[\"com.example.game\"]}\n", Run("json"));
        JsonGenerator generator = GamePlayScene.jsonGenerator;
        generator.GamesList.AllBundleIds = new string[0];
        generator.GenerateJson();
        Assert.Contains("NO Data in the Inspector window", Log);
        Assert.StartsWith("{\"Adsequence\"", generator.JsonString);
        Assert.Equal("abc", generator.FetchJson());
    }

    [Fact]
    public void ValuesLastBetweenRunsUntilAReset()
    {
        // Starts the host assembly as a separate process and sends it the commands on standard
        // input. The child inherits PERSISTENT_DATA_PATH, so all the runs in this test share this
        // test's save folder.
        string RunHost(string input)
        {
            Process host = Process.Start(new ProcessStartInfo("dotnet", typeof(Host).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true });
            host.StandardInput.Write(input);
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
        // 26 s is enough for the whole 500 award to be counted and saved before the process ends.
        RunHost("award\nwait 26\n");
        Assert.Contains("score 500 level 0 speed 4.00", RunHost("show\n"));
        // Right after a reset even the speed shows 0; the next fresh run shows the default of 4
        // again.
        Assert.Contains("score 0 level 0 speed 0.00", RunHost("reset\nshow\n"));
        Assert.Contains("score 0 level 0 speed 4.00", RunHost("show\n"));
    }

    [Fact]
    public void TheWheelMoverTurnsEachFrame()
    {
        Transform sun = Object.FindObjectOfType<WheelMover>().transform;
        float angle = sun.eulerAngles.z;
        Run("wait 0.1");
        // 6 degrees in 0.1 s, wrapped at 360 and compared to 2 decimals.
        Assert.Equal((angle + 6f) % 360f, sun.eulerAngles.z, 2);
    }
}
