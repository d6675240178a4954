/*
 * Runs the alchemy panel, where the player can make a free claim once a cooldown has passed or a
 * paid claim for 20 diamonds, and receives coins either way. Show calls loading, which works out
 * the coin reward and the remaining paid uses from the VIP and office levels stored in
 * PlayerPrefs. A click starts the Spine animation and particles and sends the resource change at
 * once. Two chained coroutines then wait 2.5 seconds in total before setting a flag. FixedUpdate
 * reads that flag, rolls random numbers for one second and then settles on the reward. FixedUpdate
 * also updates the free button each step, using the network state and the free-claim timestamp,
 * while ISGold makes both click handlers return early until the coroutine chain ends.
 */
using DG.Tweening;
using Spine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class UIGoldPointing : View
{
    public Text txt_btn1GoldCount, txt_btn2GoldCount;

    public Text txt_Timer;
    public Text txt_Num;

    public Text txt_Name;

    public GameObject Countdown;
    public GameObject btn_Free;
    public GameObject btn_2;
    public Text txt_Free;

    public GameObject ObtainRes;
    public GameObject img_res;
    public Transform Gird;

    /// <summary>
    /// 金币滚动值
    /// </summary>
    public Text txt_JumpNumber;

    public Image redImg;

    public GameObject GetGold;//点金手
    private GameObject lizi;
    /// <summary>
    /// 点金遮罩
    /// </summary>
    public Image mask;

    public Text txt_goldNum, txt_diamNum;

    /// <summary>
    /// CoinCount starts at 1000, but loading replaces it with the computed reward. GoldClickCount
    /// is the VIP bonus added on top of the base of 5 paid claims.
    /// </summary>
    private int officeLv, vipLv, GoldClickCount, CoinCount = 1000;
    public Button BtnAdd;
    /// <summary>
    /// 是否从任务界面进入
    /// </summary>
    [HideInInspector]
    public bool isRenWuComeIn = false;

    /// <summary>
    /// 是否是从铁匠铺进入的官职晋升  关闭之后进行铁匠铺引导
    /// </summary>
    [HideInInspector]
    public bool isTiejiangpu = false;
    [HideInInspector]
    public bool isCangku = false;
    
    [HideInInspector]
    public bool IsCloseLeader = true;

    /// <summary>
    /// ISGold is set when a claim starts and cleared in PlayAnimation1, so both click handlers
    /// ignore input for those 2.5 seconds.
    /// </summary>
    private bool ISGold;
    /// <summary>
    /// Both rolls share timer. IsOpen drives the free roll, which runs below CoinCount, and IsOpen1
    /// drives the paid roll, which runs below twice that amount.
    /// </summary>
    private float timer;
    private bool IsOpen;
    private bool IsOpen1;
    long FixedUndateTime = 0;
    private void Awake()
    {
        // Adds a random number to the view name that Name returns, so separate instances of this
        // panel are likely to register in MVC under different names.
        SetName = "V_UIGoldPointing" + Random.Range(0, 1000000);
        MVC.RegisterView(this);
    }

    void Start () {
        BtnAdd.interactable = false;
        MVC.SendEvent("EB_ResAndMoneyUpd");
        FixedUndateTime = long.Parse(PlayerPrefs.GetString("FixedUndateTime"));
    }

    public override string Name
    {
        get
        {
            return SetName;
        }
    }

    //数据加载
    void loading()
    {
        mask.gameObject.SetActive(false);
        txt_JumpNumber.text = string.Empty;
        txt_Name.text = "炼金术";
        txt_goldNum.text = Saver.scienceNum(Saver.GetRes("S_Coins"));
        txt_diamNum.text = Saver.scienceNum(Saver.GetRes("S_Diamond"));

        vipLv = PlayerPrefs.GetInt("VipLv", 0);
        officeLv = PlayerPrefs.GetInt("OfficeLv", 1);
        // VipInfo is indexed with vipLv + 1, so VIP level 0 reads entry 1.
        GoldClickCount = Singleton<Game>.Instance.StaticData.VipInfo[vipLv + 1].GoldClickCount;
        float AddGold = Singleton<Game>.Instance.StaticData.VipInfo[vipLv + 1].AddGold;
        // The reward is round((20000 + (officeLv - 5) * 2000) * (1 + AddGold)). For office level 7
        // with AddGold 0.1 this is 24000 * 1.1 = 26400 coins, and the paid button shows 52800.
        // Office levels below 5 lower the base; level 1 gives 12000.
        string SQLCoin = Mathf.RoundToInt((20000 + (officeLv - 5) * 2000) * (1 + AddGold)).ToString();
        // The product is rounded to a whole number before formatting, so int.Parse reads an
        // integer string.
        CoinCount =  int.Parse(SQLCoin);
        // The green bonus percentage is only added for VIP levels above 0; an AddGold of 0.1 shows
        // as (+10%).
        if(vipLv>0)
        {
            txt_btn1GoldCount.text = Saver.scienceNum(CoinCount) + "<color=#00FF00FF>(+" + AddGold * 100 + "%)</color>";
            txt_btn2GoldCount.text = Saver.scienceNum(CoinCount * 2) + "<color=#00FF00FF>(+" + AddGold * 100 + "%)</color>";
        }
        else
        {
            txt_btn1GoldCount.text = Saver.scienceNum(CoinCount);
            txt_btn2GoldCount.text = Saver.scienceNum(CoinCount * 2);
        }
       
        // Shows the remaining paid claims over the total, where the total is 5 + GoldClickCount.
        // With GoldClickCount 3 and 2 claims used, it reads 6/8.
        txt_Num.text = ((5+ GoldClickCount) - PlayerPrefs.GetInt("GetGoldNum", 0)) + "/" + (5 + GoldClickCount).ToString();
	}
    /// <summary>
    /// Handles the free claim. The handler does not check the cooldown itself: FixedUpdate only
    /// makes btn_Free interactable when the free timer reports zero, and the timestamp is restarted
    /// here straight away.
    /// </summary>
    public void OnCilckFreeBtn()
    {
        if (ISGold)
        {
            return;
        }
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // While the beginner guide is running, this click moves the guide on to its next step.
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            SendEvent("E_NextGuide");
        }
        // Both claim paths add one to the Mission6 counter in PlayerPrefs.
        PlayerPrefs.SetInt("Mission"+6, PlayerPrefs.GetInt("Mission" +6, 0) + 1);
        txt_JumpNumber.text = string.Empty;
        // Restamps the free-claim timer under the key E_FreeClickGold, which FixedUpdate reads
        // back through GetTimeFormatAndComplete.
        Saver.SetTimerStamp("E_FreeClickGold");
        SkeletonAnimation skeletonANim = GetGold.transform.GetComponent<SkeletonAnimation>();
        // Plays the non-looping add animation. State_Complete, subscribed below, switches back to
        // the looping idle animation once add ends.
        skeletonANim.state.SetAnimation(0, "add", false);
        lizi = GetGold.transform.Find("gold").gameObject;
        lizi.SetActive(true);
        lizi.transform.GetComponent<ParticleSystem>().Play();
        skeletonANim.state.Complete += State_Complete;
        // The mask stays active until FixedUpdate finishes the number roll, so it covers the whole
        // claim sequence.
        mask.gameObject.SetActive(true);
        StartCoroutine(PlayAnimation(1));

        //给玩家增加金币;
        ReduceResourceArgs resArgs = new ReduceResourceArgs();
        resArgs.eventName = string.Empty; resArgs.id = -1;
        resArgs.resNum = new Dictionary<string, int>();
        // The coins go into the reduce-resource event as a negative amount. The paid path puts its
        // diamond cost into the same request as a positive 20.
        resArgs.resNum.Add("S_Coins", -CoinCount);
        SendEvent("E_ReduceResource", resArgs);

        SQLSevenActivity sql = Singleton<Game>.Instance.Create.SQLSevenActivity[1];
        // Adds one to the GetGold column of row ID 1 in the SevenActivity table, starting from the
        // current value of the cached row.
        Singleton<Game>.Instance.Create.ModifySQL("SevenActivity", new string[] { "GetGold" }, new string[] { "" + (sql.getGold + 1) }, "ID", "=", "" + 1);
        //// 领取免费炼金后  设置这个消息
        Singleton<Game>.Instance.lorrofenUtil.UnNotification(1111);
        Singleton<Game>.Instance.lorrofenUtil.Notification(8 * 3600 * 1000, 1111, "免费炼金", "免费炼金", "领主大人，炼金炉已经冷却完成，可以进行免费炼金，点击前往炼金吧！", true);

        // ISGold is set last. The early return at the top of the method relies on it until
        // PlayAnimation1 clears it.
        ISGold = true;
    }
    /// <summary>
    /// Handles the paid claim. It needs a paid use left (GetGoldNum below 5 + GoldClickCount) and
    /// at least 20 diamonds; otherwise it only shows a tip.
    /// </summary>
    public void OnCilckBtn2()
    {
        if (ISGold)
        {
            return;
        }
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);

	    if (PlayerPrefs.GetInt("GetGoldNum", 0) < (5 + GoldClickCount))
	    {
            txt_JumpNumber.text = string.Empty;
	        if (Saver.GetRes("S_Diamond") >= 20)
	        {
                PlayerPrefs.SetInt("Mission"+6, PlayerPrefs.GetInt("Mission" +6, 0) + 1);
                // Disabling the Button component blocks further paid clicks until the IsOpen1 roll
                // in FixedUpdate enables it again.
                btn_2.GetComponent<Button>().enabled = false;
	            SQLSevenActivity sql = Singleton<Game>.Instance.Create.SQLSevenActivity[1];
                Singleton<Game>.Instance.Create.ModifySQL("SevenActivity", new string[] { "GetGold" }, new string[] { "" + (sql.getGold + 1) }, "ID", "=", "" + 1);
                SkeletonAnimation skeletonANim = GetGold.transform.GetComponent<SkeletonAnimation>();
                skeletonANim.state.SetAnimation(0, "add", false);
                lizi = GetGold.transform.Find("gold").gameObject;
                lizi.SetActive(true);
                lizi.transform.GetComponent<ParticleSystem>().Play();
                skeletonANim.state.Complete += State_Complete;
                mask.gameObject.SetActive(true);
                StartCoroutine(PlayAnimation(2));
                //给玩家增加金币;
                ReduceResourceArgs resArgs = new ReduceResourceArgs();
                resArgs.eventName = string.Empty; resArgs.id = -1;
                resArgs.resNum = new Dictionary<string, int>();

                resArgs.resNum.Add("S_Coins", -(CoinCount*2));
                resArgs.resNum.Add("S_Diamond", 20);

                SendEvent("E_ReduceResource",resArgs);

	            // GetGoldNum counts the paid claims used. The E_UIGoldPointing handler resets it
	            // to 0 when the DJ flag is set.
	            PlayerPrefs.SetInt("GetGoldNum",PlayerPrefs.GetInt("GetGoldNum",0) + 1 );
	            txt_Num.text = ((5 + GoldClickCount) - PlayerPrefs.GetInt("GetGoldNum", 0)) + "/" + (5 + GoldClickCount).ToString();
                Singleton<Game>.Instance.lorrofenUtil.buy("501", 2, null);
                ISGold = true;
	        }
	        else
	        {
	            TipsArgs args = new TipsArgs();
	            args.describe = new string[]{ "钻石不足!" };
	            SendEvent("EB_Tips",args);
	        }
	    }
        else
	    {
	        TipsArgs args = new TipsArgs();
	        args.describe = new string[] { "点金次数不足!" };
	        SendEvent("EB_Tips",args);
	    }
    }
    /// <summary>
    /// Runs when the add animation completes. It switches to the looping idl animation and
    /// unsubscribes itself, so each claim's subscription fires once.
    /// </summary>
    private void State_Complete(TrackEntry trackEntry)
    {
        SkeletonAnimation skeletonANim = GetGold.transform.GetComponent<SkeletonAnimation>();
        skeletonANim.state.SetAnimation(0, "idl", true);
        skeletonANim.state.Complete -= State_Complete;
    }

    /// <summary>
    /// Runs every physics step. Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so
    /// timer measures about one second of simulated time.
    /// </summary>
    private void FixedUpdate()
    {
        if (IsOpen)
        {
            timer += Time.deltaTime * 1f;
            // Random.Range with int arguments excludes the upper bound, so the rolling value stays
            // below CoinCount until the final value is written.
            var num = Random.Range(0, CoinCount);
            txt_JumpNumber.text = num.ToString();

            // After one second the real reward replaces the rolling value, and the mask and the
            // gold particle object are hidden. Resetting timer lets the next roll start from zero.
            if (timer >= 1f)
            {
                txt_JumpNumber.text = CoinCount.ToString();
                IsOpen = false;
                mask.gameObject.SetActive(false);
                GetGold.transform.Find("gold").gameObject.SetActive(false);
                timer = 0;
            }
        }
        if (IsOpen1)
        {
            timer += Time.deltaTime * 1f;
            var num = Random.Range(0, CoinCount * 2);
            txt_JumpNumber.text = num.ToString();

            if (timer >= 1f)
            {
                txt_JumpNumber.text = (CoinCount * 2).ToString();
                IsOpen1 = false;
                // Enables the paid button again after OnCilckBtn2 disabled it.
                btn_2.GetComponent<Button>().enabled = true;
                mask.gameObject.SetActive(false);
                GetGold.transform.Find("gold").gameObject.SetActive(false);
                timer = 0;
            }
        }

        // When offline, the free button is disabled and the method returns before the cooldown
        // check. Any roll still finishes, because the roll code runs first.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Countdown.GetComponent<Text>().text = "请链接网络";
            Countdown.SetActive(true);
            btn_Free.GetComponent<Button>().interactable = false;
            txt_Free.text = "免费";
            return;
        }

        // Element 0 parsed as 0 is treated as ready. Any other value shows element 1 as the time
        // left before the next free claim.
        string[] time = Saver.GetTimeFormatAndComplete("E_FreeClickGold", 480);
        if (int.Parse(time[0]) == 0)
        {
            Countdown.SetActive(true);
            btn_Free.GetComponent<Button>().interactable = true;
            txt_Free.text = "免费";
            // The red dot only appears while the free claim is available.
            redImg.gameObject.SetActive(true);
            
            Countdown.GetComponent<Text>().text = "本次免费";
            Countdown.GetComponent<Text>().alignment = TextAnchor.UpperCenter;
        }else
        {
            redImg.gameObject.SetActive(false);
            Countdown.SetActive(true);
            btn_Free.GetComponent<Button>().interactable = false;
            txt_Free.text = "免费";
            Countdown.GetComponent<Text>().text = "下一次免费:<color=#FFFFFFFF>" + time[1] + "</color>";
        }
    }

    

    /// <summary>
    /// First stage of the claim sequence. After 1.5 seconds it shows 0000 with a punch scale, then
    /// passes the type (1 free, 2 paid) on to PlayAnimation1.
    /// </summary>
    private IEnumerator PlayAnimation(int type)
    {
        yield return new WaitForSeconds(1.5f);
        txt_JumpNumber.text = "0000";
        // Setting the scale back to one first gives the punch the same base scale on every claim.
        txt_JumpNumber.transform.localScale = Vector3.one;
        txt_JumpNumber.transform.DOPunchScale(new Vector3(1, 1, 1), 0.2f, 2, 0.5f);
        StartCoroutine(PlayAnimation1(type));
    }
    /// <summary>
    /// After another second it plays the sound, sets the roll flag that FixedUpdate reads and
    /// clears ISGold, so new claims are accepted again while the number is still rolling.
    /// </summary>
    private IEnumerator PlayAnimation1(int type)
    {
        yield return new WaitForSeconds(1f);
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_Alchemy);
        if (type == 1)
        {
            IsOpen = true;
        }
        if (type == 2)
        {
            IsOpen1 = true;
        }
        ISGold = false;
    }
    public void OnClickShopVip()
    {
        SendEvent("E_UIShopVip");
    }
    //展示
    public void Show()
    {
        loading();
        gameObject.SetActive(true);
    }
    //关于
    public void OnClickInfo()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // Loads the help panel, parents it under the object tagged UITop and resets its scale and
        // position. The E_Help event with 12 makes UIHelp show help entry 12.
        GameObject UIHelp = PrefabsKey.Load(PrefabsKey.UIHelp);
        UIHelp.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
        UIHelp.transform.localScale = Vector2.one;
        UIHelp.transform.localPosition = Vector2.zero;
        SendEvent("E_Help", 12);
        if (!UIHelp.activeSelf)
        {
            UIHelp.SetActive(true);
        }
    }
    //关闭
    public void Hide()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent("E_NextGuide");
        }
        if (IsCloseLeader && !isRenWuComeIn)
        {
            SendEvent("E_OpenLeader");
        }
        if (isTiejiangpu)
        {
            SendEvent("EB_OpenTiejiangpu");
        }
        if (isCangku)
        {
            SendEvent("E_OpenCangku");
        }
        if (isRenWuComeIn)
        {
            SendEvent("E_RenWuRefresh");
        }
        SendEvent("E_OfficeRefresh");
        SendEvent("EVENT_UPdActivityState");
        // The entry flags go back to their defaults through Loom.QueueOnMainThread with a 0.1
        // delay argument, after the events above have been sent.
        Loom.QueueOnMainThread(() =>
        {
            IsCloseLeader = true;
            isRenWuComeIn = false;
            isTiejiangpu = false;
            isCangku = false;
        }, 0.1f);
        StartCoroutine(WaiteTime());
    }
    /// <summary>
    /// After 0.05 seconds it asks for the map player move and hands this object to cacheUtil under
    /// the UIGoldPointing prefab key.
    /// </summary>
    IEnumerator WaiteTime()
    {
        yield return new WaitForSeconds(0.05f);
        MVC.SendEvent("EB_MapPlayerMove");
        Singleton<Game>.Instance.cacheUtil.DelGameObject(PrefabsKey.UIGoldPointing, gameObject);
    }

    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UIGoldPointing");
        AttentionEvents.Remove("S_UpdateRes");
        AttentionEvents.Remove("E_CloseGoldPoint");
        AttentionEvents.Remove("E_CloseGoldPointAnima");
        AttentionEvents.Remove("E_OpenGoldPointAnima");
    }//取消事件注册

    /// <summary>
    /// Every event name added here needs a matching Remove in UnRegisterEvents and a case in
    /// HandleEvent.
    /// </summary>
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UIGoldPointing");
        AttentionEvents.Add("S_UpdateRes");
        AttentionEvents.Add("E_CloseGoldPoint");
        AttentionEvents.Add("E_CloseGoldPointAnima");
        AttentionEvents.Add("E_OpenGoldPointAnima");
    }//注册事件

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            // Opening the panel closes the VIP and leader views first.
            case "E_UIGoldPointing":
                SendEvent("EB_ResAndMoneyUpd");
                Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
                SendEvent("E_CloseVIP");
                SendEvent("E_CloseLeader");
                // When the "DJ" flag is set, the daily paid count resets before the panel is
                // shown. The flag is then cleared so this runs once.
                if (PlayerPrefs.GetInt("DJ") == 1)
                {
                    PlayerPrefs.SetInt("GetGoldNum", 0);
                    Show();
                    PlayerPrefs.SetInt("DJ", 0);
                }
                else
                {
                    Show();
                }
                break;
            case "S_UpdateRes":
                SendEvent("EB_ResAndMoneyUpd");
                break;
            // Mission and office data are refreshed before Hide sends its own closing events.
            case "E_CloseGoldPoint":
                SendEvent("EB_UpdateMission");
                SendEvent("EB_OfficeLoading");
                Hide();
                break;
            // These two events only switch the GetGold object's visibility off and on.
            case "E_CloseGoldPointAnima":
                GetGold.gameObject.SetActive(false);
                break;
            case "E_OpenGoldPointAnima":
                GetGold.gameObject.SetActive(true);
                break;
        }
    }//事件处理

}
