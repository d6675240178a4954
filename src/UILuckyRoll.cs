/*
 * Runs a lucky-wheel screen with eight reward slots whose contents persist in PlayerPrefs under
 * per-slot keys (gridRes, resId, resCount and LuckyResGetOk, each followed by the slot index) plus
 * the weight total resRandomAll. Refresh fills those keys from LuckyInfo rows that match the
 * player's office level, and UpdateAward rebuilds the slot items from them; the open event and
 * both refresh events reach these methods through HandleEvent. A draw button spends wishing coins
 * and clears one of the isPause flags. FixedUpdate then turns the wheel each physics step until a
 * degree counter passes its limit, while a coroutine started at the same moment waits, shows the
 * result panel and grants the reward through database writes or a resource event. WhichAward makes
 * the weighted pick and skips slots already marked as claimed, and the roolPosZ counter and the
 * result field are shared by the click handlers, FixedUpdate, AA and the coroutines.
 */
using System;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Registers with MVC in Awake and unregisters in OnDestroy; the events it listens for are listed
/// in RegisterEvents and dispatched in HandleEvent.
/// </summary>
public class UILuckyRoll : View
{
    /// <summary>
    /// m_Rolls[0] gets the idle yoyo swing from OnRool and the spins in FixedUpdate; m_Rolls[1] is
    /// reset to zero in LoadAward, turned by AA on a single draw and counter-rotated during the
    /// ten-draw spin.
    /// </summary>
    public Transform[] m_Rolls; //转盘
    /// <summary>
    /// Img_Panels[0] is the single-draw result panel and Img_Panels[1] the ten-draw one; each click
    /// handler hides its panel first, and the matching coroutine shows it again.
    /// </summary>
    public GameObject[] Img_Panels;
    public GameObject AddWishingPanel;  //购买许愿币界面
    public GameObject mask;
    public GameObject Img_UpdateDiams;
    public Text Txt;
    public GameObject Box_Pre;  //奖励物品
    /// <summary>
    /// Indexed 0 to 7 in the same order as the PlayerPrefs slot keys; UpdateAward clears and
    /// refills each one, and FixedUpdate places the hit effect under Grids[result].
    /// </summary>
    public Transform[] Grids;   //8格奖励
    public GameObject onceAnimate;
    public GameObject tenthAnimate;
    public GameObject AwardAnimate;

    public Transform AnimatePanelOne;
    public Transform AnimatePanelTen;
    /// <summary>
    /// Holds the award animation instance currently on screen; each coroutine destroys the previous
    /// one before it instantiates a new one, and onClickHide destroys it on close.
    /// </summary>
    GameObject AnimatePlay;

    public Text txt_Cions;
    public Text txt_Countdown;
    /// <summary>
    /// Slot index 0 to 7 of the latest draw. OnClickOne sets it before the spin so that FixedUpdate
    /// and AA can aim at that slot, and ShowAwardTen overwrites it on each of its ten draws.
    /// </summary>
    private int result;

    /// <summary>
    /// All four flags are true while idle, and clearing one starts a phase in FixedUpdate. isPause
    /// fires AA once, isPause2 drives the single-draw spin, isPause1 the ten-draw spin and isPause3
    /// the refresh spin; each phase sets its own flag back to true when it ends.
    /// </summary>
    bool isPause = true;
    bool isPause1 = true;
    bool isPause2 = true;
    bool isPause3 = true;
    /// <summary>
    /// Diamond amount that AddWishing_open requires before it opens the purchase panel; the same
    /// value is handed to AddCoinsPanel.
    /// </summary>
    private int WishingCoin = 40;
    private float m_Stop = 0;
    /// <summary>
    /// Degrees turned so far in the running spin phase; all three phases in FixedUpdate advance and
    /// reset this one counter.
    /// </summary>
    private float roolPosZ = 0;
    private bool isLack=false;
    /// <summary>
    /// Sum of the resRandom weights of the eight chosen rows. Refresh computes it and saves it to
    /// PlayerPrefs, and WhichAward reads the saved copy rather than this field.
    /// </summary>
    private int resRandomAll;
    private int officeLv = 1;
    /// <summary>
    /// LuckyInfo keys that are eligible at the current office level; each Refresh rebuilds the list
    /// and passes it to RandomRes.
    /// </summary>
    private List<int> tableIdMaps = new List<int>();

    [HideInInspector]
    public bool isRenWuCome = false;
    int aaaa;
    public override string Name
    {
        get
        {
            return "V_UILuckyRoll";
        }
    }

    void Awake()
    {
        MVC.RegisterView(this);
    }

