using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh, as the example does, with PlayerPrefs cleared.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Advertisement.testResult = null;
        Game.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string c in commands) Game.Run(c);
    }

    /// <summary>Loads a stage as its board button does, then runs one frame.</summary>
    protected static void Enter(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    /// <summary>Enters a stage (stage 02, which has no tutorial, by default) and starts its clock.</summary>
    protected static void Playing(string scene = "stage02")
    {
        Enter(scene);
        Run("click Stage/Advert/Play");
    }

    protected static GameObject Find(string path) => GameObject.Find(path);
    protected static string Text(string path) => Find(path).GetComponent<Text>().text;
    protected static Transform Ball => GameObject.FindWithTag("Player").transform;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
}
