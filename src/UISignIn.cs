/*
 * Runs a monthly daily-reward panel. The rewards for the current month are picked from the static
 * SignInInfo table using the stored "wheel" value. Their pooled item objects are moved into the
 * grid and styled by comparing claimable days with claimed days. Claiming credits a resource, a
 * fragment count or a hero fragment count. All progress lives in the PlayerPrefs keys "wheel",
 * "dayNum_CanGet" and "SignInGetDay", which ShowItem rereads on every redraw. FixedUpdate counts
 * down to a stored refresh time; when that time is reached it moves the time a day ahead, fires
 * the daily refresh events and may roll over to the next month.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Text;
using DG.Tweening;

public class UISignIn : View
{
    #region 属性
    /// <summary>
    /// Absolute time, in seconds on the same clock as Game.Scene.ResourcesTime.GameResourcesTime,
    /// of the next daily refresh. Start loads it from PlayerPrefs, and FixedUpdate moves it ahead
    /// by 86400 each time it is reached.
    /// </summary>
    long FixedUndateTime;
    public GameObject prefabs;
    public Transform grid;
    public Text SignInNum;
    public Button btn_Sign;
    public Text txt_Coin;
    public Text txt_Diamond;

    /// <summary>
    /// ShowItem reloads this from PlayerPrefs "wheel" (default 1) and compares it with each
    /// SignInInfo row's "start_end" range.
    /// </summary>
    int wheel = 1; //月（当前月）
    
     
    /// <summary>
    /// Holds SignInInfo IDs in table order, so list index i is day i+1 of the month. OnClickSign
    /// indexes this list with the claimed-day count.
    /// </summary>
    List<int> SignInList = new List<int>();   //当月签到的所有内容
    #endregion

    #region 方法

    public override string Name
    {
        get
        {
            return "V_UISignIn";
        }
    }

    /// <summary>
    /// EB_SignIn is the event this view registers for, and HandleEvent answers it with Show.
    /// </summary>
    public void OnClickSignIn()
    {
        SendEvent("EB_SignIn");
    }

    public void OnClickGoldPointing()
    {
        SendEvent("E_UIGoldPointing");
    }

    public void OnClickShopVip()
    {
        SendEvent("E_UIShopVip");
    }

    public void OnClickHelpInfo()
    {
        SendEvent("E_Help", (int)EnumHelpType.礼包);
    }

    void Start()
    {
        // The key must already hold a whole number, because the value is parsed directly with no
        // fallback.
        FixedUndateTime = long.Parse(PlayerPrefs.GetString("FixedUndateTime"));
    }

    public void Show()
    {
        // Items are laid out before the panel becomes active.
        ShowItem();
        
        txt_Coin.text = Saver.scienceNum(Saver.GetRes("S_Coins"));
        txt_Diamond.text = Saver.scienceNum(Saver.GetRes("S_Diamond"));

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        // Each pooled item goes back under GroupItems, keeping its world position. Passing a null
        // imgSignInOk clears its claimed mark, so the item reappears unmarked wherever it is
        // reused.
        foreach (int id in Game.Scene.Create.SignInMaps.Keys)
        {
            Game.Scene.Create.SignInMaps[id].GetComponent<Transform>().SetParent(Game.Scene.Create.GroupItems.transform, true);
            ImageBoxArgs args = new ImageBoxArgs();
            args.imgSignInOk = null;
            Game.Scene.Create.SignInMaps[id].GetComponent<ImageBox>().change(args);

        }
        gameObject.SetActive(false);
    }

    public void ShowItem()
    {
        // Every pooled item is first pulled out of the grid, so items from another month don't
        // stay visible; only the current month's items are moved back in below.
        foreach (int id in Game.Scene.Create.SignInMaps.Keys)
        {
            Game.Scene.Create.SignInMaps[id].GetComponent<Transform>().SetParent(Game.Scene.Create.GroupItems.transform, true);
           
        }
        SignInList.Clear();
        wheel = PlayerPrefs.GetInt("wheel", 1);
        // Caps the claimable-day count at 30. UndateSignIn applies the same cap.
        if (PlayerPrefs.GetInt("dayNum_CanGet", 1) >= 30)
        {
            PlayerPrefs.SetInt("dayNum_CanGet", 30);
        }
        // Reads rows 1 to Count, so table IDs must run consecutively from 1. The range is
        // inclusive: a row with wheel "1_3" is listed in months 1, 2 and 3. The local array named
        // wheel hides the field, which is why the field is written as this.wheel.
        for (int i = 1; i <= Game.Scene.StaticData.SignInInfo.Count; i++ )
        {
            string wheelString = Game.Scene.StaticData.SignInInfo[i].wheel; //月
            string[] wheel = wheelString.Split('_');
            if (this.wheel >= int.Parse(wheel[0]) && this.wheel <= int.Parse(wheel[1])) //如果当前月大于那个月并且小于那个月
            {
                SignInList.Add(i);     //保存这个月中所有东西ID
            }
        }

        for (int i = 0; i < SignInList.Count;i++ )
        {
            int SignInID = SignInList[i];
            int type = Game.Scene.StaticData.SignInInfo[SignInID].type; //资源类型
            int id = Game.Scene.StaticData.SignInInfo[SignInID].tableID;//表格ID
            int Num = Game.Scene.StaticData.SignInInfo[SignInID].num;   //数量
            GameObject SignInOne = Game.Scene.Create.SignInMaps[SignInID];
            
            ImageBoxArgs arg = new ImageBoxArgs();
            // Items are pooled and ShowItem runs again after every claim and refresh. Without this
            // removal, each redraw would stack another click handler. Types other than 1 to 3 get
            // no handler. id and SignInOne are declared inside the loop, so each lambda keeps its
            // own values.
            SignInOne.GetComponent<Button>().onClick.RemoveAllListeners();
            switch (type)
            {
                case 1:
                    SignInOne.GetComponent<Button>().onClick.AddListener(() => { OnClickBackPack_resources(id, SignInOne); });//资源
                    break;
                case 2:
                    SignInOne.GetComponent<Button>().onClick.AddListener(() => { OnClick_HeroDebris(id, SignInOne); });//碎片
                    break;
                case 3:
                    SignInOne.GetComponent<Button>().onClick.AddListener(() => { OnClickBackPack_HeroDebris(id, SignInOne); });//英雄
                    break;
            }
            // Day i (0-based) flashes when it is claimable but not yet claimed. Example: with
            // dayNum_CanGet 3 and SignInGetDay 1, days 1 and 2 flash, and day 0 is handled as
            // claimed below.
            if (PlayerPrefs.GetInt("dayNum_CanGet", 1) > i && PlayerPrefs.GetInt("SignInGetDay") <= i)//判断是否当前显示该领取
            {
                arg.date_fx = true; //日期闪烁
            }
            else
            {
                arg.date_fx = false; //日期闪烁
            }
            // A claimed day never flashes, even if the check above set the flash, and it gets the
            // claimed-mark sprite.
            if (PlayerPrefs.GetInt("SignInGetDay") > i) //如果已经领过
            {
                arg.date_fx = false; //日期闪烁
                arg.imgSignInOk = Resources.Load("Atlas/World/worldmap_point_3", typeof(Sprite)) as Sprite;
            }

            arg.num = Saver.scienceNum(Num);
            SignInOne.GetComponent<ImageBox>().change(arg);
            // SetParent keeps the world transform by default, so local position and scale are
            // reset right after it.
            SignInOne.GetComponent<Transform>().SetParent(this.grid);
            SignInOne.GetComponent<Transform>().localPosition = Vector3.zero;
            SignInOne.GetComponent<Transform>().localScale = Vector3.one;
        }
        // Button state depends on the same two counters that styled the items.
        SignInNumShow();
    }
    
    /// <summary>
    /// Resets both day counters and advances the month. It doesn't redraw; FixedUpdate calls
    /// ShowItem after UndateSignIn.
    /// </summary>
    public void NextMonth()
    {
        PlayerPrefs.SetInt("dayNum_CanGet",1);
        PlayerPrefs.SetInt("SignInGetDay",0); //初始化当前月领取
        PlayerPrefs.SetInt("wheel", PlayerPrefs.GetInt("wheel", 1) + 1);        //刷新至下一个月
    }

    /// <summary>
    /// Claims the next unclaimed day, using SignInGetDay both as the claimed count and as the index
    /// into SignInList. It needs SignInList filled by ShowItem and SignInGetDay below its Count.
    /// The button is only interactable while SignInGetDay is below dayNum_CanGet.
    /// </summary>
    public void OnClickSign()
    {
        int CurDay = PlayerPrefs.GetInt("SignInGetDay");
        int SignInID = SignInList[CurDay];
        int type = Game.Scene.StaticData.SignInInfo[SignInID].type; //资源类型
        int id = Game.Scene.StaticData.SignInInfo[SignInID].tableID;//表格ID
        int num = Game.Scene.StaticData.SignInInfo[SignInID].num;   //数量

        List<ImageBoxArgs> imageBoxList = new List<ImageBoxArgs>();
        ImageBoxArgs imageArgs = new ImageBoxArgs();

        switch (type)
        {
            case 1: //资源
                imageArgs.img = Resources.Load("Atlas/" + Game.Scene.StaticData.ResourcesInfo[id].picture, typeof(Sprite)) as Sprite;
                ReduceResourceArgs arg = new ReduceResourceArgs() { id = -1, eventName = "" };
                arg.resNum = new Dictionary<string, int>();
                // The resource that tableID names is credited; the negative amount makes the
                // reduce event add it.
                arg.resNum.Add(Game.Scene.StaticData.ResourcesInfo[id].englishName, -num);
                SendEvent("E_ReduceResource", arg);              
                break;
            case 2: //碎片
                imageArgs.img = Resources.Load("Atals_new/" + Game.Scene.StaticData.HeroesPiecesInfo[id].picture, typeof(Sprite)) as Sprite;
                   
                // SQLHeroesPieces is indexed with id - 1, so fragment IDs must be 1-based and
                // match that list's order. Example: a stored count of 5 plus a reward of 10 writes
                // "15" to the row with that ID.
                Game.Scene.Create.ModifySQL("HeroesPieces",
                                        new string[] { "num" },
                                        new string[] { (Game.Scene.Create.SQLHeroesPieces[id - 1].num + num) + "" },   //修改显示该碎片的数量
                                        "ID", "=", Game.Scene.Create.SQLHeroesPieces[id - 1].ID + "");


                break;
            case 3: //英雄
                // The hero icon file is named by the ID itself; camp and star come from
                // DataTools.GetAboutHeroDes.
                imageArgs.img = Resources.Load("Atals_new/Icon/HeroIcon/" + id, typeof(Sprite)) as Sprite;
                imageArgs.campImg = Resources.Load("Atlas/Pub/jiuguan_hero_" + DataTools.GetAboutHeroDes(id).m_camp, typeof(Sprite)) as Sprite;
                imageArgs.star = DataTools.GetAboutHeroDes(id).m_star + "";
                Game.Scene.Create.ModifySQL("SureHeroesPieces",
                                        new string[] { "num" },
                                        new string[] { (Game.Scene.Create.SQLSureHeroesPieces[id - 1].num + num) + "" },   //修改显示该碎片的数量
                                        "ID", "=", Game.Scene.Create.SQLSureHeroesPieces[id - 1].ID + "");
                break;
        }

        // The tip shows the raw amount, while ShowItem formats it with Saver.scienceNum.
        imageArgs.num = num + "";
        imageBoxList.Add(imageArgs);


        //飘字
        TipsArgs args = new TipsArgs()
        {
            describe = new string[] { "获得物品" },
            boxList = imageBoxList
        };
        SendEvent("EB_Tips", args);

        // The counter advances only after the reward is granted. ShowItem then restyles the items
        // and the button from the new count.
        PlayerPrefs.SetInt("SignInGetDay", PlayerPrefs.GetInt("SignInGetDay") + 1);
        Game.Scene.Sound.PlayEffect("sfx_getAward");
        ShowItem();            
    }

    /// <summary>
    /// Enabled only while claimed days are fewer than claimable days. Enabling restores the default
    /// material and white tint; disabling applies Saver.grepMat.
    /// </summary>
    public void SignInNumShow()
    {
        if (PlayerPrefs.GetInt("SignInGetDay") < PlayerPrefs.GetInt("dayNum_CanGet", 1))
        {
            btn_Sign.interactable = true;
            btn_Sign.GetComponent<Image>().material = null;
            btn_Sign.GetComponent<Image>().color = Color.white;
        }
        else
        {
            btn_Sign.interactable = false;
            btn_Sign.GetComponent<Image>().material = Saver.grepMat;
           
        }
    }

    void FixedUpdate()
    {
        // With no network, both the countdown and the daily refresh are skipped entirely.
        if (Application.internetReachability == NetworkReachability.NotReachable) //判断是否有网络
        {
            SignInNum.GetComponent<Text>().text = "请链接网络";
            return;
        }
        long UndateTime = 0; //记录相差的时间                  最后记录 - 刷新时间
        // Seconds left until the next refresh; this goes negative once the refresh time has
        // passed.
        UndateTime = FixedUndateTime - Game.Scene.ResourcesTime.GameResourcesTime; 
        string hour;
        string minute;
        string second;


        long showTime = UndateTime > 0 ? UndateTime : 0;
        hour = (showTime / 3600).ToString();
        minute = (showTime % 3600 / 60).ToString();
        second = (showTime % 60).ToString();
        // Pads each field to two digits by hand. Example: 3725 seconds gives hour "1", minute "2",
        // second "5", shown as 01:02:05. A negative value is shown as 00:00:00; a value of 100
        // hours or more does not fit this scheme.
        string time = string.Format("{0}{1}:{2}{3}:{4}{5}", hour.Length == 2 ? int.Parse(hour.Substring(0, 1)) : 0, hour.Length == 2 ? int.Parse(hour.Substring(1, 1)) : int.Parse(hour.Substring(0, 1)),
                                                            minute.Length == 2 ? int.Parse(minute.Substring(0, 1)) : 0, minute.Length == 2 ? int.Parse(minute.Substring(1, 1)) : int.Parse(minute.Substring(0, 1)),
                                                            second.Length == 2 ? int.Parse(second.Substring(0, 1)) : 0, second.Length == 2 ? int.Parse(second.Substring(1, 1)) : int.Parse(second.Substring(0, 1)));


        SignInNum.text = time;

        // The new target is the previous target plus one day, not now plus one day. After a long
        // gap this branch runs once per FixedUpdate until it catches up. Example: target 1000 and
        // now 90000 give 87400, still in the past, so the next step gives 173800.
        if (UndateTime <= 0)
        {
            FixedUndateTime = FixedUndateTime + 24 * 60 * 60;
            PlayerPrefs.SetString("FixedUndateTime", FixedUndateTime + "");
            SendEvent("E_UpdateGoldPoint");
            SendEvent("EB_UpdateEnergy");
            SendEvent("E_AgainRenWu");
            // The month roll runs before ShowItem, so the redraw picks up the new wheel.
            UndateSignIn();
            ShowItem();
            
        }
        
    }

    /// <summary>
    /// Rolls to the next month only when dayNum_CanGet is at least 30 and all claimable days are
    /// claimed. Example: 30 and 30 call NextMonth; 30 and 29 change nothing.
    /// </summary>
    void UndateSignIn() //刷新相关判断
    {
        if (PlayerPrefs.GetInt("dayNum_CanGet", 1) >= 30)
        {
            PlayerPrefs.SetInt("dayNum_CanGet", 30);
            if (PlayerPrefs.GetInt("SignInGetDay") >= PlayerPrefs.GetInt("dayNum_CanGet", 1)) //当前月领取小于可领取天数
            {
                NextMonth();
            }
        }
    }

    #region 飘字

    #region MVC
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EB_SignIn");
    }

    public override void RegisterEvents()
    {
        // EB_SignIn is the only event this view handles.
        AttentionEvents.Add("EB_SignIn");
    }

    public override void HandleEvent(string eventName, object data)
    {
        if (eventName == "EB_SignIn")
            Show();
    }
    #endregion

    /// <summary>
    /// Builds the detail popup for a type 1 reward. It clones the clicked item with its amount
    /// cleared, fills the name and introduction from ResourcesInfo, and hands the clone to the
    /// EB_Buy receiver as imageBox.
    /// </summary>
    public void OnClickBackPack_resources(int id, GameObject imgBox)
    {

        showWindowsArgs args = new showWindowsArgs();

        ResourcesInfo res = Game.Scene.StaticData.ResourcesInfo[id];
        args.id = id;

        GameObject imageBox = GameObject.Instantiate(imgBox);
        ImageBoxArgs argBox = new ImageBoxArgs();
        argBox.num = null;
        imageBox.GetComponent<ImageBox>().change(argBox);


        args.imageBox = imageBox;
        args.kind = "资源";
        args.name = res.name;
        args.type = "资源\n不可出售";
        args.InputPanel = null;
        args.resTotal = null;

        args.des = new List<desContent[]>();
        desContent[] d1 = new desContent[1];
        d1[0] = new desContent();
        d1[0].content = res.introduce;
        d1[0].m_color = new Color32(50, 50, 50, 255);
        args.des.Add(d1);


        SendEvent("EB_Buy", args);
    }

    #endregion

    /// <summary>
    /// 英雄碎片
    /// </summary>
    /// <param name="id"></param>
    /// <param name="imgBox"></param>
    public void OnClick_HeroDebris(int id, GameObject imgBox)
    {
        // Detail popup for a type 2 reward. It clones the clicked item and sets its image and name
        // from HeroesPiecesInfo.
        showWindowsArgs args = new showWindowsArgs();

        GameObject imageBox = GameObject.Instantiate(imgBox);
        ImageBoxArgs argBox = new ImageBoxArgs();
        argBox.num = null;
        argBox.img = Resources.Load("Atals_new/" + Game.Scene.StaticData.HeroesPiecesInfo[id].picture, typeof(Sprite)) as Sprite;
        imageBox.GetComponent<ImageBox>().change(argBox);


        args.imageBox = imageBox;
        args.name = Game.Scene.StaticData.HeroesPiecesInfo[id].name;

        args.type = "英雄碎片\n可召唤英雄";
        int star = Game.Scene.StaticData.HeroesPiecesInfo[id].star;   //等级
        int needNum = 0; //需要的碎片数量
        // 3 stars need 20 fragments and 4 stars need 30; any other star leaves needNum at 0 in the
        // text.
        switch (star)
        {
            case 3:
                needNum = 20;
                break;
            case 4:
                needNum = 30;
                break;
        }

        args.InputPanel = null;
        args.resTotal = null;
        args.des = new List<desContent[]>();

        desContent[] d1 = new desContent[1];
        d1[0] = new desContent();
        d1[0].content = string.Format("凑齐{0}个碎片可以召唤{1}星英雄", needNum, star);
        d1[0].m_color = new Color32(50, 50, 50, 255);
        args.des.Add(d1);


        SendEvent("EB_Buy", args);
    }

    /// <summary>
    /// 英雄碎片
    /// </summary>
    /// <param name="id"></param>
    /// <param name="imgBox"></param>
    public void OnClickBackPack_HeroDebris(int id, GameObject imgBox)
    {
        // Detail popup for a type 3 reward. Hero ID, name and star come from
        // DataTools.GetAboutHeroDes, and a "详情" button is added. Compared with the fragment popup,
        // the star table here also covers 5 stars (50).
        showWindowsArgs args = new showWindowsArgs();

        GameObject imageBox = GameObject.Instantiate(imgBox);
        ImageBoxArgs argBox = new ImageBoxArgs();
        argBox.num = null;
        imageBox.GetComponent<ImageBox>().change(argBox);


        args.imageBox = imageBox;
        args.id = DataTools.GetAboutHeroDes(id).m_id;//英雄id
        args.kind = "指定英雄碎片";

        args.type = "召唤英雄";
        args.btn = new string[] { "详情" };
        args.name = DataTools.GetAboutHeroDes(id).m_heroName;
        int star = DataTools.GetAboutHeroDes(id).m_star;   //等级
        int needNum = 0; //需要的碎片数量
        switch (star)
        {
            case 3:
                needNum = 20;
                break;
            case 4:
                needNum = 30;
                break;
            case 5:
                needNum = 50;
                break;
        }

        args.InputPanel = null;
        args.des = new List<desContent[]>();

        desContent[] d1 = new desContent[1];
        d1[0] = new desContent();
        d1[0].content = string.Format("凑齐{0}个碎片可以召唤{1}星英雄", needNum, star);
        d1[0].m_color = new Color(255, 255, 255, 255); ;
        args.des.Add(d1);


        SendEvent("EB_Buy", args);
    }


    void OnDestroy()
    {
        // Removes this view from MVC when its object is destroyed.
        MVC.UnRegisterView(this);
    }
    #endregion
}
