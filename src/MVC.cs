/*
 * Runs a name-based event hub: models and views are kept by their Name, controllers by event name.
 * SendEvent first makes and runs a new controller for the event, if one is registered, then calls
 * HandleEvent on each registered view whose AttentionEvents holds that name. A view fills
 * AttentionEvents in RegisterEvents, which RegisterView calls before storing it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hub behind Model, View and Controller: models and views are kept by name, controllers by
/// the event that runs them. SendEvent runs the event's controller, then every view attending it.
/// </summary>
public static class MVC
{
    public static Dictionary<string, Model> Models = new Dictionary<string, Model>();
    public static Dictionary<string, View> Views = new Dictionary<string, View>();
    public static Dictionary<string, Type> CommandMap = new Dictionary<string, Type>();

    public static void RegisterModel(Model model)
    {
        // A model with the same Name replaces the earlier one without notice.
        Models[model.Name] = model;
    }

    public static void RegisterView(View view)
    {
        // Registering the same view twice does nothing; another view with that Name is dropped
        // from the table so the new one takes its place.
        if (Views.ContainsKey(view.Name))
        {
            if (Views[view.Name] == view)
            {
                return;
            }
            Views.Remove(view.Name);
        }
        view.RegisterEvents();
        Views.Add(view.Name, view);
    }

    public static void UnRegisterView(View view)
    {
        // Only the view stored under that Name is removed, so a replaced view cannot remove its
        // successor.
        if (Views.ContainsKey(view.Name) && Views[view.Name] == view)
        {
            view.UnRegisterEvents();
            Views.Remove(view.Name);
        }
    }

    public static void RegisterController(string eventName, Type controllerType)
    {
        CommandMap[eventName] = controllerType;
    }

    public static T GetModel<T>() where T : Model
    {
        // Returns the first model that is a T, or null when none is.
        foreach (Model model in Models.Values)
        {
            if (model is T)
            {
                return (T)model;
            }
        }
        return null;
    }

    public static T GetView<T>() where T : View
    {
        foreach (View view in Views.Values)
        {
            if (view is T)
            {
                return (T)view;
            }
        }
        return null;
    }

    public static void SendEvent(string eventName, object data = null)
    {
        if (CommandMap.ContainsKey(eventName))
        {
            // Each send makes a fresh controller, so no state carries between events.
            Controller controller = (Controller)Activator.CreateInstance(CommandMap[eventName]);
            controller.Execute(data);
        }
        // Iterates a copy, so a handler may register or unregister views during the loop.
        foreach (View view in new List<View>(Views.Values))
        {
            if (view != null && view.AttentionEvents.Contains(eventName))
            {
                view.HandleEvent(eventName, data);
            }
        }
    }
}
