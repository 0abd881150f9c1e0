using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as the program does: a clean engine with the player's scenes, its own seed and
// PlayerPrefs folder, scene 0 open. What the game logs and the stand-ins print is read back.
public abstract class GameTest : IDisposable
{
    readonly StringWriter said = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        PlayerPrefs.Folder = prefs;
        Console.SetOut(said);
        Scenes.Register(7);
        Host.LoadScene(0);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(prefs))
            Directory.Delete(prefs, true);
    }

    // What was printed since the last call.
    protected string Said()
    {
        string s = said.ToString();
        said.GetStringBuilder().Clear();
        return s;
    }

    protected static void Wait(int frames)
    {
        for (int i = 0; i < frames; i++)
            Host.Frame();
    }

    protected static void Tap()
    {
        Host.Touch();
        Host.Frame();
    }

    protected static void Click(string name)
    {
        Assert.True(Host.Click(name), "no active button " + name);
        Host.Frame();
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        T[] found = UnityEngine.Object.FindObjectsOfType<T>();
        return found.Length > 0 ? found[0] : null;
    }

    protected static string Text(string name)
    {
        return Array.Find(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.name == name).text;
    }

    // Scene 1 after its first frame, with its two opening obstacles.
    protected static GameController Game()
    {
        Host.LoadScene(1);
        Host.Frame();
        return Find<GameController>();
    }

    protected static ObstacleBase Make(GameController gc, int number)
    {
        GameObject prefab = gc.obstaclePrefabs[number - 1];
        return ObstacleBase.CreateObstacle(prefab.name, UnityEngine.Object.Instantiate(prefab), UnityEngine.Object.Instantiate(gc.colorChangePrefabs));
    }

    // Moves the ball there and runs a frame, so that its triggers fire.
    protected static void BallTo(Vector3 position)
    {
        Find<BallController>().transform.position = position;
        Wait(2);
    }
}
