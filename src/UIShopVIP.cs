/*
 * Runs the shop and VIP screen: it shows gold and diamond counts, builds one month-card item per
 * MonthCardInfo entry, tracks VIP level and experience in PlayerPrefs, and pages through VIP
 * privilege cards. Events from other views drive it: month-card purchases and VIP gift claims
 * arrive through HandleEvent, update PlayerPrefs and the database, then call DestroyMonthCard and
 * VIPLevel to rebuild the items and refresh the progress bar. The keys "VipLv", "CurrentVipExp"
 * and "VipGiftBag<level>" are the shared state, and a gift-bag value of 3 marks a claimed bag. The
 * id field holds the privilege page shown and stays between 1 and 13.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class UIShopVIP : View
{
    public override string Name
    {
        get
        {
            return "V_UIShopVIP";
        }
    }
    public GameObject ShopPanel;
    public GameObject VIPPanel;
    public GameObject But_PageUp;
    public GameObject But_PageDown;
    public GameObject pre;
    public Transform GroupItem;
    /// <summary>
    /// The single privilege card now shown; UiVipLoading destroys it before making the next one.
    /// </summary>
    GameObject vp;
    public GameObject VipPrivilegeInfo;
    public Transform PrivilegeParent;
    public Slider Slider;
    public Text txt_Switch_btn;
    public Image Img_CurrentLv;
    public Text txt_UpInfo;
    public Text txt_SliderExp;
    public Text txt_Name;
    public Text txt_goldNum;
    public Text txt_diamNum;
    public Sprite[] VipLvIcon;
    public Slider Slider2;
    public Image Img_CurrentLv2;
    public Text txt_UpInfo2;
    public Text txt_SliderExp2;
    public GameObject redTips;
    /// <summary>
    /// Set by VIPLevel when some reached level above 0 has an unclaimed gift bag; it drives
    /// redTips.
    /// </summary>
    bool isRed = false;
    /// <summary>
    /// Privilege page number; Show sets it, PageUp and PageDown keep it within 1 to 13, and Update
    /// hides the page buttons at those ends.
    /// </summary>
    int id;
    /// <summary>
    /// Moves leftover experience into a level-up when the next level's vipExp threshold is met,
    /// then redraws the progress bar and the diamonds-to-next-level hint. The loop reads VipLv
    /// again on each pass, so one level-up can be followed by another on the next i. Example: VipLv
    /// 2 with 150 experience and VipInfo[3].vipExp 100 gives VipLv 3 and 50 experience, and the
    /// bar's maximum becomes VipInfo[4].vipExp.
    /// </summary>
    private void VIPLevel()
    {
        isRed = false;
        for (int i = 0, max = Singleton<Game>.Instance.StaticData.VipInfo.Count; i < max; i++)
        {
            if (PlayerPrefs.GetInt("VipLv", 0) == i && PlayerPrefs.GetInt("VipLv", 0) < 13)
            {
                int vipLevelUpCoin = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].vipExp;
                if (PlayerPrefs.GetInt("CurrentVipExp", 0) >= vipLevelUpCoin)
                {
                    PlayerPrefs.SetInt("VipLv", PlayerPrefs.GetInt("VipLv", 0) + 1);
                    PlayerPrefs.SetInt("CurrentVipExp", PlayerPrefs.GetInt("CurrentVipExp", 0) - vipLevelUpCoin);
                }
                Slider.maxValue = Singleton<Game>.Instance.StaticData.VipInfo[PlayerPrefs.GetInt("VipLv", 0) + 1].vipExp;
                Slider.value = PlayerPrefs.GetInt("CurrentVipExp", 0);

                txt_SliderExp.text = "VIP EXP   " + PlayerPrefs.GetInt("CurrentVipExp", 0).ToString() + "/" + Slider.maxValue.ToString();
                Img_CurrentLv.sprite = VipLvIcon[i];
                txt_UpInfo.text = "再购买";
                txt_UpInfo.text += "<color=#09C8D0FF>" + (Singleton<Game>.Instance.StaticData.VipInfo[PlayerPrefs.GetInt("VipLv", 0) + 1].vipExp - PlayerPrefs.GetInt("CurrentVipExp", 0)) + "钻石</color>";
                txt_UpInfo.text += "即可成为";
                txt_UpInfo.text += "<color=#FF2848FF>VIP" + (PlayerPrefs.GetInt("VipLv", 0) + 1) + "</color>";
            }
            else if (PlayerPrefs.GetInt("VipLv", 0) == 13)
            {
                Img_CurrentLv.sprite = VipLvIcon[13];
                Slider.maxValue = Singleton<Game>.Instance.StaticData.VipInfo[13].vipExp;
                Slider.value = Singleton<Game>.Instance.StaticData.VipInfo[13].vipExp;
                txt_SliderExp.text = Slider.value.ToString() + "/" + Slider.maxValue.ToString();
                txt_UpInfo.text = "已满级！";
            }
            // Any level from 1 up to the current one whose gift-bag key is not 3 lights the red
            // dot.
            if (i > 0 && PlayerPrefs.GetInt("VipLv", 0) >= i && PlayerPrefs.GetInt("VipGiftBag" + i, 0) != 3)
            {
                isRed = true;
            }
        }
        if (isRed)
        {
            redTips.SetActive(true);
        }
        else
        {
            redTips.SetActive(false);
        }
        // Called last so the month-card items are built again after each refresh; callers destroy
        // the old items first.
        UiShopLoading();
    }

    /// <summary>
    /// Builds one UIShopYueKa item for each id from 1 to MonthCardInfo.Count, since the i == 0 pass
    /// is skipped. Each item's Rerefsh callback clears and rebuilds the whole list and refreshes
    /// the VIP data.
    /// </summary>
    private void UiShopLoading()
    {
        for (int i = 0, max = Singleton<Game>.Instance.StaticData.MonthCardInfo.Count; i <= max; i++)
        {
            if (i == 0)
            {
                continue;
            }
            GameObject pre1 = GameObject.Instantiate(pre) as GameObject;
            pre1.transform.SetParent(GroupItem);
            pre1.transform.localScale = Vector3.one;
            // Captures a separate copy for the lambda, so each item gets its own id and not the
            // final loop value.
            int id = i;
            pre1.GetComponent<UIShopYueKa>().Init(id);
            pre1.GetComponent<UIShopYueKa>().Rerefsh = () => { DestroyMonthCard(); VIPLevel(); };
        }
    }

    public void MonthCardExpire()
    {
        PlayerPrefs.SetInt("MonthCard", 0);
    }
    public void SmallMonthCardExpire()
    {
        PlayerPrefs.SetInt("SmallMonthCard", 0);
    }

    /// <summary>
    /// Replaces the privilege card with a new instance for level i under PrivilegeParent.
    /// </summary>
    private void UiVipLoading(int i)
    {
        if (vp != null)
        {
            GameObject.DestroyObject(vp);
        }
        vp = GameObject.Instantiate(VipPrivilegeInfo);
        vp.transform.SetParent(PrivilegeParent);
        vp.transform.localScale = Vector3.one;
        vp.transform.localPosition = Vector3.zero;
        vp.GetComponent<VipPrivilegeInfo>().Init(i);
    }
    /// <summary>
    /// Marks VIP gift bag i as claimed (value 3), switches the privilege card, and then hands out
    /// the rewards in VipInfo[i + 1].giftBag. Each "_" part reads as type|index|count. Example:
    /// "2|5|100" gives a = 2, b = 5 and c = 100, so resource 5's englishName goes into
    /// E_ReduceResource with -100, and 100 is shown as the count. All rewards are listed together
    /// in one EB_Tips box.
    /// </summary>
    private void GetGiftBag(int i)
    {

        Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
        PlayerPrefs.SetInt("VipGiftBag" + i, 3);
        List<ImageBoxArgs> giftList = new List<ImageBoxArgs>();
        // The card left showing is the first level that still has an unclaimed bag, or level i
        // when every level up to VipLv is claimed.
        for (int j = 1; j <= PlayerPrefs.GetInt("VipLv", 0); j++)
        {
            if (PlayerPrefs.GetInt("VipGiftBag" + j, 0) != 3)
            {
                UiVipLoading(j);
                break;
            }
            UiVipLoading(i);
        }
        // Refreshes before the rewards are applied, so the red dot and the item list already treat
        // bag i as claimed.
        DestroyMonthCard();
        VIPLevel();
        string id = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].giftBag;
        string[] sArray = id.Split('_');//数据格式应为:1|1|*_2|1|*_3|1|*
        for (int j = 0; j < sArray.Length; j++)
        {
            string[] giftStr = sArray[j].Split('|');
            int a = int.Parse(giftStr[0]);
            int b = int.Parse(giftStr[1]);
            int c = int.Parse(giftStr[2]);
            List<int> nums = new List<int>();
            ImageBoxArgs gift = new ImageBoxArgs();
            switch (a)
            {
                case 1:
                    {
                        // Type 1: hero pieces; adds c to the num column of HeroesPieces row b,
                        // using the first value that query2 returns.
                        gift.img = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[b].picture, typeof(Sprite)) as Sprite;
                        List<int> id1 = Singleton<Game>.Instance.Create.query2("HeroesPieces", new string[] { "num" }, new string[] { "ID" }, new string[] { "=" }, new string[] { b + string.Empty });
                        foreach (int item in id1)
                        {
                            nums.Add(item);
                        }
                        Singleton<Game>.Instance.Create.ModifySQL("HeroesPieces", new string[] { "num" }, new string[] { (nums[0] + c) + string.Empty }, "ID", "=", b + string.Empty);
                        nums.Clear();
                    }
                    break;
                case 2:
                    {
                        // Type 2: a resource; the negative amount goes to the E_ReduceResource
                        // handler.
                        gift.img = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[b].picture, typeof(Sprite)) as Sprite;
                        ReduceResourceArgs value = new ReduceResourceArgs() { id = -1, eventName = string.Empty };
                        value.resNum = new Dictionary<string, int>();
                        value.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[b].englishName, -c);
                        SendEvent("E_ReduceResource", value);
                    }
                    break;
                case 3:
                    {
                        // Type 3: equipment; the frame sprite comes from the item's color, and c
                        // is added to the stored num of SQLequipment[b].
                        gift.img = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.EquipmentInfo[b].picture, typeof(Sprite)) as Sprite;
                        gift.imgBox = Resources.Load("Atlas/Warehouse/color" + Singleton<Game>.Instance.StaticData.EquipmentInfo[b].color, typeof(Sprite)) as Sprite;
                        gift.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[b].star + string.Empty;
                        int id1 = Singleton<Game>.Instance.Create.SQLequipment[b].ID;
                        Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { (Singleton<Game>.Instance.Create.SQLequipment[b].num + c) + string.Empty }, "ID", "=", id1 + string.Empty);
                    }
                    break;
            }
            gift.num = c.ToString();
            giftList.Add(gift);
        }
        TipsArgs ta = new TipsArgs()
        {
            describe = new string[] { "购买成功，获得物品!" },
            boxList = giftList
        };
        SendEvent("EB_Tips", ta);
    }
    /// <summary>
    /// Handles a purchase of month-card item i. Ids 1 and 2 set the MonthCard or SmallMonthCard
    /// flag to 3. Every other id counts its purchases under "howNum_Buy&lt;i&gt;". Both branches
    /// add the diamonds to the achievement row with ID 11, send them as a negative E_ReduceResource
    /// amount, add the item's vipExp, show a tip and rebuild the screen.
    /// </summary>
    private void BuyMonthCard(int i)
    {
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
        if (i != 1 && i != 2)
        {
            PlayerPrefs.SetInt("howNum_Buy" + i, PlayerPrefs.GetInt("howNum_Buy" + i, 0) + 1);
        }
        switch (i)
        {
            case 1:
                PlayerPrefs.SetInt("MonthCard", 3);
                break;
            case 2:
                PlayerPrefs.SetInt("SmallMonthCard", 3);
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
        }
        // Ids 1 and 2 never increase their counter in this class, so only the other ids take this
        // first-purchase branch, and only when their counter first reaches 1. That branch adds
        // FirstPresent on top of diamNum.
        if (PlayerPrefs.GetInt("howNum_Buy" + i, 0) == 1)//首冲特惠
        {
            Singleton<Game>.Instance.Create.ModifySQL("achievement", new string[] { "num" }, new string[] { (Singleton<Game>.Instance.Create.SQLAchi[10].num + Singleton<Game>.Instance.StaticData.MonthCardInfo[i].diamNum + Singleton<Game>.Instance.StaticData.MonthCardInfo[i].FirstPresent) + string.Empty }, "ID", "=", "11");
            ReduceResourceArgs value = new ReduceResourceArgs() { id = -1, eventName = string.Empty };
            value.resNum = new Dictionary<string, int>();
            value.resNum.Add("S_Diamond", -(Singleton<Game>.Instance.StaticData.MonthCardInfo[i].diamNum + Singleton<Game>.Instance.StaticData.MonthCardInfo[i].FirstPresent));
            SendEvent("E_ReduceResource", value);
            PlayerPrefs.SetInt("CurrentVipExp", PlayerPrefs.GetInt("CurrentVipExp", 0) + Singleton<Game>.Instance.StaticData.MonthCardInfo[i].vipExp);
            TipsArgs ta = new TipsArgs()
            {
                describe = new string[] { "购买成功,首次额外赠送" + Singleton<Game>.Instance.StaticData.MonthCardInfo[i].FirstPresent + "钻石!" }
            };
            SendEvent("EB_Tips", ta);
            DestroyMonthCard();
            VIPLevel();
        }
        else
        {
            Singleton<Game>.Instance.Create.ModifySQL("achievement", new string[] { "num" }, new string[] { (Singleton<Game>.Instance.Create.SQLAchi[10].num + Singleton<Game>.Instance.StaticData.MonthCardInfo[i].diamNum) + string.Empty }, "ID", "=", "11");
            ReduceResourceArgs value = new ReduceResourceArgs() { id = -1, eventName = string.Empty };
            value.resNum = new Dictionary<string, int>();
            value.resNum.Add("S_Diamond", -Singleton<Game>.Instance.StaticData.MonthCardInfo[i].diamNum);
            SendEvent("E_ReduceResource", value);
            PlayerPrefs.SetInt("CurrentVipExp", PlayerPrefs.GetInt("CurrentVipExp", 0) + Singleton<Game>.Instance.StaticData.MonthCardInfo[i].vipExp);
            TipsArgs ta = new TipsArgs()
            {
                describe = new string[] { "购买成功!" }
            };
            SendEvent("EB_Tips", ta);
            DestroyMonthCard();
            VIPLevel();
        }
    }
    
    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount stays fixed while this loop runs
    /// and every child is removed. Items built later in the same frame by UiShopLoading are not
    /// affected.
    /// </summary>
    private void DestroyMonthCard()
    {

        for (int i = 0; i < GroupItem.transform.childCount; i++)
        {
            Destroy(GroupItem.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// Only sends the event; the EB_VipPrivilege case in HandleEvent toggles the privilege panel.
    /// </summary>
    public void IsSwitch()
    {
        SendEvent("EB_VipPrivilege", null);
    }
    /// <summary>
    /// Goes down one level, no lower than 1, and reloads the card even when id did not change.
    /// </summary>
    public void PageUp()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
        if (id > 1)
        {
            id--;
        }
        UiVipLoading(id);
    }
    /// <summary>
    /// Goes up one level, no higher than 13, and reloads the card.
    /// </summary>
    public void PageDown()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
        if (id < 13)
        {
            id++;
        }
        UiVipLoading(id);
    }

    /// <summary>
    /// Checks every frame, so the buttons follow id however it was changed.
    /// </summary>
    void Update()
    {
        if (id == 1)
        {
            But_PageUp.SetActive(false);
        }
        else
        {
            But_PageUp.SetActive(true);
        }
        if (id == 13)
        {
            But_PageDown.SetActive(false);
        }
        else
        {
            But_PageDown.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the screen on the player's own VIP level, or on level 1 if the player has none.
    /// VIPLevel builds the month-card items here, and Hide destroys them again.
    /// </summary>
    public void Show()
    {
        txt_Name.text = "商城";
        txt_goldNum.text = Saver.scienceNum(Saver.GetRes("S_Coins"));
        txt_diamNum.text = Saver.scienceNum(Saver.GetRes("S_Diamond"));
        // Scrolls the item list back to its start each time the screen opens.
        GroupItem.localPosition = Vector2.zero;
        if (PlayerPrefs.GetInt("VipLv", 0) > 0)
        {
            id = PlayerPrefs.GetInt("VipLv", 0);
        }
        else
        {
            id = 1;
        }
        txt_Switch_btn.text = "查看特权";
        VIPLevel();
        gameObject.SetActive(true);


    }

    public void Hide()
    {
        DestroyMonthCard();
        gameObject.SetActive(false);
    }


    void UnRegisterEvents(string eventName)
    {
        this.AttentionEvents.Remove(eventName);
    }



    /// <summary>
    /// Opens the separate shop prefab under the object tagged UITop. It stretches the prefab to the
    /// parent and insets both sides by Util.Adapt(), then tells views to refresh through E_Refresh.
    /// </summary>
    public void OnClickShopVip()
    {
        GameObject shop = PrefabsKey.Load(PrefabsKey.UIShop);
        shop.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
        shop.transform.localScale = Vector2.one;
        shop.transform.localPosition = Vector3.zero;
        int left = Util.Adapt();
        shop.GetComponent<RectTransform>().offsetMax = new Vector2(-left, 0);
        shop.GetComponent<RectTransform>().offsetMin = new Vector2(left, 0);

        if (!shop.activeSelf)
            shop.SetActive(true);

        SendEvent("E_Refresh", null);
    }
    /// <summary>
    /// 金币指示
    /// </summary>
    public void OnClickGoldPointing()
    {
        SendEvent("E_UIGoldPointing", null);
    }

    public void OnClickHelpInfo()
    {
        // 14 is the help entry this screen asks for.
        SendEvent("E_Help", (object)14);
    }
    /// <summary>
    /// The same six events as RegisterEvents; the two lists must stay matched.
    /// </summary>
    public override void UnRegisterEvents()
    {
        this.AttentionEvents.Remove("E_UIShopVip");
        this.AttentionEvents.Remove("S_UpdateRes");
        this.AttentionEvents.Remove("EB_VipPrivilege");
        this.AttentionEvents.Remove("EB_MonthCardBuy");
        this.AttentionEvents.Remove("EB_GetGiftBag");
        this.AttentionEvents.Remove("E_CloseVIP");
    }
    public override void RegisterEvents()
    {
        this.AttentionEvents.Add("E_UIShopVip");
        this.AttentionEvents.Add("S_UpdateRes");
        this.AttentionEvents.Add("EB_VipPrivilege");
        this.AttentionEvents.Add("EB_MonthCardBuy");
        this.AttentionEvents.Add("EB_GetGiftBag");
        this.AttentionEvents.Add("E_CloseVIP");
    }
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            // Toggles this screen. Closing also sends EB_UpdateShipUI, and opening first sends
            // E_CloseGoldPoint.
            case "E_UIShopVip":
                if (gameObject.activeSelf)
                {
                    Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_close");
                    SendEvent("EB_UpdateShipUI", null);
                    Hide();
                }
                else
                {
                    Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
                    SendEvent("E_CloseGoldPoint", null);
                    Show();

                }
                break;
            case "S_UpdateRes":
                txt_goldNum.text = Saver.scienceNum(Saver.GetRes("S_Coins"));
                txt_diamNum.text = Saver.scienceNum(Saver.GetRes("S_Diamond"));
                break;
            // Toggles the privilege panel. On opening, it shows the first level that has an
            // unclaimed bag, or page id if there is none, then fills the second progress bar the
            // same way VIPLevel fills the first.
            case "EB_VipPrivilege":
                if (VIPPanel.gameObject.activeSelf)
                {
                    Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_close");
                    VIPPanel.SetActive(false);
                }
                else
                {
                    Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
                    VIPPanel.SetActive(true);
                    if (PlayerPrefs.GetInt("VipLv", 0) > 0)
                    {
                        for (int j = 1; j <= PlayerPrefs.GetInt("VipLv", 0); j++)
                        {
                            if (PlayerPrefs.GetInt("VipGiftBag" + j, 0) != 3)
                            {
                                UiVipLoading(j);
                                break;
                            }
                            UiVipLoading(id);
                        }
                    }
                    else
                    {
                        UiVipLoading(id);
                    }
                    int i = PlayerPrefs.GetInt("VipLv", 0);
                    // Below level 13 the bar measures progress toward VipInfo[i + 1].vipExp; at 13
                    // it is shown full.
                    if (i < 13)
                    {
                        int vipLevelUpCoin = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].vipExp;

                        Slider2.maxValue = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].vipExp;
                        Slider2.value = PlayerPrefs.GetInt("CurrentVipExp", 0);
                        txt_SliderExp2.text = "VIP EXP   " + PlayerPrefs.GetInt("CurrentVipExp", 0).ToString() + "/" + Slider.maxValue.ToString();
                        Img_CurrentLv2.sprite = VipLvIcon[i];
                        txt_UpInfo2.text = "再购买";
                        txt_UpInfo2.text += "<color=#1ED519FF>" + (Singleton<Game>.Instance.StaticData.VipInfo[i + 1].vipExp - PlayerPrefs.GetInt("CurrentVipExp", 0)) + "钻石</color>";
                        txt_UpInfo2.text += "即可成为";
                        txt_UpInfo2.text += "<color=#FF2848FF>VIP" + (i + 1) + "</color>";
                    }
                    else if (i == 13)
                    {
                        Img_CurrentLv2.sprite = VipLvIcon[13];
                        Slider2.maxValue = Singleton<Game>.Instance.StaticData.VipInfo[13].vipExp;
                        Slider2.value = Singleton<Game>.Instance.StaticData.VipInfo[13].vipExp;
                        txt_SliderExp2.text = (Slider.value).ToString() + "/" + (Slider.maxValue).ToString();
                        txt_UpInfo2.text = "已满级！";
                    }

                }
                break;
            // The data must be a boxed int holding the month-card id; other types throw an
            // InvalidCastException.
            case "EB_MonthCardBuy":
                BuyMonthCard((int)data);
                break;
            // The data must be a boxed int holding the VIP level of the bag being claimed.
            case "EB_GetGiftBag":
                GetGiftBag((int)data);
                break;
            case "E_CloseVIP":
                Hide();
                break;
        }
    }
    /// <summary>
    /// Removes this view from MVC when the object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }
}
