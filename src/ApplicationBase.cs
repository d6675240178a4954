/*
 * Generic singleton base for the application entry object; its helpers forward controller
 * registration and event sending to the static MVC hub.
 */
using System;
using UnityEngine;

public abstract class ApplicationBase<T> : Singleton<T> where T : MonoBehaviour
{
    protected ApplicationBase()
    {

    }

    protected void RegisterController(string eventName, Type controllerType)
    {
        MVC.RegisterController(eventName, controllerType);
    }

    protected void SendEvent(string eventName, object args = null)
    {
        MVC.SendEvent(eventName, args);
    }
}
