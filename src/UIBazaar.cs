/*
 * Runs one shop window in four modes, chosen by the number sent with E_UIShiChang: a level-gated
 * market whose nine slots refresh free on a timer or for diamonds, an altar shop that lists every
 * altar table entry, a map shop rolled per map number, and a mode that only clears the grid. Slot
 * contents and bought flags live in PlayerPrefs keyed by slot index, so rolls survive reopening
 * the window. Generation methods write those keys, and the loading methods spawn BazaarItem
 * prefabs that receive only the slot or table index. Purchases and paid refreshes arrive as MVC
 * events in HandleEvent, which updates the flags and rebuilds the grid, while BazaarType records
 * the current mode and steers refresh, help and FixedUpdate.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using System;

public class UIBazaar : View
{
    public Text Title;
    public GameObject prefabs;
    public GameObject GroupItem;
    public GameObject dimUpdate;
    public GameObject PlaneCurrency;
    public Image Img_Currency;
    public Text txt_Currency;
    [HideInInspector]
    public bool isMap;
    private int id;

    private int officeLv = 1;
    /// <summary>
    /// Sum of the weights of the entries in tableIdMaps, used as the exclusive upper bound of the
    /// weighted roll in WhichId and MapWhichId.
    /// </summary>
    private int BazaarRdmAll;
    /// <summary>
    /// Table keys eligible for the current roll. A key is added once per match, so an entry that
    /// matches twice also has its weight counted twice in BazaarRdmAll.
    /// </summary>
    private List<int> tableIdMaps = new List<int>();
    /// <summary>
    /// Number of slots generated and spawned; UpdateMapBazaar and BazaarLoading also use a literal
    /// 9, so those must change with it.
    /// </summary>
    private int gridMax = 9;
    /// <summary>
    /// Set in HandleEvent to 1 for the market, 2 for the altar, 3 for the map shop and 4 for the
    /// lucky mode; it stays 0 until the first E_UIShiChang arrives.
    /// </summary>
    private int BazaarType;
    [HideInInspector]
    public int renwuComIn = 0;
    public Text txt_freeUpdate;
    public Text TimeTital;
    public Text txt_Time;
    public Button Btn_Refresh;
    public GameObject timeRefresh;
    public GameObject RefreshCurrency;
    public ScrollRect ScrollRect;
    public Button Btn_Help;
    public UIResAndMoney resAndMoney;
    public Text BtnTxt;
    public Button coin;
    public Button Diam;
    public override string Name
    {
        get { return "V_UIBazaar"; }
    }

    void Awake()
    {
        // Registration lets MVC route the names from RegisterEvents into HandleEvent; OnDestroy
        // undoes it.
        MVC.RegisterView(this);
        Btn_Refresh.onClick.AddListener(() => {
            OnClickRefresh();
        });

        Btn_Help.onClick.AddListener(() =>
        {
            OnClickHelpInfo();
        });
    }
    // Use this for initialization
    void Start () {
        if (isMap)
        {
            coin.interactable = false;
            Diam.interactable = false;
        }

        MVC.SendEvent("EB_ResAndMoneyUpd", null);
    }

    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }

    /// <summary>
    /// BazaarType 3 has no case, and UpdateMapBazaar hides the refresh button in that mode anyway.
    /// </summary>
    public void OnClickRefresh()
    {
        switch (BazaarType)
        {
            case 1:
                SendEvent("EB_BazaarRefresh", null);

                // During the beginner guide, pressing refresh also advances the guide one step.
                if (PlayerPrefs.GetString("BeginnerGuide") == "true")
                {
                    SendEvent("E_NextGuide", null);
                }
                break;
            case 2:
                SendEvent("EB_AltarBazaarRefresh", null);
                break;
            case 4:
                SendEvent("EB_LuckyBazaarRefresh", null);
                break;
        }
    }

    /// <summary>
    /// Lucky mode only empties the grid and hides the currency panel; no items are spawned here.
    /// </summary>
    private void LuckyBazaarLoading()
    {
        DestroyBazaarItem();
        PlaneCurrency.SetActive(false);
        ScrollRect.movementType = ScrollRect.MovementType.Clamped;
    }

    /// <summary>
    /// Rolls nine map-shop slots from the MapBazaarInfo entries whose '_'-separated mapNum list
    /// contains mapNum, then stores the table key and resource id per slot.
    /// </summary>
    private void RefreshMapBazaar(string mapNum)
    {
        // Setting the flag to 2 makes the EB_MapBazaarRefresh handler skip regeneration until the
        // stored value is 1 or less again.
        PlayerPrefs.SetInt("MapBazaar", 2);
        BazaarRdmAll = 0;
        tableIdMaps.Clear();
        // Visits keys 1 through Count inclusive and skips 0, so the table is read with keys
        // starting at 1.
        for (int i = Game.Instance.StaticData.MapBazaarInfo.Count, m = 0; m <= i; m++)
        {
            if (m == 0)
            {
                continue;
            }
            
            string mapNums = Game.Instance.StaticData.MapBazaarInfo[m].mapNum;
            string[] mapNumList = mapNums.Split('_');
            for (int j = 0; j < mapNumList.Length; j++)
            {
                // Example: mapNums "2_5_7" with mapNum "5" adds this entry once; the same number
                // listed twice would add it twice.
                if (mapNumList[j] == mapNum)
                {
                    int Rdm = Game.Instance.StaticData.MapBazaarInfo[m].random;
                    BazaarRdmAll = BazaarRdmAll + Rdm;
                    tableIdMaps.Add(m);
                }
            }
        }
        // Slot writes are queued rather than done immediately, so the PlayerPrefs slots are only
        // filled once the queued action runs.
        Loom.QueueOnMainThread(() =>
        {
            for (int i = 0; i < gridMax; i++)
            {
                // Clearing the bought flag makes the new slot purchasable again.
                PlayerPrefs.SetInt("MapGetBuy" + i, 0);

                int index = MapWhichId(tableIdMaps, BazaarRdmAll);

                int id = tableIdMaps[index];

                PlayerPrefs.SetInt("MapBazaarGrid" + i, id);

                string resIds = Game.Instance.StaticData.MapBazaarInfo[id].resId;
                int ReId = RandomResId(resIds);
                PlayerPrefs.SetInt("MapBazaarResId" + i, ReId);
            }
            
        });
    }

    /// <summary>
    /// Rebuilds the map-shop grid from stored slots, switches the currency panel to the S_Brave
    /// resource and hides the refresh controls.
    /// </summary>
    private void UpdateMapBazaar()
    {
        int MapGetBuy = 0;
        for (int i = 0; i < 9; i++)
        {
            int MapBuyId = PlayerPrefs.GetInt("MapGetBuy" + i);
            // A value of 3 marks a bought slot, the same value EV_BuyRes writes for this mode.
            if (MapBuyId == 3)//检测是否已全部购买
            {
                MapGetBuy++;
            }
        }
        // Only when all nine slots are bought is a reroll requested, and that reroll still depends
        // on the MapBazaar flag checked in HandleEvent.
        if (MapGetBuy >= 9) //全部购买
        {
            SendEvent("EB_MapBazaarRefresh", Saver.Checkpoint);
        }
        // Old items are removed before the queued loop adds nine new ones.
        DestroyBazaarItem();
        PlaneCurrency.SetActive(true);
        Img_Currency.overrideSprite = Resources.Load("Atlas/Icon/Resources/icon_jingjichang", typeof(Sprite)) as Sprite;
        txt_Currency.text = Saver.scienceNum(Saver.GetRes("S_Brave"));
        ScrollRect.movementType = ScrollRect.MovementType.Clamped;
        Btn_Refresh.gameObject.SetActive(false);
        timeRefresh.SetActive(false);
        Loom.QueueOnMainThread(() => {
            for (int i = 0; i < gridMax; i++)
            {
                GameObject item = Instantiate(prefabs);
                item.transform.SetParent(GroupItem.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                BazaarItem bazaarItem = item.GetComponent<BazaarItem>();
                bazaarItem.MapInit(i);
            }
        });
    }

    /// <summary>
    /// Requests a map reroll for the current checkpoint, then reopens the window in map mode
    /// through scenesType 13.
    /// </summary>
    public void Rfresh()
    {
        SendEvent("EB_MapBazaarRefresh", Saver.Checkpoint);
        MVC.SendEvent("E_UIShiChang", 13);
    }

    /// <summary>
    /// Rebuilds the regular market grid from the stored BazaarGrid and BazaarResId slots without
    /// rolling new ones.
    /// </summary>
    private void BazaarLoading()
    {
        DestroyBazaarItem();
        timeRefresh.SetActive(true);
        PlaneCurrency.SetActive(false);
        Btn_Refresh.gameObject.SetActive(true);
        Loom.QueueOnMainThread(() =>
        {
            for (int i = 0; i < gridMax; i++)
            {
                // Unity defers Destroy to the end of the frame, so children removed by
                // DestroyBazaarItem may still be counted here; once nine exist, no more are added.
                if (GroupItem.transform.childCount >= 9)
                    return;
                GameObject item = Instantiate(prefabs);
                item.transform.SetParent(GroupItem.transform);
                item.transform.localScale = Vector3.one;
                BazaarItem bazaarItem = item.GetComponent<BazaarItem>();
                bazaarItem.Init(i);
            }
        }, 0.02f);
    }

    /// <summary>
    /// Next是否已刷新 未刷则刷
    /// </summary>
    private void IsFreeRefresh()
    {
        // Offline, the timer is not checked, and every refresh is charged 20 diamonds.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Element 0 of the timer result is read as the time left on the 180 timer; zero or
            // less means a free refresh is available.
            if (int.Parse(Saver.GetTimeFormatAndComplete("E_UpdateBazaar", 180)[0]) <= 0)
            {                
                Game.Instance.Sound.PlayMusic(SoundKey.sfx_diamond_reset);
                // The timestamp is reset before rerolling, so the next free refresh needs a full
                // new period.
                Saver.SetTimerStamp("E_UpdateBazaar");
                Refresh();
                var toastArgs = new ToastArgs()
                {
                    text = "刷新成功！",
                };
                MVC.SendEvent("EB_NEWTips", toastArgs);
            }
            else
            {
                // The reply comes back as E_BazzarFlush, whose handler rerolls only if the
                // deduction did not fail.
                var args = new ReduceResourceArgs()
                {
                    eventName = "E_BazzarFlush",
                    resNum = new Dictionary<string, int>() { { "S_Diamond", 20 } }
                };
                SendEvent("E_ReduceResource", args);
            }
        }
        else
        {
            var args = new ReduceResourceArgs()
            {
                eventName = "E_BazzarFlush",
                resNum = new Dictionary<string, int>() { { "S_Diamond", 20 } }
            };
            SendEvent("E_ReduceResource", args);
        }
    }

    /// <summary>
    /// Rolls the nine regular market slots. Entries qualify when the stored OfficeLv, which
    /// defaults to 1, lies within the entry's inclusive "min_max" range, and slots are drawn by
    /// weight with repeats allowed.
    /// </summary>
    private void Refresh()
    {
        BazaarRdmAll = 0;
        tableIdMaps.Clear();
        officeLv = PlayerPrefs.GetInt("OfficeLv", 1);
        for (int i = Game.Instance.StaticData.BazaarInfo.Count, m = 0; m <= i; m++)
        {
            if (m == 0)
            {
                continue;
            }
            string officelvs = Game.Instance.StaticData.BazaarInfo[m].needOffLv;
            string[] officelv = officelvs.Split('_');
            // Example: needOffLv "3_5" admits office levels 3, 4 and 5; a string with no '_' would
            // make officelv[1] out of range.
            int min = int.Parse(officelv[0]);
            int max = int.Parse(officelv[1]);
            if (officeLv >= min && officeLv <= max)
            {
                int Rdm = Game.Instance.StaticData.BazaarInfo[m].resRandom;
                BazaarRdmAll = BazaarRdmAll + Rdm;
                tableIdMaps.Add(m);
            }
        }
        for (int i = 0; i < gridMax; i++)
        {
            PlayerPrefs.SetInt("GetBuy" + i, 0);

            // Each slot is an independent draw, so the same table entry can fill several slots.
            int index = WhichId(tableIdMaps, BazaarRdmAll);

            int id = tableIdMaps[index];

            PlayerPrefs.SetInt("BazaarGrid"+ i, id);
            
            string resIds = Game.Instance.StaticData.BazaarInfo[id].resId;
            int ReId = RandomResId(resIds);
            PlayerPrefs.SetInt("BazaarResId" + i, ReId);
        }
        // While the guide is active, slot 4 is overwritten with fixed table and resource values
        // after the random roll.
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            PlayerPrefs.SetInt("BazaarGrid" + 4, 15);
            PlayerPrefs.SetInt("BazaarResId" + 4, 11);
        }
        // The grid is rebuilt right away from the slots just written.
        BazaarLoading();
    }

    /// <summary>
    /// Picks one id uniformly from a '_'-separated list; for example, "3_7_9" yields 3, 7 or 9 with
    /// equal chance. Any non-numeric part makes int.Parse throw.
    /// </summary>
    private int RandomResId(string Ids)
    {
        List<int> IdList = new List<int>();
        int result = 0;
        string[] Idarray = Ids.Split('_');
        for (int j = 0; j < Idarray.Length; j++)
        {
            IdList.Add(int.Parse(Idarray[j]));
        }
        int num = UnityEngine.Random.Range(0, IdList.Count);
        result = IdList[num];
        return result;

    }
    /// <summary>
    /// Weighted pick over the keys in tableIdMap using resRandom. Example: weights 10, 30 and 60
    /// with a total of 100 and a roll of 35 give running sums 10 and then 40, so index 1 is
    /// returned. If no running sum exceeds the roll, index 0 is returned.
    /// </summary>
    private int WhichId(List<int> tableIdMap, int BazaarRdmAll)
    {
        int activeNum = UnityEngine.Random.Range(0, BazaarRdmAll);
        int preNum = 0;
        int index = 0;
        for (int m = 0; m < tableIdMap.Count; m++)
        {
            int Rdm = Game.Instance.StaticData.BazaarInfo[tableIdMap[m]].resRandom;
            preNum = preNum + Rdm;
            if (activeNum < preNum)
            {
                index = m;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Same cumulative-weight pick as WhichId, but it reads the random field of MapBazaarInfo, so
    /// the total passed in must come from that table.
    /// </summary>
    private int MapWhichId(List<int> tableIdMap, int BazaarRdmAll)
    {
        int activeNum = UnityEngine.Random.Range(0, BazaarRdmAll);
        int preNum = 0;
        int index = 0;
        for (int m = 0; m < tableIdMap.Count; m++)
        {
            int Rdm = Game.Instance.StaticData.MapBazaarInfo[tableIdMap[m]].random;
            preNum = preNum + Rdm;
            if (activeNum < preNum)
            {
                index = m;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// The slot index of the purchase is read from "switchOne", marked bought with 3, and the
    /// market grid is rebuilt.
    /// </summary>
    public void BuyRes()
    {
        int id = PlayerPrefs.GetInt("switchOne");
        PlayerPrefs.SetInt("GetBuy" + id, 3);
        BazaarLoading();
    }

    /// <summary>
    /// Shows every altar entry instead of a rolled subset and switches the currency panel to the
    /// S_Soul resource.
    /// </summary>
    private void AltarBazaarLoading()
    {
        DestroyBazaarItem();
        PlaneCurrency.SetActive(true);
        Btn_Refresh.gameObject.SetActive(false);
        RefreshCurrency.SetActive(false);
        ScrollRect.movementType = ScrollRect.MovementType.Elastic;
        Img_Currency.overrideSprite = Resources.Load("Atlas/Icon/Resources/icon_yingxsuipian", typeof(Sprite)) as Sprite;
        txt_Currency.text = Saver.scienceNum(Saver.GetRes("S_Soul"));
        for (int i = Game.Instance.StaticData.AltarBazaarInfo.Count, m = 0; m <=i; m++)
        {
            if (m == 0)
            {
                continue;
            }
            // One item per table key from 1 to Count, so the grid size follows the table rather
            // than gridMax.
            GameObject item = Instantiate(prefabs);
            item.transform.SetParent(GroupItem.transform);
            item.transform.localScale = Vector3.one;
            BazaarItem bazaarItem = item.GetComponent<BazaarItem>();
            bazaarItem.AltarInit(m);
        }
    }

    /// <summary>
    /// An altar refresh is only allowed once something has been bought. It costs 5000 S_Soul and
    /// clears all altar bought flags.
    /// </summary>
    private void AltarBazaarRefresh()
    {
        int BuyBazaarNum = 0;
        for (int i = 0; i <= Game.Instance.StaticData.AltarBazaarInfo.Count; i++)
        {
            if (i == 0)
            {
                continue;
            }
            BuyBazaarNum += PlayerPrefs.GetInt("AltarGetBuy" + i);
        }
        // Bought flags are 0 or 3 as written here, so a sum of 0 means nothing was bought and
        // nothing is charged.
        if (BuyBazaarNum == 0)
        {
            Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
            TipsArgs tipargs = new TipsArgs();
            tipargs.describe = new string[] { "无需刷新!"};
            SendEvent("EB_Tips", tipargs);
            return;
        }
        else if (Saver.GetRes("S_Soul") >= 5000)
        {
            // Flags are cleared and the grid reloaded in the same branch that sends the 5000
            // S_Soul deduction.
            Game.Instance.Sound.PlayMusic(SoundKey.sfx_diamond_reset);
            for (int i = 0; i <= Game.Instance.StaticData.AltarBazaarInfo.Count; i++)
            {
                if (i == 0)
                {
                    continue;
                }
                PlayerPrefs.SetInt("AltarGetBuy" + i, 0);
            }
            ReduceResourceArgs args = new ReduceResourceArgs() { id = -1, eventName = string.Empty };
            args.resNum = new Dictionary<string, int>() { { "S_Soul", 5000 } };
            SendEvent("E_ReduceResource", args);
            AltarBazaarLoading();
            TipsArgs tipargs = new TipsArgs();
            tipargs.describe = new string[] { "刷新成功!" };
            SendEvent("EB_Tips", tipargs);
        }
        else
        {
            Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
            TipsArgs tipargs = new TipsArgs();
            tipargs.describe = new string[] { "灵魂币不足!" };
            SendEvent("EB_Tips", tipargs);
        }
    }

    public void BuyAltarRes()
    {
        // "AltarSwitchOne" holds the table key of the bought altar entry, not a grid slot index.
        int id = PlayerPrefs.GetInt("AltarSwitchOne");
        PlayerPrefs.SetInt("AltarGetBuy" + id, 3);
        AltarBazaarLoading();
    }

    /// <summary>
    /// Each physics step updates the market timer display. Only BazaarType 1 and 2 change anything
    /// here.
    /// </summary>
    void FixedUpdate()
    {
        if (BazaarType == 1)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                dimUpdate.SetActive(true);
                txt_Time.text = "请连接网络";
                txt_freeUpdate.text = string.Empty;
                RefreshCurrency.SetActive(false);
                return;
            }
            string[] result2 = Saver.GetTimeFormatAndComplete("E_UpdateBazaar", 180);
            // The display shows a free refresh only at exactly 0, while IsFreeRefresh accepts zero
            // or less.
            if (int.Parse(result2[0]) == 0)
            {
                dimUpdate.SetActive(false);
                txt_freeUpdate.gameObject.SetActive(true);
                txt_freeUpdate.text = "免费刷新";
                RefreshCurrency.SetActive(false);
                BtnTxt.text = "免费";
            }
            else
            {
                dimUpdate.SetActive(true);
                txt_Time.text = result2[1];
                txt_freeUpdate.text = string.Empty;
                RefreshCurrency.SetActive(true);
                BtnTxt.text = "刷新";
            }
        }
        else if (BazaarType == 2)
        {
            dimUpdate.SetActive(false);
            txt_freeUpdate.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Because Destroy is deferred, childCount does not shrink during this loop, so every child is
    /// reached.
    /// </summary>
    void DestroyBazaarItem()
    {
        if (GroupItem.transform.childCount > 0)
        {
            for (int i = 0; i < GroupItem.transform.childCount; i++)
            {
                Destroy(GroupItem.transform.GetChild(i).gameObject);
            }
        }
    }

    public void Show()
    {
        // Resetting the content position puts the scroll view back at its start each time the
        // window opens.
        GroupItem.transform.localPosition = Vector2.zero;
        
        this.gameObject.SetActive(true);
        
    }

    public void Hide()
    {
        DestroyBazaarItem();
        this.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Must list the same names as RegisterEvents so that every subscription is removed.
    /// </summary>
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UIShiChang");
        AttentionEvents.Remove("EB_BazaarRefresh");
        AttentionEvents.Remove("EV_BuyRes");
        AttentionEvents.Remove("E_BazzarFlush");
        AttentionEvents.Remove("E_RefreshBazaar");
        AttentionEvents.Remove("EB_AltarBazaarRefresh");
        AttentionEvents.Remove("EB_LuckyBazaarRefresh");
        AttentionEvents.Remove("EV_BuyAltarRes");
        AttentionEvents.Remove("EV_BuyMapRes");
        AttentionEvents.Remove("EB_MapBazaarRefresh");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UIShiChang");
        AttentionEvents.Add("EB_BazaarRefresh");
        AttentionEvents.Add("EV_BuyRes");
        AttentionEvents.Add("E_BazzarFlush");
        AttentionEvents.Add("E_RefreshBazaar");
        AttentionEvents.Add("EB_AltarBazaarRefresh");
        AttentionEvents.Add("EB_LuckyBazaarRefresh");
        AttentionEvents.Add("EV_BuyAltarRes");
        AttentionEvents.Add("EV_BuyMapRes");
        AttentionEvents.Add("EB_MapBazaarRefresh");
    }

    public void OnClickGoldPointing()
    {
        SendEvent("E_UIGoldPointing", null);
    }

    public void OnClickShopVip()
    {
        SendEvent("E_UIShopVip", null);
    }

    /// <summary>
    /// 帮助
    /// </summary>
    public void OnClickHelpInfo()
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        var item = PrefabsKey.Load(PrefabsKey.UIHelp);
        item.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
        item.transform.localScale = Vector2.one;
        item.transform.localPosition = Vector2.zero;

        switch (BazaarType)
        {
            case 1:
                SendEvent("E_Help", 6);
                break;
            case 2:
                SendEvent("E_Help", 22);
                break;
            case 3:
                SendEvent("E_Help", 21);
                break;
        }
        if (!item.activeSelf)
        {
            item.SetActive(true);
        }
    }

    /// <summary>
    /// Closing advances the guide when it is active, returns to the leader or RenWu panel, and
    /// destroys this window.
    /// </summary>
    public void onClickHide()
    {
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent("E_NextGuide", null);
        }
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        MVC.SendEvent("EB_MapPlayerMove", null);
        if (renwuComIn != 1)
        {
            SendEvent("E_OpenLeader", null);
        }
        else
        {
            SendEvent("E_OpenRenWu", null);
        }
        SendEvent("E_RenWuRefresh", null);
        // Destroy only takes effect at the end of the frame, so the events and reset below still
        // run.
        Destroy(this.gameObject);
        SendEvent("EB_HeroDestroyOpen", null);
        MVC.SendEvent("EB_ResAndMoneyUpd", null);
        renwuComIn = 0;
    }

    /// <summary>
    /// Remembers the last mode sent with E_UIShiChang, so a later E_UIShiChang with null data
    /// reopens that mode.
    /// </summary>
    private int scenesType;
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UIShiChang":
                // data must be a boxed int, or the cast throws. The else branch runs only for the
                // very first open without a mode.
                if (data != null || scenesType != 0)
                {
                    if (data != null)
                    {
                        scenesType = (int)data;
                    }
                    switch (scenesType)
                    {
                        case 12:
                            Game.Instance.Sound.PlayEffect("town_entry_market");
                            BazaarType = 2;
                            Title.text = "祭坛市场";
                            TimeTital.enabled = false;
                            txt_Time.enabled = false;
                            AltarBazaarLoading();
                            PlaneCurrency.SetActive(true);
                            break;
                        case 13:
                            Game.Instance.Sound.PlayEffect("town_mystery_shop");
                            BazaarType = 3;
                            Title.text = "神秘商人";
                            UpdateMapBazaar();
                            break;
                        case 14:
                            BazaarType = 4;
                            LuckyBazaarLoading();
                            break;
                        default:
                            Game.Instance.Sound.PlayEffect("town_entry_market");
                            BazaarType = 1;
                            TimeTital.enabled = true;
                            txt_Time.enabled = true;
                            Title.text = "市场";
                            // GetInt returns 0 for a missing key, so a value of 0 or less is taken
                            // to mean the market was never rolled, and a fresh roll is made.
                            if (PlayerPrefs.GetInt("BazaarResId0", 0) <= 0)
                            {
                                Refresh();
                            }
                            else
                            {
                                BazaarLoading();
                            }
                            break;
                    }

                    Show();
                }
                else
                {
                    // The default open goes to the regular market and also closes the leader
                    // panel.
                    Game.Instance.Sound.PlayEffect("town_entry_market");
                    Show();
                    BazaarType = 1;
                    SendEvent("E_CloseLeader", null);
                    if (PlayerPrefs.GetInt("BazaarResId0", 0) <= 0)
                    {
                        Refresh();
                    }
                    else
                    {
                        BazaarLoading();
                    }
                }
                break;
            case "E_RefreshBazaar":
                Refresh();
                break;
            case "EB_MapBazaarRefresh":
                int mapGetBuy = PlayerPrefs.GetInt("MapBazaar");
                // Regeneration only happens while the stored flag is 1 or less; RefreshMapBazaar
                // sets it to 2.
                if (mapGetBuy <= 1)
                {
                    // data must be non-null, since it is the checkpoint that Rfresh and
                    // UpdateMapBazaar send as the map number.
                    string Passnum = data.ToString();
                    RefreshMapBazaar(Passnum);
                }
                break;
            case "EB_BazaarRefresh":
                IsFreeRefresh();
                break;
            // The purchase is routed by the current mode; the market and the map shop both read
            // the slot index from "switchOne".
            case "EV_BuyRes":
                if (BazaarType == 3)//神秘商人
                {
                    int _id = PlayerPrefs.GetInt("switchOne", 0);
                    PlayerPrefs.SetInt("MapGetBuy" + _id, 3);
                    UpdateMapBazaar();
                }
                else if (BazaarType == 2)//祭坛市场
                {
                    BuyAltarRes();
                }
                else
                {
                    BuyRes();
                }
                break;
            case "E_BazzarFlush":
                // data is the outcome of the diamond deduction requested by IsFreeRefresh; any
                // value other than Consts.ReduceFail counts as paid and triggers a reroll.
                if ((int)data != Consts.ReduceFail)
                {
                    Game.Instance.Sound.PlayMusic(SoundKey.sfx_diamond_reset);
                    Refresh();
                    Game.Instance.lorrofenUtil.buy("500", 1, null);
                    MVC.SendEvent("EB_ResAndMoneyUpd", null);
                    ToastArgs toastArgs = new ToastArgs
                    {
                        text = "刷新成功！",
                    };
                    MVC.SendEvent("EB_NEWTips", toastArgs);
                }
                else
                {
                    Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
                    ToastArgs toastArgs = new ToastArgs
                    {
                        text = "资源不足！",
                    };
                    MVC.SendEvent("EB_NEWTips", toastArgs);
                }
                break;
            case "EB_AltarBazaarRefresh":
                AltarBazaarRefresh();
                break;
        }
    }
}
