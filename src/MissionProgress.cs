/*
 * A view registered as "V_MissionProgress" that keeps mission counters in PlayerPrefs. Each
 * "E_AddMissionProgress" event carries a boxed int mission type and adds 1 to the key "Mission" +
 * type, which counts from 0 when the key is absent. OnDestroy removes the view from MVC.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionProgress : View
{

    private int officeLv;

    public MissionProgress()
        : base()
    {
    }

    public override string Name
    {
        get
        {
            return "V_MissionProgress";
        }
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_AddMissionProgress");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_AddMissionProgress");
    }

    long StartTime;

    int startNum = 0;

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_AddMissionProgress":
                // The event data must be a boxed int, or the cast throws. For example, type 3 with
                // a stored 4 sets "Mission3" to 5.
                int type = (int)data;
                PlayerPrefs.SetInt("Mission" + type.ToString(), PlayerPrefs.GetInt("Mission" + type.ToString()) + 1);
                break;
        }
    }

    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }
}
