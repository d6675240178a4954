/*
 * Static wrappers around Unity's Debug.Log, LogError and LogWarning that print only while
 * EnableLog is true.
 */
using UnityEngine;

public class Debuger {

    /// <summary>
    /// Defaults to false, so nothing prints until code sets it.
    /// </summary>
    public static bool EnableLog = false;

    public static void Log(object message)
    {
        // One-argument overloads pass a null context object.
        Log(message, null);
    }

    public static void Log(object message, Object context)
    {
        if(EnableLog)
        {
            Debug.Log(message, context);
        }
    }

    public static void LogError(object message)
    {
        LogError(message, null);
    }

    public static void LogError(object message, Object context)
    {
        if (EnableLog)
        {
            Debug.LogError(message, context);
        }
    }

    public static void LogWarning(object message)
    {
        LogWarning(message, null);
    }

    public static void LogWarning(object message, Object context)
    {
        if (EnableLog)
        {
            Debug.LogWarning(message, context);
        }
    }
}
