/*
 * Runs a crafting screen where three owned pieces of a material equipment are combined into one
 * piece of a target equipment. The player picks the target from a grid filtered by one of four
 * type tabs. LoadEq fills Grid with the craftable entries and selects one, and ItemChoose writes
 * the count, the gold cost and the left and right previews. The add, subtract and craft buttons
 * send events that come back through HandleEvent to SyntheticAdd, SyntheticSubtract and Synthetic,
 * and Synthetic asks for the coin cost to be deducted. A successful E_BlackSmithSyn reply plays
 * the forge effect and queues ShowDesc, which writes the new counts and reloads the grid.
 * SelectId, selectItem, recordInpNum, compoundCount and the input field are the state these steps
 * share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBlacksmith : View
{
    public Transform Grid;        //保存列表的grid
    public UIComItem leftItem;    //保存用来做合成的装备
    public UIComItem rightItem;   //保存合成的装备
    public Button BtnSynthetic;

    private GameObject box3;//锤子的特效
    /// <summary>
    /// Selection highlight built once from fx_xuanzhong and then moved under whichever grid item is
    /// chosen; ClearChild detaches it so it is not handed to the cache along with the item it sits
    /// under.
    /// </summary>
    private GameObject box4;
    /// <summary>
    /// Starts at 1 to match the first tab; OnValueChanged compares against it so that the tab
    /// already shown is not rebuilt.
    /// </summary>
    int loadType;   //加载的装备类型
    public override string Name
    {
        get
        {
            return Consts.V_UIBlacksmith;
        }
    }

    void Awake()
    {
        // Registering makes MVC deliver the keys listed in RegisterEvents to HandleEvent.
        MVC.RegisterView(this);
        loadType = 1;
        // The left preview opens the detail dialog for the material, passing how many the player
        // owns. The SelectId > 0 guard covers the time before any item is chosen, when SelectId is
        // still 0.
        leftItem.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            if (SelectId > 0)
            {
                EquipmentInfo equipInfo = Singleton<Game>.Instance.StaticData.EquipmentInfo[SelectId];
                OnClickBackPack_items(equipInfo.SynthesisDemand, 1, Singleton<Game>.Instance.Create.SQLequipment[equipInfo.SynthesisDemand].num);
            }
        });
        // The right preview opens the same dialog for the selected target itself.
        rightItem.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            if (SelectId > 0)
            {
                EquipmentInfo equipInfo = Singleton<Game>.Instance.StaticData.EquipmentInfo[SelectId];
                OnClickBackPack_items(SelectId, 1, Singleton<Game>.Instance.Create.SQLequipment[equipInfo.id].num);
            }
        });
    }

    public void OnClickHelpInfo()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // The help prefab is placed under the UITop-tagged object with its scale and position
        // reset before E_Help is sent with page 7.
        var help = PrefabsKey.Load(PrefabsKey.UIHelp);
        help.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
        help.transform.localScale = Vector2.one;
        help.transform.localPosition = Vector2.zero;
        SendEvent("E_Help", 7);
        if (!help.activeSelf)
        {
            help.SetActive(true);
        }
    }

    /// <summary>
    /// 关闭铁匠铺
    /// </summary>
    public void OnClickBlacksmith()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);

        // While the beginner guide flag is "true", closing the screen advances the guide by one
        // step.
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent(EventKey.E_NextGuide);
        }

        // Grid items go back to the cache before the view itself is given back in the step below.
        ClearChild();
        // isOpenLeader is set elsewhere. E_OpenLeader is sent only when it is false, and it is
        // reset afterwards so the next close reopens by default.
        if (!isOpenLeader)
        {
            MVC.SendEvent(EventKey.E_OpenLeader);
        }
        SendEvent("E_RenWuRefresh");
        Singleton<Game>.Instance.cacheUtil.DelGameObject(PrefabsKey.UIBlacksmith, this.gameObject);
        isOpenLeader = false;
    }
    /// <summary>
    /// 评星窗口
    /// </summary>
    public void Evaluate()
    {
        // Hosts the rating content inside a 600x800 alert with the alert's button disabled. The
        // content's Close is wired to the alert's Close, so closing from inside dismisses the
        // whole dialog.
        GameObject alert = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject go = PrefabsKey.Load(PrefabsKey.UIEvaluateAlert);
        alert.GetComponent<UIAlertDialog>().Btn.enabled = false;
        go.GetComponent<UIEvaluateAlert>().Close = alert.GetComponent<UIAlertDialog>().Close;
        alert.GetComponent<UIAlertDialog>().ShowWindow(600, 800, "评价我们", go);
        if (!go.activeSelf)
        {
            go.SetActive(true);
        }
        if (!go.activeSelf)
        {
            go.SetActive(true);
        }
    }
    public void OnClickBlacksmith_add()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // The count changes go out as events and return through HandleEvent to SyntheticAdd or
        // SyntheticSubtract.
        SendEvent(EventKey.EB_Blacksmith_add);
    }
    public void OnClickBlacksmith_subtract()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        SendEvent(EventKey.EB_Blacksmith_subtract);
    }

    public void OnClickBlacksmith_Synthetic()
    {
        Debug.Log("新手引导合成点击");
        // The guide step is advanced before the synthesis request is sent.
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            SendEvent("E_NextGuide");
        }
        SendEvent(EventKey.EB_Blacksmith_Synthetic);
    }

    public void OnClickGoldPointing()
    {
        SendEvent("E_UIGoldPointing");
    }

    public void OnClickShopVip()
    {
        SendEvent("E_UIShopVip");
    }
    void Start()
    {
        // Asks for the resource and money display to refresh as soon as the screen starts.
        MVC.SendEvent(EventKey.EB_ResAndMoneyUpd);
        CoinBtn.onClick.AddListener(delegate () { this.OnclickCoinBtn(); });
        ShopBtn.onClick.AddListener(delegate () { this.OnClickShopBtn(); });

        // Each toggle passes itself to OnValueChanged. Because the foreach variable is a fresh
        // variable on each iteration, every lambda captures its own toggle.
        foreach (var it in tog_types)
        {
            it.onValueChanged.AddListener((a) => { OnValueChanged(it); });
        }
    }

    void OnDestroy()
    {
        // Unregistering stops MVC from delivering events to a destroyed view.
        MVC.UnRegisterView(this);
    }

    /// <summary>
    /// type is 1 to 4 and indexes redImg and the tabs. With select 0 the first matching item is
    /// chosen automatically; with a positive select only the item with that ID is chosen. playmusic
    /// 0 plays the click sound on that automatic choice. For example, LoadEq(2) from a tab rebuilds
    /// the grid and selects the first craftable type 2 item with a click sound, while Show calls
    /// LoadEq(1, 0, 1), so no sound plays.
    /// </summary>
    void LoadEq(int type, int select = 0, int playmusic = 0)
    {
        loadType = type;
        // The tab's red dot is cleared first and turned back on below if any listed item can be
        // crafted at least once.
        redImg[type - 1].gameObject.SetActive(false);
        ClearChild();
        foreach (int ID in Singleton<Game>.Instance.Create.SQLequipment.Keys)
        {
            SQLBackPack_equipmentArgs eqip = Singleton<Game>.Instance.Create.SQLequipment[ID];
            EquipmentInfo equipInfo = Singleton<Game>.Instance.StaticData.EquipmentInfo[eqip.ID];
            // Only owned equipment of this type with a non-zero SynthesisDemand is listed. The
            // material ID must also be a key of SQLequipment, because it is looked up there below.
            if (equipInfo.type == type && equipInfo.SynthesisDemand != 0)
            {
                var item = PrefabsKey.Load(PrefabsKey.UIComItem);
                UIComItemArgs args = new UIComItemArgs();
                // Three materials make one piece, so the red mark shows when at least one craft is
                // possible. For example, 3 or more materials turn it on and 2 do not.
                if (Singleton<Game>.Instance.Create.SQLequipment[equipInfo.SynthesisDemand].num >= 3)
                {
                    args.red = true;
                    redImg[type - 1].gameObject.SetActive(true);
                }
                else
                {
                    args.red = false;
                }
                args.icon = Resources.Load("Atlas/" + equipInfo.picture, typeof(Sprite)) as Sprite;
                args.color = equipInfo.color;
                args.star = equipInfo.star;
                // eqip and item are declared inside the loop, so each click handler selects its
                // own entry.
                item.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    ItemChoose(eqip.ID, item.GetComponent<UIComItem>());
                    Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
                    // The single highlight is moved under the clicked item at offset (1, -1)
                    // rather than a new one being made on each click.
                    if (box4 != null)
                    {
                        box4.transform.SetParent(item.transform);
                        box4.transform.localPosition = new Vector2(1, -1);
                        box4.transform.localScale = Vector2.one;
                        box4.SetActive(true);
                    }
                    else
                    {
                        box4 = Instantiate(fx_xuanzhong);
                        box4.transform.SetParent(item.transform);
                        box4.transform.localPosition = new Vector2(1, -1);
                        box4.transform.localScale = Vector2.one;
                    }
                });
                item.transform.SetParent(Grid);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.GetComponent<UIComItem>().Init(args);
                if (select == 0)
                {
                    if (playmusic == 0)
                    {
                        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
                    }
                    ItemChoose(eqip.ID, item.GetComponent<UIComItem>());
                    // Setting select to -1 stops every later item in the loop from also being
                    // auto-selected.
                    select = -1;
                    if (box4 != null)
                    {
                        box4.transform.SetParent(item.transform);
                        box4.transform.localPosition = new Vector2(1, -1);
                        box4.transform.localScale = Vector2.one;
                        box4.SetActive(true);
                    }
                    else
                    {
                        box4 = Instantiate(fx_xuanzhong);
                        box4.transform.SetParent(item.transform);
                        box4.transform.localPosition = new Vector2(1, -1);
                        box4.transform.localScale = Vector2.one;
                        box4.SetActive(true);
                    }
                }
                else if (select > 0 && select == eqip.ID)
                {
                    ItemChoose(eqip.ID, item.GetComponent<UIComItem>());
                    if (box4 != null)
                    {
                        box4.transform.SetParent(item.transform);
                        box4.transform.localPosition = new Vector2(1, -1);
                        box4.transform.localScale = Vector2.one;
                        box4.SetActive(true);
                    }
                    else
                    {
                        box4 = Instantiate(fx_xuanzhong);
                        box4.transform.SetParent(item.transform);
                        box4.transform.localPosition = new Vector2(1, -1);
                        box4.transform.localScale = Vector2.one;
                    }
                }

            }

        }
    }
    public void ClearChild()
    {
        if (box4 != null)
        {
            box4.transform.SetParent(null);
            box4.SetActive(false);
        }
        // The loop ends only because each DelGameObject call takes child 0 out of Grid; otherwise
        // GetChild(0) would return the same object forever.
        while (Grid.childCount > 0)
        {
            Singleton<Game>.Instance.cacheUtil.DelGameObject(PrefabsKey.UIComItem, Grid.GetChild(0).gameObject);
        }
    }

    public void Show()
    {
        // Opens on type 1 without a sound. Turning on tog_types[0] does not rebuild the grid,
        // because loadType is already 1 by then.
        LoadEq(1, 0, 1);
        tog_types[0].isOn = true;
        this.gameObject.SetActive(true);
        input.keyboardType = TouchScreenKeyboardType.NumberPad;
        // Recomputes all four tab dots through Util, which overrides what LoadEq set for type 1.
        RedImg();
    }

    int SelectId;//选中装备的ID
    UIComItem selectItem;
    /// <summary>
    /// The count defaults to the largest possible number of crafts, which is the material count
    /// divided by 3 with integer division. For example, 10 materials give a count of 3 and a cost
    /// of 3 × SynthesisPrice. A non-zero type comes from the add and subtract handlers: the right
    /// item then shows recordInpNum, and those callers overwrite input.text after this method sets
    /// it to the maximum.
    /// </summary>
    public void ItemChoose(int ID, UIComItem sitem, int type = 0)
    {
        SelectId = ID;
        selectItem = sitem;
        UIComItemArgs args = new UIComItemArgs();
        EquipmentInfo equipInfo = Singleton<Game>.Instance.StaticData.EquipmentInfo[SelectId];
        args.icon = Resources.Load("Atlas/" + equipInfo.picture, typeof(Sprite)) as Sprite;
        args.color = equipInfo.color;
        args.star = equipInfo.star;
        int NeedeqID = equipInfo.SynthesisDemand;
        int numNeedEq = Singleton<Game>.Instance.Create.SQLequipment[NeedeqID].num;
        input.text = (numNeedEq / 3).ToString();
        int gold = equipInfo.SynthesisPrice;
        int num = numNeedEq / 3;
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            // While the guide runs, the count and the displayed cost are fixed at one craft,
            // whatever the material count is.
            num = 1;
            input.text = "1";
        }
        txt_madeGoldNum.text = Saver.scienceNum(num * gold);
        if (type != 0)
        {
            args.btnNum = recordInpNum.ToString();
        }
        else
        {
            args.btnNum = input.text;
        }
        rightItem.Init(args);//合成得到的装备
        // The left item shows the material, with the owned amount as its number.
        UIComItemArgs args1 = new UIComItemArgs();
        equipInfo = Singleton<Game>.Instance.StaticData.EquipmentInfo[NeedeqID];
        args1.icon = Resources.Load("Atlas/" + equipInfo.picture, typeof(Sprite)) as Sprite;
        args1.color = equipInfo.color;
        args1.btnNum = Singleton<Game>.Instance.Create.SQLequipment[NeedeqID].num.ToString();
        args1.star = equipInfo.star;
        leftItem.Init(args1);
    }

    /// <summary>
    /// Saved when the request is sent, so the E_BlackSmithSyn reply and ShowDesc use the count that
    /// was actually requested.
    /// </summary>
    int compoundCount;//合成的数量
    /// <summary>
    /// Count kept between add and subtract clicks; ItemChoose reads it when called with a non-zero
    /// type.
    /// </summary>
    int recordInpNum;
    /// <summary>
    /// 合成装备，数量为0时提示
    /// </summary>
    public void Synthetic()
    {
        // Accepts counts from 1 up to the material count divided by 3. For example, with 7
        // materials only 1 or 2 pass, and 3 falls to the not-enough-equipment toast.
        if (Convert.ToInt32(input.text) > 0 && Convert.ToInt32(input.text) <= Singleton<Game>.Instance.Create.SQLequipment[Singleton<Game>.Instance.StaticData.EquipmentInfo[SelectId].SynthesisDemand].num / 3)
        {
            compoundCount = Convert.ToInt32(input.text);
            ReduceResourceArgs arg = new ReduceResourceArgs();
            arg.id = SelectId;
            arg.eventName = EventKey.E_BlackSmithSyn;
            arg.resNum = new Dictionary<string, int>();
            // The coin cost is price × count. The result comes back as E_BlackSmithSyn carrying an
            // int that is compared against Consts.ReduceFail.
            arg.resNum.Add(ResKey.S_Coins, Singleton<Game>.Instance.StaticData.EquipmentInfo[SelectId].SynthesisPrice * Convert.ToInt32(input.text));
            SendEvent(EventKey.E_ReduceResource, arg);
        }
        else
        {
            Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
            ToastArgs args = new ToastArgs();
            // A positive count that is too large gets "装备不足!", and zero or a negative number gets
            // "合成数量不能为0".
            args.text = Convert.ToInt32(input.text) > 0 ? "装备不足!" : "合成数量不能为0";
            SendEvent(EventKey.EB_NEWTips, args);
        }
    }
    /// <summary>
    /// 合成数量加一
    /// </summary>
    public void SyntheticAdd()
    {
        // Caps the count at the material count divided by 3. For example, with 6 materials an
        // input of 2 stays at 2 and ItemChoose is not called. The text is rewritten afterwards
        // because ItemChoose resets input.text to the maximum.
        int NeedeqID = Singleton<Game>.Instance.StaticData.EquipmentInfo[SelectId].SynthesisDemand;
        int numNeedEq = Singleton<Game>.Instance.Create.SQLequipment[NeedeqID].num;
        int num = numNeedEq / 3;
        recordInpNum = Convert.ToInt32(input.text);
        if (recordInpNum < num)
        {
            recordInpNum++;
            ItemChoose(SelectId, selectItem, 1);
        }
        input.text = recordInpNum.ToString();
        txt_madeGoldNum.text = Saver.scienceNum(recordInpNum * Singleton<Game>.Instance.StaticData.EquipmentInfo[SelectId].SynthesisPrice);
    }
    /// <summary>
    /// 合成数量减一
    /// </summary>
    public void SyntheticSubtract()
    {

        // Decrements only while the value is above 0, so the count never goes below zero.
        recordInpNum = Convert.ToInt32(input.text);
        if (recordInpNum > 0)
        {
            recordInpNum--;
            ItemChoose(SelectId, selectItem, 1);
        }
        input.text = recordInpNum.ToString();
        txt_madeGoldNum.text = Saver.scienceNum(recordInpNum * Singleton<Game>.Instance.StaticData.EquipmentInfo[SelectId].SynthesisPrice);

    }

    public void OnValueChanged(Toggle sender)
    {
        // Toggles also fire when they switch off, so only the one turning on acts. The loadType
        // check avoids rebuilding the tab that is already shown.
        if (sender.isOn)
        {
            if (sender == tog_types[0] && loadType != 1)
            {
                LoadEq(1);
            }
            if (sender == tog_types[1] && loadType != 2)
            {
                LoadEq(2);
            }
            if (sender == tog_types[2] && loadType != 3)
            {
                LoadEq(3);
            }
            if (sender == tog_types[3] && loadType != 4)
            {
                LoadEq(4);
            }
        }
    }

    public override void UnRegisterEvents()
    {
        // Must remove the same six keys that RegisterEvents adds.
        AttentionEvents.Remove(EventKey.EB_Blacksmith);
        AttentionEvents.Remove(EventKey.EB_Blacksmith_add);
        AttentionEvents.Remove(EventKey.EB_Blacksmith_subtract);
        AttentionEvents.Remove(EventKey.E_BlackSmithSyn);
        AttentionEvents.Remove(EventKey.EB_Blacksmith_Synthetic);
        AttentionEvents.Remove(EventKey.EB_OpenTiejiangpu);

    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add(EventKey.EB_Blacksmith);
        AttentionEvents.Add(EventKey.EB_Blacksmith_add);
        AttentionEvents.Add(EventKey.EB_Blacksmith_subtract);
        AttentionEvents.Add(EventKey.E_BlackSmithSyn);
        AttentionEvents.Add(EventKey.EB_Blacksmith_Synthetic);
        AttentionEvents.Add(EventKey.EB_OpenTiejiangpu);


    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case EventKey.EB_Blacksmith:
                // Show runs on the main thread after a 0.05 second delay through Loom.
                Loom.QueueOnMainThread(() =>
                {
                    Show();
                }, 0.05f);
                break;
            case EventKey.EB_Blacksmith_subtract:
                SyntheticSubtract();
                break;
            case EventKey.EB_OpenTiejiangpu:
                this.gameObject.SetActive(true);
                break;
            case EventKey.EB_Blacksmith_add:
                SyntheticAdd();
                break;
            case EventKey.EB_Blacksmith_Synthetic:
                Synthetic();
                break;
            case EventKey.E_BlackSmithSyn:
                int a = (int)data;
                if (a != Consts.ReduceFail)
                {
                    Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.equip_forge);
                    // The mask and the disabled craft button block further input until ShowDesc
                    // turns the button back on.
                    maskBg.gameObject.SetActive(true);
                    box3 = Instantiate(fx_EqUpgrade);//合成的时候出现特效
                    box3.transform.SetParent(leftItem.transform);
                    box3.transform.localPosition = new Vector2(142f, -312f);
                    box3.transform.localScale = Vector2.one;
                    // Adds the crafted count to the PlayerPrefs counter "Mission4", starting from
                    // 0 if it is not set.
                    PlayerPrefs.SetInt("Mission" + 4, PlayerPrefs.GetInt("Mission" + 4, 0) + compoundCount);
                    BtnSynthetic.enabled = false;
                    Loom.QueueOnMainThread(ShowDesc);
                }
                else
                {
                    // On failure the message depends on the count: a count of 0 or less shows not
                    // enough equipment, and anything else shows not enough gold.
                    if (Convert.ToInt32(input.text) <= 0)
                    {
                        ToastArgs args1 = new ToastArgs();
                        args1.text = "装备不足!";
                        SendEvent("EB_NEWTips", args1);
                    }
                    else
                    {
                        ToastArgs args1 = new ToastArgs();
                        args1.text = "金币不足!";
                        SendEvent("EB_NEWTips", args1);
                    }
                }
                break;

        }
    }

    /// <summary>
    /// Adds compoundCount to the target and removes three times that from the material. For
    /// example, crafting 2 with 7 materials leaves the target up by 2 and 1 material. SevenActivity
    /// row 1 gains one MakeEq per craft request whatever the count, and one BlacksmithShop when the
    /// result has 5 or more stars.
    /// </summary>
    void ShowDesc()
    {
        var boxList = new List<UIComItemArgs>();
        UIComItemArgs imgArgs = new UIComItemArgs();
        imgArgs.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.EquipmentInfo[SelectId].picture, typeof(Sprite)) as Sprite;
        imgArgs.color = Singleton<Game>.Instance.StaticData.EquipmentInfo[SelectId].color;
        imgArgs.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[SelectId].star;
        imgArgs.bnum = compoundCount.ToString();

        int type = Singleton<Game>.Instance.StaticData.EquipmentInfo[SelectId].type;
        int NeedeqID = Singleton<Game>.Instance.StaticData.EquipmentInfo[SelectId].SynthesisDemand;
        // The new values are computed from the SQLequipment entries as they are read at this
        // point.
        Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLequipment[SelectId].num + compoundCount) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLequipment[SelectId].ID);
        Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "Num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLequipment[NeedeqID].num - compoundCount * 3) }, "ID", "=", "" + NeedeqID);
        if (imgArgs.star >= 5)
        {
            SQLSevenActivity sevenActivity = Singleton<Game>.Instance.Create.SQLSevenActivity[1];
            Singleton<Game>.Instance.Create.ModifySQL("SevenActivity", new string[] { "BlacksmithShop" }, new string[] { "" + (sevenActivity.blacksmithShop + 1) }, "ID", "=", "" + 1);
        }
        SQLSevenActivity equip = Singleton<Game>.Instance.Create.SQLSevenActivity[1];
        Singleton<Game>.Instance.Create.ModifySQL("SevenActivity", new string[] { "MakeEq" }, new string[] { "" + (equip.makeEq + 1) }, "ID", "=", "" + 1);
        // The success toast, the removal of the effect and the hiding of the mask wait 2 seconds,
        // while the grid reload and the button re-enable below run straight away.
        Loom.QueueOnMainThread(() =>
        {
            boxList.Add(imgArgs);
            ToastArgs args = new ToastArgs();
            args.text = "合成成功，获得物品";
            args.args = boxList;
            SendEvent("EB_NEWTips", args);
            DestroyObject(box3);
            maskBg.gameObject.SetActive(false);
        }, 2f);
        // Passing SelectId keeps the same target selected after the rebuild.
        LoadEq(loadType, SelectId);
        BtnSynthetic.enabled = true;
    }

    // types 打开的装备类型 种子或装备
    public void OnClickBackPack_items(int id, int type = 0, int num = 0)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject alert = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject go = PrefabsKey.Load(PrefabsKey.UICenterEq);
        go.GetComponent<UIEqParticulars>().Init(id, 0, 1, type, num);
        alert.GetComponent<UIAlertDialog>().ShowWindow(590, 260, "物品信息", go);
        if (!alert.activeSelf)
        {
            alert.SetActive(true);
        }
        if (!go.activeSelf)
        {
            go.SetActive(true);
        }
    }
    //上黄点按钮方法 
    public void OnclickCoinBtn()
    {
        // Hides this screen and opens the gold panel under the MidUI-tagged object with
        // isTiejiangpu set. It is inset horizontally on both sides by Util.Adapt.
        this.gameObject.SetActive(false);
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject shop = PrefabsKey.Load(PrefabsKey.UIGoldPointing);
        shop.GetComponent<UIGoldPointing>().isTiejiangpu = true;

        shop.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
        shop.transform.localScale = Vector2.one;
        shop.transform.localPosition = Vector3.zero;
        int adaptation = Util.Adapt();
        shop.GetComponent<RectTransform>().offsetMax = new Vector2(-1 * adaptation, 0f);
        shop.GetComponent<RectTransform>().offsetMin = new Vector2(1 * adaptation, 0);
        SendEvent("E_UIGoldPointing");
        shop.GetComponent<UIGoldPointing>().IsCloseLeader = false;
        if (!shop.activeSelf)
        {
            shop.SetActive(true);
        }
    }

    //上商店按钮方法 用的VIP传过去的
    public void OnClickShopBtn()
    {
        // Hides this screen and opens the shop the same way, with comIn set to 1 and isTiejiangpu
        // set. It also sends E_CloseGoldPointAnima and E_Refresh.
        this.gameObject.SetActive(false);
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject shop = PrefabsKey.Load(PrefabsKey.UIShop);
        shop.GetComponent<UIShop>().comIn = 1;
        shop.GetComponent<UIShop>().isTiejiangpu = true;
        shop.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
        shop.transform.localScale = Vector2.one;
        shop.transform.localPosition = Vector3.zero;
        int adaptation = Util.Adapt();
        shop.GetComponent<RectTransform>().offsetMax = new Vector2(-1 * adaptation, 0f);
        shop.GetComponent<RectTransform>().offsetMin = new Vector2(1 * adaptation, 0);
        shop.GetComponent<UIShop>().IsCloseLeader = false;
        SendEvent(EventKey.E_CloseGoldPointAnima);
        SendEvent(EventKey.E_Refresh);
    }

    void RedImg()
    {
        // Types 1 to 4 map to redImg[0] to redImg[3].
        for (int i = 1; i < 5; i++)
        {
            if (Util.GetBlacksmithRedImg(i))
            {
                redImg[i - 1].gameObject.SetActive(true);
            }
            else
            {
                redImg[i - 1].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Needs at least four entries in type order, because LoadEq and RedImg index it with type - 1.
    /// </summary>
    public UnityEngine.Transform[] redImg;    //小红点图片
    [HideInInspector]
    public bool isOpenLeader;
    public Button CoinBtn;                  //上黄色按钮
    public Button ShopBtn;                    //商店按钮

    public Image maskBg;
    public GameObject fx_EqUpgrade;
    public InputField input;

    public Text txt_input;//input的数值 方便后面添加步长加减
    public Text txt_madeGoldNum;//黄金合成的时候显示 数量  注意算法
    /// <summary>
    /// Expected to hold four toggles for types 1 to 4 in order, as Show and OnValueChanged index 0
    /// to 3.
    /// </summary>
    public List<Toggle> tog_types;

    public GameObject fx_xuanzhong;
}
