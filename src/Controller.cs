/*
 * Abstract command base: each subclass implements Execute, and the protected helpers pass model,
 * view and controller registration and lookup through to the static MVC hub.
 */
using System;
using UnityEngine;

public abstract class Controller
{
    /// <summary>
    /// 必须覆写的接口
    /// </summary>
    /// <param name="data">传递的参数</param>
    public abstract void Execute(object data);

    protected Controller()
    {

    }

    protected T GetModel<T>() where T : Model
    {
        // The as-cast yields null when the object returned is not a T.
        return MVC.GetModel<T>() as T;
    }

    protected T GetView<T>() where T : View
    {
        return MVC.GetView<T>() as T;
    }

    protected void RegisterModel(Model model)
    {
        MVC.RegisterModel(model);
    }

    protected void RegisterView(View view)
    {
        MVC.RegisterView(view);
    }

    protected void RegisterController(string eventName, Type controllerType)
    {
        MVC.RegisterController(eventName, controllerType);
    }
}
