// The start: plays Unity's part for the game's scripts. Registers and loads the GamePlay scene, runs
// frames at 60 a second and takes one command a line from standard input; logs go to standard
// output as they happen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using BayatGames.SaveGameFree.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stands in for the engine loop: it loads the scene, steps frames and maps text commands onto
/// calls to the scene's components.
/// </summary>
public static class Host
{
    /// <summary>
    /// Reads until ReadLine returns null at the end of input. A command that throws, such as a bad
    /// number argument, prints one ERROR line, and the loop goes on with the scene as that command
    /// left it.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(Run(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("ERROR " + e.Message);
            }
        }
    }

    public static void Start()
    {
        // The builder must be registered under the same name LoadScene asks for.
        SceneManager.Register("GamePlay", GamePlayScene.Build);
        Load(() => SceneManager.LoadScene("GamePlay"));
    }

    /// <summary>
    /// A scene load, then a second of frames, so that its Start calls and first invokes have run.
    /// </summary>
    static void Load(Action load)
    {
        // Any load or reload is followed by one second of frames before the next command runs.
        load();
        Wait(1f);
    }

    /// <summary>
    /// Unscaled seconds of frames at 60 a second.
    /// </summary>
    public static void Wait(float seconds)
    {
        // Frames are Math.Round(seconds × 60): 1 gives 60 steps, 0.5 gives 30, 0.01 gives 1 and
        // 0.005 gives 0. Each step is a fixed 1/60 s.
        for (int i = 0; i < Math.Round(seconds * 60f); i++)
            SceneManager.Step(1f / 60f);
    }

    /// <summary>
    /// Runs one command line; gives back what it prints besides the logs.
    /// </summary>
    public static string Run(string line)
    {
        // Empty entries are dropped, so repeated spaces do no harm. Only the first two words are
        // read and any further ones are ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // With no second word, a command that parses its argument throws, and Main prints ERROR.
        string argument = words.Length > 1 ? words[1] : "";
        PlayersManager shop = GamePlayScene.playersManager;
        switch (words.Length > 0 ? words[0] : "")
        {
            // Blank lines do nothing and print nothing.
            case "":
                break;
            case "wait":
                Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "play":
                if (!Clickable(GamePlayScene.gameManager.btnTapToPlay))
                    return "the tap-to-play button takes no click\n";
                GamePlayScene.gameManager.TapToGo();
                break;
            case "tap":
                // The input area takes no touches once it is hidden.
                if (GamePlayScene.inputController.gameObject.activeInHierarchy)
                {
                    // The press and the release are sent within the same frame, before any Step.
                    GamePlayScene.inputController.OnPointerDown(true);
                    GamePlayScene.inputController.OnPointerDown(false);
                }
                break;
            case "spin":
                if (!Clickable(GamePlayScene.spinner.btnSpin))
                    return "the spin button takes no click\n";
                GamePlayScene.spinner.Spin();
                break;
            case "replay":
                // Goes through Load, so the reloaded scene gets a second of frames.
                Load(GamePlayScene.gameManager.ReplayGame);
                break;
            case "shop":
                shop.ShowPanelPlayers();
                break;
            case "close":
                shop.HidePanelPlayers();
                break;
            case "buy":
                // BuyPlayer maps 500 to Player2 up to 2500 to Player6; the lock is the buy button.
                int price = int.Parse(argument);
                // A price that is a multiple of 500 picks its button: 1500 gives Player4 and 500
                // gives Player2. A price such as 700 gives null, and the command reports that no
                // click was taken.
                GameObject character = price % 500 == 0 ? ShopButton("Player" + (price / 500 + 1)) : null;
                // Only the Lock child, child 1, is checked. The character button itself is not.
                if (!Clickable(character ? character.transform.GetChild(1).gameObject : null))
                    return "the buy button for " + price + " takes no click\n";
                shop.BuyPlayer(price);
                break;
            case "select":
                // Character numbers start at 0: select 0 looks for Player1.
                int number = int.Parse(argument);
                if (!Clickable(ShopButton("Player" + (number + 1))))
                    return "the button of character " + number + " takes no click\n";
                Load(() => shop.SelectPlayer(number));
                break;
            case "upgrade":
                if (!Clickable(GamePlayScene.backGroundManager.btnUpdate))
                    return "the upgrade button takes no click\n";
                GamePlayScene.backGroundManager.UpdateGame();
                break;
            case "award":
                // Unlike most commands, this one checks no button.
                GamePlayScene.gameManager.GiveAwardOfCoins();
                break;
            case "reward":
                if (!Clickable(GamePlayScene.rewardButton.child))
                    return "the reward button takes no click\n";
                GamePlayScene.rewardButton.btnOnClick();
                break;
            case "toggle":
                // isOn is true only for the word on; any other argument sets it false.
                GamePlayScene.toggle.isOn = argument == "on";
                break;
            case "key":
                // The held keys are cleared first, so a key command with any other word releases
                // them all. Only space and a are recognised.
                Input.held.Clear();
                if (argument == "space")
                    Input.held.Add(KeyCode.Space);
                else if (argument == "a")
                    Input.held.Add(KeyCode.A);
                break;
            case "json":
                GamePlayScene.jsonGenerator.GenerateJson();
                // Unlike the other commands, it returns the generated text itself.
                return GamePlayScene.jsonGenerator.JsonString + "\n";
            case "reset":
                Preferences.Instance.Reset();
                break;
            case "seed":
                // Seeds Unity's Random so that runs can be repeated.
                UnityEngine.Random.InitState(int.Parse(argument));
                break;
            case "show":
                return Show();
            default:
                return "unknown command: " + words[0] + "\n";
        }
        return "";
    }

    /// <summary>
    /// As in Unity, a button takes a click only while it is shown and its Button, where it has
    /// one, is enabled.
    /// </summary>
    static bool Clickable(GameObject button)
    {
        // A null or destroyed object counts as not clickable. An object with no Button counts as
        // clickable whenever it is active in the hierarchy.
        return button && button.activeInHierarchy && (!button.GetComponent<Button>() || button.GetComponent<Button>().enabled);
    }

    /// <summary>
    /// The character's button in the open shop; null when the shop is closed or has no such one.
    /// </summary>
    static GameObject ShopButton(string name)
    {
        // Meant to find only buttons in the open shop, where the Player buttons are shown; if two
        // objects share a name, the first one found is returned.
        return UnityEngine.Object.FindObjectsOfType<CheckUnlockPlayer>().Where(b => b.name == name).Select(b => b.gameObject).FirstOrDefault();
    }

    /// <summary>
    /// The screen as text.
    /// </summary>
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("timeScale " + Time.timeScale);
        // Destroyed panels are skipped by p &&. A scale is printed only when x differs from 1.
        s.AppendLine("panels: " + string.Join(", ", GamePlayScene.panels.Where(p => p && p.activeInHierarchy)
            .Select(p => p.name + (p.transform.localScale.x != 1f ? $" scale {p.transform.localScale.x:0.00}" : ""))));
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            float scale = text.transform.localScale.x;
            // Scale and alpha are added only when they differ from 1 and full opacity.
            s.AppendLine(text.name + ": \"" + text.text + "\"" + (scale != 1f ? $" scale {scale:0.00}" : "") + (text.color.a < 1f ? $" alpha {text.color.a:0.00}" : ""));
        }
        // Ends as the x of the last active runner listed, or 0 if there is none, and sets where
        // the base listing below starts.
        float x = 0f;
        foreach (Player p in GamePlayScene.players.Where(p => p && p.gameObject.activeInHierarchy))
        {
            x = p.transform.position.x;
            s.AppendLine($"{p.name} at {p.transform.position} speed {p.speed:0.00}{(p.running ? " running" : "")}{(p.perfect ? " perfect" : "")}{(p.fever ? " fever" : "")}"
                + $" fill {p.distanceFillImage.fillAmount:0.00} match {p.matchStickParts.Count(m => m.activeSelf)}/{p.matchStickParts.Length}"
                + $" head {p.followHead.transform.localPosition}");
        }
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && (t.name == "Fall" || t.name == "Pieces")))
            s.AppendLine($"{t.name} at {t.position}");
        s.Append("bases ahead:");
        // Lists at most five bases whose x is greater than the runner's x minus 2, nearest first.
        // Child 2 is the Perfect marker, and the tag Last marks the final base.
        foreach (GameObject b in GamePlayScene.environmentManager.workingParts.Where(b => b && b.transform.position.x > x - 2f).OrderBy(b => b.transform.position.x).Take(5))
            s.Append($" x {b.transform.position.x:0.0} y {b.transform.position.y:0.0}{(b.transform.GetChild(2).gameObject.activeSelf ? " perfect" : "")}{(b.tag == "Last" ? " last" : "")};");
        s.AppendLine();
        foreach (ObjectMovment layer in UnityEngine.Object.FindObjectsOfType<ObjectMovment>())
            s.AppendLine($"{layer.transform.parent.name} {layer.name} x {layer.transform.localPosition.x:0.00}{(layer.move ? " moving" : "")} shows "
                + string.Join(" ", layer.updatBackGrounds.Where(d => d.activeSelf).Select(d => d.name + $" scale {d.transform.localScale.x:0.00} alpha {d.GetComponent<SpriteRenderer>().color.a:0.00}")));
        foreach (Camera camera in UnityEngine.Object.FindObjectsOfType<Camera>())
            s.AppendLine($"{camera.name} at {camera.transform.position}");
        foreach (CheckUnlockPlayer button in UnityEngine.Object.FindObjectsOfType<CheckUnlockPlayer>())
            s.AppendLine(button.name + (button.transform.GetChild(1).gameObject.activeSelf ? " locked" : " unlocked"));
        foreach (WheelMover mover in UnityEngine.Object.FindObjectsOfType<WheelMover>())
            s.AppendLine($"{mover.name} angles {mover.transform.eulerAngles}");
        // Saved progress, read from Preferences after the scene objects.
        s.AppendLine($"score {Preferences.Instance.Score} level {Preferences.Instance.Level} speed {Preferences.Instance.Speed:0.00} high score {Preferences.Instance.HighScore}");
        return s.ToString();
    }
}
