/*
 * Abstract model base: subclasses supply Name, and SendEvent forwards events to the MVC hub.
 */
using UnityEngine;

public abstract class Model
{
    // 必须覆写的接口
    public abstract string Name { get; }

    // 通过观察者模式发送事件
    protected void SendEvent(string eventName, object data = null)
    {
        MVC.SendEvent(eventName, data);
    }
}
