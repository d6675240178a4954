/*
 * Makes a camp icon show its camp tooltip while pressed. Awake adds an EventTrigger with
 * pointer-down and pointer-up entries. Pressing sends EB_tipDes with the icon's sprite, camp name,
 * description texts and the mouse position, and releasing sends EB_tipDesClose.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 每个图片关联触摸接口
/// </summary>
public class tipTouchBtn : MonoBehaviour {

    /// <summary>
    /// Camp 0 turns both press handlers off.
    /// </summary>
    public int camp;
    void Awake()
    {
        // Awake adds a new EventTrigger each time it runs, and the entries go on the first one
        // GetComponent finds.
        gameObject.AddComponent<EventTrigger>();
        EventTrigger trigger = gameObject.GetComponent<EventTrigger>();
        EventTrigger.Entry entryDown = new EventTrigger.Entry();
        entryDown.eventID = EventTriggerType.PointerDown;
        entryDown.callback.AddListener((data) => { PressDown(); });
        trigger.triggers.Add(entryDown);

        EventTrigger.Entry entryUp = new EventTrigger.Entry();
        entryUp.eventID = EventTriggerType.PointerUp;
        entryUp.callback.AddListener((data) => { PressUp(); });
        trigger.triggers.Add(entryUp);
    }

    /// <summary>
    /// 按下
    /// </summary>
    void PressDown()
    {
        if (camp == 0)
        {
            return;
        }
        TipsArgs args = new TipsArgs
        {
            headImg = new Sprite[] { gameObject.GetComponent<Image>().sprite },
            headTxt = new string[] { DataTools.CampName(camp) },
            desTxt = DataTools.CampDesString(camp),
            desDTxt = DataTools.CampDesDString(camp),
            position = Input.mousePosition
        };
        MVC.SendEvent("EB_tipDes",args);
    }

    /// <summary>
    /// 抬起
    /// </summary>
    void PressUp()
    {
        if (camp == 0)
        {
            return;
        }
        MVC.SendEvent("EB_tipDesClose", null);
    }
}
