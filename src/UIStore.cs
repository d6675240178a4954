/*
 * Runs the store panel. The "E_UIStore" event toggles it open and closed, and opening loads and
 * orders the item objects in PropRankMap under GroupItem. Buying takes two events. "EB_BuyProp"
 * saves the chosen store ID in PlayerPrefs and opens a confirm popup through "EB_Buy".
 * "EB_BuyPropOK" then carries either a store ID or Consts.ReduceFail. On success BuyProp parses
 * the row's Prop string, grants each part, refreshes the currency text and reloads the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using DG.Tweening;

public class UIStore : View
{
    #region 属性

    /// <summary>
    /// Item objects keyed by store entry. Prop_sorting replaces this with a dictionary built in
    /// descending rank order, and LoadProp reparents the objects in the order it enumerates them.
    /// </summary>
    Dictionary<int, GameObject> PropRankMap = new Dictionary<int, GameObject>();
    public Transform GroupItem;
    public Transform GroupItem1;
    public Text txt_name;
    public Text txt_goldNum;
    public Text txt_diamNum;
    #endregion

    #region 方法

    public override string Name
    {
        get
        {
            return "V_UIStore";
        }
    }

    /// <summary>
    /// 显示道具界面
    /// </summary>
    public void LoadProp()
    {        
        PropRankMap.Clear();
        for (int i = 0; i <= Game.Scene.StaticData.StoreInfo.Count; i++)
        {
            if (i == 0)
                continue;
        }

        Prop_sorting();
        foreach (int rank in PropRankMap.Keys)
        {            
            PropRankMap[rank].GetComponent<Transform>().SetParent(GroupItem);
        }
    }

    void BuyProp(int i)
    {
        // Prop holds parts separated by '_', each of the form "type|id|num". Type 0 unlocks the
        // map named in the third field; any other type credits num of ResourcesInfo[id].
        string props = Game.Scene.StaticData.StoreInfo[i].Prop;
        string[] Props = props.Split('_');

        
        if (Game.Scene.StaticData.StoreInfo[i].repeat == 0)
        {
            PlayerPrefs.SetInt("Prop" + i, 3);
        }

        List<ImageBoxArgs> imageBoxList = new List<ImageBoxArgs>();
       
        for (int p = 0; p < Props.Length; p++)
        {
            string[] prop = Props[p].Split('|');
            int type = int.Parse(prop[0]);
            int id = int.Parse(prop[1]);
            int num = 0;
            // If the third field isn't a number, as for a map name, TryParse leaves num at 0.
            if (int.TryParse(prop[2], out num))
                num = int.Parse(prop[2]);
            if (type == 0)
            {

                TipsArgs args = new TipsArgs()
                {
                    describe = new string[] { "成功解锁地图" + DataTools.mapName(prop[2]) + "!" },
                };
                SendEvent("EB_Tips", args);
                // Adds a map row with the given name and nextAnimaPlay set to "0".
                Game.Scene.Create.InsertIntoSQL3("map", new string[] { "name","nextAnimaPlay"},
                    new string[] { prop[2], "0" });
            }
            else
            {
                ImageBoxArgs imageArgs = new ImageBoxArgs();

                imageArgs.img = Resources.Load("Atlas/" + Game.Scene.StaticData.ResourcesInfo[id].picture, typeof(Sprite)) as Sprite;
                ReduceResourceArgs arg = new ReduceResourceArgs() { id = -1, eventName = "" };
                arg.resNum = new Dictionary<string, int>();
                // The negative amount makes the reduce event credit the resource.
                arg.resNum.Add(Game.Scene.StaticData.ResourcesInfo[id].englishName, -num);
                SendEvent("E_ReduceResource", arg);
                
                
                imageArgs.num = num + "";
                imageBoxList.Add(imageArgs);
            }

        }

        
        // Only repeat 1 shows the combined item tip; map unlocks still showed their own tip above.
        if (Game.Scene.StaticData.StoreInfo[i].repeat == 1)
        {
            //飘字
            TipsArgs args = new TipsArgs()
            {
                describe = new string[] { "购买成功，获得物品" },
                boxList = imageBoxList
            };
            SendEvent("EB_Tips", args);
        }

        // Currency text is refreshed after the grants, and then the list is reloaded.
        txt_goldNum.text = Saver.scienceNum(Saver.GetRes("S_Coins"));
        txt_diamNum.text = Saver.scienceNum(Saver.GetRes("S_Diamond"));

        LoadProp();
    }

    /// <summary>
    /// 在购买物品之前弹出询问是否购买
    /// </summary>
    /// <param name="id"></param>
    private void BuyOkOrNo(int id)
    {
        // The chosen ID is kept in PlayerPrefs under "BuyPropNum", not in the popup arguments.
        PlayerPrefs.SetInt("BuyPropNum", id);

        showWindowsArgs args = new showWindowsArgs();

        args.InputPanel = null;
        args.kind = "道具";
        args.btn = new string[] { "购买" };
        desContent d1 = new desContent();
        d1.content = "\n";
        d1.content += "是否确定购买？";
        d1.content += "\n";
        d1.m_color = new Color32(55, 27, 9, 255);
        args.desText1 = d1;


        SendEvent("EB_Buy", args);


    }

    public void Show()
    {

        LoadProp();
        // Resets the list's local position to the origin each time the panel opens.
        GroupItem.localPosition = Vector2.zero;
        txt_name.text = "商城";

        txt_goldNum.text = Saver.scienceNum(Saver.GetRes("S_Coins"));
        txt_diamNum.text = Saver.scienceNum(Saver.GetRes("S_Diamond"));

        gameObject.SetActive(true);
    }

    public void Hide()
    {

        gameObject.SetActive(false);
    }

    public void OnClickStore()
    {
        SendEvent("E_UIStore");
    }
    public void OnClickHelpInfo()
    {
         SendEvent("E_Help", (int)EnumHelpType.商城);
    }
    public void OnClickGoldPointing()
    {
        SendEvent("E_UIGoldPointing");
    }
    public void OnClickShopVip()
    {
        SendEvent("E_UIShopVip");
    }
    #region MVC

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UIStore");
        AttentionEvents.Add("EB_BuyProp");
        AttentionEvents.Add("EB_BuyPropOK");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UIStore");
        AttentionEvents.Remove("EB_BuyProp");
        AttentionEvents.Remove("EB_BuyPropOK");
    }

    public override void HandleEvent(string eventName, object data)
    {

        switch (eventName)
        {
            case "E_UIStore":
                // The same event both opens and closes the panel, and E_CloseLeader or
                // E_OpenLeader is sent to match. OnClickStore sends this event.
                if (gameObject.activeSelf)
                {
                    Game.Scene.Sound.PlayEffect("sfx_button_close");
                    Hide();
                    SendEvent("E_OpenLeader");
                }
                else
                {
                    Game.Scene.Sound.PlayEffect("sfx_button_down");
                    Show();
                    SendEvent("E_CloseLeader");
                }
                break;
            case "EB_BuyProp":
                BuyOkOrNo((int)data);

                break;
            case "EB_BuyPropOK":
                // data is either a store ID to grant or Consts.ReduceFail, which shows a
                // not-enough-diamonds tip instead.
                int Propnum = (int)data;
                if (Propnum != Consts.ReduceFail)
                {
                    Game.Scene.Sound.PlayEffect("bag_pay_things");
                    BuyProp(Propnum);
                }
                else
                {
                    Game.Scene.Sound.PlayEffect("sfx_button_down");
                    //飘字
                    TipsArgs arg = new TipsArgs()
                    {
                        describe = new string[] { "钻石不足!" },
                    };
                    SendEvent("EB_Tips", arg);
                }

                break;

        }
    }

    #endregion

    #region 排序

    public void Prop_sorting()
    {
        // Every value needs a PropArgs component. OrderByDescending is stable, so items with equal
        // rank keep their previous order.
        PropRankMap = this.PropRankMap.OrderByDescending(pp => pp.Value.GetComponent<PropArgs>().rank).ToDictionary(k => k.Key, v => v.Value);
       
    }

    #endregion

    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }
    #endregion
}
