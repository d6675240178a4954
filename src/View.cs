/*
 * Abstract base for scene views: subclasses supply Name and handle events routed to them by name.
 * Models are fetched and events sent through the MVC hub.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class View : MonoBehaviour
{
    #region key attribute

    //视图名
    private string _Name = null;

    /// <summary>
    /// 视图名
    /// </summary>
    public abstract string Name { get; }

    #endregion


    /// <summary>
    /// 事件处理，派发处全局事件集合
    /// </summary>
    [HideInInspector]
    public List<string> AttentionEvents = new List<string>();

    /// <summary>
    /// 处理事件
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="data"></param>
    public abstract void HandleEvent(string eventName, object data);

    protected View()
    {

    }

    /// <summary>
    /// Reads and writes the private _Name, which is separate from the abstract Name.
    /// </summary>
    public string SetName
    {
        get { return _Name; }
        set { _Name = value; }
    }

    /// <summary>
    /// Empty virtual hooks that subclasses may override.
    /// </summary>
    public virtual void RegisterEvents()
    {
    }

    public virtual void UnRegisterEvents()
    {
    }

    protected T GetModel<T>() where T : Model
    {
        return MVC.GetModel<T>();
    }

    // 通过观察者模式发送事件
    protected void SendEvent(string eventName, object data = null)
    {
        MVC.SendEvent(eventName, data);
    }

}
