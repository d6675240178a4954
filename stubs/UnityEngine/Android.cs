// Stand-in for the Android platform and billing SDK reached through AndroidJavaClass/AndroidJavaObject: every call answers unpaid; no purchase completes.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        /// <summary>Does nothing and says so: no payment, no SDK screen, no report leaves this machine.</summary>
        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[Android SDK stand-in] " + className + "." + methodName + ": nothing done (no device, unpaid)");
        }

        /// <summary>Queries answer as an unpaid player would see them (false, 0, null); the clock answers the system time in milliseconds.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            if (methodName == "getSysTime" && typeof(T) == typeof(long))
                return (T)(object)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            return default(T);
        }
        public T Get<T>(string fieldName) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
