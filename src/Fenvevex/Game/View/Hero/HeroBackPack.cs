/*
 * Handles the hero backpack's messages. Opening creates or reshows the panel and starts a data
 * request. The reply fills the list and count, and keeps the rows for filtering. An item click
 * opens the hero detail view, an integer message filters the kept rows by camp, and the back
 * message destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Fenvevex.Game.Controller.Hero;
using Fenvevex.Game.Data;
using Fenvevex.Game.Entity;
using Fenvevex.Game.Key;
using Fenvevex.Game.Key.Data;
using Fenvevex.Game.Msg;
using Fenvevex.Game.Msg.Hero;
using Fenvevex.Game.MsgKey;
using Fenvevex.Game.Service;
using Fenvevex.Game.SqlEntity;
using Fenvevex.Game.StaticEntity;
using Fenvevex.Game.UI;
using Fenvevex.Game.UI.Hero;
using Fenvevex.Game.UIEntity;
using UnityEngine.UI;


namespace Fenvevex.Game.View.Hero
{
    /// <summary>
    /// 英雄背包
    /// </summary>
	public class HeroBackPack:BaseView
    {
        private UIHeroBackPack UI;

        /// <summary>
        /// Last full hero list from the data reply; filtering reads it, so it must be set first.
        /// </summary>
        private List<DBHero> data;

        public override void ResMsg(string msgKey, MsgEntity entity = null)
        {
          switch (msgKey)
            {
                case ComKey.BACK_MAIN_MSG_KEY:
                    // Unity's bool test on a component is false for destroyed objects too.
                    if (UI)
                    {
                        BaseGame<LoadPrefabs>.Instance.DestoryGameObject(UI.gameObject);
                        UI = null;
                    }
                    // The leader screen event is sent even when no panel exists.
                    MVC.SendEvent("E_OpenLeader", null);   
                    break;
                case HeroMsgKey.HERO_OPEN_BACKPACK:
                    if (UI)
                    {
                        UI.gameObject.SetActive(true);
                    }
                    else
                    {
                        GameObject obj = BaseGame<LoadPrefabs>.Instance.LoadGameObject(UIKey.HeroUIKey.UI_HERO_BACKPACK);
                        obj.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
                        obj.transform.localScale = Vector2.one;
                        obj.transform.localPosition = Vector3.zero;
                        // Zero offsets make the panel fill its anchors under the object tagged
                        // "UI".
                        obj.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                        obj.GetComponent<RectTransform>().offsetMin = new Vector2(0,0);
                        UI = obj.GetComponent<UIHeroBackPack>();
                      
                    }
                    // Tab 1 is selected before the data request is sent.
                    UI.tabs.SetSelect(1);
                    UI.loadData();
                    break;
                case HeroMsgKey.LOAD_HERO_DATA_DESC_RES:
                    // The UI work is queued with Loom so it runs on the main thread.
                    Loom.QueueOnMainThread(() =>
                    {
                        HeroMsg msg = (HeroMsg) entity;
                        if (UI!=null && msg != null)
                        {
                            int packnum = BaseGame<PlayerData>.Instance.GetInt(HeroDataKey.BUY_SPEACE_NUM, 0);
                            // Shows "count/capacity", so 12 heroes with capacity 30 reads "12/30";
                            // capacity is 0 when no value is stored.
                            UI.packNum.text = msg.Data.Count + "/" + packnum;
                            data = msg.Data;

                            UI.Data = data;
                        }
                       
                    });

                    break;
                case HeroMsgKey.HERO_ITEM_CLICK:
                    // Guide progress moves on only when the stored flag is the string "true".
                    if (PlayerPrefs.GetString("BeginnerGuide") == "true")
                    {
                        MVC.SendEvent("E_NextGuide", null);   
                    }
                    ItemMsg msg1 = (ItemMsg)entity;
                    GameObject obj1 = PrefabsKey.Load(PrefabsKey.UIHeroDes);
                    obj1.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
                    obj1.transform.localScale = Vector2.one;
                    obj1.transform.localPosition = Vector3.zero;
                    int x1 = Util.Adapt();
                    // Util.Adapt gives a horizontal inset applied to both sides, so x1 = 20
                    // narrows the detail view by 20 on each side.
                    obj1.GetComponent<RectTransform>().offsetMax = new Vector2(-x1, 0);
                    obj1.GetComponent<RectTransform>().offsetMin = new Vector2(x1, 0);
                    BackpackArgs args = new BackpackArgs();
                    args.table = 1;
                    // The entity id is cast to int for the event arguments.
                    args.ID = (int)msg1.Entity.Id;
                    MVC.SendEvent("EB_HeroDes", args);

                    break;
                case "":
                    int i = ((MsgIntEntity) entity).Value;
                    // Value 0 shows all kept rows; any other value keeps only heroes whose static
                    // HeroCamp equals it, so 2 keeps camp 2.
                    if (i == 0)
                    {
                        UI.Data = data;
                    }
                    else
                    {
                        List<DBHero> data2 = new List<DBHero>();
                        for (int j = 0; j < data.Count; j++)
                        {
                           StaticHero hero = BaseGame<HeroController>.Instance.GetStaticHero(data[j].TableID);
                            if (hero.HeroCamp == i)
                            {
                                data2.Add(data[j]);
                            }
                        }
                        UI.Data = data2;
                    }
                    break;
                default:

                    break;
            }
        }
    }
    
}
