/*
 * Builds a storage screen that lists resources, equipment and hero pieces as item tiles under one
 * container, with one toggle tab per category, and opens a detail dialog when a tile is clicked.
 * Events arriving through HandleEvent call Show, which empties the container and starts a
 * coroutine per category; each coroutine reads saved counts and spawns pooled UIComItem tiles.
 * While building the resource list, the class records which of three piece sets (ids 17–20, 21–24,
 * 25–28) is complete and which of ids 14–16 is held. OnClickItemRes and OnClickComponent read
 * those flags later, so a resource load must run first. Red dot images and E_RedTips events mark
 * tabs and tiles that these checks flag.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UICangku : View
{
    /// <summary>
    /// Indexed by the tab type given to Show and showTab (0 all, 1 resources, 2 equipment, 3
    /// pieces). Show reads toggles[type] without a bounds check.
    /// </summary>
    public Toggle[] toggles;
    /// <summary>
    /// Parent of every spawned tile. ClearChild empties it before each rebuild.
    /// </summary>
    public Transform tabViewPoint;
    /// <summary>
    /// Only indices 0 (all tab), 1 (resource tab) and 3 (piece tab) are switched in this class.
    /// </summary>
    public Image[] redImg;
    /// <summary>
    /// Tab last built by Show. E_RefreshCangKu and OnClickComponent rebuild this tab again.
    /// </summary>
    private int TogIndex;
    /// <summary>
    /// Set to true by LoadResEnumerator when any piece set is complete, and this class never sets
    /// it back to false. While it is true, LoadHeroChip leaves the all-tab dot on.
    /// </summary>
    private bool FirstRedImg;//第一次红点
    public Button Coin;
    public Button Diam;
    #region 藏宝图章节装备合成检测
    /// <summary>
    /// Set from the active scene on EB_BackPack. It switches counts to MapNum/MapDNum, makes
    /// resources list through resId, and disables the buy buttons in Start.
    /// </summary>
    bool isMap;

    /// <summary>
    /// The three set flags are recomputed only after the first yield of LoadResEnumerator. Until
    /// that frame passes, they still hold the previous pass's result.
    /// </summary>
    bool primary; //是否够初级章节合成的所有的碎片
    bool middle; //是否够中级章节合成的所有的碎片
    bool hight; //是否够高级章节合成的所有的碎片

    /// <summary>
    /// Set to true in the non-map resource pass when id 14, 15 or 16 has a positive count. This
    /// class never resets them, so they keep their value for the life of this view.
    /// </summary>
    private bool haveChuJi; //是否有初级藏宝图
    private bool haveZhongJi; //是否有中级宝藏
    private bool haveGaoJi; //是否有高级宝藏

    /// <summary>
    /// Whichever of ids 14, 15 and 16 the resource loop reached last with a positive count.
    /// Dictionary key order decides the winner when several are held.
    /// </summary>
    private int BaoTuId; //藏宝图的ID

    /// <summary>
    /// Ids of resources whose saved count is above zero. LoadResEnumerator only appends, so LoadRes
    /// clears the list first.
    /// </summary>
    private List<int> infos = new List<int>(); 

    #endregion
    public override string Name
    {
        get { return "UICangKu"; }
    }
    /// <summary>
    /// 注册消息
    /// </summary>
    public override void RegisterEvents()
    {
        // These names must match the cases in HandleEvent and the removals in UnRegisterEvents.
        AttentionEvents.Add("EB_BackPack");
        AttentionEvents.Add("E_RefreshCangKu");
        AttentionEvents.Add("E_OpenCangku");
    }
    /// <summary>
    /// 卸载消息
    /// </summary>
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EB_BackPack");
        AttentionEvents.Remove("E_RefreshCangKu");
        AttentionEvents.Remove("E_OpenCangku");
    }
    /// <summary>
    /// 处理事件的派发
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="data"></param>
    public override void HandleEvent(string eventName, object data)
    {
        // EB_BackPack rebuilds with Show(0), which does nothing unless the first toggle is on.
        // E_OpenCangku only reactivates the object, without rebuilding tiles.
        switch (eventName)
        {
            case "EB_BackPack":
                // Build index 3 is treated as the map scene. This value steers every loader and
                // OnClickItemRes.
                isMap = (SceneManager.GetActiveScene().buildIndex == 3);
                Show();
                break;
            case "E_RefreshCangKu":
                Show(TogIndex);
                break;
            case "E_OpenCangku":
                this.gameObject.SetActive(true);
                break;
        }
    }

    void Awake()
    {
        // Registering in Awake lets events reach this view before Start runs. OnDestroy removes it
        // again.
        MVC.RegisterView(this);
    }
    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }

    public void Start()
    {
        // isMap is checked only here. The buttons therefore reflect whatever EB_BackPack set
        // before Start, and a later change does not re-enable or disable them.
        if (isMap)
        {
            //如果是地图进入倉庫
            Coin.interactable = false;
            Diam.interactable = false;
        }
        MVC.SendEvent("EB_ResAndMoneyUpd", null);
    }

    /// <summary>
    /// 显示对应得到页签
    /// </summary>
    /// <param name="index"></param>
    public void showTab(int index)
    {
        // Out-of-range indices are ignored; negative ones are not checked. If the toggle is
        // already on, nothing is rebuilt. Otherwise the toggle is turned on and Show runs on the
        // main thread after a 0.05 s delay.
        if (index >= toggles.Length)
            return;

        if (!toggles[index].isOn)
        {
            toggles[index].isOn = true;

            Loom.QueueOnMainThread(() =>
            {
                Show(index);

            }, 0.05f);
        }
    }

    /// <summary>
    /// 0:全部  1:资源  2:装备  3:碎片
    /// </summary>
    /// <param name="type"></param>
    public void Show(int type = 0)
    {
        // Calls for a tab whose toggle is off return at once. A type outside 0–3 with a matching
        // toggle plays the sound but changes nothing.
        if (!toggles[type].isOn)
        {
            return;
        }
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        //清除物体
        switch (type)
        {
            case 0:
                TogIndex = 0;
                ClearChild();
                LoadAll();
                break;
            case 1:
                TogIndex = 1;
                ClearChild();
                LoadRes();
                break;
            case 2:
                TogIndex = 2;
                ClearChild();
                LoadEq();
                break;
            case 3:
                TogIndex = 3;
                ClearChild();
                LoadHeroChip();
                break;

        }
    }

    /// <summary>
    /// 物体清除
    /// </summary>
    public void ClearChild()
    {
        // The loop ends only because DelGameObject takes the child out of tabViewPoint each time.
        // If it stopped doing so, GetChild(0) would return the same object forever.
        if (tabViewPoint.childCount > 0)
        {
            while (tabViewPoint.childCount > 0)
            {
                Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UIComItem, tabViewPoint.GetChild(0).gameObject);
            }
        }
    }

    /// <summary>
    /// The all-tab dot is hidden first, and the loaders may switch it back on. LoadRes's coroutine
    /// gathers infos immediately but sets FirstRedImg only after a frame. So when LoadHeroChip runs
    /// next, it still sees the previous pass's FirstRedImg.
    /// </summary>
    public void LoadAll()
    {
        redImg[0].enabled = false;
        LoadEq();
        LoadRes();
        LoadHeroChip();
    }

    public void LoadEq()
    {
        //基础数据刷新
        MVC.SendEvent("EB_ResAndMoneyUpd", null);
        StartCoroutine(LoadEqMerator());
    }

    public void LoadHeroChip()
    {
        //武将碎片
        if (!FirstRedImg)
        {
            redImg[0].enabled = false;
        }
        redImg[3].enabled = false;
        StartCoroutine(LoadHeroPic());
    }

    public void LoadRes()
    {
        // Clearing here keeps ids from the previous pass out of the set checks.
        redImg[1].enabled = false;
        infos.Clear();
        StartCoroutine(LoadResEnumerator());
    }

    /// <summary>
    /// 合成藏宝图
    /// </summary>
    /// <param name="id"></param>
    void OnClickHeCheng(int id)
    {
        // Asks for confirmation before combining. The hint shares the dialog's Close delegate, and
        // its Btn1 runs OnClickComponent with the same id. The dialog is 590×350.
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject uiAlertDialoger = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject uiComponentHintObj = PrefabsKey.Load(PrefabsKey.UICompoundHint);
        uiComponentHintObj.GetComponent<UICompoundHint>().Close = uiAlertDialoger.GetComponent<UIAlertDialog>().Close;
        uiComponentHintObj.GetComponent<UICompoundHint>().Btn1.onClick.AddListener(() =>
        {
            //调用合成的过程
            OnClickComponent(id);

        });
        uiAlertDialoger.GetComponent<UIAlertDialog>().ShowWindow(590, 350, "是否合成", uiComponentHintObj);
        if (!uiAlertDialoger.activeSelf)
        {
            uiAlertDialoger.SetActive(true);
        }
        if (!uiComponentHintObj.activeSelf)
        {
            uiComponentHintObj.SetActive(true);
        }
    }

    /// <summary>
    /// The id picks the tier: up to 20 means pieces 17–20 with map 14, up to 24 means 21–24 with
    /// map 15, and anything higher means 25–28 with map 16. Ids below 17 fall into the first
    /// branch. Callers pass only 17–28.
    /// </summary>
    void OnClickComponent(int id)
    {
        Game.Instance.Sound.PlayMusic(SoundKey.equip_forge);
        //扣除 碎片 并更新
        if (id <= 20)
        {
            //每个碎片的数量消耗到0
            for (int i = 17; i <= 20; i++)
            {
                ReduceResourceArgs args = new ReduceResourceArgs();
                args.id = -1;
                args.eventName = string.Empty;
                args.resNum = new Dictionary<string, int>();
                args.resNum.Add(Game.Instance.StaticData.ResourcesInfo[i].englishName, 1);
                MVC.SendEvent("E_ReduceResource", args);

            }
            ReduceResourceArgs args1 = new ReduceResourceArgs();
            args1.id = -1;
            args1.eventName = string.Empty;
            args1.resNum = new Dictionary<string, int>();
            // The tier map is sent with amount -1, the opposite sign of the consumed pieces. When
            // a different map (BaoTuId) is held, that map is sent with 1 in the same event.
            // Example: id 22 while BaoTuId is 14 sends pieces 21–24 with 1 each, then {map 14: 1,
            // map 15: -1}.
            if (haveChuJi || haveZhongJi || haveGaoJi)
            {
                // When the held map is already this tier's, the map amount is 0.
                if (BaoTuId != 14)
                {
                    args1.resNum.Add(Game.Instance.StaticData.ResourcesInfo[BaoTuId].englishName, 1);
                    args1.resNum.Add(Game.Instance.StaticData.ResourcesInfo[14].englishName, -1);
                }
                else
                {
                    args1.resNum.Add(Game.Instance.StaticData.ResourcesInfo[14].englishName, 0);
                }
            }
            else
            {
                args1.resNum.Add(Game.Instance.StaticData.ResourcesInfo[14].englishName, -1);
            }
            MVC.SendEvent("E_ReduceResource", args1);

        }
        else if (id <= 24)
        {
            for (int i = 21; i <= 24; i++)
            {
                ReduceResourceArgs args = new ReduceResourceArgs();
                args.id = -1;
                args.eventName = string.Empty;
                args.resNum = new Dictionary<string, int>();
                args.resNum.Add(Game.Instance.StaticData.ResourcesInfo[i].englishName, 1);
                MVC.SendEvent("E_ReduceResource", args);

            }

            ReduceResourceArgs args1 = new ReduceResourceArgs();
            args1.id = -1;
            args1.eventName = string.Empty;
            args1.resNum = new Dictionary<string, int>();
            if (haveChuJi || haveZhongJi || haveGaoJi)
            {
                if (BaoTuId != 15)
                {
                    args1.resNum.Add(Game.Instance.StaticData.ResourcesInfo[BaoTuId].englishName, 1);
                    args1.resNum.Add(Game.Instance.StaticData.ResourcesInfo[15].englishName, -1);
                }
                else
                {
                    args1.resNum.Add(Game.Instance.StaticData.ResourcesInfo[15].englishName, 0);
                }
            }
            else
            {
                args1.resNum.Add(Game.Instance.StaticData.ResourcesInfo[15].englishName, -1);
            }
            MVC.SendEvent("E_ReduceResource", args1);

        }
        else
        {
            for (int i = 25; i <= 28; i++)
            {
                ReduceResourceArgs args = new ReduceResourceArgs();
                args.id = -1;
                args.eventName = string.Empty;
                args.resNum = new Dictionary<string, int>();
                args.resNum.Add(Game.Instance.StaticData.ResourcesInfo[i].englishName, 1);
                MVC.SendEvent("E_ReduceResource", args);

            }
            ReduceResourceArgs args1 = new ReduceResourceArgs();
            args1.id = -1;
            args1.eventName = string.Empty;
            args1.resNum = new Dictionary<string, int>();
            if (haveChuJi || haveZhongJi || haveGaoJi)
            {
                if (BaoTuId != 16)
                {
                    args1.resNum.Add(Game.Instance.StaticData.ResourcesInfo[BaoTuId].englishName, 1);
                    args1.resNum.Add(Game.Instance.StaticData.ResourcesInfo[16].englishName, -1);
                }
                else
                {
                    args1.resNum.Add(Game.Instance.StaticData.ResourcesInfo[15].englishName, 0);
                }
            }
            else
            {
                args1.resNum.Add(Game.Instance.StaticData.ResourcesInfo[16].englishName, -1);
            }
            MVC.SendEvent("E_ReduceResource", args1);
        }
        //提示合成成功
        ToastArgs t = new ToastArgs();
        t.text = "合成成功！";
        MVC.SendEvent("EB_NEWTips", t);
        // The rebuild afterwards re-runs the resource pass, so the set flags follow the new
        // counts.
        PlayerPrefs.SetInt("HaveTreasure", 0);
        //刷新界面
        Show(TogIndex);
    }

    /// <summary>
    /// Equipment tiles route through AddOnClick with type 2, and resource tiles with type 1.
    /// </summary>
    public void AddEqClick(GameObject uiComItem, int Id)
    {
        uiComItem.GetComponent<Button>().onClick.AddListener(
            delegate { AddOnClick(2, Id); });
    }
    public void AdddResClick(GameObject uiComItem, int Id)
    {
        uiComItem.GetComponent<Button>().onClick.AddListener(
            delegate { AddOnClick(1, Id); });
    }
    /// <summary>
    /// The click handler captures the whole piece record, not just its id.
    /// </summary>
    public void AddHeroPieClick(GameObject uiComItem, SQLBackPack_HeroesPiecesArgs args)
    {
        uiComItem.GetComponent<Button>().onClick.AddListener(
            delegate { OnClickItemHeroPie(args); });
    }

    /// <summary>
    /// 商店       
    /// </summary>
    public void OnclickCoinBtn()
    {
        // Hides this screen and opens the gold panel under the MidUI-tagged object, marked as
        // opened from storage.
        gameObject.SetActive(false);
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject ShopObj = PrefabsKey.Load(PrefabsKey.UIGoldPointing);
        ShopObj.GetComponent<UIGoldPointing>().isCangku = true;
        ShopObj.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
        ShopObj.transform.localScale = Vector2.one;
        ShopObj.transform.localPosition = Vector3.zero;
        // Negative offsetMax and positive offsetMin inset the stretched panel by adapt on both
        // horizontal sides. For example, adapt 40 leaves 40 units free at left and right.
        int adapt = Util.Adapt();
        ShopObj.GetComponent<RectTransform>().offsetMax = new Vector2(-adapt, 0);
        ShopObj.GetComponent<RectTransform>().offsetMin = new Vector2(adapt, 0);
        SendEvent("E_UIGoldPointing", null);
        ShopObj.GetComponent<UIGoldPointing>().IsCloseLeader = false;

        if (!ShopObj.activeSelf)
            ShopObj.SetActive(true);
    }

    /// <summary>
    /// Same layout steps as OnclickCoinBtn, but for the shop panel with comIn set to 1.
    /// </summary>
    public void OnClickShopBtn()
    {
        //钻石购买
        gameObject.SetActive(false);
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject ShopObj = PrefabsKey.Load(PrefabsKey.UIShop);
        ShopObj.GetComponent<UIShop>().comIn = 1;
        ShopObj.GetComponent<UIShop>().isCangku = true;
        ShopObj.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
        ShopObj.transform.localScale = Vector2.one;
        ShopObj.transform.localPosition = Vector3.zero;
        int adapt = Util.Adapt();
        ShopObj.GetComponent<RectTransform>().offsetMax = new Vector2(-adapt, 0);
        ShopObj.GetComponent<RectTransform>().offsetMin = new Vector2(adapt, 0);
        ShopObj.GetComponent<UIShop>().IsCloseLeader = false;
        SendEvent("E_CloseGoldPointAnima", null);
        if (!ShopObj.activeSelf)
            ShopObj.SetActive(true);

        SendEvent("E_Refresh", null);

    }

    /// <summary>
    /// Three cases. On the map, a plain 590×250 info window opens. Off the map, pieces 17–28 get a
    /// 590×400 window with a combine button. Everything else gets the plain window.
    /// </summary>
    public void OnClickItemRes(int id)
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        if (isMap)
        {
            GameObject uiAlertWindow = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
            GameObject uiComponentRes = PrefabsKey.Load(PrefabsKey.UICenterRes);
            uiComponentRes.GetComponent<UIResParticulars>().Init(id);
            uiAlertWindow.GetComponent<UIAlertDialog>().ShowWindow(590, 250, "物品信息", uiComponentRes);
            if (!uiAlertWindow.activeSelf)
            {
                uiAlertWindow.SetActive(true);
            }
            if (!uiComponentRes.activeSelf)
            {
                uiComponentRes.SetActive(true);
            }
        }
        else if (id <= 28 && id >= 17 && !isMap)
        {
            // Closing the info window is wired through the dialog's own Close delegate.
            GameObject uiAlertWindow = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
            GameObject uiComponentRes = PrefabsKey.Load(PrefabsKey.UICenterRes);
            uiComponentRes.GetComponent<UIResParticulars>().Close = uiAlertWindow.GetComponent<UIAlertDialog>().Close;
            uiComponentRes.GetComponent<UIResParticulars>().line.gameObject.SetActive(true);
            uiComponentRes.GetComponent<UIResParticulars>().btn.gameObject.SetActive(true);
            // The button starts disabled with no listeners, so only a listener added below can
            // run. It stays disabled unless the piece's tier is complete.
            uiComponentRes.GetComponent<UIResParticulars>().btn.interactable = false;
            uiComponentRes.GetComponent<UIResParticulars>().btn.onClick.RemoveAllListeners();

            #region 判断藏宝图的合成
            // With any map held, combining goes through the OnClickHeCheng confirmation. With none
            // held, it combines at once. primary, middle and hight come from the last resource
            // pass.
            if (primary && id <= 20 && id >= 17)
            {
                uiComponentRes.GetComponent<UIResParticulars>().btn.interactable = true;
                if (haveChuJi || haveZhongJi || haveGaoJi)
                {
                    //如果有潜力藏宝图的话
                    uiComponentRes.GetComponent<UIResParticulars>().btn.onClick.AddListener(() => { OnClickHeCheng(id); });
                }
                else
                {
                    uiComponentRes.GetComponent<UIResParticulars>().btn.onClick.AddListener(() => { OnClickComponent(id); });
                }

            }

            //  中级
            if (middle && id <= 24 && id >= 21)
            {

                uiComponentRes.GetComponent<UIResParticulars>().btn.interactable = true;
                if (haveChuJi || haveZhongJi || haveGaoJi)
                {
                    //如果有潜力藏宝图的话
                    uiComponentRes.GetComponent<UIResParticulars>().btn.onClick.AddListener(() => { OnClickHeCheng(id); });
                }
                else
                {
                    uiComponentRes.GetComponent<UIResParticulars>().btn.onClick.AddListener(() => { OnClickComponent(id); });
                }


            }


            //  高级
            if (hight && id <= 28 && id >= 25)
            {

                uiComponentRes.GetComponent<UIResParticulars>().btn.interactable = true;
                if (haveChuJi || haveZhongJi || haveGaoJi)
                {
                    //如果有潜力藏宝图的话
                    uiComponentRes.GetComponent<UIResParticulars>().btn.onClick.AddListener(() => { OnClickHeCheng(id); });
                }
                else
                {
                    uiComponentRes.GetComponent<UIResParticulars>().btn.onClick.AddListener(() => { OnClickComponent(id); });
                }
            }
            #endregion
            // Init runs after the button is configured.
            uiComponentRes.GetComponent<UIResParticulars>().Init(id);
            uiAlertWindow.GetComponent<UIAlertDialog>().ShowWindow(590, 400, "物品信息", uiComponentRes);
            if (!uiAlertWindow.activeSelf)
            {
                uiAlertWindow.SetActive(true);
            }
            if (!uiComponentRes.activeSelf)
            {
                uiComponentRes.SetActive(true);
            }
        }
        else
        {
            GameObject uiAlertWindow = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
            GameObject uiComponentRes = PrefabsKey.Load(PrefabsKey.UICenterRes);
            uiComponentRes.GetComponent<UIResParticulars>().Init(id);
            uiAlertWindow.GetComponent<UIAlertDialog>().ShowWindow(590, 250, "物品信息", uiComponentRes);
            if (!uiAlertWindow.activeSelf)
            {
                uiAlertWindow.SetActive(true);
            }
            if (!uiComponentRes.activeSelf)
            {
                uiComponentRes.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Equipment detail window, 590×500, closed through the dialog's Close delegate.
    /// </summary>
    public void OnClickItemEq(int id)
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);

        GameObject uiAlertWindow = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject uiComponentEq = PrefabsKey.Load(PrefabsKey.UICenterEq);
        uiComponentEq.GetComponent<UIEqParticulars>().Init(id);
        UIEqParticulars componentEq = uiComponentEq.GetComponent<UIEqParticulars>();
        componentEq.close = uiAlertWindow.GetComponent<UIAlertDialog>().Close;
        uiAlertWindow.GetComponent<UIAlertDialog>().ShowWindow(590, 500, "物品信息", uiComponentEq);
        if (!uiComponentEq.activeSelf)
        {
            uiComponentEq.SetActive(true);
        }
        if (!uiAlertWindow.activeSelf)
        {
            uiAlertWindow.SetActive(true);
        }
    }

    /// <summary>
    /// Hero piece detail window, 590×450. Init receives the full piece record.
    /// </summary>
    public void OnClickItemHeroPie(SQLBackPack_HeroesPiecesArgs args)
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject uiAlertWindow = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject uiComponentHeroPie = PrefabsKey.Load(PrefabsKey.UICenterHeroPie);
        uiComponentHeroPie.GetComponent<UIHeroPieParticulars>().Init(args);
        UIHeroPieParticulars componentHeroPie = uiComponentHeroPie.GetComponent<UIHeroPieParticulars>();
        componentHeroPie.close = uiAlertWindow.GetComponent<UIAlertDialog>().Close;
        uiAlertWindow.GetComponent<UIAlertDialog>().ShowWindow(590, 450, "物品信息", uiComponentHeroPie);
        if (!uiAlertWindow.activeSelf)
        {
            uiAlertWindow.SetActive(true);
        }
        if (!uiComponentHeroPie.activeSelf)
        {
            uiComponentHeroPie.SetActive(true);
        }
    }

    /// <summary>
    /// Type 1 opens resource details and type 2 opens equipment details. Any other type is ignored.
    /// </summary>
    public void AddOnClick(int type, int id)
    {
        switch (type)
        {
            case 1:
                OnClickItemRes(id);
                break;
            case 2:
                OnClickItemEq(id);
                break;
        }
    }

    /// <summary>
    /// Rebuilds the first tab whose toggle is on. Later toggles are not checked.
    /// </summary>
    public void OnChanageTab()
    {
        for (int i = 0; i < toggles.Length; i++)
        {
            if (toggles[i].isOn)
            {
                Show(i);
                break;
            }
        }
    }

    /// <summary>
    /// Tiles are returned to the pool before leaving. The object is scheduled for destruction after
    /// 1 s. The coroutine deactivates it after 0.05 s, once EB_MapPlayerMove has been sent.
    /// </summary>
    public void OnclickBack()
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);
        ClearChild();
        SendEvent("E_OpenLeader", null);
        Destroy(gameObject, 1);
        StartCoroutine(WaiteTime());
    }

    IEnumerator WaiteTime()
    {
        yield return new WaitForSeconds(0.05f);
        MVC.SendEvent("EB_MapPlayerMove", null);
        gameObject.SetActive(false);
    }
    public void OnClickHelpInfo()
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject uiHelp = PrefabsKey.Load(PrefabsKey.UIHelp);
        uiHelp.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
        uiHelp.transform.localScale = Vector2.one;
        uiHelp.transform.localPosition = Vector2.zero;

        // Sends help id 23 when the saved LeaderOrMap value is 2, otherwise 19.
        if (PlayerPrefs.GetInt("LeaderOrMap") == 2)
        {
            MVC.SendEvent("E_Help", 23);
        }
        else
        {
            MVC.SendEvent("E_Help", 19);
        }

        if (!uiHelp.activeSelf)
            uiHelp.SetActive(true);
    }

    /// <summary>
    /// Waits for the end of the frame after fetching the sorted equipment before spawning tiles.
    /// Tile order follows the dictionary's key order.
    /// </summary>
    IEnumerator LoadEqMerator()
    {
        Dictionary<int, SQLBackPack_equipmentArgs> pairs = Game.Instance.Create.Sorting_Equipment();
        yield return new WaitForEndOfFrame();
        //已装备的裝備加到容器中
        foreach (int key in pairs.Keys)
        {
            SQLBackPack_equipmentArgs argsInfo = pairs[key]; //存储的装备信息
            // Three count slots. On the map, slots 0 and 1 hold MapNum and MapDNum, and an item
            // with both at zero is skipped. Off the map, only slot 2 holds num. Each nonzero slot
            // becomes its own tile, so an item can show twice on the map. For example, MapNum 3
            // and MapDNum 2 give tiles "3" and "2".
            int[] arrayNum = new int[3];
            if (isMap)
            {
                //如果是大地图
                arrayNum[0] = argsInfo.MapNum;
                arrayNum[1] = argsInfo.MapDNum;
                if (arrayNum[0] == 0 && arrayNum[1] == 0)
                {
                    continue;
                }
            }
            else
            {
                //非地图
                arrayNum[2] = argsInfo.num;
            }
            for (int j = 0; j < arrayNum.Length; j++)
            {
                if (arrayNum[j] == 0)
                {
                    continue;
                }
                EquipmentInfo eqInfo = Game.Instance.StaticData.EquipmentInfo[argsInfo.ID];
                UIComItemArgs args = new UIComItemArgs();
                args.icon = Resources.Load("Atlas/" + eqInfo.picture, typeof(Sprite)) as Sprite;
                args.star = Game.Instance.StaticData.EquipmentInfo[argsInfo.ID].star;
                args.color = Game.Instance.StaticData.EquipmentInfo[argsInfo.ID].color;
                args.btnNum = arrayNum[j] + string.Empty;
                GameObject uiComItem = PrefabsKey.Load(PrefabsKey.UIComItem);
                uiComItem.GetComponent<UIComItem>().Init(args);
                uiComItem.transform.SetParent(tabViewPoint);
                uiComItem.transform.localScale = Vector3.one;
                uiComItem.transform.localPosition = Vector3.zero;
                AddEqClick(uiComItem, argsInfo.ID);
                if (!uiComItem.activeSelf)
                {
                    uiComItem.SetActive(true);
                }
            }
        }
    }
    IEnumerator LoadHeroPic()
    {
        // Both piece lists are merged, so pieces from SQLHeroesPieces come first.
        List<SQLBackPack_HeroesPiecesArgs> heropiecesargs = Game.Instance.Create.SQLHeroesPieces.Concat(Game.Instance.Create.SQLSureHeroesPieces).ToList();
        yield return new WaitForEndOfFrame();
        foreach (SQLBackPack_HeroesPiecesArgs pairs in heropiecesargs)
        {
            int[] arrayNum = new int[3];
            if (isMap)
            {
                //如果是大地图
                arrayNum[0] = pairs.MapNum;
                arrayNum[1] = pairs.MapDNum;
                if (arrayNum[0] == 0 && arrayNum[1] == 0)
                {
                    continue;
                }
            }
            else
            {
                //非地图
                arrayNum[2] = pairs.num;
            }
            for (int j = 0; j < arrayNum.Length; j++)
            {
                if (arrayNum[j] == 0)
                {
                    continue;
                }
                int camp = 0;
                int star = 0;
                UIComItemArgs args = new UIComItemArgs();
                // Ids at or beyond the static table's count take their data from DataTools.
                // Smaller ids need a table entry at ID+1 for camp and at ID for picture and star.
                // If neither condition holds, the tile keeps default args.
                if (pairs.ID >= Game.Instance.StaticData.HeroesPiecesInfo.Count)
                {
                    AboutHeroArgs info = DataTools.GetAboutHeroDes(pairs.ID);
                    camp = info.m_camp;
                    args.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + info.imagePic, typeof(Sprite)) as Sprite;
                    args.star = info.m_star;
                    if (Util.GetCangKuRedImg(pairs.ID))
                    {
                        //显示红点
                        redImg[0].enabled = true;
                        redImg[3].enabled = true;
                        args.red = true;
                        SendEvent("E_RedTips", "cangku");
                    }
                    else
                    {
                        args.red = false;
                    }
                    // The tile text is the count, a slash, then Util.CountHeroPieNum of the star.
                    // For example, 5 pieces at a star that maps to 30 shows "5/30".
                    args.btnNum = arrayNum[j] + "/" + Util.CountHeroPieNum(info.m_star);
                }
                else if (Game.Instance.StaticData.HeroesPiecesInfo.ContainsKey(pairs.ID + 1))
                {
                    camp = Game.Instance.StaticData.HeroesPiecesInfo[pairs.ID + 1].camp;
                    args.icon = Resources.Load("Atals_new/" + Game.Instance.StaticData.HeroesPiecesInfo[pairs.ID].picture, typeof(Sprite)) as Sprite;
                    star = Game.Instance.StaticData.HeroesPiecesInfo[pairs.ID].star;
                    if (Util.GetCangKuRedImg(pairs.ID))
                    {
                        //显示红点
                        args.red = true;
                        redImg[0].enabled = true;
                        redImg[3].enabled = true;
                        SendEvent("E_RedTips", "cangku");
                    }
                    else
                    {
                        args.red = false;
                    }
                    args.btnNum = arrayNum[j] + "/" + Util.CountHeroPieNum(star);
                }

                // Zero slots were skipped above, so this check drops only negative counts.
                if (arrayNum[j] > 0)
                {
                    GameObject uiComItem = PrefabsKey.Load(PrefabsKey.UIComItem);
                    uiComItem.GetComponent<UIComItem>().Init(args);
                    uiComItem.transform.SetParent(tabViewPoint);
                    uiComItem.transform.localScale = Vector3.one;
                    uiComItem.transform.localPosition = Vector3.zero;
                    AddHeroPieClick(uiComItem, pairs);
                    if (!uiComItem.activeSelf)
                    {
                        uiComItem.SetActive(true);
                    }
                }
            }

        }
    }

    /// <summary>
    /// The first loop runs as soon as the coroutine starts, before its first yield. Only ids with a
    /// positive saved count are collected.
    /// </summary>
    IEnumerator LoadResEnumerator()
    {
        //章节装备合成检测
        foreach (int key in Game.Instance.StaticData.ResourcesInfo.Keys)
        {
            ResourcesInfo resourceInfo = Game.Instance.StaticData.ResourcesInfo[key];
            int havenum = Saver.GetRes(resourceInfo.englishName);

            if (havenum > 0)
            {
                infos.Add(resourceInfo.id);
            }


        }
        yield return new WaitForEndOfFrame();
        //是否够初级合成的材料
        if (infos.Contains(17) && infos.Contains(18) && infos.Contains(19) && infos.Contains(20))
        {
            redImg[0].enabled = true;
            redImg[1].enabled = true;
            SendEvent("E_RedTips", "cangku");
            primary = true;
            FirstRedImg = true;
        }
        else
        {
            primary = false;
        }

        //是否够中级合成的材料
        if (infos.Contains(21) && infos.Contains(22) && infos.Contains(23) && infos.Contains(24))
        {
            redImg[0].enabled = true;
            redImg[1].enabled = true;
            middle = true;
            SendEvent("E_RedTips", "cangku");
            FirstRedImg = true;
        }
        else
        {
            middle = false;
        }

        if (infos.Contains(25) && infos.Contains(26) && infos.Contains(27) && infos.Contains(28))
        {
            redImg[0].enabled = true;
            redImg[1].enabled = true;
            hight = true;
            SendEvent("E_RedTips", "cangku");
            FirstRedImg = true;
        }
        else
        {
            hight = false;
        }
        foreach (int key in Game.Instance.StaticData.ResourcesInfo.Keys)
        {
            ResourcesInfo argsInfo = Game.Instance.StaticData.ResourcesInfo[key];
            // On the map, resId maps this resource to several save keys. Each key with a positive
            // count gets its own tile, using this resource's icon and color.
            if (isMap)
            {
                //如果是地图进入倉庫
                string[] resources = Game.Instance.StaticData.resId[argsInfo.englishName];
                if (resources != null)
                {
                    foreach (string res in resources)
                    {
                        int num = Saver.GetRes(res);
                        if (num > 0)
                        {
                            UIComItemArgs args = new UIComItemArgs();
                            args.icon = Resources.Load("Atlas/" + argsInfo.picture, typeof(Sprite)) as Sprite;
                            if (argsInfo.color != null && !argsInfo.color.Equals(string.Empty))
                            {
                                // Non-empty color text must be a valid integer, or int.Parse
                                // throws and stops the coroutine.
                                args.color = int.Parse(argsInfo.color);
                            }
                            args.btnNum = Saver.scienceNum(num);
                            GameObject uiComItem = PrefabsKey.Load(PrefabsKey.UIComItem);
                            uiComItem.GetComponent<UIComItem>().Init(args);
                            uiComItem.transform.SetParent(tabViewPoint);
                          
                            uiComItem.transform.localScale = Vector3.one;
                            uiComItem.transform.localPosition = Vector3.zero;
                            AdddResClick(uiComItem, argsInfo.id);
                            if (!uiComItem.activeSelf)
                            {
                                uiComItem.SetActive(true);
                            }
                        }
                    }
                }

            }
            else
            {
                int num = Saver.GetRes(argsInfo.englishName);
                int haveAward = PlayerPrefs.GetInt("GetAward");
                // Off the map, only resources with a positive count and isShowMap 0 are listed.
                if (num > 0 && argsInfo.isShowMap == 0)
                {
                    // Holding map 14, 15 or 16 stores a treasure index through Saver and sets the
                    // ownership flags that OnClickComponent reads.
                    if (argsInfo.id == 14)
                    {
                        Saver.setTreasureIndex(1, "S_TreasurePic1");
                        haveChuJi = true;
                        BaoTuId = 14;
                    }
                    if (argsInfo.id == 15)
                    {
                        Saver.setTreasureIndex(2, "S_TreasurePic2");
                        haveZhongJi = true;
                        BaoTuId = 15;
                    }
                    if (argsInfo.id == 16)
                    {
                        Saver.setTreasureIndex(3, "S_TreasurePic3");
                        haveGaoJi = true;
                        BaoTuId = 16;
                    }
                    //展示需要的数据
                    UIComItemArgs args = new UIComItemArgs();
                    args.icon = Resources.Load("Atlas/" + argsInfo.picture, typeof(Sprite)) as Sprite;
                    if (argsInfo.color != null && !argsInfo.color.Equals(string.Empty))
                    {
                        args.color = int.Parse(argsInfo.color);
                    }
                    args.btnNum = Saver.scienceNum(num);

                    // Pieces of a complete tier get a red dot on their tile.
                    if (primary && 16 < argsInfo.id && argsInfo.id < 21) //初级
                    {
                        args.red = true;
                    }
                    if (middle && argsInfo.id > 20 && argsInfo.id < 25) //中级
                    {
                        args.red = true;
                    }
                    if (hight && argsInfo.id > 24 && argsInfo.id < 29) //高级
                    {
                        args.red = true;
                    }
                    GameObject uiComItem = PrefabsKey.Load(PrefabsKey.UIComItem);
                    uiComItem.GetComponent<UIComItem>().Init(args);
                    uiComItem.transform.SetParent(tabViewPoint);
                    uiComItem.transform.localScale = Vector3.one;
                    uiComItem.transform.localPosition = Vector3.zero;
                    AdddResClick(uiComItem, argsInfo.id);
                    if (!uiComItem.activeSelf)
                    {
                        uiComItem.SetActive(true);
                    }
                }
            }
        }

        yield return null;
    }
}
