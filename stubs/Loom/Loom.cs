// Stand-in for the Loom threading helper: RunAsync runs work on a worker thread, QueueOnMainThread runs actions in the next frame of the player loop, or once the given seconds have passed on its clock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;

public class Loom
{
    private static readonly List<KeyValuePair<float, Action>> queued = new List<KeyValuePair<float, Action>>();
    private static bool initialized;

    public static void Initialize()
    {
        if (initialized) return;
        initialized = true;
        PlayerLoop.BeforeUpdate += RunQueued;
    }

    public static Thread RunAsync(Action work)
    {
        Initialize();
        Thread t = new Thread(() =>
        {
            try { work(); }
            catch (Exception e) { Debug.LogException(e); }
        });
        t.IsBackground = true;
        t.Start();
        return t;
    }

    public static void QueueOnMainThread(Action action)
    {
        QueueOnMainThread(action, 0f);
    }

    public static void QueueOnMainThread(Action action, float time)
    {
        Initialize();
        lock (queued) queued.Add(new KeyValuePair<float, Action>(Time.time + time, action));
    }

    private static void RunQueued()
    {
        Action[] now;
        lock (queued)
        {
            now = queued.Where(q => q.Key <= Time.time).Select(q => q.Value).ToArray();
            queued.RemoveAll(q => q.Key <= Time.time);
        }
        foreach (Action a in now)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
