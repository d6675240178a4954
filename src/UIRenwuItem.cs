/*
 * Drives one row of the mission list in two modes: InitSettleMission shows the aggregate reward
 * stored at MissionInfo[11], and UpdateGuDingMission(i) shows regular mission i. Each mode reads
 * progress and claim flags from PlayerPrefs and puts the button into one of three states:
 * unfinished, claimable or claimed. The claim handlers write new flags, send a toast and a
 * resource event, then call the Clean and Refresh callbacks UIRenwu assigns, which destroy and
 * rebuild every row. OnClickGoTo instead opens the screen tied to mission i, inset horizontally by
 * Util.Adapt().
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRenwuItem : MonoBehaviour
{

    public Image TogleImg;
    public Text Tital;
    public Image Slider;
    public Text Num;
    public Image AwardType;
    public Button Btn;
    public Text btnTxt;


    /// <summary>
    /// UIRenwu sets these to its ClearChild and LoadAllMission right after loading the row. Both
    /// claim handlers invoke them, so they must be set before the button is clicked.
    /// </summary>
    public Delegate.FuncClose Refresh;
    public Delegate.FuncClose Clean;

    /// <summary>
    /// Sort key read by UIRenwu.Mission_sorting: 3 claimable, 2 in progress, 1 claimed. The settle
    /// row never sets it, so it keeps 0.
    /// </summary>
    int m_rank;
    public int Rank
    {
        set { m_rank = value; }
        get { return m_rank; }
    }

    //启动时设置任务栏
    public void InitSettleMission()
    {
        Tital.text = Singleton<Game>.Instance.StaticData.MissionInfo[11].describe;

        // Overall progress is claimed regular missions over MissionInfo.Count - 1, since index 0
        // is not loaded as a regular mission. A MissionOK of 5 with Count - 1 of 10 fills the bar
        // to 0.5.
        Slider.fillAmount = (float)PlayerPrefs.GetInt("MissionOK", 0) / (float)(Singleton<Game>.Instance.StaticData.MissionInfo.Count - 1);

        int resType = Singleton<Game>.Instance.StaticData.MissionInfo[11].resType;
        AwardType.sprite = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[resType].picture, typeof(Sprite)) as Sprite;

        int resCount = Singleton<Game>.Instance.StaticData.MissionInfo[11].resCount;
        Num.text = Saver.scienceNum(resCount);
        //未完成
        if (PlayerPrefs.GetInt("MissionOK", 0) < Singleton<Game>.Instance.StaticData.MissionInfo.Count - 1)
        {
            // Turning off the Button component stops clicks; TogleImg stays hidden until the
            // claimed state.
            Btn.GetComponent<Button>().enabled = false;
            Btn.GetComponent<Image>().sprite = Resources.Load("Atals_new/UIDayTest/quest_btn_1", typeof(Sprite)) as Sprite;
            TogleImg.GetComponent<Image>().enabled = false;
            btnTxt.text = "未完成";
            return;
        }
        //已完成未领取
        if (PlayerPrefs.GetInt("MissionAllOk") != 3)
        {
            Btn.GetComponent<Button>().enabled = true;
            Btn.GetComponent<Image>().sprite = Resources.Load("Atals_new/UIDayTest/quest_btn_2", typeof(Sprite)) as Sprite;
            TogleImg.GetComponent<Image>().enabled = false;
            btnTxt.text = "领取";
            // Listeners are cleared first so that running this method again on the same row does
            // not stack OnClickGetAll calls.
            Btn.onClick.RemoveAllListeners();
            Btn.onClick.AddListener(() => {
                OnClickGetAll();
            }
            );

            return;
        }
        //已完成已领取
        Btn.GetComponent<Button>().enabled = false;
        Btn.GetComponent<Image>().sprite = Resources.Load("Atals_new/UIDayTest/quest_btn_1", typeof(Sprite)) as Sprite;
        TogleImg.GetComponent<Image>().enabled = true;
        btnTxt.text = "已领取";
    }

    //给组件赋值
    public void UpdateGuDingMission(int i)
    {
        MissionInfo _Info = Singleton<Game>.Instance.StaticData.MissionInfo[i];
        string shiming = _Info.describe;
        int sumnum = _Info.num;
        int zhiyetype = _Info.resType;
        int zhiyenum = _Info.resCount;
        // Progress above the target is clamped and written back, so the bar never passes full and
        // later checks compare against num exactly. Progress 7 with num 5 is saved as 5, giving
        // fillAmount 1.
        if (PlayerPrefs.GetInt("Mission" + i.ToString(), 0) > sumnum)
        {
            PlayerPrefs.SetInt("Mission" + i.ToString(), sumnum);
        }

        Slider.fillAmount = (float)PlayerPrefs.GetInt("Mission" + i.ToString(), 0) / (float)sumnum;
        Tital.text = shiming;

        AwardType.sprite = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[zhiyetype].picture, typeof(Sprite)) as Sprite;
        Num.text = Saver.scienceNum(zhiyenum);


        //前往
        if (PlayerPrefs.GetInt("Mission" + i.ToString(), 0) < sumnum)
        {
            // Unfinished: Rank 2 and a button that opens the mission's screen through OnClickGoTo.
            // The lambda captures this call's i, so each row keeps its own mission index.
            Rank = 2;
            Btn.GetComponent<Button>().enabled = true;


            Btn.GetComponent<Image>().sprite = Resources.Load("Atals_new/UIDayTest/quest_btn_3", typeof(Sprite)) as Sprite;
            btnTxt.text = "前往";

            TogleImg.enabled = false;
            Btn.GetComponent<Button>().onClick.RemoveAllListeners();
            Btn.GetComponent<Button>().onClick.AddListener(() => {
                OnClickGoTo(i);
            }
            );
            return;
        }
        //领取
        if (PlayerPrefs.GetInt("MissionOk" + i.ToString(), 0) != 3)
        {
            // Target reached but MissionOk not 3: Rank 3 and a claim button bound to
            // OnClickGet(i).
            Rank = 3;
            Btn.GetComponent<Button>().enabled = true;

            Btn.GetComponent<Image>().sprite = Resources.Load("Atals_new/UIDayTest/quest_btn_2", typeof(Sprite)) as Sprite;
            btnTxt.text = "领取";
            TogleImg.enabled = false;
            Btn.GetComponent<Button>().onClick.AddListener(() => {
                OnClickGet(i);
            }
            );
            return;
        }

        //已领取
        Rank = 1;
        // Claimed: Rank 1, with the button made non-interactable here, where the settle row
        // disables the component instead; TogleImg is shown.
        Btn.GetComponent<Button>().interactable = false;

        Btn.GetComponent<Image>().sprite = Resources.Load("Atals_new/UIDayTest/quest_btn_1", typeof(Sprite)) as Sprite;
        btnTxt.text = "已领取";


        TogleImg.enabled = true;

    }




    /// <summary>
    /// 领取
    /// </summary>
    public void OnClickGet(int i)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_getAward);
        // MissionOK counts claimed regular missions and feeds both the settle row's bar and its
        // unfinished check. The MissionOk key with the index marks this mission claimed, which
        // gives it Rank 1 on the next rebuild.
        PlayerPrefs.SetInt("MissionOK", PlayerPrefs.GetInt("MissionOK", 0) + 1);
        PlayerPrefs.SetInt("MissionOk" + i.ToString(), 3);

        int type = Singleton<Game>.Instance.StaticData.MissionInfo[i].resType;
        int num = Singleton<Game>.Instance.StaticData.MissionInfo[i].resCount;

        // The toast lists one item: the reward resource's icon and its count formatted by
        // Saver.scienceNum.
        List<UIComItemArgs> _UIComItemsData = new List<UIComItemArgs>();
        UIComItemArgs _UIComItemArgs = new UIComItemArgs();
        _UIComItemArgs.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[type].picture, typeof(Sprite)) as Sprite;
        _UIComItemArgs.btnNum = Saver.scienceNum(num);
        _UIComItemsData.Add(_UIComItemArgs);
        ToastArgs _ToastArgs = new ToastArgs()
        {
            text = "获得奖励",
            args = _UIComItemsData,
        };
        MVC.SendEvent("EB_NEWTips", _ToastArgs);

        // The reward is sent as a resource reduction with id -1, an empty event name and the
        // amount negated, keyed by the resource's englishName.
        ReduceResourceArgs _Args = new ReduceResourceArgs()
        {
            id = -1,
            eventName = string.Empty,
        };
        _Args.resNum = new Dictionary<string, int>();

        _Args.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[type].englishName, -num);

        MVC.SendEvent("E_ReduceResource", _Args);
        MVC.SendEvent("EB_UpdateMission", null);


        // Clean destroys all rows, this one included, but Destroy takes effect at the end of the
        // frame, so Refresh and the final event still run. Refresh rebuilds from the flags written
        // above.
        Clean();
        Refresh();

        MVC.SendEvent("EB_ResAndMoneyUpd", null);
    }


    /// <summary>
    /// 一键领取
    /// </summary>
    public void OnClickGetAll()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_getAward);
        // Marks the aggregate reward claimed, so InitSettleMission shows the claimed state after
        // the rebuild.
        PlayerPrefs.SetInt("MissionAllOk", 3);


        ReduceResourceArgs _Args = new ReduceResourceArgs()
        {
            id= -1,
            eventName = string.Empty,
        };

        _Args.resNum = new Dictionary<string, int>();
        // Unlike OnClickGet, the resource key S_Diamond and the gem icon are fixed here. Only the
        // amount comes from MissionInfo[11].resCount, negated the same way.
        _Args.resNum.Add("S_Diamond", -Singleton<Game>.Instance.StaticData.MissionInfo[11].resCount);
        MVC.SendEvent("E_ReduceResource", _Args);

        UIComItemArgs _UIComItemArgs = new UIComItemArgs();
        _UIComItemArgs.icon = Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
        _UIComItemArgs.btnNum = Saver.scienceNum(Singleton<Game>.Instance.StaticData.MissionInfo[11].resCount);
        ToastArgs _ToastArgs = new ToastArgs()
        {
            text = "获得物品！",
            args = new List<UIComItemArgs>()
        };
        _ToastArgs.args.Add(_UIComItemArgs);
        MVC.SendEvent("EB_NEWTips", _ToastArgs);
        MVC.SendEvent("EB_UpdateMission", null);
        // Same teardown-then-rebuild order as OnClickGet.
        Clean();
        Refresh();
        MVC.SendEvent("EB_ResAndMoneyUpd", null);
    }



    /// <summary>
    /// data is unboxed with a direct int cast, so it must hold a boxed int, as the lambda in
    /// UpdateGuDingMission passes. A value outside 1 to 10 only plays the sound and re-parents the
    /// map objects.
    /// </summary>
    public void OnClickGoTo(object data)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // Before any screen opens, every object in Create.MissionMap is moved under
        // Create.GroupItems, keeping its world position.
        foreach (int key in Singleton<Game>.Instance.Create.MissionMap.Keys)
        {
            Singleton<Game>.Instance.Create.MissionMap[key].GetComponent<Transform>().SetParent(Singleton<Game>.Instance.Create.GroupItems.transform, true);
        }

        // adapt insets the opened screen on both sides: offsetMin.x = adapt and offsetMax.x =
        // -adapt. With adapt 40, the panel is 80 units narrower than its anchors and stays
        // centred.
        int adapt = Util.Adapt();      
        // Case numbers are the mission indices that UnlockMission sets from building flags. Each
        // case loads a screen and sets a field on its component, such as renwuComIn or
        // isOpenLeader. It then sends that screen's event and activates the screen if it is
        // inactive.
        switch ((int)data)
        {
            case 1:
                //任务不在交易所中,所以设置父物体
                GameObject MarkObj1 = PrefabsKey.Load(PrefabsKey.UIBazaar);
                MarkObj1.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                MarkObj1.GetComponent<UIBazaar>().renwuComIn = 1;
                MarkObj1.transform.localScale = Vector2.one;
                MarkObj1.transform.localPosition = Vector3.zero;
                // Only this case adds a RectTransform when the prefab lacks one; the other cases
                // read it directly.
                if (MarkObj1.GetComponent<RectTransform>() == null)
                {
                    MarkObj1.AddComponent<RectTransform>();
                }
                MarkObj1.GetComponent<RectTransform>().offsetMax = new Vector2(-adapt, 0);
                MarkObj1.GetComponent<RectTransform>().offsetMin = new Vector2(adapt, 0);
                MVC.SendEvent("E_UIShiChang", 11);

                if (!MarkObj1.activeSelf)
                {
                    MarkObj1.SetActive(true);
                }
                // Only cases 1 and 3 send E_CloseRenWu, which HandleEvent answers by hiding the
                // mission panel; the rest leave it active.
                MVC.SendEvent("E_CloseRenWu", null);
                break;
            case 2:


                GameObject MarkObj2 = PrefabsKey.Load(PrefabsKey.UITerritory);

                MarkObj2.GetComponent<UITerritory>().RenWuComein = 1;
                MarkObj2.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                MarkObj2.transform.localScale = Vector2.one;
                MarkObj2.transform.localPosition = Vector3.zero;
                MarkObj2.GetComponent<RectTransform>().offsetMax = new Vector2(-adapt, 0);
                MarkObj2.GetComponent<RectTransform>().offsetMin = new Vector2(adapt, 0);
       
                MVC.SendEvent("EB_Territory", null);
                if (!MarkObj2.activeSelf)
                {
                    MarkObj2.SetActive(true);
                }
                break;
            case 3:

                GameObject MarkObj3 = PrefabsKey.Load(PrefabsKey.UITrial);
                MarkObj3.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                MarkObj3.GetComponent<UITrial>().renwuComeIn = 1;
                MarkObj3.transform.localScale = Vector2.one;
                MarkObj3.transform.localPosition = Vector3.zero;
                MarkObj3.GetComponent<RectTransform>().offsetMax = new Vector2(-adapt, 0);
                MarkObj3.GetComponent<RectTransform>().offsetMin = new Vector2(adapt, 0);
                MVC.SendEvent("E_CloseRenWu", null);


                MVC.SendEvent("EB_Trial", null);

                if (!MarkObj3.activeSelf)
                {
                    MarkObj3.SetActive(true);
                }
                break;
            case 4:
                GameObject MarkObj4 = PrefabsKey.Load(PrefabsKey.UIBlacksmith);
                MarkObj4.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                MarkObj4.transform.localScale = Vector2.one;
                MarkObj4.transform.localPosition = Vector3.zero;

                MarkObj4.GetComponent<RectTransform>().offsetMax = new Vector2(-adapt, 0);
                MarkObj4.GetComponent<RectTransform>().offsetMin = new Vector2(adapt, 0);

                MarkObj4.GetComponent<UIBlacksmith>().isOpenLeader = true;
                MVC.SendEvent("EB_Blacksmith", null);
                if (!MarkObj4.activeSelf)
                {
                    MarkObj4.SetActive(true);
                }

                break;
            case 5:

                GameObject MarkObj5 = PrefabsKey.Load(PrefabsKey.UIMap);
                MarkObj5.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                MarkObj5.GetComponent<UIMap>().RenWuComIn = 1;
                MarkObj5.transform.localScale = Vector2.one;
                MarkObj5.transform.localPosition = Vector3.zero;

                MarkObj5.GetComponent<RectTransform>().offsetMax = new Vector2(-adapt, 0);
                MarkObj5.GetComponent<RectTransform>().offsetMin = new Vector2(adapt, 0);
                MVC.SendEvent("EB_Map", null);

                if (!MarkObj5.activeSelf)
                {
                    MarkObj5.SetActive(true);
                }
                break;
            case 6:

                GameObject MarkObj6 = PrefabsKey.Load(PrefabsKey.UIGoldPointing);
                MarkObj6.GetComponent<UIGoldPointing>().isRenWuComeIn = true;
                MarkObj6.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                MarkObj6.transform.localScale = Vector2.one;
                MarkObj6.transform.localPosition = Vector3.zero;

                MarkObj6.GetComponent<RectTransform>().offsetMax = new Vector2(-adapt, 0);
                MarkObj6.GetComponent<RectTransform>().offsetMin = new Vector2(adapt, 0);
                MVC.SendEvent("E_UIGoldPointing", null);
                if (!MarkObj6.activeSelf)
                {
                    MarkObj6.SetActive(true);
                }
                break;
            case 7:
                // Cases 7 and 8 are identical: both open UIPublic under the object tagged UITop
                // instead of MidUI.
                GameObject MarkObj7 = PrefabsKey.Load(PrefabsKey.UIPublic);
                MarkObj7.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
                MarkObj7.GetComponent<UIPublic>().renwuComeIn = 1;
                MarkObj7.transform.localScale = Vector2.one;
                MarkObj7.transform.localPosition = Vector3.zero;
                MarkObj7.GetComponent<RectTransform>().offsetMax = new Vector2(-adapt, 0);
                MarkObj7.GetComponent<RectTransform>().offsetMin = new Vector2(adapt, 0);
                MVC.SendEvent("E_UIPublic", null);
                if (!MarkObj7.activeSelf)
                {
                    MarkObj7.SetActive(true);
                }
                break;
            case 8:
                GameObject MarkObj8 = PrefabsKey.Load(PrefabsKey.UIPublic);

                MarkObj8.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
                MarkObj8.GetComponent<UIPublic>().renwuComeIn = 1;
                MarkObj8.transform.localScale = Vector2.one;
                MarkObj8.transform.localPosition = Vector3.zero;
                MarkObj8.GetComponent<RectTransform>().offsetMax = new Vector2(-adapt, 0);
                MarkObj8.GetComponent<RectTransform>().offsetMin = new Vector2(adapt, 0);
                MVC.SendEvent("E_UIPublic", null);
                if (!MarkObj8.activeSelf)
                {
                    MarkObj8.SetActive(true);
                }
                break;
            case 9:
                GameObject MarkObj9 = PrefabsKey.Load(PrefabsKey.UILuckyRoll);
                MarkObj9.GetComponent<UILuckyRoll>().isRenWuCome = true;
                // UILuckyRoll alone gets its Canvas sortingOrder set to 1.
                MarkObj9.GetComponent<Canvas>().sortingOrder = 1;
                MarkObj9.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                MarkObj9.transform.localScale = Vector2.one;
                MarkObj9.transform.localPosition = Vector3.zero;
                MarkObj9.GetComponent<RectTransform>().offsetMax = new Vector2(-adapt, 0);
                MarkObj9.GetComponent<RectTransform>().offsetMin = new Vector2(adapt, 0);
                MVC.SendEvent("E_UILuckyRoll", null);
                if (!MarkObj9.activeSelf)
                {
                    MarkObj9.SetActive(true);
                }
                break;
            case 10:
                GameObject MarkObj10 = PrefabsKey.Load(PrefabsKey.UITreasureShip);
                MarkObj10.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                MarkObj10.transform.localScale = Vector2.one;
                MarkObj10.transform.localPosition = Vector3.zero;
                // Recomputes the inset under its own name and applies it to the offsets the same
                // way as adapt.
                int adaptWidth = Util.Adapt();

                MarkObj10.GetComponent<RectTransform>().offsetMax = new Vector2(-adaptWidth, 0);
                MarkObj10.GetComponent<RectTransform>().offsetMin = new Vector2(adaptWidth, 0);
                MarkObj10.GetComponent<UITreasureShip>().isOpenLeader = true;
                MVC.SendEvent("E_UIXunBaoChuan", null);
                if (!MarkObj10.activeSelf)
                {
                    MarkObj10.SetActive(true);
                }

                break;
        }
    }
}
