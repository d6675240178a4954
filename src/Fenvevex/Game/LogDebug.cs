/*
 * Wraps Debug.Log behind a switch: Log prints only while LogOpen is true, which is its starting
 * value.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
namespace Fenvevex.Game
{
    public class LogDebug
    {
        private bool logOpen = true;

        public bool LogOpen
        {
            get { return logOpen; }
            set { logOpen = value; }
        }

        public void Log(string log)
        {
            if (logOpen)
                Debug.Log(log);
        }
    }
}