    // Use this for initialization
    void Start()
    {
        MVC.SendEvent(EventString.EB_ResAndMoneyUpd);      //更新钻石金币
    }

    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }

    private void LoadAward()
    {
        txt_Cions.text = Saver.GetRes(MyKeyString.S_Wishing).ToString();
        // Puts the second wheel back at angle zero, so the absolute targets of the next AA tween
        // start from a known orientation.
        m_Rolls[1].localEulerAngles = new Vector3(0, 0, 0);
        UpdateAward();
    }
    private void UpdateAward()
    {
        // Removes the old items first; Unity's Destroy takes effect at the end of the frame, so
        // the child count stays stable while the loop runs.
        for (int i = 0; i < 8; i++) 
        {
            DestroyObj(Grids[i]);
        }
        //根据保存的数据加载物品
        for (int i = 0; i < 8; i++)
        {
            // GetInt returns 0 for a slot that was never saved; HandleEvent runs Refresh on first
            // entry before Show reaches this code.
            int tableId = PlayerPrefs.GetInt("gridRes" + i);
            int ResType = Game.Instance.StaticData.LuckyInfo[tableId].resType;
            int resId = PlayerPrefs.GetInt("resId" + i);
            int resCount = PlayerPrefs.GetInt("resCount" + i);
            GameObject hero = GameObject.Instantiate(Box_Pre);
            UIComItemArgs imgArgs = new UIComItemArgs();
            // resType 1 is a hero whose icon, camp and star come from DataTools, 2 is a resource
            // and 3 is equipment with a color and star; any other type keeps default args and gets
            // no click handler.
            switch (ResType)
            {
                case 1:
                     imgArgs.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(resId).imagePic, typeof(Sprite)) as Sprite;
                    imgArgs.camp = DataTools.GetAboutHeroDes(resId).m_camp;
                    imgArgs.star = DataTools.GetAboutHeroDes(resId).m_star;
                    hero.GetComponent<Button>().onClick.RemoveAllListeners();
                    // resId and resCount are declared inside the loop, so each lambda captures its
                    // own slot's values rather than the last slot's.
                    hero.GetComponent<Button>().onClick.AddListener(delegate()
                    {
                        OnClickItemHeroPie(resId, resCount);
                    });
                    break;
                case 2:
                    hero.GetComponent<Button>().onClick.RemoveAllListeners();
                    hero.GetComponent<Button>().onClick.AddListener(delegate()
                    {
                        OnClickItemRes(resId, resCount);
                    });
                    imgArgs.icon = Resources.Load("Atlas/" + Game.Instance.StaticData.ResourcesInfo[resId].picture, typeof(Sprite)) as Sprite;
                    break;
                case 3:
                    imgArgs.icon = Resources.Load("Atlas/" + Game.Instance.StaticData.EquipmentInfo[resId].picture, typeof(Sprite)) as Sprite;
                    imgArgs.color = Game.Instance.StaticData.EquipmentInfo[resId].color;
                    imgArgs.star = Game.Instance.StaticData.EquipmentInfo[resId].star;
                    hero.GetComponent<Button>().onClick.RemoveAllListeners();
                    hero.GetComponent<Button>().onClick.AddListener(delegate()
                    {
                        OnClickItemEq(resId, resCount);
                    });
                    break;
                default:
                    break;
            }
            // The value 3 marks a slot already won as a one-time reward; those items show the
            // select mark, and every other item has the mark hidden.
            if (PlayerPrefs.GetInt("LuckyResGetOk"+i, 0) == 3)
            {
                imgArgs.select = true;
            }
            else
            {
                hero.GetComponent<UIComItem>().selectOk.gameObject.SetActive(false);
            }
            imgArgs.btnNum = Saver.scienceNum(resCount);
            hero.GetComponent<UIComItem>().Init(imgArgs);

            // Parents the new item to its slot, then resets its local position and scale so it
            // sits centred at unit size.
            hero.GetComponent<Transform>().SetParent(Grids[i]);
            hero.GetComponent<Transform>().localPosition = Vector3.zero;
            hero.GetComponent<Transform>().localRotation = new Quaternion(0,0,0,0);
            hero.GetComponent<Transform>().localScale = Vector3.one;
        }

        // Restarts the idle swing after every rebuild, including the rebuild each coroutine
        // triggers after a draw.
        OnRool();
    }
    //抽物品转转转
    public void OnClickOne()
    {
        Img_Panels[0].SetActive(false);
        // Both flags must be back to true, meaning no single-draw spin or pending AA trigger
        // remains; a click during a spin only hides the panel.
        if (isPause && isPause2)
        {
            if (Saver.GetRes(MyKeyString.S_Wishing) >= 1)
            {
                Game.Instance.Sound.PlayMusic(SoundKey.wheel_rot_1);
                // The Mission9 counter gets one per single draw; the ten-draw path adds 10.
                PlayerPrefs.SetInt("Mission" + 9, PlayerPrefs.GetInt("Mission" + 9, 0) + 1);
                Game.Instance.Sound.PlayEffect("wheel_rot_1");
                // Stops the idle swing tween so it does not compete with the Rotate calls
                // FixedUpdate makes on the same transform.
                m_Rolls[0].transform.DOKill(false);
                //确定出来的奖励是第几格的物品
                result = WhichAward();

                int tableId = PlayerPrefs.GetInt("gridRes" + result);
                // A getNum of 0 makes the slot a one-time reward. It is flagged as claimed at
                // once, so WhichAward redraws past it and UpdateAward shows its mark.
                if (Game.Instance.StaticData.LuckyInfo[tableId].getNum == 0)
                {
                    PlayerPrefs.SetInt("LuckyResGetOk" + result, 3);
                }
                int ResType = Game.Instance.StaticData.LuckyInfo[tableId].resType;
                int resId = PlayerPrefs.GetInt("resId" + result);
                int resCount = PlayerPrefs.GetInt("resCount" + result);

                // Clearing both flags starts two things on the next physics step: isPause makes
                // FixedUpdate call AA once, and isPause2 runs the m_Rolls[0] spin.
                isPause = false;
                isPause2 = false;
                mask.SetActive(true);
                Saver.SetRes(MyKeyString.S_Wishing, Saver.GetRes(MyKeyString.S_Wishing) - 1);
                txt_Cions.text = Saver.GetRes(MyKeyString.S_Wishing).ToString();
                // The coin is already deducted at this point; the coroutine waits 4.5 s before it
                // shows and grants the reward.
                StartCoroutine(ShowAwardOne(result));
                //修改数据库的奖励数据
                SQLSevenActivity aaa = Game.Instance.Create.SQLSevenActivity[1];
                // Writes the cached LuckyRoulette value plus one into the SevenActivity row whose
                // ID is 1.
                Game.Instance.Create.ModifySQL(
                    "SevenActivity", 
                    new string[] { "LuckyRoulette" }, 
                    new string[] { "" + (aaa.luckyRoulette+1) },
                    "ID",
                    "=",
                    "" + 1);
            }
            else
            {
                TipsArgs tips = new TipsArgs
                {
                    describe = new string[] { "许愿币不足!" }
                };
                SendEvent(EventString.EB_Tips, tips);
                Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
            }
        }

    }
    public void OnClickTen() 
    {
        Img_Panels[1].SetActive(false);
        // Only the ten-draw flag guards this path; the wheel spin and the draws run separately,
        // because ShowAwardTen picks results on its own.
        if (isPause1)
        {
            // Needs VipLv 3 or more and at least 8 wishing coins for ten draws; each failure path
            // shows its own tip and plays the button sound.
            if (PlayerPrefs.GetInt("VipLv", 0) >= 3)
            {
                if (Saver.GetRes(MyKeyString.S_Wishing) >= 8)
                {
                    Game.Instance.Sound.PlayMusic(SoundKey.wheel_rot_10_front);
                    PlayerPrefs.SetInt("Mission" + 9, PlayerPrefs.GetInt("Mission" + 9, 0) + 10);
                    Game.Instance.Sound.PlayEffect("wheel_rot_10_front");
                    m_Rolls[0].transform.DOKill(false);
                    Saver.SetRes(MyKeyString.S_Wishing, Saver.GetRes(MyKeyString.S_Wishing) - 8);
                    txt_Cions.text = Saver.GetRes(MyKeyString.S_Wishing).ToString();
                    mask.SetActive(true);
                    isPause1 = false;
                    // No result is chosen here, so the ten-draw spin does not land on a particular
                    // slot; ShowAwardTen does all ten picks after 1.7 s.
                    StartCoroutine(ShowAwardTen());
                    //修改数据库的奖励数据
                    SQLSevenActivity aaa = Game.Instance.Create.SQLSevenActivity[1];
                    Game.Instance.Create.ModifySQL("SevenActivity",
                        new string[] { "LuckyRoulette" },
                        new string[] { "" + (aaa.luckyRoulette + 10) },
                        "ID",
                        "=",
                        "" + 1);
                }
                else
                {
                    TipsArgs tips = new TipsArgs
                    {
                        describe = new string[] { "许愿币不足!" }
                    };
                    SendEvent(EventString.EB_Tips, tips);
                    Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
                }
            }
            else
            {
                TipsArgs tips = new TipsArgs
                {
                    describe = new string[] { "需要Vip等级到达3级开启!" }
                };
                SendEvent(EventString.EB_Tips, tips);
                Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
            }
        }
    }
    //每日刷新奖励物品
    private void Refresh()
    {
        // Resets the weight sum and the eligible list, since both are only ever added to in the
        // steps below.
        resRandomAll = 0;
        tableIdMaps.Clear();
        officeLv = PlayerPrefs.GetInt("OfficeLv", 1);
        // Visits LuckyInfo keys 1 to Count, so the table must be keyed contiguously from 1 or the
        // lookup fails.
        for (int i = Game.Instance.StaticData.LuckyInfo.Count,j=0; j < i; j++)
        {
            // OfficeReachLv holds "min_max" with both bounds inclusive; for example "3_7" with
            // officeLv 5 passes 5 >= 3 and 5 <= 7, so the row becomes eligible.
            string rangeLv = Game.Instance.StaticData.LuckyInfo[j + 1].OfficeReachLv;
            string[] jj = rangeLv.Split('_');
            int l1 = int.Parse(jj[0]);
            int l2 = int.Parse(jj[1]);
            if (officeLv >= l1 && officeLv <= l2)
            {
                tableIdMaps.Add(j + 1);
            }
        }
        //8个随机id，根据这些随机id随机到不同的物品
       gridRes = RandomRes(tableIdMaps, gridRes.Length);
        for (int i = 0; i < gridRes.Length; i++)
        {
            resRandomAll += Game.Instance.StaticData.LuckyInfo[gridRes[i]].resRandom;//抽到啥物品
            string resId = Game.Instance.StaticData.LuckyInfo[gridRes[i]].resId;
            string str = Game.Instance.StaticData.LuckyInfo[gridRes[i]].resCounts;//个数
            int resMultiple = Game.Instance.StaticData.LuckyInfo[gridRes[i]].resMultiple;//多倍率

            //随机奖励物品
            int rId = ResIdRandom(resId);//奖励物品类型
            // The count is rolled first and then scaled; "5_10" with resMultiple 2 gives an even
            // value from 10 to 20.
            int rCout = ResCountRandom(str) * resMultiple;//奖励物品数量

            // Resetting the claimed flag to 0 makes one-time rewards winnable again after a
            // refresh.
            PlayerPrefs.SetInt("LuckyResGetOk" + i, 0);
            PlayerPrefs.SetInt("gridRes" + i, gridRes[i]);
            PlayerPrefs.SetInt("resId" + i, rId);
            PlayerPrefs.SetInt("resCount" + i, rCout);
        }
        // Saved so that WhichAward draws against exactly the weights of these eight slots.
        PlayerPrefs.SetInt("resRandomAll", resRandomAll); //幸运值
        UpdateAward();
    }
    /// <summary>
    /// Only its length of 8 matters before the first Refresh replaces it with the array RandomRes
    /// returns.
    /// </summary>
    private int[] gridRes = new int[8];
    /// <summary>
    /// 从IdMaps中随机得出n个不重复的值
    /// </summary>
    /// <param name="n">数组长度</param>
    /// <returns>传过去的数组</returns>
    private int[] RandomRes(List<int> IdMaps, int n)
    {
        int[] rgLotNumber = new int[n];//预先定义要返回的整型数组
        //开始抽奖,抽取n个数
        int iCountTotalNumber = IdMaps.Count;//物品的范围
        int iCountArray = 0;//已获得的个数

        bool bRun = true;//控制大循环
        while (bRun)
        {
            // The integer overload of Random.Range excludes its upper bound, which gives an index
            // from 0 to Count minus 1.
            int RandomNum = UnityEngine.Random.Range(0, iCountTotalNumber);//产生一个随机数。前闭后开

            // 第一步：产生随机数，放入数组中
            if (iCountArray == 0)
            {
                rgLotNumber[iCountArray] = IdMaps[RandomNum];//如果rgLotNumber里一个数都没有
                iCountArray++;
            }
            else
            {//检查数组里有没有这个数
                bool bExist = false;
                for (int i = 0; i < iCountArray; i++)
                    if (rgLotNumber[i] == IdMaps[RandomNum])
                    {//有的话返回true
                        bExist = true;
                        break;
                    }
                if (!bExist)
                {//没有的话直接给数组赋值，并且计数参数加1
                    rgLotNumber[iCountArray] = IdMaps[RandomNum];
                    iCountArray++;
                }
            }
            if (iCountArray == rgLotNumber.Length)
                bRun = false;//如果数组个数填满，跳出大循环
        }

        return rgLotNumber;//返回最后的数组
    }
    /// <summary>
    /// 随机奖励物品个数
    /// </summary>
    /// <param name="resCounts"></param>
    /// <returns>具体数值</returns>
    private int ResCountRandom(string resCounts)
    {
        int resCount = 0;
        string[] strArr = resCounts.Split('_');
        // The integer Random.Range excludes its maximum, hence the +1: "2_4" yields 2, 3 or 4. The
        // string must have at least two parts.
        resCount = UnityEngine.Random.Range(int.Parse(strArr[0]), int.Parse(strArr[1]) + 1);
        return resCount;
    }
    /// <summary>
    /// 随机奖励物品类型
    /// </summary>
    /// <param name="resId"></param>
    /// <returns>id</returns>
    private int ResIdRandom(string resId)
    {
        List<int> idLists = new List<int>();
        int getResId = 0;
        int[] intArr = new int[1];
        // An id list such as "101_102_103" yields one of the three with equal chance, and a single
        // id comes back unchanged; every part must parse as an int.
        string[] strId = resId.Split('_');
        for (int i = 0; i < strId.Length; i++)
        {
            idLists.Add(int.Parse(strId[i]));
        }
        intArr = RandomRes(idLists, 1);
        getResId = intArr[0];
        return getResId;
    }
    /// <summary>
    /// 随机抽物品，包括随机范围，根据范围得到最终结果其在范围内的下标，即为几号格子
    /// </summary>
    /// <returns></returns>
    private int WhichAward()
    {
        // Walks the slots adding up weights until the running total exceeds the draw. With weights
        // 10, 20, 30 and so on and range 25, slot 0 reaches 10 and slot 1 reaches 30, so slot 1
        // wins. Hitting a claimed slot triggers a fresh draw, which spreads its weight across the
        // remaining slots in proportion; at least one unclaimed slot with positive weight is
        // needed for the recursion to stop.
        int resRandomAll = PlayerPrefs.GetInt("resRandomAll");

        // The draw lies in [0, resRandomAll). If no slot's running total passes it, idNum stays 0
        // and slot 0 is returned.
        int range = UnityEngine.Random.Range(0, resRandomAll);
        int centerNum = 0;
        int idNum = 0;
        for (int i = 0; i < 8; i++)
        {
            int tableId = PlayerPrefs.GetInt("gridRes" + i);
            int resRandom = Game.Instance.StaticData.LuckyInfo[tableId].resRandom;
            centerNum += resRandom;
            if (range < centerNum)
            {
                if (PlayerPrefs.GetInt("LuckyResGetOk" + i) == 3)
                {
                    return WhichAward();
                }
                else
                {
                    idNum = i;
                    break;
                }
            }
        }
        return idNum;
    }



    /// <summary>
    /// 重置物品
    /// </summary>
    public void OnClickUpdate()
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_diamond_reset);
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // The first element of the countdown array is parsed as an int; 0 or less means the
            // period has ended.
            if (int.Parse(Saver.GetTimeFormatAndComplete(MyKeyString.E_UpdatLucky, 180)[0]) <= 0)
            {
                officeLv = PlayerPrefs.GetInt("OfficeLv");
                m_Rolls[0].transform.DOKill(false);
                isPause3 = false;
                Game.Instance.Sound.PlayEffect("sfx_button_close");
            }
            else if (Saver.GetRes(MyKeyString.S_Diamond) >= 20)
            {
                officeLv = PlayerPrefs.GetInt("OfficeLv");
                m_Rolls[0].transform.DOKill(false);
                isPause3 = false;
                Game.Instance.Sound.PlayEffect("sfx_diamond_reset");
                // A positive 20 in E_ReduceResource charges the diamonds, and lorrofenUtil.buy is
                // called alongside it with its own fixed arguments.
                ReduceResourceArgs args = new ReduceResourceArgs
                {
                    id = -1,
                    eventName = string.Empty
                };
                args.resNum = new Dictionary<string, int>();
                args.resNum.Add(MyKeyString.S_Diamond, 20);
                Game.Instance.lorrofenUtil.buy("505", 7, null);
                SendEvent(EventString.E_ReduceResource, args);
            }
            else
            {
                TipsArgs tips = new TipsArgs
                {
                    describe = new string[] { "钻石不足!" }
                };
                SendEvent(EventString.EB_Tips, tips);

            }
        }
        else
        {
            if (Saver.GetRes(MyKeyString.S_Diamond) >=20)
            {
                officeLv = PlayerPrefs.GetInt("OfficeLv");
                m_Rolls[0].transform.DOKill(false);
                isPause3 = false;
                Game.Instance.Sound.PlayEffect("sfx_diamond_reset");
                ReduceResourceArgs args = new ReduceResourceArgs
                {
                    id = -1,
                    eventName = string.Empty
                };
                args.resNum = new Dictionary<string, int>();
                args.resNum.Add(MyKeyString.S_Diamond, 20);
                Game.Instance.lorrofenUtil.buy("505", 7, null);
                SendEvent(EventString.E_ReduceResource, args);
            }
            else
            {
                TipsArgs tips = new TipsArgs
                {
                    describe = new string[] { "钻石不足!" }
                };
                SendEvent(EventString.EB_Tips, tips);
            }
        }
        
    }
    //---------------------------第一个转盘实时更新-------------------
    void FixedUpdate()
    {
        if (!isPause2)        //抽物品
        {
            // The single-draw spin takes 9 steps of 20 to reach 180, 78 of 30 to 2520, 5 of 20, 40
            // of 5, 25 of 2 and 10 of 1 to reach 2880. That is 167 steps and exactly eight turns,
            // so the wheel ends at its starting angle, after about 3.3 s at Unity's default 0.02 s
            // step.
            if (roolPosZ < 180)
            {
                m_Rolls[0].Rotate(new Vector3(0, 0, 20));
                roolPosZ += 20;
            }
            else if (roolPosZ < 2520)
            {
                m_Rolls[0].Rotate(new Vector3(0, 0, 30));
                roolPosZ += 30;
            }
            else if (roolPosZ < 2620)
            {
                m_Rolls[0].Rotate(new Vector3(0, 0, 20));
                roolPosZ += 20;
            }
            else if (roolPosZ < 2820)
            {
                m_Rolls[0].Rotate(new Vector3(0, 0, 5));
                roolPosZ += 5;
            }
            else if (roolPosZ < 2870)
            {
                m_Rolls[0].Rotate(new Vector3(0, 0, 2));
                roolPosZ += 2;
            }
            else if (roolPosZ < 2880)
            {
                m_Rolls[0].Rotate(new Vector3(0, 0, 1));
                roolPosZ += 1;
            }
            else
            {
                // At the end the counter is reset, the flag restored, and the hit effect placed on
                // the winning slot is destroyed after 1.5 s.
                roolPosZ = 0;
                isPause2 = true;
                GameObject anim = GameObject.Instantiate(AwardAnimate) as GameObject;
                anim.transform.SetParent(Grids[result]);
                anim.transform.localPosition = new Vector3(0, 0, 0);
                anim.transform.localEulerAngles = new Vector3(0, 0, 0);
                anim.transform.localScale = Vector3.one;
                GameObject.Destroy(anim, 1.5f);
            }
        }
        // AA starts once, on the first step after OnClickOne, and its tween on m_Rolls[1] runs
        // alongside the m_Rolls[0] spin.
        if (!isPause) //抽完出奖品
        {
            AA();
            isPause = true;
        }
        //--------------------------抽第10件物品----------------

        if (!isPause1)
        {
            // The ten-draw spin takes 36 steps at 20, 24 at 10 and 24 at 5, which is 84 steps.
            // m_Rolls[0] gains 1080 (three turns) while m_Rolls[1] moves -1440 - 240 - 120 = -1800
            // (five turns back), so both end at their starting angles.
            if (roolPosZ < 720)
            {
                m_Rolls[0].localEulerAngles += new Vector3(0, 0, 20);
                m_Rolls[1].localEulerAngles += new Vector3(0, 0, -40);
                roolPosZ += 20;
            }
            else if (roolPosZ < 960)
            {
                m_Rolls[0].localEulerAngles += new Vector3(0, 0, 10);
                m_Rolls[1].localEulerAngles += new Vector3(0, 0, -10);
                roolPosZ += 10;
            }
            else if (roolPosZ < 1080)
            {
                m_Rolls[0].localEulerAngles += new Vector3(0, 0, 5);
                m_Rolls[1].localEulerAngles += new Vector3(0, 0, -5);
                roolPosZ += 5;
            }
            else
            {
                roolPosZ = 0;
                isPause1 = true;
            }
        }
        //----------------------刷新物品--------------
        if (!isPause3)
        {
            // 24 steps of 15 make one full turn; the refresh itself happens only when
            // EB_LuckyRefresh is sent at the end.
            if (roolPosZ < 360)
            {
                m_Rolls[0].localEulerAngles += new Vector3(0, 0, 15);
                roolPosZ += 15;
            }
            else
            {
                roolPosZ = 0;
                isPause3 = true;
                SendEvent(EventString.EB_LuckyRefresh);
            }
        }

        //---------------------------------更新时间-----------------------------
        if (Application.internetReachability == NetworkReachability.NotReachable)//没有网络连接
        {
            Img_UpdateDiams.SetActive(true);
            Txt.text = string.Empty;
            txt_Countdown.text = "请连接网络";
        }
        else
        {
            string[] ss = Saver.GetTimeFormatAndComplete(MyKeyString.E_UpdatLucky, 180); //重置转盘 3个小时刷新
            // A zero countdown hides the diamond icon and enables Txt, which matches the
            // free-refresh branch in OnClickUpdate.
            if (int.Parse(ss[0]) == 0)
            {
                Img_UpdateDiams.SetActive(false);
                Txt.enabled = true;
            }
            else
            {
                Img_UpdateDiams.SetActive(true);
                Txt.enabled = false;
            }

            //刷新界面中的物品
            string[] fixedTime = Saver.GetTimeFormatAndComplete(MyKeyString.E_FixedUpdateLucky, 1440);
            // This check runs every physics step. While the first element is zero,
            // EB_LuckyFixedRefresh is sent and its handler runs Refresh and restamps
            // E_FixedUpdateLucky; otherwise the second element is shown as the countdown.
            if (int.Parse(fixedTime[0]) == 0)
            {
                SendEvent(EventString.EB_LuckyFixedRefresh);
            }
            else
            {
                txt_Countdown.text = fixedTime[1];
            }
        }
    }

    IEnumerator ShowAwardOne(int result)    //类似物品掉落界面
    {
        int star5Num = 0;
        // 4.5 s covers the roughly 3.3 s spin and the AA tween of 3.2 s plus up to about 0.48 s.
        yield return new WaitForSeconds(4.5f);
        // Rebuilds the grid so a newly claimed slot shows its mark and the idle swing starts
        // again.
        UpdateAward();        //更新界面物品
        Img_Panels[0].SetActive(true);

        // Reads the slot back from PlayerPrefs after the wait; the item is built the same way as
        // in UpdateAward, but without a click handler.
        int tableId = PlayerPrefs.GetInt("gridRes" + result);
        int resType = Game.Instance.StaticData.LuckyInfo[tableId].resType;
        int resId = PlayerPrefs.GetInt("resId" + result);
        int resCount = PlayerPrefs.GetInt("resCount" + result);

        mask.SetActive(false);
        if (AnimatePlay != null)
        {
            GameObject.DestroyObject(AnimatePlay);
        }
        AnimatePlay = GameObject.Instantiate(onceAnimate);
        AnimatePlay.transform.SetParent(AnimatePanelOne);
        AnimatePlay.transform.localPosition = Vector3.zero;
        AnimatePlay.transform.localScale = Vector3.one;


        GameObject hero = GameObject.Instantiate(Box_Pre);
        UIComItemArgs imgArgs = new UIComItemArgs();
        switch (resType)
        {
            case 1:
                imgArgs.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(resId).imagePic, typeof(Sprite)) as Sprite;
                imgArgs.camp = DataTools.GetAboutHeroDes(resId).m_camp;
                imgArgs.star = DataTools.GetAboutHeroDes(resId).m_star;
                // A five-star hero raises the achievement row whose ID is 8, starting from the
                // cached SQLAchi[7] count plus star5Num, which is 1 here.
                if (DataTools.GetAboutHeroDes(resId).m_star == 5)
                {
                    star5Num++;
                    Game.Instance.Create.ModifySQL("achievement", new string[] { "num" }, new string[] { (Game.Instance.Create.SQLAchi[7].num + star5Num) + "" }, "ID", "=", "" + 8);
                }
                break;
            case 2:
                imgArgs.icon = Resources.Load("Atlas/" + Game.Instance.StaticData.ResourcesInfo[resId].picture, typeof(Sprite)) as Sprite;
                break;
            case 3:
                imgArgs.icon = Resources.Load("Atlas/" + Game.Instance.StaticData.EquipmentInfo[resId].picture, typeof(Sprite)) as Sprite;
                imgArgs.color = Game.Instance.StaticData.EquipmentInfo[resId].color;
                imgArgs.star = Game.Instance.StaticData.EquipmentInfo[resId].star;
                break;
            default:
                break;
        }
        imgArgs.btnNum = Saver.scienceNum(resCount);
        hero.GetComponent<UIComItem>().Init(imgArgs);
        hero.GetComponent<Button>().onClick.RemoveAllListeners();
        // This path must exist inside the onceAnimate prefab; a missing child makes Find return
        // null, and the next Find call throws.
        hero.transform.SetParent(AnimatePlay.transform.Find("fx_UIxyc").Find("Image_dikuang").Find("Visiblehero").Find("item_box_1").Find("empty"));
        hero.transform.localScale = Vector2.one;
        hero.transform.localPosition = new Vector2(0, 0);
        switch (resType)//哪种资源
        {
            case 1:
                // The hero-pieces row is located through GetAboutHeroDes(resId - 1).m_id, and its
                // Num is set to the cached num plus resCount.
                int ID = Game.Instance.Create.SQLSureHeroesPieces[DataTools.GetAboutHeroDes(resId-1).m_id].ID;
                Game.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "Num" }, new string[] { "" + (Game.Instance.Create.SQLSureHeroesPieces[DataTools.GetAboutHeroDes(resId - 1).m_id].num + resCount) }, "ID", "=", "" + ID);
                break;
            case 2:
                ReduceResourceArgs args = new ReduceResourceArgs
                {
                    id = -1,
                    eventName = string.Empty
                };
                args.resNum = new Dictionary<string, int>();
                // Sends E_ReduceResource keyed by the resource's englishName with the count
                // negated, the opposite sign to the 20 diamonds OnClickUpdate sends to charge.
                args.resNum.Add(Game.Instance.StaticData.ResourcesInfo[resId].englishName, -resCount);
                SendEvent(EventString.E_ReduceResource, args);
                break;
            case 3:
                // The equipment row's Num is raised by resCount from its cached value.
                ID = Game.Instance.Create.SQLequipment[resId].ID;
                Game.Instance.Create.ModifySQL("equipment", new string[] { "Num" }, new string[] { "" + (Game.Instance.Create.SQLequipment[resId].num + resCount) }, "ID", "=", "" + ID);
                break;
            default:
                break;
        }




    }

    IEnumerator ShowAwardTen()      //十个物品的展示界面
    {
        int heroStar5Num = 0;
        // Waits only 1.7 s and does not depend on the ten-draw spin finishing.
        yield return new WaitForSeconds(1.7f);
        Img_Panels[1].SetActive(true);
        mask.SetActive(false);
        if (AnimatePlay != null)
        {
            GameObject.DestroyObject(AnimatePlay);
        }
        AnimatePlay = GameObject.Instantiate(tenthAnimate);
        AnimatePlay.transform.SetParent(AnimatePanelTen);
        AnimatePlay.transform.localPosition = Vector3.zero;
        AnimatePlay.transform.localScale = Vector3.one;
        // i runs from 1 to 10 to match the children item_box_1 to item_box_10 in the tenthAnimate
        // prefab.
        for (int i = 1; i <= 10; i++)
        {
            // Each pick is an independent weighted draw. A one-time slot flagged below is skipped
            // by later picks in the same batch: if the third pick hits it, picks 4 to 10 never
            // return it.
            result = WhichAward();
            int tableId = PlayerPrefs.GetInt("gridRes" + result);
            int ResType = Game.Instance.StaticData.LuckyInfo[tableId].resType;

            int resId = PlayerPrefs.GetInt("resId" + result);
            int resCount = PlayerPrefs.GetInt("resCount" + result);
            GameObject hero = GameObject.Instantiate(Box_Pre);
            UIComItemArgs imgArgs = new UIComItemArgs();
            if (Game.Instance.StaticData.LuckyInfo[tableId].getNum == 0)
            {
                PlayerPrefs.SetInt("LuckyResGetOk" + result, 3);
            }
            switch (ResType)
            {
                case 1:
                    imgArgs.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(resId).imagePic, typeof(Sprite)) as Sprite;
                    imgArgs.camp = DataTools.GetAboutHeroDes(resId).m_camp;
                    imgArgs.star = DataTools.GetAboutHeroDes(resId).m_star;
                    if (DataTools.GetAboutHeroDes(resId).m_star == 5)
                    {
                        // Five-star heroes are counted here and written in a single update after
                        // the loop.
                        heroStar5Num++;
                    }
                    break;
                case 2:
                    imgArgs.icon = Resources.Load("Atlas/" + Game.Instance.StaticData.ResourcesInfo[resId].picture, typeof(Sprite)) as Sprite;
                    break;
                case 3:
                    imgArgs.icon = Resources.Load("Atlas/" + Game.Instance.StaticData.EquipmentInfo[resId].picture, typeof(Sprite)) as Sprite;
                    imgArgs.color = Game.Instance.StaticData.EquipmentInfo[resId].color;
                    imgArgs.star = Game.Instance.StaticData.EquipmentInfo[resId].star;
                    break;
                default:
                    break;
            }
            imgArgs.btnNum = Saver.scienceNum(resCount);
            hero.GetComponent<UIComItem>().Init(imgArgs);
            hero.GetComponent<Button>().onClick.RemoveAllListeners();
            hero.transform.SetParent(AnimatePlay.transform.Find("fx_UIwish").Find("Image_dikuang").Find("Visiblehero").Find("item_box_" + i).Find("empty"));
            hero.transform.localScale = Vector2.one;
            hero.transform.localPosition = new Vector2(0, 0);

            switch (ResType)
            {
                case 1:
                    int ID = Game.Instance.Create.SQLSureHeroesPieces[DataTools.GetAboutHeroDes(resId-1).m_id].ID;
                    Game.Instance.Create.ModifySQL("SureHeroesPieces",
                        new string[] { "Num" },
                        new string[] { "" + (Game.Instance.Create.SQLSureHeroesPieces[DataTools.GetAboutHeroDes(resId-1).m_id].num + resCount) },
                        "ID",
                        "=",
                        "" + ID);
                    break;
                case 2:
                    ReduceResourceArgs args = new ReduceResourceArgs
                    {
                        id = -1,
                        eventName = string.Empty
                    };
                    args.resNum = new Dictionary<string, int>();
                    args.resNum.Add(Game.Instance.StaticData.ResourcesInfo[resId].englishName, -resCount);
                    SendEvent(EventString.E_ReduceResource, args);
                    break;
                case 3:
                    Game.Instance.Create.ModifySQL("equipment",
                        new string[] { "Num" },
                        new string[] { "" + (Game.Instance.Create.SQLequipment[resId].num + resCount) },
                        "ID",
                        "=",
                        "" + Game.Instance.Create.SQLequipment[resId].ID);
                    break;
                default:
                    break;
            }
        }
        // One achievement write for the whole batch: the cached count plus the number of five-star
        // heroes among the ten picks.
        Game.Instance.Create.ModifySQL("achievement", new string[] { "num" }, new string[] { (Game.Instance.Create.SQLAchi[7].num + heroStar5Num) + "" }, "ID", "=", "" + 8);
        UpdateAward();
    }


    public void AddWishing_open()
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // At least WishingCoin diamonds are needed just to open the panel; the purchase itself
        // finishes elsewhere and comes back as EB_WishingBuyOk, which calls btn_Buy.
        if (Saver.GetRes(MyKeyString.S_Diamond) >= WishingCoin)
        {
            AddWishingPanel.SetActive(true);
            AddWishingPanel.GetComponent<AddCoinsPanel>().WishingCoin = WishingCoin;
            AddWishingPanel.GetComponent<AddCoinsPanel>().Init();
        }
        else
        {
            TipsArgs tips = new TipsArgs
            {
                describe = new string[] { "钻石不足!" }
            };
            SendEvent(EventString.EB_Tips, tips);
        }
    }

    void btn_Buy()  //点了购买许愿币
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // Refreshes the coin label after a purchase and closes the panel.
        txt_Cions.text = Saver.GetRes(MyKeyString.S_Wishing).ToString();
        AddWishingPanel.SetActive(false);
    }
    private void DestroyObj(Transform grid)
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            GameObject.Destroy(grid.GetChild(i).gameObject);
        }

    }


    /// <summary>
    /// Forwards the item details to EB_Buy after playing the button sound.
    /// </summary>
    void OnClickBackPack_items(BackpackArgs e) //点击item详细信息
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        SendEvent(EventString.EB_Buy, e);
    }

    //关闭获奖界面
    public void CloseAwardPanel()
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        if (Img_Panels[0].activeSelf)
        {
            Img_Panels[0].SetActive(false);
        }
        if (Img_Panels[1].activeSelf)
        {
            Img_Panels[1].SetActive(false);
        }
    }

    public void Show()
    {
        // Stops any running swing first; LoadAward rebuilds the slots and restarts the swing
        // through UpdateAward and OnRool.
        m_Rolls[0].transform.DOKill(false);
        LoadAward();
        gameObject.SetActive(true);
        // The mask is turned on by each draw and off by its coroutine; Show also clears it when
        // the screen opens.
        this.mask.SetActive(false);
    }
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove(EventString.E_UILuckyRoll);
        AttentionEvents.Remove(EventString.EB_WishingBuyOk);
        AttentionEvents.Remove(EventString.EB_LuckyFixedRefresh);
        AttentionEvents.Remove(EventString.EB_LuckyRefresh);
    }

    /// <summary>
    /// These four events match the ones removed in UnRegisterEvents and the cases in HandleEvent.
    /// </summary>
    public override void RegisterEvents()
    {
        AttentionEvents.Add(EventString.E_UILuckyRoll);
        AttentionEvents.Add(EventString.EB_WishingBuyOk);
        AttentionEvents.Add(EventString.EB_LuckyFixedRefresh);
        AttentionEvents.Add(EventString.EB_LuckyRefresh);
    }
    public void OnClickGoldPointing()
    {
        SendEvent(EventString.E_UIGoldPointing);
    }
    public void OnClickShopVip()
    {
        SendEvent(EventString.E_UIShopVip);
    }

    /// <summary>
    /// Destroys any award animation, sends one of two return events depending on isRenWuCome, then
    /// hands the object back to cacheUtil instead of destroying it.
    /// </summary>
    public void onClickHide()
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);
        if (AnimatePlay != null)
        {
            GameObject.DestroyObject(AnimatePlay);
        }
        if (!isRenWuCome)
        {
            SendEvent(EventString.E_OpenLeader);
        }
        else
        {
            SendEvent(EventString.E_RenWuRefresh);
        }
        
        m_Rolls[0].transform.DOKill(false);
        Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UILuckyRoll, this.gameObject);
        isRenWuCome = false;
    }
    /// <summary>
    /// 玩法介绍
    /// </summary>
    public void OnClickHelpInfo()
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject obj = PrefabsKey.Load(PrefabsKey.UIHelp);   //UIHelp
        obj.transform.SetParent(GameObject.FindGameObjectWithTag(TagKey.UITop).transform);
        obj.transform.localScale = Vector2.one;
        obj.transform.localPosition = Vector2.zero;
        // Sends E_Help with the value 5 after placing the help prefab under the object tagged
        // UITop.
        SendEvent(EventString.E_Help, 5);
        if (!obj.activeSelf)
        {
            obj.SetActive(true);
        }

    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case EventString.E_UILuckyRoll:
                // Both branches play the entry sound, run Refresh only while the "first" key is 0
                // and then set it to 1, and call Show. Only the second branch, taken when data is
                // null and aaaa is zero, also sends E_CloseLeader.
                if (data!=null||aaaa!=0)
                {
                    Game.Instance.Sound.PlayEffect("town_entry_casino");
                    if (PlayerPrefs.GetInt("first") == 0)
                    {
                        Refresh();
                        PlayerPrefs.SetInt("first", 1);
                    }
                    Show();
                }
                else
                {
                    Game.Instance.Sound.PlayEffect("town_entry_casino");
                    if (PlayerPrefs.GetInt("first") == 0)
                    {
                        Refresh();
                        PlayerPrefs.SetInt("first", 1);
                    }
                    Show();
                    SendEvent(EventString.E_CloseLeader);
                }
               
                break;
            case EventString.EB_WishingBuyOk:
                btn_Buy();
                break;
            // A manual refresh restamps both timers, while the daily refresh below restamps only
            // its own.
            case EventString.EB_LuckyRefresh:
                Refresh();
                Saver.SetTimerStamp(MyKeyString.E_UpdatLucky);
                Saver.SetTimerStamp(MyKeyString.E_FixedUpdateLucky);
                break;
            case EventString.EB_LuckyFixedRefresh:
                Refresh();
                Saver.SetTimerStamp(MyKeyString.E_FixedUpdateLucky);
                break;
        }
    }

    // 转盘一转转转的代码
    private void OnRool()
    {
        // Starts from -8 and swings to +8 over 1.8 s, back and forth forever with InOutSine; the
        // spins call DOKill to stop it first.
        m_Rolls[0].transform.localEulerAngles = new Vector3(0, 0, -8);
        m_Rolls[0].transform.DOLocalRotate(new Vector3(0, 0, 8), 1.8f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetRecyclable();
    }

    //转盘二转转转的代码
    private void AA()
    {

        // Each slot spans 45 degrees, and eight slots make a full turn. For result 2, xx is -158
        // and the second tween's target is -720 - 158 + 45 = -833; zz adds result × 0.06875 s, so
        // slot 7 adds about 0.48 s.
        int xx = -45 * result - 68;
        float zz = result * 0.55f / 360.0f * 45;
        Sequence ssss = DOTween.Sequence();
        // The first tween spins quickly toward -2160 with an InSine ease, and the second eases out
        // toward the slot-specific angle.
        ssss.Append(m_Rolls[1].transform.DOLocalRotate(new Vector3(0, 0, -2160), 1.5f).SetEase(Ease.InSine))
            .Append(m_Rolls[1].transform.DOLocalRotate(new Vector3(0, 0, -720 + xx + 45), 1.7f + zz).SetEase(Ease.OutSine));


    }
    #region  背包,,背包详情界面
    public void OnClickBackPack_HeroDebris(int id, GameObject imgBox)   //卡片碎片(点击右键出来的详细信息界面)
    {
        showWindowsArgs WARGS = new showWindowsArgs();
        GameObject item = GameObject.Instantiate(imgBox);
        ImageBoxArgs d = new ImageBoxArgs();
        d.num = null;
        item.GetComponent<ImageBox>().change(d);
        WARGS.imageBox = item;
        WARGS.id = DataTools.GetAboutHeroDes(id).m_id;
        WARGS.kind = ("指定英雄碎片");
        WARGS.type = "召唤英雄";
        WARGS.name = DataTools.GetAboutHeroDes(id).m_heroName;
        WARGS.btn = new string[] { "详情" };
        int hhStar = DataTools.GetAboutHeroDes(id).m_star;
        int hhStar2 = 0;
        // The number of pieces needed depends on the hero's star: 3 needs 20, 4 needs 30 and 5
        // needs 50; any other star leaves 0.
        switch (hhStar)
        {
            case 3:
                hhStar2 = 20;
                break;
            case 4:
                hhStar2 = 30;
                break;
            case 5:
                hhStar2 = 50;
                break;
        }
        WARGS.InputPanel = null;
        WARGS.des = new List<desContent[]>();
        desContent[] des1 = new desContent[] { new desContent() };
        des1[0].content = string.Format("凑齐{0}个碎片可以召唤{1}星英雄", hhStar2, hhStar);
        des1[0].m_color = new Color(255, 255, 255, 255);
        WARGS.des.Add(des1);

        SendEvent(EventString.EB_Buy, WARGS);
    }


    public void OnClickBackPack_items(int id, GameObject imgBox, string kind)   //道具详细信息界面（点击右键出来的详细信息界面）
    {
        showWindowsArgs WARGS = new showWindowsArgs();
        EquipmentInfo temp = Game.Instance.StaticData.EquipmentInfo[id];
        WARGS.id = id;
        GameObject item = GameObject.Instantiate(imgBox);
        ImageBoxArgs d = new ImageBoxArgs();
        d.num = null;
        item.GetComponent<ImageBox>().change(d);
        WARGS.imageBox = item;
        WARGS.InputPanel = null;
        WARGS.kind = kind;
        WARGS.name = temp.name;
        // Type 1 shows as weapon, 2 as clothing, 3 as shoes, and anything else as ring.
        WARGS.type = temp.type == 1 ? "武器" : temp.type == 2 ? "衣服" : temp.type == 3 ? "鞋子" : "戒指";
        // Stats are read through SQLequipment[id].ID; when both hp and attack are nonzero, the
        // attack text replaces the hp text, because both assign effect.
        if (Game.Instance.StaticData.EquipmentInfo[Game.Instance.Create.SQLequipment[id].ID].hp != 0)
        {
            WARGS.effect = "生命" + Game.Instance.StaticData.EquipmentInfo[Game.Instance.Create.SQLequipment[id].ID].hp;
        }
        if (Game.Instance.StaticData.EquipmentInfo[Game.Instance.Create.SQLequipment[id].ID].attack != 0)
        {
            WARGS.effect = "攻击" + Game.Instance.StaticData.EquipmentInfo[Game.Instance.Create.SQLequipment[id].ID].attack;
        }
        WARGS.des = new List<desContent[]>();
        int suitId = Game.Instance.StaticData.EquipmentInfo[id].suitID;
        // A nonzero suit adds four rows: the suit name with "(1/4)", followed by the 2-, 3- and
        // 4-piece bonuses.
        if (suitId != 0)
        {
            for (int i = 1; i <= 4; i++)
            {
                desContent[] des1 = new desContent[] { new desContent(), new desContent() };
                if (i == 1)
                {
                    des1[0].content = string.Format("{0}(1/4)", Game.Instance.StaticData.SuitInfo[suitId].name);
                    des1[0].m_color = new Color32(253, 210, 4, 255);
                    des1[0].isOutLine = true;
                    des1[0].OutLineColor = new Color32(81, 62, 30, 255);
                }
                else
                {
                    string aa = null;
                    switch (i)
                    {
                        case 2:
                            aa = Game.Instance.StaticData.SuitInfo[suitId].pieces2;
                            break;
                        case 3:
                            aa = Game.Instance.StaticData.SuitInfo[suitId].pieces3;
                            break;
                        default:
                            aa = Game.Instance.StaticData.SuitInfo[suitId].pieces4;
                            break;
                    }
                    string aa2 = string.Empty;
                    List<long> bb = new List<long>();
                    // Takes the runs of digits in order: the first is the hp percent and the
                    // second the attack percent. "10_5" gives "+10%生命+5%攻击", zero values are left
                    // out, and fewer than two numbers makes bb[1] throw.
                    foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(aa, "[0-9]+"))
                    {
                        bb.Add(Convert.ToInt32(m.Value));
                    }
                    if (Convert.ToInt32(bb[0]) > 0)
                    {
                        aa2 += "+" + bb[0] + "%生命";
                    }
                    if (Convert.ToInt32(bb[1]) > 0)
                    {
                        aa2 += "+" + bb[1] + "%攻击";
                    }
                    des1[0].content = string.Format("{0}件：", i);
                    des1[0].m_color = new Color32(253, 210, 4, 255);
                    des1[0].isOutLine = true;
                    des1[0].OutLineColor = new Color32(81, 62, 30, 255);
                    des1[1].content = aa2;
                    des1[1].m_color = new Color32(81, 62, 30, 255);
                }

                WARGS.des.Add(des1);
            }
        }
        SendEvent(EventString.EB_Buy, WARGS);
    }

    public void OnClickBackPack_resources(int id, GameObject imgBox, string kind)
    {
        showWindowsArgs WARGS = new showWindowsArgs();
        ResourcesInfo info = Game.Instance.StaticData.ResourcesInfo[id];
        WARGS.id = id;
        GameObject item = GameObject.Instantiate(imgBox);
        ImageBoxArgs d = new ImageBoxArgs();
        d.num = null;
        item.GetComponent<ImageBox>().change(d);
        WARGS.imageBox = item;
        WARGS.kind = kind;
        WARGS.name = info.name;
        // The type label reads "resource" with "cannot be sold" on a second line.
        WARGS.type = "资源\n不可出售";
        WARGS.InputPanel = null;
        WARGS.resTotal = null;
        WARGS.des = new List<desContent[]>();
        desContent[] des1 = new desContent[] { new desContent() };
        des1[0].content = info.introduce;
        des1[0].m_color = new Color32(50, 50, 50, 255);
        WARGS.des.Add(des1);
        SendEvent(EventString.EB_Buy, WARGS);
    }

    public void OnClickItemHeroPie(int id, int num)
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        SQLBackPack_HeroesPiecesArgs aa = new SQLBackPack_HeroesPiecesArgs();
        aa.ID = id;
        aa.num = num;
        GameObject objDialog = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject objParticular = PrefabsKey.Load(PrefabsKey.UICenterHeroPie);
        // The detail panel is initialised with the piece id and count, then hosted in the alert
        // dialog at 590 by 350.
        objParticular.GetComponent<UIHeroPieParticulars>().OnLineInit(aa, num);
        objDialog.GetComponent<UIAlertDialog>().ShowWindow(590, 350, "物品信息", objParticular, 0);
        if (!objDialog.activeSelf) {
            objDialog.SetActive(true);
        }
        if (!objParticular.activeSelf) {
            objParticular.SetActive(true);
        }
        if (!objDialog.activeSelf)
        {
            objDialog.SetActive(true);
        }
        if (!objParticular.activeSelf)
        {
            objParticular.SetActive(true);
        }

    }
    public void OnClickItemRes(int id, int num)
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject objDialog = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject objParticular = PrefabsKey.Load(PrefabsKey.UICenterRes);
        // The only difference from OnClickItemEq is the third Init argument, 0 here and -1 there.
        objParticular.GetComponent<UIResParticulars>().Init(id, num,0);
        objDialog.GetComponent<UIAlertDialog>().ShowWindow(590, 250, "物品信息", objParticular, 0);
        if (!objDialog.activeSelf) {
            objDialog.SetActive(true);
        }
        if (!objParticular.activeSelf) {
            objParticular.SetActive(true);
        }

    }
    public void OnClickItemEq(int id, int num)
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject objDialog = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject objParticular = PrefabsKey.Load(PrefabsKey.UICenterRes);
        objParticular.GetComponent<UIResParticulars>().Init(id, num,-1);
        objDialog.GetComponent<UIAlertDialog>().ShowWindow(590, 250, "物品信息", objParticular, 0);
        if (!objDialog.activeSelf) {
            objDialog.SetActive(true);
        }
        if (!objParticular.activeSelf) {
            objParticular.SetActive(true);
        }

    }
    #endregion
}
