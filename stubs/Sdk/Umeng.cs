// Stand-in for the Umeng analytics service: nothing is sent; while logging is on, each call prints
// what it was given.
using System;

namespace Umeng
{
    public static class Analytics
    {
        private static bool logEnabled;

        public static void SetLogEnabled(bool enabled)
        {
            logEnabled = enabled;
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Log("start with app key " + appKey + ", channel " + channelId);
        }

        public static void Event(string eventId)
        {
            Log("event " + eventId);
        }

        private static void Log(string text)
        {
            if (logEnabled)
            {
                Console.WriteLine("Umeng: " + text);
            }
        }
    }
}
