// Stand-in for the Loom threading helper: RunAsync runs work on a worker thread, QueueOnMainThread runs actions in the next frame of the player loop.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class Loom
{
    private static readonly List<Action> queued = new List<Action>();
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
        Initialize();
        lock (queued) queued.Add(action);
    }

    private static void RunQueued()
    {
        Action[] now;
        lock (queued) { now = queued.ToArray(); queued.Clear(); }
        foreach (Action a in now)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
