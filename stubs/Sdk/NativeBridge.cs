// Stand-in for the phone's native side (store, leaderboard, sharing): nothing leaves the program;
// each call prints what the phone was asked to do, with its arguments.
using System;

public class NativeBridge
{
    private static NativeBridge s_instance;

    public static NativeBridge instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new NativeBridge();
            }
            return s_instance;
        }
    }

    public void RateApp(string appId)
    {
        Ask("rate app \"" + appId + "\"");
    }

    public void MoreGames(string url)
    {
        Ask("more games " + url);
    }

    public void ShowLeaderboard(string leaderboard)
    {
        Ask("show leaderboard " + leaderboard);
    }

    public void SubmitScore(int score, string leaderboard)
    {
        Ask("submit score " + score + " to " + leaderboard);
    }

    public void ShareImageAndText(string imagePath, string text)
    {
        Ask("share " + imagePath + " with \"" + text + "\"");
    }

    public void OpenAppInStore(string appId)
    {
        Ask("open app " + appId + " in the store");
    }

    private void Ask(string what)
    {
        Console.WriteLine("NativeBridge: " + what);
    }
}
