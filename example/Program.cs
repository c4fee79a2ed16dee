using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for the game: loads the first scene, turns typed commands into clicks,
/// mouse events and frames, and prints what the screen holds after each.
/// </summary>
public static class Game
{
    public static void Main()
    {
        Start();
        Console.Write(Show());
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Run(line);
            Console.Write(Show());
        }
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        Scenes.Register();
        Engine.quitting = false;
        Engine.Load("StageBoard");
    }

    /// <summary>Runs one command: click PATH, mouse X Y, drag DX DY, key Cancel or wait S.</summary>
    public static void Run(string command)
    {
        string[] w = command.Trim().Split(' ', 2);
        float N(int i) => float.Parse(w[1].Split(' ')[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "click":
                GameObject target = GameObject.Find(w[1]);
                if (target == null) { Engine.log.Add("no active object " + w[1]); return; }
                Engine.Click(target);
                Engine.Frame();
                break;
            case "mouse":
                var at = new Vector2(N(0), N(1));
                Engine.Queue(EventType.mouseDown, at);
                Engine.Queue(EventType.mouseUp, at);
                Engine.Frame();
                break;
            case "drag":
                // The drag spans several frames, so the ball's physics step sees it before the release.
                var p = new Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
                var step = new Vector2(N(0) / 3, N(1) / 3);
                Engine.Queue(EventType.mouseDown, p);
                for (int i = 0; i < 3; i++)
                {
                    p += step;
                    Engine.Queue(EventType.mouseDrag, p, step);
                    Engine.Frame();
                }
                Engine.Queue(EventType.mouseUp, p);
                Engine.Frame();
                Engine.Frame();
                break;
            case "key":
                if (w[1] == "Cancel") Engine.PressCancel();
                Engine.Frame();
                break;
            case "wait":
                for (int i = 0; i < Math.Round(N(0) / Engine.frameTime); i++) Engine.Frame();
                break;
            default:
                Engine.log.Add("unknown command " + command);
                break;
        }
    }

    /// <summary>The scene's name, the active texts that are not empty, the buttons that are not interactable, the sprites, the GUI boxes and the Debug lines.</summary>
    public static string Show()
    {
        var s = new StringBuilder("== " + Application.loadedLevelName + "\n");
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.IsActive() && t.text != ""))
            s.Append(Path(t.transform) + ": " + t.text.Replace("\n", " | ") + "\n");
        foreach (Button b in UnityEngine.Object.FindObjectsOfType<Button>().Where(b => !b.interactable))
            s.Append("locked " + Path(b.transform) + "\n");
        foreach (Image i in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.sprite != null))
            s.Append("sprite " + Path(i.transform) + ": " + i.sprite.name + "\n");
        foreach (string box in Engine.boxes) s.Append("box: " + box + "\n");
        foreach (string line in Engine.log) s.Append("log: " + line + "\n");
        Engine.log.Clear();
        return s.ToString();
    }

    public static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
}
