/*
 * Drives the daily mission panel. Mission unlock flags and counters live in PlayerPrefs, and the
 * shared mission item objects come from the game's Create.MissionMap. Show, EB_UpdateMission and
 * the daily rollover in FixedUpdate all go through LaodingAllMission. It unlocks missions first,
 * then decides on the settle item, then lays out the unlocked items by Rank. Item objects are
 * borrowed from the shared GroupItems container and moved back there before the panel hides or
 * jumps to another screen. FixedUpdate counts down to a stored deadline and, once it passes,
 * pushes the deadline forward one day and broadcasts reset events.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

public class UIDailyMission : View
{
    /// <summary>
    /// Prefab for the settle item. LaodingSettledMission clones it under SettledMission.
    /// </summary>
    public GameObject pre;
    
    public Transform SettledMission;
    public Transform GroupItem;
    /// <summary>
    /// Staging parent: unlocked items are placed and refreshed here before sorting, then moved into
    /// GroupItem.
    /// </summary>
    public Transform GroupItem2;

    public Text txt_Countdown; // 倒计时

    public Text txt_goldNum;
    public Text txt_diamNum;

    /// <summary>
    /// Only one settle item exists at a time; any previous instance is destroyed before a new clone
    /// is made.
    /// </summary>
    private GameObject sm; // 结算成就

    public override string  Name
    {
        get { return "V_UIDailyMission"; }

    }

    private long FixedUndateTime;

   
    /// <summary>
    /// Unlocked mission items keyed by mission index. It is rebuilt on every load and reordered by
    /// Mission_sorting.
    /// </summary>
    Dictionary<int, GameObject> MissionItems = new Dictionary<int, GameObject>();
   
    void Start () {
        FixedUndateTime = long.Parse(PlayerPrefs.GetString("FixedUndateTime"));

    }


    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }

    /// <summary>
    /// 每日任务初始化
    /// </summary>
    void LaodingAllMission()
    {    
        // Unlocking must run first: it writes the MissionLock flags and the num_MissionAll count
        // that the two loaders below read.
        UnlockMission();
        LaodingSettledMission();
        LaodingMission();        
    }
 
    /// <summary>
    /// 成就任务初始化
    /// </summary>
    void LaodingSettledMission()
    {
       
        int MissionAllOk = PlayerPrefs.GetInt("num_MissionAll",0);  // 成就计数

        // The settle item appears only once the unlock count reaches MissionInfo.Count - 1. For
        // example, with 11 entries in MissionInfo it needs num_MissionAll of 10.
        if (MissionAllOk < (Singleton<Game>.Instance.StaticData.MissionInfo.Count - 1))
        {
            SettledMission.gameObject.SetActive(false);

            return;
        }

        if (sm != null)
        {

            DestroyObject(sm);
        }

        sm = Instantiate(pre);
        SettledMission.gameObject.SetActive(true);
        sm.transform.SetParent(SettledMission);
        sm.transform.localPosition = Vector3.zero;
        sm.transform.localScale = Vector3.one;

        sm.GetComponent<UIRenwuItem>().InitSettleMission();       
    }

    /// <summary>
    /// 任务界面初始化
    /// </summary>
    void LaodingMission()
    {

        // Returns every shared item to the common GroupItems container, so items that are no
        // longer unlocked don't stay in this panel.
        foreach (int i in Singleton<Game>.Instance.Create.MissionMap.Keys)
        {
            Singleton<Game>.Instance.Create.MissionMap[i].GetComponent<Transform>().SetParent(Singleton<Game>.Instance.Create.GroupItems.transform, true);
        }

        MissionItems.Clear();

        // Index 0 of MissionInfo is skipped; missions are numbered from 1.
        for (int i = 1; i < Singleton<Game>.Instance.StaticData.MissionInfo.Count; i++)
        {
            if (PlayerPrefs.GetInt("MissionLock" + i, 0) == 3)
            {
                GameObject mi = Singleton<Game>.Instance.Create.MissionMap[i];

                MissionItems.Add(i, mi);

                mi.GetComponent<Transform>().SetParent(GroupItem2, true);
                mi.GetComponent<Transform>().localPosition = Vector3.zero;
                mi.GetComponent<Transform>().localScale = Vector3.one;

                mi.GetComponent<UIRenwuItem>().UpdateGuDingMission(i);
            }
        }

        // Sorting happens after all items are updated, since Rank is read from each item's
        // UIRenwuItem.
        Mission_sorting();

        foreach (int i in MissionItems.Keys)
        {
            // SetParent appends each item as the last child, so the children follow the sorted
            // enumeration order, highest Rank first.
            MissionItems[i].GetComponent<Transform>().SetParent(GroupItem.transform, true);

        }

        GroupItem.localPosition = Vector3.zero;

    }       

    /// <summary>
    /// 解锁任务
    /// </summary>
    void UnlockMission()
    {
        // Counts unlocked missions. The maximum is 10 when every building flag equals 3.
        int num = 0;

        // 默认解锁的
        PlayerPrefs.SetInt("MissionLock" + (5).ToString(), 3);
        PlayerPrefs.SetInt("MissionLock" + (6).ToString(), 3);

        // Missions 5 and 6 are always unlocked, so the count starts at 2.
        num += 2;

        // 判断解锁卡地图
        if (PlayerPrefs.GetInt("shichang", 0) == 3)
        {
            PlayerPrefs.SetInt("MissionLock" + (1).ToString(), 3);
            num++;
        }

        if (PlayerPrefs.GetInt("lingdi", 0) == 3)
        {
            PlayerPrefs.SetInt("MissionLock" + (2).ToString(), 3);
            num++;
        }

        if (PlayerPrefs.GetInt("shilian", 0) == 3)
        {
            PlayerPrefs.SetInt("MissionLock" + (3).ToString(), 3);
            num++;
        }

        if (PlayerPrefs.GetInt("tiejiangpu", 0) == 3)
        {
            PlayerPrefs.SetInt("MissionLock" + (4).ToString(), 3);
            num++;
        }

        if (PlayerPrefs.GetInt("jiuguan", 0) == 3)
        {
            // One building flag unlocks two missions, 7 and 8, so the count rises by 2.
            PlayerPrefs.SetInt("MissionLock" + (7).ToString(), 3);
            PlayerPrefs.SetInt("MissionLock" + (8).ToString(), 3);
            num += 2;
        }

        if (PlayerPrefs.GetInt("xuyuanchi", 0) == 3)
        {
            PlayerPrefs.SetInt("MissionLock" + (9).ToString(), 3);
            num++;
        }

        if (PlayerPrefs.GetInt("xunbaochuan", 0) == 3)
        {
            PlayerPrefs.SetInt("MissionLock" + (10).ToString(), 3);
            num++;
        }


        // The whole count is written again on each call rather than added to, so calling this
        // repeatedly is harmless.
        PlayerPrefs.SetInt("num_MissionAll", num);

    }

    /// <summary>
    /// 更新任务数据 
    /// </summary>
    void UpdateMissionInfo()
    {
        // Clears the progress keys for missions 1 to MissionInfo.Count - 1; index 0 is left
        // untouched. This runs on E_ResetMission.
        PlayerPrefs.SetInt("MissionAllOk", 0);
        PlayerPrefs.SetInt("MissionOK", 0);

        for (int i = 0; i < Singleton<Game>.Instance.StaticData.MissionInfo.Count; i++)
        {
            if (i == 0)
            {
                continue;
            }

            PlayerPrefs.SetInt("MissionOk" + (i), 0);
            PlayerPrefs.SetInt("Mission" + (i), 0);
        }
    }

    private void FixedUpdate()
    {
        // With no network the countdown and the daily rollover are both skipped until the
        // connection returns.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            txt_Countdown.text = "请链接网络";
            return;
        }

        // Seconds left until the stored deadline. Negative values are shown as zero but still
        // trigger the rollover below.
        long lastTime = long.Parse(PlayerPrefs.GetString("FixedUndateTime")) - Singleton<Game>.Instance.ResourcesTime.GameResourcesTime;

        long showTime = lastTime > 0 ? lastTime : 0;

        string hour = (showTime / 3600).ToString();
        string minute = ((showTime % 3600) / 60).ToString();
        string second = ((showTime % 3600) % 60).ToString();

         // Pads each part to two digits. A one-digit part gets a leading 0 and a two-digit part is
         // kept. For example, 3725 seconds gives hour "1", minute "2" and second "5", so the text
         // is "01:02:05".
         string str = (hour.Length == 2 ? int.Parse(hour.Substring(0, 1)) : 0)
                    + (hour.Length == 2 ? int.Parse(hour.Substring(1, 1)) : int.Parse(hour.Substring(0, 1))).ToString()
                    + ":"
                    + (minute.Length == 2 ? int.Parse(minute.Substring(0, 1)) : 0)
                    + (minute.Length == 2 ? int.Parse(minute.Substring(1, 1)) : int.Parse(minute.Substring(0, 1))).ToString()
                    + ":"
                    + (second.Length == 2 ? int.Parse(second.Substring(0, 1)) : 0)
                    + (second.Length == 2 ? int.Parse(second.Substring(1, 1)) : int.Parse(second.Substring(0, 1))).ToString();

        txt_Countdown.text = str;


        if (lastTime <= 0)
        {
            // Pushes the deadline forward by 86400 seconds (one day). If the deadline is several
            // days behind, later steps keep rolling it until it is ahead of the game time.
            PlayerPrefs.SetString("FixedUndateTime", (long.Parse(PlayerPrefs.GetString("FixedUndateTime")) + 86400).ToString());
            SendEvent("E_UpdateGoldPoint");
            SendEvent("EB_UpdateEnergy");
            SendEvent("E_UpdateSignIn");
            SendEvent("E_ResetMission");
            // Reloads the missions right after the reset events, even while the panel is hidden.
            LaodingAllMission();
        }
    }

    /// <summary>
    /// 显示每日任务
    /// </summary>
    public void Show()
    {
        // Resource labels are refreshed each time the panel opens; S_UpdateRes keeps them current
        // afterwards.
        txt_goldNum.text = Saver.scienceNum(Saver.GetRes("S_Coins"));
        txt_diamNum.text = Saver.scienceNum(Saver.GetRes("S_Diamond"));

        LaodingAllMission();

        gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭每日任务
    /// </summary>
    public void Hide()
    {
        // Hands the shared items back to GroupItems before the panel goes inactive, so they don't
        // stay under an inactive parent.
        foreach (int i in Singleton<Game>.Instance.Create.MissionMap.Keys)
        {
            Singleton<Game>.Instance.Create.MissionMap[i].GetComponent<Transform>().SetParent(Singleton<Game>.Instance.Create.GroupItems.transform, true);
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// 金币点击
    /// </summary>
    public void OnClickGoldPointing()
    {                
        SendEvent("E_UIGoldPointing");
    }

    public void OnClickShopVip()
    {                       
        SendEvent("E_UIShopVip");
    }
    
    public void onClickDailyMission()
    {                
        SendEvent("E_UIDailyMission");
    }

    public void OnClickHelpInfo()
    {
        SendEvent("E_Help", 17);
    }

    /// <summary>
    /// Must list the same names that UnRegisterEvents removes and that HandleEvent handles.
    /// </summary>
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UIDailyMission");
        AttentionEvents.Add("E_ResetMission");
        AttentionEvents.Add("EB_UpdateMission");
        AttentionEvents.Add("S_UpdateRes");
        AttentionEvents.Add("EB_MissionGoTo");
        AttentionEvents.Add("EB_GetMissionAll");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UIDailyMission");
        AttentionEvents.Remove("E_ResetMission");
        AttentionEvents.Remove("EB_UpdateMission");
        AttentionEvents.Remove("S_UpdateRes");
        AttentionEvents.Remove("EB_MissionGoTo");
        AttentionEvents.Remove("EB_GetMissionAll");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UIDailyMission":
                // The event toggles the panel. Closing sends E_OpenLeader and opening sends
                // E_CloseLeader.
                if (gameObject.activeSelf == true)
                {
                    Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_close");
                    Hide();

                    SendEvent("E_OpenLeader");
                }
                else
                {
                    Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
                    Show();

                    SendEvent("E_CloseLeader");
                }
                break;
            case "E_ResetMission":   // 刷新任务数据
                UpdateMissionInfo();
                break;
            case "EB_UpdateMission":
                // Reloads only while the panel is visible. A hidden panel reloads on its next
                // Show.
                if (gameObject.activeSelf == true)
                {
                    LaodingAllMission();
                }
                break;
            case "S_UpdateRes":
                txt_goldNum.text = Saver.scienceNum(Saver.GetRes("S_Coins"));
                txt_diamNum.text = Saver.scienceNum(Saver.GetRes("S_Diamond"));
                break;
            case "EB_MissionGoTo":
                // Items go back to the shared container before leaving for another screen, just as
                // in Hide.
                foreach (int i in Singleton<Game>.Instance.Create.MissionMap.Keys)
                {
                    Singleton<Game>.Instance.Create.MissionMap[i].GetComponent<Transform>().SetParent(Singleton<Game>.Instance.Create.GroupItems.transform, true);
                }

                // data must be a boxed int, otherwise the unboxing cast throws. A value with no
                // matching case sends nothing.
                int GoTO = (int)data;

                switch (GoTO)
                {
                    // These numbers match the MissionLock indices set in UnlockMission. For
                    // example, mission 1 is unlocked by "shichang" and opens E_UIShiChang.
                    case 1:
                        // 进入市场 //
                        SendEvent("E_UIShiChang", 11);
                        break;

                    case 2:
                        // 灵地 //
                        SendEvent("EB_Territory", 11);
                        break;

                    case 3:
                        // 进入试炼场 //
                        SendEvent("EB_Trial", 11);
                        break;

                    case 4:
                        // 进入铁匠铺 //
                        SendEvent("EB_Blacksmith", 11);
                        break;

                    case 5:
                        SendEvent("EB_Map", 11);
                        break;

                    case 6:
                        // 点石商店 //             
                        SendEvent("E_UIGoldPointing", 11);
                        break;

                    case 7:
                        // union 公会 //                
                        SendEvent("E_UIPublic", 11);
                        break;

                    // Missions 7 and 8 share one unlock flag and lead to the same screen.
                    case 8:
                        // union 公会 //               
                        SendEvent("E_UIPublic", 11);
                        break;
                    case 9:
                        // 锦 鲤 许 愿 池 //               
                        SendEvent("E_UILuckyRoll", 11);
                        break;
                    case 10:
                        SendEvent("E_UIXunBaoChuan", 11);
                        break;
                }
                break;
        }
    }
    
    public void Mission_sorting()
    {
        // Rebuilds the dictionary in descending Rank order; LaodingMission enumerates it to set
        // the child order.
        MissionItems = MissionItems.OrderByDescending(gt => gt.Value.GetComponent<UIRenwuItem>().Rank)
            .ToDictionary(k => k.Key, v => v.Value);
    }
}
