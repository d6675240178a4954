/*
 * Clickable marker for a map object. Init parents it under the object's skeleton root. changeType
 * stores the object's mapObjDes and picks a battle, trade or treasure tip sprite from its
 * eventName. A click routes by the same eventName to a market or seer window event, to the
 * object's monster or player fight display, or to an event named after the building. changeType
 * must receive a non-null argument before any click, because the click reads the stored mapDes.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class touchBtn : MonoBehaviour
{
    private mapObjDes mapDes = null;
    public SpriteRenderer touchImg;
    static Dictionary<string, int> tp;
    void Start()
    {
        // Clicks on this object's UI Button run the same routing as OnMouseDown.
        GetComponent<Button>().onClick.AddListener(() => { OnMouseDown(); });
    }

    public void Init(Transform s)
    {
        // The bone path must exist under s; otherwise Find returns null and reading .transform
        // throws.
        transform.SetParent(s.Find("monsterAnima/SkeletonUtility-Root/root").transform);
    }

    public void changeType(mapObjDes mapObj)
    {
        this.gameObject.SetActive(true);
        // A null argument keeps the earlier mapDes and position; null on the first call throws at
        // the switch.
        if (mapObj != null)
        {
            // Places the marker 1.5 units above the bone it is parented to.
            transform.localPosition = new Vector3(0, 1.5f, 0);
        }
        if (mapObj != null)
        {
            mapDes = mapObj;
        }
        // Event names not listed here leave the current sprite unchanged.
        switch (mapDes.eventName)
        {
            case "monster":
            case "boss":
            case "E_abattoir":
            case "E_foodbuild":
            case "E_goldbuild":
            case "E_mine1build":
            case "E_mine2build":
            case "E_ironbuild":
                touchImg.sprite = Resources.Load("Atlas/MapLevels/tips_ditu_battle", typeof(Sprite)) as Sprite;
                break;
            case "bussness":
            case "E_prophet":
                touchImg.sprite = Resources.Load("Atlas/MapLevels/tips_ditu_buy", typeof(Sprite)) as Sprite;
                break;
            case "treasure":
                touchImg.sprite = Resources.Load("Atlas/MapLevels/tips_ditu_baozang", typeof(Sprite)) as Sprite;
                break;
        }
    }

    void OnMouseDown()
    {
        if (mapDes.eventName == "bussness")
        {
            MVC.SendEvent("E_UIShiChang", 13);//点击类型为"bussness"的关卡后弹跳出 “市场窗口”
        }
        else if (mapDes.eventName == "E_prophet")
        {
            MVC.SendEvent("E_UISeerTemple", null);
            Debug.Log("先知神殿---");
        }
        else if (mapDes.eventName == "boss" || mapDes.eventName == "monster")
        {
            // monster and boss both call monster.showFight on the stored map object.
            mapDes.gameObj.GetComponent<monster>().showFight();
        }
        else if (mapDes.eventName == "treasure")
        {
            // treasure calls player.showFight on the stored map object, not monster.showFight.
            mapDes.gameObj.GetComponent<player>().showFight();
        }
        else if (mapDes.eventName == "E_abattoir" || mapDes.eventName == "E_foodbuild" || mapDes.eventName == "E_goldbuild"
            || mapDes.eventName == "E_mine1build" || mapDes.eventName == "E_mine2build" || mapDes.eventName == "E_ironbuild")
        {
            // Building events are sent under their own event name, with the mapObjDes as the
            // argument.
            MVC.SendEvent(mapDes.eventName, mapDes);
        }
    }

    private bool IsPointerOverUIObject()
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        return results.Count > 0;
    }
}
