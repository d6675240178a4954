/*
 * Builds the mission list panel. LoadAllMission removes the rows under tabViewPoint and writes
 * MissionLock flags from building flags in PlayerPrefs via UnlockMission. It then queues, through
 * Loom, an aggregate settle row and one UIRenwuItem row per unlocked mission. Each row gets
 * ClearChild and LoadAllMission as its Clean and Refresh callbacks, so a claim inside a row tears
 * down and rebuilds the whole list from PlayerPrefs. The view registers with MVC for its lifetime
 * and answers four events that rebuild, show, hide or reset the list.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIRenwu : View
{
    /// <summary>
    /// Regular-mission rows keyed by mission index. It is cleared before each rebuild because Add
    /// throws on a repeated key, and Mission_sorting replaces it with a rank-sorted copy.
    /// </summary>
    private Dictionary<int, GameObject> MissionItems=new Dictionary<int, GameObject>();

    /// <summary>
    /// Parent of every row; ClearChild destroys all of its children, not only those tracked in
    /// MissionItems.
    /// </summary>
    public Transform tabViewPoint;

    public override string Name
    {
        get { return "V_UIRenWu"; }
    }
    void Awake()
    {
        // This call and UnRegisterView in OnDestroy tie event delivery through HandleEvent to this
        // object's lifetime.
        MVC.RegisterView(this);
    }

    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }

    void Start()
    {
        MVC.SendEvent("EB_ResAndMoneyUpd", null);
        //新手指引
        MVC.SendEvent("E_CloseLeader", null);
    }

    public void LoadAllMission()
    {
        // Old rows go first; UnlockMission then writes the MissionLock keys and num_MissionAll
        // that both queued loaders read.
        ClearChild();
        MissionItems.Clear();
        UnlockMission();

        Loom.QueueOnMainThread(()=>{
            LoadGuDingMission();
        });
        Loom.QueueOnMainThread(()=>{
            LoadFeiGuDingMission();
        });
    }

    private void LoadGuDingMission()
    {
        // The settle row is created only once num_MissionAll, the unlock count stored by
        // UnlockMission, reaches MissionInfo.Count - 1; otherwise nothing is added.
        if (PlayerPrefs.GetInt("num_MissionAll",0)<Singleton<Game>.Instance.StaticData.MissionInfo.Count-1)
        {
            return;
        }
        GameObject _ObjUITask = PrefabsKey.Load(PrefabsKey.UITaskItem);
        _ObjUITask.transform.SetParent(tabViewPoint);
        _ObjUITask.transform.localPosition = Vector3.zero;
        _ObjUITask.transform.localScale = Vector3.one;
        _ObjUITask.GetComponent<UIRenwuItem>().Clean = new Delegate.FuncClose(ClearChild);
        _ObjUITask.GetComponent<UIRenwuItem>().Refresh = new Delegate.FuncClose(LoadAllMission);

        _ObjUITask.transform.GetComponent<UIRenwuItem>().InitSettleMission();
        if (!_ObjUITask.activeSelf)
        {
            _ObjUITask.SetActive(true);
        }
    }

    private void LoadFeiGuDingMission()
    {
        // Index 0 is skipped, and a row is built only for missions whose MissionLock key equals 3.
        for (int i = 1; i < Singleton<Game>.Instance.StaticData.MissionInfo.Count; i++)
        {
            if (PlayerPrefs.GetInt("MissionLock" + i, 0) == 3)
            {
                GameObject _ObjUITask = PrefabsKey.Load(PrefabsKey.UITaskItem);
                MissionItems.Add(i, _ObjUITask);

                _ObjUITask.GetComponent<Transform>().SetParent(tabViewPoint, true);
                _ObjUITask.GetComponent<Transform>().localPosition = Vector3.zero;
                _ObjUITask.GetComponent<Transform>().localScale = Vector3.one;
                _ObjUITask.GetComponent<UIRenwuItem>().Clean = new Delegate.FuncClose(ClearChild);
                _ObjUITask.GetComponent<UIRenwuItem>().Refresh = new Delegate.FuncClose(LoadAllMission);
                // UpdateGuDingMission fills the row and sets its Rank, which Mission_sorting reads
                // below, so it must run first.
                _ObjUITask.GetComponent<UIRenwuItem>().UpdateGuDingMission(i);

                int num = Singleton<Game>.Instance.StaticData.MissionInfo[i].num;


                // A mission whose progress has reached num and whose MissionOk key is not 3 is
                // moved to the first sibling slot, at the top of the list.
                if (PlayerPrefs.GetInt("MissionOk" + i.ToString(), 0) != 3 && PlayerPrefs.GetInt("Mission" + i.ToString(), 0) >= num)
                {
                    _ObjUITask.GetComponent<Transform>().SetSiblingIndex(0);
                }
                if (!_ObjUITask.activeSelf)
                {
                    _ObjUITask.SetActive(true);
                }
            }
        }
        // After sorting, each row is re-attached to tabViewPoint in descending Rank order, keeping
        // its world position.
        Mission_sorting();
        foreach (int key in MissionItems.Keys)
        {
            MissionItems[key].GetComponent<Transform>().SetParent(tabViewPoint.transform, true);
        }
    }

    void UnlockMission()
    {
        // Missions 5 and 6 are always unlocked; the others follow building flags equal to 3, and
        // jiuguan unlocks both 7 and 8. For example, shichang and jiuguan at 3 give num = 2 + 1 +
        // 2 = 5.
        int num = 0;
        PlayerPrefs.SetInt("MissionLock" + 5.ToString(), 3);
        PlayerPrefs.SetInt("MissionLock" + 6.ToString(), 3);
        num += 2;
        if (PlayerPrefs.GetInt("shichang", 0) == 3)
        {
            PlayerPrefs.SetInt("MissionLock" + 1.ToString(), 3);
            num++;
        }
        if (PlayerPrefs.GetInt("lingdi", 0) == 3)
        {
            PlayerPrefs.SetInt("MissionLock" + 2.ToString(), 3);
            num++;
        }
        if (PlayerPrefs.GetInt("shilian", 0) == 3)
        {

            PlayerPrefs.SetInt("MissionLock" + 3.ToString(), 3);
            num++;
        }
        if (PlayerPrefs.GetInt("tiejiangpu", 0) == 3)
        {
            PlayerPrefs.SetInt("MissionLock" + 4.ToString(), 3);
            num++;
        }
        if (PlayerPrefs.GetInt("jiuguan", 0) == 3)
        {
            PlayerPrefs.SetInt("MissionLock" + 7.ToString(), 3);
            PlayerPrefs.SetInt("MissionLock" + 8.ToString(), 3);
            num += 2;
        }
        if (PlayerPrefs.GetInt("xuyuanchi", 0) == 3)
        {
            PlayerPrefs.SetInt("MissionLock" + 9.ToString(), 3);
            num++;
        }
        if (PlayerPrefs.GetInt("xunbaochuan", 0) == 3)
        {
            PlayerPrefs.SetInt("MissionLock" + 10.ToString(), 3);
            num++;
        }
        PlayerPrefs.SetInt("num_MissionAll", num);
    }


    void UpdateMissionInfo()
    {
        // Zeroes the aggregate claimed count and the settle claim flag, plus every per-mission
        // progress and claim key from index 1 up. It then raises E_RenWuRefresh, which HandleEvent
        // answers with LoadAllMission.
        PlayerPrefs.SetInt("MissionAllOk", 0);
        PlayerPrefs.SetInt("MissionOK", 0);
        for (int i = 0; i < Singleton<Game>.Instance.StaticData.MissionInfo.Count; i++)
        {
            if (i == 0)
                continue;
            PlayerPrefs.SetInt("MissionOk" + i.ToString(), 0);
            PlayerPrefs.SetInt("Mission" + i.ToString(), 0);
        }
        SendEvent("E_RenWuRefresh", null);
    }

    public void Mission_sorting()
    {
        // Orders rows by Rank, highest first: claimable 3, in progress 2, claimed 1.
        // OrderByDescending keeps the earlier order among equal ranks.
        MissionItems = MissionItems.OrderByDescending(gt => gt.Value.GetComponent<UIRenwuItem>().Rank).ToDictionary(k => k.Key, v => v.Value);
    }

    public void ClearChild()
    {
        MissionItems.Clear();
        if (tabViewPoint.childCount > 0)
        {
            // Destroy takes effect at the end of the frame, so childCount stays fixed while this
            // loop runs and every child is reached.
            for (int i = 0; i < tabViewPoint.childCount; i++)
            {
                Destroy(tabViewPoint.GetChild(i).gameObject);
            }
        }
    }

    //这个界面的返回
    public void OnclickBack()
    {
        // Hides the panel, passes it to cacheUtil.DelGameObject under the UIRenWu key, and sends
        // E_OpenLeader, the counterpart of the E_CloseLeader sent in Start.
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);
        this.gameObject.SetActive(false);
        Singleton<Game>.Instance.cacheUtil.DelGameObject(PrefabsKey.UIRenWu, this.gameObject);
        MVC.SendEvent("E_OpenLeader", null);
    }

    public void OnClickHelpInfo()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject _DetailInfo = PrefabsKey.Load(PrefabsKey.UIHelp);
        // The help panel is attached under the object tagged UITop and receives 17 as the data of
        // E_Help.
        _DetailInfo.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);

        _DetailInfo.transform.localScale = Vector2.one;
        _DetailInfo.transform.localPosition = Vector2.zero;
        MVC.SendEvent("E_Help", 17);
        if (!_DetailInfo.activeSelf)
        {
            _DetailInfo.SetActive(true);
        }
    }





    /// <summary>
    /// 事件处理
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="data"></param>
    public override void HandleEvent(string eventName, object data)
    {
        // These names must match those added in RegisterEvents; E_AgainRenWu resets progress,
        // which in turn triggers a rebuild.
        switch (eventName)
        {
            case "E_RenWuRefresh": LoadAllMission(); break;
            case "E_CloseRenWu": this.gameObject.SetActive(false); break;
            case "E_OpenRenWu": this.gameObject.SetActive(true); break;
            case "E_AgainRenWu": UpdateMissionInfo(); break;
        }
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_RenWuRefresh");
        AttentionEvents.Add("E_CloseRenWu");
        AttentionEvents.Add("E_OpenRenWu");
        AttentionEvents.Add("E_AgainRenWu");
    }

    /// <summary>
    /// 移除绑定
    /// </summary>
    public override void UnRegisterEvents()
    {
        // Removes exactly the names RegisterEvents adds.
        AttentionEvents.Remove("E_RenWuRefresh");
        AttentionEvents.Remove("E_CloseRenWu");
        AttentionEvents.Remove("E_OpenRenWu");
        AttentionEvents.Remove("E_AgainRenWu");
    }
}
