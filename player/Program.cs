// The start: a console program that does the Unity engine's part for the game's scripts. It opens
// scene 0 and takes typed commands, one a line, until quit or the end of the input:
//   tap          a touch, then one frame
//   wait N       N frames of 1/60 s
//   click NAME   presses the active button with that object name, then one frame
//   show         the scene, its texts, buttons and GUI labels, the ball and the obstacles
// --seed N on the command line seeds Random.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        int seed = Environment.TickCount;
        if (args.Length == 2 && args[0] == "--seed")
            seed = int.Parse(args[1]);
        Scenes.Register(seed);
        Host.LoadScene(0);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            switch (words[0])
            {
                case "quit":
                    return;
                case "tap":
                    Host.Touch();
                    Host.Frame();
                    break;
                case "wait":
                    for (int n = words.Length > 1 ? int.Parse(words[1]) : 1; n > 0; n--)
                        Host.Frame();
                    break;
                case "click":
                    if (words.Length < 2 || !Host.Click(words[1]))
                        Console.WriteLine("no active button " + (words.Length > 1 ? words[1] : ""));
                    Host.Frame();
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("commands: tap, wait N, click NAME, show, quit");
                    break;
            }
        }
    }

    static void Show()
    {
        Console.WriteLine("scene " + Host.scene);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine("text " + text.name + ": " + text.text);
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
            Console.WriteLine("button " + button.name + (button.interactable ? "" : " (not interactable)"));
        foreach (string label in GUI.labels)
            Console.WriteLine("label " + label);
        GameObject ball = GameObject.FindGameObjectWithTag("Ball");
        if (ball != null)
        {
            Color c = ball.GetComponent<SpriteRenderer>().color;
            Console.WriteLine("ball at " + ball.transform.position + " colour " + Array.FindIndex(GameConsts.COLORS, k => k.Equals(c)));
        }
        GameController gc = UnityEngine.Object.FindObjectOfType(typeof(GameController)) as GameController;
        if (gc != null)
            foreach (ObstacleBase ob in gc.obstacles)
            {
                Transform shape = ob.obstacle.transform.GetChild(0);
                Console.WriteLine("obstacle " + ob.obstacle.name + " at " + ob.obstacle.transform.position
                    + " turn " + shape.rotation.eulerAngles.z.ToString("F0") + (ob.obstacle.activeSelf ? "" : " (waiting)"));
            }
    }
}
