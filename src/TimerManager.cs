using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named delay timers. Each name has at most one pending timer, and adding one with the same
/// name replaces it. Timers count unscaled time, so they still fire while Time.timeScale is 0.
/// The runner object is made on first use.
/// </summary>
public class TimerManager : MonoBehaviour
{
    class DelayTimer
    {
        public float delay;
        public float elapsed;
        public Action<object[]> callback;
    }

    static TimerManager instance;

    readonly Dictionary<string, DelayTimer> timers = new Dictionary<string, DelayTimer>();

    static TimerManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("TimerManager").AddComponent<TimerManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Calls callback (with no arguments) once seconds of unscaled time have passed, unless a
    /// timer with the same name is added first.
    /// </summary>
    public static void AddDelayTimer(string name, float seconds, Action<object[]> callback)
    {
        DelayTimer timer = new DelayTimer();
        timer.delay = seconds;
        timer.callback = callback;
        Instance.timers[name] = timer;
    }

    /// <summary>
    /// Drops the pending timer with that name, if any, so its callback never runs.
    /// </summary>
    public static void RemoveDelayTimer(string name)
    {
        Instance.timers.Remove(name);
    }

    private void Update()
    {
        if (timers.Count == 0)
        {
            return;
        }
        float deltaTime = Time.unscaledDeltaTime;
        // A callback may add or replace timers, so the names are copied first and each timer is
        // removed before its callback runs.
        List<string> names = new List<string>(timers.Keys);
        foreach (string name in names)
        {
            DelayTimer timer;
            if (!timers.TryGetValue(name, out timer))
            {
                continue;
            }
            timer.elapsed += deltaTime;
            if (timer.elapsed >= timer.delay)
            {
                timers.Remove(name);
                if (timer.callback != null)
                {
                    timer.callback(new object[0]);
                }
            }
        }
    }
}
