using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts named events and runs an action when a trigger's condition is met.
/// </summary>
public class EventTrigger
{
    private class Condition
    {
        public int startCount;
        public int interval;
        public bool repeat;
        public bool save;
        public Action action;
    }

    private Dictionary<string, Condition> conditions = new Dictionary<string, Condition>();
    private Dictionary<string, int> counts = new Dictionary<string, int>();

    private static EventTrigger s_instance;

    public static EventTrigger instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new EventTrigger();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// The action runs on occurrence startCount + interval and, with repeat, on every interval-th
    /// one after it. With save, the count is kept in PlayerPrefs under the trigger's name.
    /// </summary>
    public void SetTriggerCondition(string trigger, int startCount, int interval, bool repeat, bool save, Action action)
    {
        conditions[trigger] = new Condition { startCount = startCount, interval = interval, repeat = repeat, save = save, action = action };
        if (save)
        {
            counts[trigger] = PlayerPrefs.GetInt(trigger, 0);
        }
    }

    public void EventOccurs(string trigger)
    {
        int count;
        counts.TryGetValue(trigger, out count);
        count = count + 1;
        counts[trigger] = count;

        // A trigger with no condition is only counted.
        Condition condition;
        if (!conditions.TryGetValue(trigger, out condition))
        {
            return;
        }
        if (condition.save)
        {
            PlayerPrefs.SetInt(trigger, count);
        }

        int sinceStart = count - condition.startCount;
        if (sinceStart > 0 && sinceStart % condition.interval == 0 && (condition.repeat || sinceStart == condition.interval))
        {
            condition.action();
        }
    }
}
