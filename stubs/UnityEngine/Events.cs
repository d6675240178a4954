// Stand-in for the Unity engine's events (UnityEngine.Events): listeners kept and run for real.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public abstract class UnityEventBase
    {
        /// <summary>The calls saved with the event in a prefab; a copy of the prefab makes them on its own objects.</summary>
        internal readonly List<Delegate> persistent = new List<Delegate>();
        public int GetPersistentEventCount() { return persistent.Count; }
    }

    public abstract class UnityEventOf<TAction> : UnityEventBase where TAction : class
    {
        protected readonly List<TAction> listeners = new List<TAction>();
        public void AddListener(TAction call) { listeners.Add(call); }
        public void RemoveListener(TAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        /// <summary>The saved calls, then the ones added at run time.</summary>
        protected TAction[] Calls() { return persistent.Cast<TAction>().Concat(listeners).ToArray(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventOf<UnityAction>
    {
        public void Invoke() { foreach (UnityAction a in Calls()) a(); }
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventOf<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Calls()) a(arg0); }
    }
    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventOf<UnityAction<T0, T1>>
    {
        public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> a in Calls()) a(arg0, arg1); }
    }
    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventOf<UnityAction<T0, T1, T2>>
    {
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (UnityAction<T0, T1, T2> a in Calls()) a(arg0, arg1, arg2); }
    }
}

namespace UnityEditor.Events
{
    /// <summary>The editor's saving of a call with an event, as a prefab holds it.</summary>
    public static class UnityEventTools
    {
        public static void AddPersistentListener<T0>(UnityEngine.Events.UnityEvent<T0> unityEvent, UnityEngine.Events.UnityAction<T0> call) { unityEvent.persistent.Add(call); }
    }
}
