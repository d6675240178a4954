/*
 * Drives a shop purchase confirmation panel. InitData stores a purchase kind and a catalog id, and
 * OnClickBuy dispatches to one of three purchases: a diamond-spend purchase, a paid gem pack or a
 * paid card, then calls close. The two paid paths show a loading overlay, call lorrofenUtil.Pay
 * and do all granting inside its callback, so rewards, counters and database rows change only when
 * that callback reports success. Results are reported through MVC events such as EB_NEWTips and
 * EB_ResAndMoneyUpd, and map unlocks and successful payments schedule Rrfresh through Loom after
 * 0.05 seconds. When Gift is 1, the buy button instead closes the dialog after the listener its
 * creator added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIShopAlert : MonoBehaviour
{
    public Button BtnBuy;
    /// <summary>
    /// Catalog id set by InitData; it indexes StoreInfo for diamond purchases and MonthCardInfo in
    /// the paid paths.
    /// </summary>
    int BuyId;//商品id
    /// <summary>
    /// Purchase kind set by InitData: 1 spends diamonds on a StoreInfo item, 2 buys a gem pack and
    /// 3 buys a card; any other value, including the default 0, makes OnClickBuy only close.
    /// </summary>
    int type;

    /// <summary>
    /// Closes the hosting dialog; both Start's listener and OnClickBuy invoke it without a null
    /// check, so it must be assigned before any click.
    /// </summary>
    public Delegate.FuncClose close;
    /// <summary>
    /// Invoked 0.05 seconds later through Loom after a map unlock or a successful payment, so it
    /// must be assigned before those callbacks run.
    /// </summary>
    public Delegate.FuncClose Rrfresh;
    /// <summary>
    /// Set to 1 by a gift item before Start runs; that switches the buy button to a close-only
    /// listener.
    /// </summary>
    public int  Gift;

    /// <summary>
    /// Start runs after the creator has already added its own buy listener, so the close listener
    /// added here fires second and the gift purchase starts before the dialog closes.
    /// </summary>
    void Start()
    {
        if (Gift==1)
        {
            BtnBuy.onClick.AddListener(delegate
            {
                close();
            });
        }
    }
    public void OnClickBuy()
    {
        // The switch only starts a purchase. close is called as soon as the chosen method returns,
        // which for the paid paths is right after Pay is called, not necessarily after its
        // callback.
        switch (type)
        {
            //资源地图
            case 1:
                BuyResAndMap();
                break;
            //宝石
            case 2:
                BuyDim(BuyId);
                break;
            case 3:
                BuyMonthCard(BuyId);
                break;
        }
        close();
    }

    /// <summary>
    /// Must be called before OnClickBuy; the type parameter shadows the field, hence this.type.
    /// </summary>
    public void InitData(int type,int buyId)
    {
        BuyId = buyId;
        this.type = type;
    }
    /// <summary>
    /// 买资源并且买地图
    /// </summary>


    public void BuyResAndMap()
    {
        // Prop lists rewards as entries separated by '_', each in the form 'kind|id|amount'; for
        // kind 0 the third field is a map name instead of an amount.
        StoreInfo a = Singleton<Game>.Instance.StaticData.StoreInfo[BuyId];
        // With too few diamonds only a toast is shown and nothing is deducted, but
        // EB_ResAndMoneyUpd is still sent at the end.
        if (Saver.GetRes("S_Diamond") < a.price)
        {
            ToastArgs b = new ToastArgs();
            b.text = "钻石不足！";
            MVC.SendEvent("EB_NEWTips",b);
        }
        else
        {
            //扣币

            Saver.DeductRes("S_Diamond", a.price);
            string Pro = Singleton<Game>.Instance.StaticData.StoreInfo[BuyId].Prop;
            string[] propss = Pro.Split('_');
            // repeat 0 stores 3 under 'Prop'+BuyId before rewards are granted. Only repeat 1
            // reaches the lorrofenUtil.buy call and the success toast below, and any other value
            // does neither.
            if (Singleton<Game>.Instance.StaticData.StoreInfo[BuyId].repeat==0)//再也不会出现
            {
                PlayerPrefs.SetInt("Prop"+BuyId,3);
            }
            List<UIComItemArgs> item = new List<UIComItemArgs>();
            for (int i = 0; i < propss.Length; i++)
            {
                UIComItemArgs ConItem = new UIComItemArgs();
                string[] props = propss[i].Split('|');
                int type = int.Parse(props[0]);
                int id = int.Parse(props[1]);
                int num = 0;
                int officelv = PlayerPrefs.GetInt("OfficeLv",1);
                // The amount is scaled by (1 + OfficeLv) × 0.1 and rounded up: a base of 100 at
                // the default level 1 gives 100 × 0.2 = 20, and at level 4 gives 50. When the
                // third field is not an integer, as with a map name, TryParse leaves num at 0.
                if (int.TryParse(props[2], out num))
                {
                    num = Mathf.CeilToInt(int.Parse(props[2])*((1 + officelv)*0.1f));
                }
                //把地图打开
                if (type == 0)
                {
                    ToastArgs TipText = new ToastArgs();
                    TipText.text = "成功解锁地图" + DataTools.mapName(props[2]) + "!";
                    MVC.SendEvent("EB_NEWTips", TipText);
                    Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_buy_coin);
                    // Inserts the map name into the map table with nextAnimaPlay set to 1; each
                    // map entry also queues its own Rrfresh call.
                    Singleton<Game>.Instance.Create.InsertIntoSQL3("map", new string[2] { "name", "nextAnimaPlay" }, new string[2] { props[2], "1" });
                    Loom.QueueOnMainThread(delegate
                    {
                        Rrfresh();

                    }, 0.05f);
                }
                else
                {
                    // Resources are granted through E_ReduceResource with the amount negated,
                    // keyed by the resource's englishName; every such request in this file carries
                    // id -1 and an empty eventName.
                    ReduceResourceArgs resArgs = new ReduceResourceArgs()
                    {
                        id = -1,
                        eventName = string.Empty,
                    };
                    ConItem.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[id].picture, typeof(Sprite)) as Sprite;
                    ConItem.btnNum = Saver.scienceNum(num);
                    resArgs.resNum = new Dictionary<string, int>();
                    resArgs.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[id].englishName, -num);
                    MVC.SendEvent("E_ReduceResource", resArgs);
                }
                // Map entries are added too, with neither an icon nor an amount set.
                item.Add(ConItem);
            }
            // The toast carries the reward list built above, so the items are shown only for
            // repeatable entries.
            if (Singleton<Game>.Instance.StaticData.StoreInfo[BuyId].repeat == 1)
            {
                int BuyskuID = Singleton<Game>.Instance.StaticData.StoreInfo[BuyId].id;
                Singleton<Game>.Instance.lorrofenUtil.buy(BuyskuID.ToString(),5, null);
                ToastArgs TipText3 = new ToastArgs()
                {
                    text = "购买成功！",
                    args = item
                };
                Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_buy_coin);
                MVC.SendEvent("EB_NEWTips", TipText3);
            }
        }
        MVC.SendEvent("EB_ResAndMoneyUpd");
    }
    //买宝石礼包
    void BuyDim(int id)
    {
        // Shows a loading overlay under the UITop-tagged object, stretched to fill it by zeroing
        // both RectTransform offsets; the Pay callback destroys the overlay whatever the outcome.
        GameObject LoadPrefab = PrefabsKey.Load(PrefabsKey.UILoadingAlert);
        LoadPrefab.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
        LoadPrefab.transform.localScale = Vector2.one;
        LoadPrefab.transform.localPosition = Vector3.zero;
        LoadPrefab.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        LoadPrefab.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        if (!LoadPrefab.activeSelf)
            LoadPrefab.SetActive(true);
        Singleton<Game>.Instance.lorrofenUtil.Pay(id, 1, (bool state) =>
         {
             Debug.Log("支付完成回掉状态=================="+ state);
             GameObject.Destroy(LoadPrefab);
             if (state)
             {
                 Debug.Log("支付完成回掉成功开始发货==================");
                 // A zero 'howNum_Buy'+id counter marks the first purchase, which adds
                 // FirstPresent: with diamNum 60 and FirstPresent 60 the first buy passes -120 to
                 // DeductRes and later buys pass -60.
                 if (PlayerPrefs.GetInt("howNum_Buy" + id) == 0)
                 {
                     Saver.DeductRes("S_Diamond", -(Singleton<Game>.Instance.StaticData.MonthCardInfo[BuyId].diamNum + Singleton<Game>.Instance.StaticData.MonthCardInfo[BuyId].FirstPresent));
                 }
                 else
                 {
                     Saver.DeductRes("S_Diamond", -(Singleton<Game>.Instance.StaticData.MonthCardInfo[BuyId].diamNum));
                 }
                 List<UIComItemArgs> Item = new List<UIComItemArgs>();
                 // Builds exactly two reward entries: index 0 for gems, with the same
                 // first-purchase total as above, and index 1 for VIP experience.
                 for (int i = 0; i < 2; i++)
                 {
                     UIComItemArgs ConItrem = new UIComItemArgs();
                     switch (i)
                     {
                         case 0:
                             ConItrem.icon = Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
                             if (PlayerPrefs.GetInt("howNum_Buy" + id) == 0)
                             {
                                 ConItrem.btnNum = Saver.scienceNum(Singleton<Game>.Instance.StaticData.MonthCardInfo[BuyId].diamNum + Singleton<Game>.Instance.StaticData.MonthCardInfo[BuyId].FirstPresent);
                             }
                             else
                             {
                                 ConItrem.btnNum = Saver.scienceNum(Singleton<Game>.Instance.StaticData.MonthCardInfo[BuyId].diamNum);
                             }
                             break;
                         case 1:
                             ConItrem.icon = Resources.Load("Atlas/VIP/icon_vipexp", typeof(Sprite)) as Sprite;
                             ConItrem.btnNum = Saver.scienceNum(Singleton<Game>.Instance.StaticData.MonthCardInfo[BuyId].vipExp);
                             break;
                     }
                     Item.Add(ConItrem);
                 }
                 Util.AddVipExp(Singleton<Game>.Instance.StaticData.MonthCardInfo[BuyId].vipExp);
                 ToastArgs Tip = new ToastArgs()
                 {
                     text = "购买成功！",
                     args = Item
                 };
                 MVC.SendEvent("EB_NEWTips", Tip);
                 // The counter is incremented only after the grant and the reward list are built,
                 // so both see the same first-purchase state and FirstPresent goes out once per
                 // id.
                 PlayerPrefs.SetInt("howNum_Buy" + id, (PlayerPrefs.GetInt("howNum_Buy" + id) + 1));
                 // Achievement row ID 11, read from SQLAchi index 10, grows by diamNum alone,
                 // without FirstPresent.
                 int countNum = Singleton<Game>.Instance.StaticData.MonthCardInfo[BuyId].diamNum;
                 //让成就+
                 Singleton<Game>.Instance.Create.ModifySQL("achievement",
                                              new string[] { "num" },
                                              new string[] { (Singleton<Game>.Instance.Create.SQLAchi[10].num + countNum) + "" },
                                              "ID", "=", "" + 11);
                 // The first top-up flag on SQLActivity row ID 1 is written only while it is still
                 // 0.
                 SQLActivity ToP = Singleton<Game>.Instance.Create.SQLActivity[1];
                 if (ToP.isFirstTopUp == 0)
                 {
                     Singleton<Game>.Instance.Create.ModifySQL("SQLActivity", new string[] { "IsFirstTopUp" }, new string[] { "1" }, "ID", "=", "" + 1);
                 }
                 //换刷新时间点再刷新吧
                 Loom.QueueOnMainThread(delegate
                 {
                     Rrfresh();
                 }, 0.05f);
                 //需要刷新VIP界面 并且刷新 扣了金钱需要刷新UI的数据
                 MVC.SendEvent("V_VIP");
                 // Reports the payment with the card's rmb and diamNum plus the game's chanle
                 // value.
                 Singleton<Game>.Instance.lorrofenUtil.CountPay(Singleton<Game>.Instance.StaticData.MonthCardInfo[BuyId].rmb, Singleton<Game>.Instance.StaticData.MonthCardInfo[BuyId].diamNum, Singleton<Game>.Instance.chanle);
                 Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_buy_coin);
                 MVC.SendEvent("EB_ResAndMoneyUpd");
                 Debug.Log("支付完成回掉成功并且更新数据成功==================");
             }
         });
    }

    /// <summary>
    /// Buys one of four cards identified by i (1 to 4). The callback writes the card's flag and
    /// expiry, grants its resource and VIP experience, and updates the achievement and the first
    /// top-up flag.
    /// </summary>
    void BuyMonthCard(int i)
    {
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
        //添加联网购买
        GameObject LoadPrefab = PrefabsKey.Load(PrefabsKey.UILoadingAlert);
        // Here the overlay goes under MidUI rather than BuyDim's UITop, and it is not explicitly
        // activated.
        LoadPrefab.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
        LoadPrefab.transform.localScale = Vector2.one;
        LoadPrefab.transform.localPosition = Vector3.zero;
        LoadPrefab.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        LoadPrefab.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        Singleton<Game>.Instance.lorrofenUtil.Pay(i, 1,(bool state)=> 
        {
            GameObject.Destroy(LoadPrefab);
            if(state)
            {
                // Purchases are counted only for ids other than 1 and 2. For cards 1 and 2 the
                // stored counter is left as it is, so their branch below depends on the value
                // already saved; the default of 0 takes the else branch.
                if (i != 1 && i != 2)
                {
                    PlayerPrefs.SetInt("howNum_Buy" + i, PlayerPrefs.GetInt("howNum_Buy" + i, 0) + 1);
                }
                switch (i)
                {
                    case 1:
                        PlayerPrefs.SetInt("MonthCard", 3);
                        // The expiry is stored as a string: the current GameResourcesTime plus
                        // 2592000.
                        PlayerPrefs.SetString("updateTime", (Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + 2592000) + "");
                        break;
                    case 2:
                        PlayerPrefs.SetInt("SmallMonthCard", 3);
                        PlayerPrefs.SetString("smallUpdateTime", (Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + 2592000) + "");
                        break;
                    case 3://英雄月卡
                        PlayerPrefs.SetInt("ZhaoHuanMonth", 3);
                        PlayerPrefs.SetString("ZhaoHuanUpdateTime", (Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + 2592000) + "");
                        break;
                    case 4://英魂月卡
                        PlayerPrefs.SetInt("YingHunMonth", 3);
                        PlayerPrefs.SetString("YingHunUpdateTime", (Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + 2592000) + "");
                        break;
                }
                // A count of exactly 1 marks the first counted purchase, so FirstPresent is added
                // to both the achievement and the grant: diamNum 300 with FirstPresent 100 gives a
                // CountNum of 400.
                if (PlayerPrefs.GetInt("howNum_Buy" + i,0) == 1)
                {
                    //让成就+
                    Singleton<Game>.Instance.Create.ModifySQL("achievement",
                        new string[] { "num" },
                        new string[] { (Singleton<Game>.Instance.Create.SQLAchi[10].num + Singleton<Game>.Instance.StaticData.MonthCardInfo[i].diamNum +
                        Singleton<Game>.Instance.StaticData.MonthCardInfo[i].FirstPresent) + "" },
                        "ID", "=", "11");
                    ReduceResourceArgs resArgs = new ReduceResourceArgs()
                    {
                        id = -1,
                        eventName = string.Empty,
                    };
                    resArgs.resNum = new Dictionary<string, int>();
                    int CountNum = Singleton<Game>.Instance.StaticData.MonthCardInfo[i].diamNum + Singleton<Game>.Instance.StaticData.MonthCardInfo[i].FirstPresent;
                    // Cards 1 and 2 grant S_Diamond, card 3 S_HighVolume and card 4 S_War4, each
                    // sent negated through E_ReduceResource.
                    switch (i)
                    {
                        case 1:
                            resArgs.resNum.Add("S_Diamond", -CountNum);
                            MVC.SendEvent("E_ReduceResource", resArgs);
                            break;
                        case 2:
                            resArgs.resNum.Add("S_Diamond", -CountNum);
                            MVC.SendEvent("E_ReduceResource", resArgs);
                            break;
                        case 3:
                            resArgs.resNum.Add("S_HighVolume", -CountNum);
                            MVC.SendEvent("E_ReduceResource", resArgs);
                            break;
                        case 4:
                            resArgs.resNum.Add("S_War4", -CountNum);
                            MVC.SendEvent("E_ReduceResource", resArgs);
                            break;
                    }
                    List<UIComItemArgs> item = new List<UIComItemArgs>();
                    // Two reward entries: k 0 shows the card's resource icon with CountNum, and k
                    // 1 shows the VIP experience.
                    for (int k = 0; k < 2; k++)
                    {
                        UIComItemArgs ConItem = new UIComItemArgs();
                        if (k == 0)
                        {
                            switch (i)
                            {
                                case 1:
                                    ConItem.icon = Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
                                    break;
                                case 2:
                                    ConItem.icon = Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
                                    break;
                                case 3:
                                    ConItem.icon = Resources.Load("Atlas/Pub/icon_hero_2", typeof(Sprite)) as Sprite;
                                    break;
                                case 4:
                                    ConItem.icon = Resources.Load("Atlas/Icon/Resources/icon_soul_3", typeof(Sprite)) as Sprite;
                                    break;
                            }
                            ConItem.btnNum = CountNum.ToString();
                        }
                        else
                        {
                            ConItem.icon = Resources.Load("Atlas/VIP/icon_vipexp", typeof(Sprite)) as Sprite;
                            ConItem.btnNum = Singleton<Game>.Instance.StaticData.MonthCardInfo[i].vipExp.ToString();
                        }
                        item.Add(ConItem);
                    }
                    Util.AddVipExp(Singleton<Game>.Instance.StaticData.MonthCardInfo[i].vipExp);
                    ToastArgs TipText = new ToastArgs()
                    {
                        text = "购买成功",
                        args = item
                    };
                    Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_buy_coin);
                    MVC.SendEvent("EB_NEWTips", TipText);
                    //换刷新时间点再刷新吧
                    Loom.QueueOnMainThread(delegate
                    {
                        Rrfresh();
                    }, 0.05f);
                    SQLActivity ToP = Singleton<Game>.Instance.Create.SQLActivity[1];
                    if (ToP.isFirstTopUp == 0)
                    {
                        Singleton<Game>.Instance.Create.ModifySQL("SQLActivity", new string[] { "IsFirstTopUp" }, new string[] { "1" }, "ID", "=", "" + 1);
                    }
                    MVC.SendEvent("E_ShopRedImg");
                }
                else
                {
                    //让成就+
                    Singleton<Game>.Instance.Create.ModifySQL("achievement",
                        new string[] { "num" },
                        new string[] { (Singleton<Game>.Instance.Create.SQLAchi[10].num + Singleton<Game>.Instance.StaticData.MonthCardInfo[i].diamNum) + "" },
                        "ID", "=", "11");
                    // Repeat purchases grant diamNum alone; unlike the first-purchase branch, this
                    // branch also sends V_VIP.
                    ReduceResourceArgs resArgs = new ReduceResourceArgs()
                    {
                        id = -1,
                        eventName = string.Empty,
                    };
                    resArgs.resNum = new Dictionary<string, int>();
                    int CountNum = Singleton<Game>.Instance.StaticData.MonthCardInfo[i].diamNum;
                    switch (i)
                    {
                        case 1:
                            resArgs.resNum.Add("S_Diamond", -CountNum);
                            MVC.SendEvent("E_ReduceResource", resArgs);
                            break;
                        case 2:
                            resArgs.resNum.Add("S_Diamond", -CountNum);
                            MVC.SendEvent("E_ReduceResource", resArgs);
                            break;
                        case 3:
                            resArgs.resNum.Add("S_HighVolume", -CountNum);
                            MVC.SendEvent("E_ReduceResource", resArgs);
                            break;
                        case 4:
                            resArgs.resNum.Add("S_War4", -CountNum);
                            MVC.SendEvent("E_ReduceResource", resArgs);
                            break;
                    }
                    List<UIComItemArgs> item = new List<UIComItemArgs>();
                    for (int k = 0; k < 2; k++)
                    {
                        UIComItemArgs ConItem = new UIComItemArgs();
                        if (k == 0)
                        {
                            switch (i)
                            {
                                case 1:
                                    ConItem.icon = Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
                                    break;
                                case 2:
                                    ConItem.icon = Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
                                    break;
                                case 3:
                                    ConItem.icon = Resources.Load("Atlas/Pub/icon_hero_2", typeof(Sprite)) as Sprite;
                                    break;
                                case 4:
                                    ConItem.icon = Resources.Load("Atlas/Icon/Resources/icon_soul_3", typeof(Sprite)) as Sprite;
                                    break;
                            }
                            ConItem.btnNum = Singleton<Game>.Instance.StaticData.MonthCardInfo[i].diamNum.ToString();
                        }
                        else
                        {
                            ConItem.icon = Resources.Load("Atlas/VIP/icon_vipexp", typeof(Sprite)) as Sprite;
                            ConItem.btnNum = Singleton<Game>.Instance.StaticData.MonthCardInfo[i].vipExp.ToString();
                        }
                        item.Add(ConItem);
                    }
                    Util.AddVipExp(Singleton<Game>.Instance.StaticData.MonthCardInfo[i].vipExp);
                    ToastArgs TipText = new ToastArgs()
                    {
                        text = "购买成功",
                        args = item
                    };

                    SQLActivity ToP = Singleton<Game>.Instance.Create.SQLActivity[1];
                    if (ToP.isFirstTopUp == 0)
                    {
                        Singleton<Game>.Instance.Create.ModifySQL("SQLActivity", new string[] { "IsFirstTopUp" }, new string[] { "1" }, "ID", "=", "" + 1);
                    }
                    Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_buy_coin);
                    MVC.SendEvent("EB_NEWTips", TipText);
                    //换刷新时间点再刷新吧
                    Loom.QueueOnMainThread(delegate
                    {
                        Rrfresh();
                    }, 0.05f);
                    MVC.SendEvent("V_VIP");
                    MVC.SendEvent("E_ShopRedImg");
                }
                // Both branches end with a resource refresh and a payment report whose amount is
                // fixed at 1 and whose price is looked up with BuyId.
                MVC.SendEvent("EB_ResAndMoneyUpd");
                Singleton<Game>.Instance.lorrofenUtil.CountPay(Singleton<Game>.Instance.StaticData.MonthCardInfo[BuyId].rmb, 1, Singleton<Game>.Instance.chanle);
            }
        });
    }
}
