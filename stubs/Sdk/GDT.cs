// Stand-in for the GDT ad network's interstitials: no ad is fetched or drawn. A request loads one
// at once and answers 0; showing one prints so, uses it up and closes it.
using System;

public class GDT
{
    private static GDT s_instance;

    public static GDT instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new GDT();
            }
            return s_instance;
        }
    }

    private bool loaded;

    public void RequestInterstitial(Action<int> callback)
    {
        loaded = true;
        callback(0);
    }

    public bool IsInterstialShowable()
    {
        return loaded;
    }

    public void ShowInterstital(Action closed)
    {
        Console.WriteLine("GDT: interstitial shown");
        loaded = false;
        closed();
    }
}
