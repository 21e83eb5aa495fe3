using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host on a fresh save folder, with the logs captured.
/// </summary>
public abstract class Play : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Preferences.Instance.Reset();
        Time.timeScale = 1f;
        Input.held.Clear();
        UnityEngine.Random.InitState(1);
        Console.SetOut(log);
        ForgetAdConfig();
        Host.Start();
    }

    /// <summary>
    /// The ad manager parses its config once for the program; a new one parses it again.
    /// </summary>
    protected static void ForgetAdConfig() => typeof(ZalrefenSdk).GetField("gamesData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

    /// <summary>
    /// No script may have thrown: the engine logs such an exception and goes on, as Unity does.
    /// </summary>
    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", Log);
    }

    protected string Log => log.ToString();

    protected static string Run(params string[] commands) => string.Concat(commands.Select(Host.Run));

    protected static Player Runner => GamePlayScene.players.Single(p => p && p.gameObject.activeInHierarchy);

    protected static GameObject Panel(string name) => GamePlayScene.panels.Single(p => p.name == name);

    /// <summary>
    /// Plays frames until done holds, tapping at the tutorial's pauses when asked; false if the
    /// time runs out first.
    /// </summary>
    protected static bool Until(Func<bool> done, float seconds = 60f, bool tapAtPauses = false)
    {
        for (int i = 0; i < seconds * 60f; i++)
        {
            if (done())
                return true;
            if (tapAtPauses && Time.timeScale == 0f)
                Run("tap");
            SceneManager.Step(1f / 60f);
        }
        return done();
    }

    /// <summary>
    /// The saved level is set, then the scene built again.
    /// </summary>
    protected static void AtLevel(int level)
    {
        Preferences.Instance.Level = level;
        Run("replay");
    }

    protected static GameObject BaseUnder(float x) => GamePlayScene.environmentManager.workingParts
        .First(b => b && Math.Abs(b.transform.position.x - x) < b.GetComponent<PartNumber>().partNumber);

    protected static GameObject NextBase(GameObject part) => GamePlayScene.environmentManager.workingParts
        .Where(b => b && b.transform.position.x > part.transform.position.x).OrderBy(b => b.transform.position.x).First();
}
