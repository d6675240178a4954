/*
 * A Unity view for the achievements panel, which builds one row per entry in the shared SQLAchi
 * list and lets the player claim tiered diamond rewards. Show and Hide, driven by the
 * EB_Achievement toggle, rebuild or clear the rows under grid. A claim click is routed back
 * through EB_Achievement_items into reward. reward pays out the current tier, advances the row's
 * complete counter in the achievement table and redraws the panel. The row state (1 claimable, 2
 * in progress, 3 finished) is worked out by btnState and then drives both the sort order and each
 * row's button look.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIAchievement : View
{
    #region 组件
    private List<Image> img_items = new List<Image>();
    private List<Text> text_introduce = new List<Text>();
    private List<Text> btn_items1 = new List<Text>();
    private List<Image> img_items1 = new List<Image>();
    private List<Text> btn_items2 = new List<Text>();
    private List<Image> img_items2 = new List<Image>();
    private List<Slider> HandleSlideArea = new List<Slider>();
    private List<Text> text_HandleSlideArea = new List<Text>();
    private List<Text> btn_buy = new List<Text>();
    private List<Image> img_buy = new List<Image>();
    private int[] progressOf;
    /// <summary>
    /// Template cloned once per achievement row by RefreshInterface.
    /// </summary>
    public Image prefabs;
    /// <summary>
    /// Parent of the generated rows; Show resets its local position to zero and ClearItem empties
    /// it.
    /// </summary>
    public Transform grid;
    public GameObject btn_reward;
    public Image img_reward;
    public Text text_reward;
    public Text txt_goldNum;
    public Text txt_diamondNum;
    #endregion
    public override string Name
    {
        get { return "V_UIAchievement"; }
    }
    void Awake()
    {
    }
     //*************************按钮相应*********************
           public void OnClickAchievement()//按钮相应
    {
        // Handled by this same view in HandleEvent, where it opens or closes the panel depending
        // on whether it is active.
        SendEvent("EB_Achievement");
    }
    public void OnClickReward(Image lack_prompt,int id)
    {
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_getAward");
        // Carries both the row image and the achievement ID through the event system, so the claim
        // is handled in reward rather than here.
        RewardArgs reward = new RewardArgs { ID = id, img_achievement = lack_prompt };
        SendEvent("EB_Achievement_items", reward);
    }
    public void OnClickRewardDisappear()
    {
        btn_reward.SetActive(false);
    }
    public void OnClickBuy(int id)//按钮相应
    {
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
        SendEvent("E_Help",18);
    }
    public void Show()
    {
        // This view listens for S_UpdateRes, so the gold and diamond labels are refreshed before
        // the panel appears.
        SendEvent("S_UpdateRes");
        this.gameObject.SetActive(true);
        grid.localPosition = Vector2.zero;
        // Rows are appended to grid, so this relies on Hide having cleared them earlier; otherwise
        // rows would be duplicated.
        RefreshInterface();
    }
    public void Hide()
    {
        ClearItem();
        this.gameObject.SetActive(false);
    }
    public void ClearItem()//实例化清除
    {
        // Unity defers Destroy to the end of the frame, so childCount stays stable while this loop
        // runs.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            Destroy(grid.transform.GetChild(i).gameObject);
        }
    }
    public void reward(Image img_achievement,int ID)
    {
        // The reward is read before complete is incremented below, so the payout belongs to the
        // tier just finished. It is sent as a negative count under S_Diamond.
        SendEvent("E_ReduceResource", new ReduceResourceArgs
        {
            id = -1,
            eventName = "",
            resNum = new Dictionary<string, int> { { "S_Diamond", -1 * obtainReward(ID) } }
        });
        List<ImageBoxArgs> boxList = new List<ImageBoxArgs>();
        ImageBoxArgs imageBox = new ImageBoxArgs();
        // Index 2 of ResourcesInfo supplies the icon shown in the tips box next to the reward
        // count.
        imageBox.img = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[2].picture, typeof(Sprite)) as Sprite;
        imageBox.num = obtainReward(ID).ToString();
        boxList.Add(imageBox);
        SendEvent("EB_Tips", new TipsArgs
        {
            describe = new string[] { "获得物品" },
            boxList = boxList
        });
        List<int> num1 = new List<int>();
        // query2 yields values in the order the columns were requested, so num1[0] is num and
        // num1[1] is complete.
        foreach (int num in Singleton<Game>.Instance.Create.query2("achievement", new string[] { "num", "complete" }, new string[] { "ID" }, new string[] { "=" }, new string[] { "" + ID }))
        {
            num1.Add(num);
        }
        // Advances the tier by one; for example, complete 2 is written back as 3. obtainComplete
        // and obtainReward then read the next threshold and reward.
        Singleton<Game>.Instance.Create.ModifySQL("achievement", new string[] { "complete" }, new string[] { Convert.ToString(num1[1] + 1) }, "ID", "=", "" + ID);
        // RefreshInterface only adds rows, so the old ones are destroyed first.
        for (int i = 0; i < grid.childCount; i++) { Destroy(grid.GetChild(i).gameObject); }
        RefreshInterface();
    }
    /// <summary>
    /// Comparison for List.Sort that orders rows by btn_state ascending and then by ID. Claimable
    /// rows (1) come first, then in-progress rows (2), then finished rows (3). For example, rows
    /// (state 2, ID 4), (1, 7) and (1, 3) sort as ID 3, 7, 4.
    /// </summary>
    public int sorting(SQLAchievementArgs x,SQLAchievementArgs y)
    {
        if (x.btn_state.CompareTo(y.btn_state) != 0)
        {
            return x.btn_state.CompareTo(y.btn_state);
        }
        else
        {
            if (x.ID.CompareTo(y.ID) != 0)
            {
                return x.ID.CompareTo(y.ID);
            }
            else
            {
                return 0;
            }
        }
    }
    public void RefreshInterface()
    {
        // States must be recomputed before the sort, because sorting uses btn_state as its primary
        // key.
        btnState();//按钮状态
        // Sorting in place reorders the shared SQLAchi list itself, so index i below matches the
        // sorted order.
        Singleton<Game>.Instance.Create.SQLAchi.Sort(sorting);
        for (int i = 0; i < Singleton<Game>.Instance.Create.SQLAchi.Count; i++)
        {
            Image lack_prompt = Instantiate(prefabs);
            // Copied into a local inside the loop so that each button's lambda captures its own
            // row and ID.
            int id = Singleton<Game>.Instance.Create.SQLAchi[i].ID;
            // Clears any listeners the clone may have copied from the prefab before adding the
            // claim handler.
            lack_prompt.GetComponent<Achievement_itemsArgs>().buy.GetComponent<Button>().onClick.RemoveAllListeners();
            lack_prompt.GetComponent<Achievement_itemsArgs>().buy.GetComponent<Button>().onClick.AddListener(() => { OnClickReward(lack_prompt,id); });
            itemData(lack_prompt, i);
            lack_prompt.GetComponent<RectTransform>().SetParent(grid);
            lack_prompt.GetComponent<RectTransform>().localPosition = Vector3.zero;
            lack_prompt.GetComponent<RectTransform>().localScale = Vector3.one;
            lack_prompt.transform.position = new Vector2(Screen.width / 2, Screen.height / 2);
        }
    }
    public void itemData(Image item, int i)
    {
        // Lights one star per completed tier. With complete 3, stars 0 to 2 get star_1 and stars 3
        // and 4 get star_4.
        for (int k = 0; k < 5; k++)
        {
            if (Singleton<Game>.Instance.Create.SQLAchi[i].complete <= k)
            {
                item.GetComponent<Achievement_itemsArgs>().img_star[k].overrideSprite = Resources.Load("Atlas/Achievement/star_4", typeof(Sprite)) as Sprite;
            }
            else
            {
                item.GetComponent<Achievement_itemsArgs>().img_star[k].overrideSprite = Resources.Load("Atlas/Pub/star_1", typeof(Sprite)) as Sprite;
            }
        }
        //按钮
        if (Singleton<Game>.Instance.Create.SQLAchi[i].btn_state == 3)
        {
            SpriteState s;
            s = new SpriteState();
            s.highlightedSprite = item.GetComponent<Achievement_itemsArgs>().buy.GetComponent<Button>().spriteState.highlightedSprite;
            s.pressedSprite = item.GetComponent<Achievement_itemsArgs>().buy.GetComponent<Button>().spriteState.pressedSprite;
            s.disabledSprite = Resources.Load("Atlas/Achievement/chengjiu_tips_wancheng", typeof(Sprite)) as Sprite;
            item.GetComponent<Achievement_itemsArgs>().buy.GetComponent<Button>().spriteState = s;
            item.GetComponent<Achievement_itemsArgs>().img_reward.color = new Color(255, 255, 255, 0);
            item.GetComponent<Achievement_itemsArgs>().txt_rewardNum.text = "";
            item.GetComponent<Achievement_itemsArgs>().buy.GetComponent<Button>().interactable = false;
        }
        else if (Singleton<Game>.Instance.Create.SQLAchi[i].btn_state == 2)
        {
            item.GetComponent<Achievement_itemsArgs>().img_reward.color = new Color(255, 255, 255, 255);
            item.GetComponent<Achievement_itemsArgs>().buy.GetComponent<Button>().interactable = false;
            item.GetComponent<Achievement_itemsArgs>().buy.GetComponent<Image>().color = Color.gray;
            item.GetComponent<Achievement_itemsArgs>().txt_rewardNum.text = Convert.ToString(obtainReward(Singleton<Game>.Instance.Create.SQLAchi[i].ID));
        }
        //按钮可以点击
        else
        {
            item.GetComponent<Achievement_itemsArgs>().img_reward.color = new Color(255, 255, 255, 255);
            item.GetComponent<Achievement_itemsArgs>().buy.GetComponent<Button>().interactable = true;
            item.GetComponent<Achievement_itemsArgs>().buy.GetComponent<Image>().color = Color.white;
            item.GetComponent<Achievement_itemsArgs>().txt_rewardNum.text = Convert.ToString(obtainReward(Singleton<Game>.Instance.Create.SQLAchi[i].ID));
        }
            item.GetComponent<Achievement_itemsArgs>().img_picture.overrideSprite = Resources.Load(Singleton<Game>.Instance.StaticData.AchievementInfo[Singleton<Game>.Instance.Create.SQLAchi[i].ID].Picture, typeof(Sprite)) as Sprite;
            item.GetComponent<Achievement_itemsArgs>().text_introduce.text = "<color=#FFBF00FF><size=28>" + Singleton<Game>.Instance.StaticData.AchievementInfo[Singleton<Game>.Instance.Create.SQLAchi[i].ID].name + "</size></color>";
            // The introduce text is a format string: {0} receives the current progress num, and
            // {1} receives the target of the current tier.
            item.GetComponent<Achievement_itemsArgs>().text_introduce.text += "\n<color=#A98B5BFF><size=24>" + string.Format(Singleton<Game>.Instance.StaticData.AchievementInfo[Singleton<Game>.Instance.Create.SQLAchi[i].ID].introduce, Singleton<Game>.Instance.Create.SQLAchi[i].num, obtainComplete(Singleton<Game>.Instance.Create.SQLAchi[i].ID)) + "</size></color>";
    }
    /// <summary>
    /// Returns the progress target for the achievement's current tier, reading complete fresh from
    /// the database. Values 0 to 3 select achievement1 to achievement4, and 4 or more select
    /// achievement5. The query is expected to return a row; an empty result would throw on num[0].
    /// </summary>
    public int obtainComplete(int i)
    {
        List<int> num = new List<int>(); ;
        foreach (int ID in Singleton<Game>.Instance.Create.query2("achievement", new string[] { "complete" }, new string[] { "ID" }, new string[] { "=" }, new string[] { "" + i }))
        {
            num.Add(ID);
        }
        return num[0] == 0 ? Singleton<Game>.Instance.StaticData.AchievementInfo[i].achievement1 : num[0] == 1 ? Singleton<Game>.Instance.StaticData.AchievementInfo[i].achievement2 : num[0] == 2 ? Singleton<Game>.Instance.StaticData.AchievementInfo[i].achievement3 : num[0] == 3 ? Singleton<Game>.Instance.StaticData.AchievementInfo[i].achievement4 : Singleton<Game>.Instance.StaticData.AchievementInfo[i].achievement5;
    }
    /// <summary>
    /// Works the same way as obtainComplete but picks reward1 to reward5. With complete 1 it
    /// returns reward2.
    /// </summary>
    public int obtainReward(int i)
    {
        List<int> num = new List<int>(); ;
        foreach (int ID in Singleton<Game>.Instance.Create.query2("achievement", new string[] { "complete" }, new string[] { "ID" }, new string[] { "=" }, new string[] { "" + i }))
        {
            num.Add(ID);
        }
        return num[0] == 0 ? Singleton<Game>.Instance.StaticData.AchievementInfo[i].reward1 : num[0] == 1 ? Singleton<Game>.Instance.StaticData.AchievementInfo[i].reward2 : num[0] == 2 ? Singleton<Game>.Instance.StaticData.AchievementInfo[i].reward3 : num[0] == 3 ? Singleton<Game>.Instance.StaticData.AchievementInfo[i].reward4 : Singleton<Game>.Instance.StaticData.AchievementInfo[i].reward5;
    }
    /// <summary>
    /// Sets each row's state. complete of 5 or more gives 3. Otherwise progress num at or above the
    /// tier target gives 1, and anything else gives 2. For example, complete 1, num 30 and
    /// achievement2 of 20 gives 1.
    /// </summary>
    public void btnState()
    {
        for (int j = 0; j < Singleton<Game>.Instance.Create.SQLAchi.Count; j++)
        {
            Singleton<Game>.Instance.Create.SQLAchi[j].btn_state = Singleton<Game>.Instance.Create.SQLAchi[j].complete >= 5 ? Singleton<Game>.Instance.Create.SQLAchi[j].btn_state = 3 : Singleton<Game>.Instance.Create.SQLAchi[j].num >= obtainComplete(Singleton<Game>.Instance.Create.SQLAchi[j].ID) ? Singleton<Game>.Instance.Create.SQLAchi[j].btn_state = 1 : Singleton<Game>.Instance.Create.SQLAchi[j].btn_state = 2;
        }
    }
    /// <summary>
    /// Must remove the same four names that RegisterEvents adds.
    /// </summary>
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EB_Achievement");
        AttentionEvents.Remove("EB_Achievement_items");
        AttentionEvents.Remove("S_UpdateRes");
        AttentionEvents.Remove("EB_Achievement_btnState");
    }
    public override void RegisterEvents()
    {
        AttentionEvents.Add("EB_Achievement");
        AttentionEvents.Add("EB_Achievement_items");
        AttentionEvents.Add("S_UpdateRes");
        AttentionEvents.Add("EB_Achievement_btnState");
    }
    /// <summary>
    /// 监听和处理根据事件
    /// </summary>
    /// <param name="eventName">事件名</param>
    /// <param name="data">发送数据</param>
    public override void HandleEvent(string eventName, object data)//响应事件
    {
        switch (eventName)
        {
            case "EB_Achievement":
                // Opening and closing also toggle the leader view through E_CloseLeader and
                // E_OpenLeader.
                if (this.gameObject.activeSelf == true)
                {
                    Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_close");
                    Hide();
                    SendEvent("E_OpenLeader");
                }
                else if (this.gameObject.activeSelf == false)
                {
                    Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
                    Show();
                    SendEvent("E_CloseLeader");
                }
                break;
            case "EB_Achievement_items":
                RewardArgs reward = (RewardArgs)data;
                // Runs the claim for the row whose button was clicked in RefreshInterface.
                this.reward(reward.img_achievement,reward.ID);
                break;
            case "S_UpdateRes":
                // Labels are formatted through Saver.scienceNum from the stored S_Coins and
                // S_Diamond values.
                txt_goldNum.text = Saver.scienceNum(Saver.GetRes("S_Coins"));
                txt_diamondNum.text = Saver.scienceNum(Saver.GetRes("S_Diamond"));
                break;
            case "EB_Achievement_btnState":
                // Recomputes states only; the rows already on screen are not redrawn here.
                btnState();
                break;
        }
    }
}
