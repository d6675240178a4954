/*
 * Connects the game to methods on the current Android activity for purchases, redemption codes,
 * store ratings, notifications, level events and purchase statistics. Each call goes through the
 * UnityPlayer class held in jc and reads its currentActivity. Pay finds the product row in
 * DataTools.BuyProduct and sends a pay request. PayResult and PayError then finish that purchase
 * with the buyOk callback and buyId that Pay stored, so Pay has to run first for them to report
 * anything. Redemption results either hand out fixed bundles at once or, after a two second
 * coroutine, map the id to diamonds, gifts or month cards.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LorrofenUtil : MonoBehaviour
{
    /// <summary>
    /// Optional status label that shows how far Pay got and, on failure, the exception text; every
    /// write to it is null-checked, so it can be left unassigned.
    /// </summary>
    public Text PayDesc;
    /// <summary>
    /// Callback from the most recent Pay call. PayResult and PayError invoke it later. Each Pay
    /// call overwrites it, so only the latest purchase can be answered.
    /// </summary>
    Delegate.BuyOk buyOk;
    /// <summary>
    /// Product id from the most recent Pay. PayResult uses it only when it is given an empty id,
    /// and then resets it to 0 so it is used at most once.
    /// </summary>
    private int buyId;//飞获取的商品ID
    /// <summary>
    /// Created on first use by whichever bridge method runs first, then reused by every later call.
    /// </summary>
    AndroidJavaClass jc;

    /// <summary>
    /// Matches id and type against the other_id and type columns of the product rows as strings.
    /// For example, id 3 and type 1 match a row whose other_id is "3" and type is "1". When no
    /// request can be sent, buyOk is called at once. Otherwise the answer is left to PayResult or
    /// PayError.
    /// </summary>
    public void Pay(int id, int type, Delegate.BuyOk buyOk)
    {
        // Stored before any check so that a later PayResult or PayError reaches this purchase's
        // callback.
        this.buyOk = buyOk;
        buyId = id;
        bool isPay = false;
        try
        {
            // CheckIsPay returns true when its own bridge call throws, so this branch runs only
            // when the activity actually answers false.
            if (!CheckIsPay())
            {
                // In the Windows editor an unavailable product still counts as bought, so purchase
                // flows can be exercised without a device.
                if (Application.platform == RuntimePlatform.WindowsEditor)
                {
                    buyOk(true);
                }
                else
                {
                    buyOk(false);
                }
                ToastArgs argss = new ToastArgs
                {
                    text = "该计费点暂不可用"
                };
                MVC.SendEvent("EB_NEWTips", argss);
                return;
            }
            if (PayDesc != null)
            {
                PayDesc.text = "开始充值";
            }
            // Rows are scanned in dictionary order, and the break below means only the first
            // matching row is used.
            foreach (string k in DataTools.BuyProduct.Keys)
            {
                Dictionary<string, string> dic = DataTools.BuyProduct[k];
                // Concatenating with an empty string turns the numbers into text, so a row matches
                // only when its columns hold exactly "3" and "1" and not "03".
                if (dic["other_id"].Equals(id + string.Empty) && dic["type"].Equals(string.Empty + type))
                {
                    if (PayDesc != null)
                    {
                        PayDesc.text = "调用接口";
                    }
                    Debug.Log("开始调用支付==================");
                    if (jc == null)
                    {
                        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    }
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    // The row's id and price must parse as integers. A non-numeric value throws
                    // here before isPay is set, so the catch block reports failure through buyOk.
                    jo.Call("pay", int.Parse(dic["id"]), int.Parse(dic["price"]), dic["name"], dic["desc"]);
                    Debug.Log("调用支付成功==================");
                    if (PayDesc != null)
                    {
                        PayDesc.text = "接口调用结束";
                    }
                    // Marks that the request reached the activity, which keeps both the no-match
                    // branch and the catch block from calling buyOk a second time.
                    isPay = true;
                    break;
                }
            }
            // No row matched id and type, so the purchase is answered immediately with the same
            // editor-versus-device rule.
            if (!isPay)
            {
                if (Application.platform == RuntimePlatform.WindowsEditor)
                {
                    buyOk(true);
                }
                else
                {
                    buyOk(false);
                }
            }
        }
        catch (Exception e)
        {
            // The callback fires only if no pay request went out, so a sent request is not
            // answered twice.
            if (!isPay)
            {
                if (Application.platform == RuntimePlatform.WindowsEditor)
                {
                    buyOk(true);
                }
                else
                {
                    buyOk(false);
                }
            }
            if (PayDesc != null)
            {
                // Replaces the progress text with the full exception, including its stack trace.
                PayDesc.text = e.ToString();
            }
        }
    }

    public void ExitDialog(string msg) {}

    /// <summary>
    /// Asks the activity to exit. If the bridge call throws, the application quits directly
    /// instead.
    /// </summary>
    public void ExitSdk()
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("exitSdk");
        }
        catch (Exception)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// An empty id falls back to the stored buyId. For example, after Pay(9, ...), PayResult("")
    /// treats the id as "9" and clears buyId. Ids "14" and "15" hand out fixed bundles and show a
    /// toast without calling buyOk. Every other id calls buyOk(true).
    /// </summary>
    public void PayResult(string id)
    {
        Debug.Log("支付成功回掉商品id==================" + id);
        // A second empty callback finds buyId already 0, keeps the empty id and falls through to
        // the buyOk branch.
        if (id.Equals(string.Empty) && buyId > 0)
        {
            id = buyId + string.Empty;
            buyId = 0;
        }
        if (PayDesc != null)
        {
            PayDesc.text = "购买商品id=" + id + "==成功";
        }
        // The bundle amounts are passed to Saver.DeductRes negated, and match the quantities the
        // toast lists.
        if (id.Equals("14"))
        {
            Saver.DeductRes("S_War3", -50);
            Saver.DeductRes("S_War2", -1000);
            ToastArgs argss = new ToastArgs
            {
                text = "中级英魂 X 50,升阶石 X 1000"
            };
            MVC.SendEvent("EB_NEWTips", argss);
        }
        else if (id.Equals("15"))
        {
            Saver.DeductRes("S_OrdinaryVolume", -10);
            Saver.DeductRes("S_HighVolume", -1);
            ToastArgs argss = new ToastArgs
            {
                text = "普通召唤券 X 10,高级召唤券 X 1"
            };
            MVC.SendEvent("EB_NEWTips", argss);
        }
        else
        {
            // buyOk is not cleared after use, so a repeated callback invokes the same delegate
            // again.
            if (buyOk != null)
            {
                Debug.Log("支付成回掉==执行回掉步骤================" + id);
                buyOk(true);
            }
        }
    }

    /// <summary>
    /// Fire-and-forget request. Any exception is swallowed, so the caller gets no sign of failure.
    /// </summary>
    public void CheckPay()
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("checkPay");
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Same pattern as CheckPay: asks the activity to open the network settings and ignores any
    /// failure.
    /// </summary>
    public void OpenNetWork()
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("openNetWork");
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Sends the entered code to the activity. Reward handling is in UseRedemptionResult, which
    /// works from a product id string.
    /// </summary>
    public void UseRedemptionCode(string code)
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("useRedemptionCode", code);
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// A null or empty id shows the invalid-code toast. Ids "14", "15" and "16" hand out fixed
    /// bundles with negated amounts, then send EB_ResAndMoneyUpd so the resource display refreshes.
    /// Any other id is treated as a number and rewarded later by SendRawd.
    /// </summary>
    public void UseRedemptionResult(string prId)
    {
        if (prId == null || prId.Equals(string.Empty))
        {
            ToastArgs argss = new ToastArgs
            {
                text = "请输入正确的兑换码！"
            };
            MVC.SendEvent("EB_NEWTips", argss);
            return;
        }
        if (prId.Equals("14"))
        {
            Saver.DeductRes("S_War3", -50);
            Saver.DeductRes("S_War2", -1000);
            ToastArgs argss = new ToastArgs
            {
                text = "中级英魂 X 50,升阶石 X 1000"
            };
            MVC.SendEvent("EB_NEWTips", argss);
            MVC.SendEvent("EB_ResAndMoneyUpd", null);
        }
        else if (prId.Equals("15"))
        {
            Saver.DeductRes("S_OrdinaryVolume", -10);
            Saver.DeductRes("S_HighVolume", -1);
            ToastArgs argss = new ToastArgs
            {
                text = "普通召唤券 X 10,高级召唤券 X 1"
            };
            MVC.SendEvent("EB_NEWTips", argss);
            MVC.SendEvent("EB_ResAndMoneyUpd", null);
        }
        else if (prId.Equals("16"))
        {
            Saver.DeductRes("S_HighVolume", -1);
            Saver.DeductRes("S_War1", -100);
            Saver.DeductRes("E_gold", -50000);
            ToastArgs argss = new ToastArgs
            {
                text = "高级召唤券x1,初级英魂x100,金币x5万"
            };
            MVC.SendEvent("EB_NEWTips", argss);
            MVC.SendEvent("EB_ResAndMoneyUpd", null);
        }
        else
        {

            // No try block here, so a non-numeric id throws a FormatException out of this method.
            int id = int.Parse(prId);
            // The coroutine runs on this MonoBehaviour, so the reward arrives only if the
            // component stays active for the two second wait.
            StartCoroutine(SendRawd(id));
        };
    }
    /// <summary>
    /// Splits ids into three ranges. Ids up to 6 go to GetDiam(id + 4), so 2 gives 6. Ids 7 to 9 go
    /// to GetGift(id - 6), so 8 gives 2. Larger ids go to GetMonth(id - 9), so 11 gives 2 and 13
    /// gives 4. Ids 14 to 16 never arrive here, and from 17 up GetMonth gets values its switch has
    /// no case for.
    /// </summary>
    IEnumerator SendRawd(int id)
    {
        yield return new WaitForSeconds(2f);
        if (id <= 6)
        {
            int buyId = id + 4;
            //购买钻石
            GetDiam(buyId);
        }
        else if (id > 6 && id < 10)
        {
            int buyId = id - 6;
            //购买礼包
            GetGift(buyId);
        }
        else
        {
            int buyId = id - 9;
            //购买月卡
            GetMonth(buyId);
        }
    }
    /// <summary>
    /// Reads the diamond amounts from MonthCardInfo row buyId. The first claim for a row with
    /// FirstPresent above 0 gives diamNum plus FirstPresent, and every later claim gives diamNum
    /// alone. For example, diamNum 60 and FirstPresent 60 give 120 the first time and 60
    /// afterwards. Saver.scienceNum formats the amount for the toast.
    /// </summary>
    public void GetDiam(int buyId)
    {

        int diamNum = Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].diamNum + Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].FirstPresent;
        int beFree = Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].diamNum;

        List<UIComItemArgs> list = new List<UIComItemArgs>();
        UIComItemArgs comItemArgs = new UIComItemArgs();
        comItemArgs.icon = Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;

        // The flag key is per row, for example "howNum_Buy5". A row with FirstPresent 0 never sets
        // its flag, so it always takes the plain branch.
        if (PlayerPrefs.GetInt("howNum_Buy" + buyId, 0) == 0 && Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].FirstPresent > 0)
        {
            Saver.DeductRes("S_Diamond", -(diamNum));
            comItemArgs.btnNum = Saver.scienceNum(diamNum);
            PlayerPrefs.SetInt("howNum_Buy" + buyId, 1);
        }
        else
        {
            Saver.DeductRes("S_Diamond", -(beFree));
            comItemArgs.btnNum = Saver.scienceNum(beFree);
        }


        list.Add(comItemArgs);

        ToastArgs args = new ToastArgs
        {
            text = "兑换成功",
            args = list
        };
        MVC.SendEvent("EB_NEWTips", args);
        MVC.SendEvent("EB_ResAndMoneyUpd", null);
    }

    /// <summary>
    /// The gift's type string lists entries as "kind-id" separated by '|', and Num holds the counts
    /// by position. For example, type "1-3|3-0" with Num {500, 20} gives 500 of resource 3 and 20
    /// VIP experience. Every entry adds one item to the toast. An unknown kind still adds an item,
    /// but with no icon or count.
    /// </summary>
    public void GetGift(int buyId)
    {
        GiftInfo giftInfo = Singleton<Game>.Instance.StaticData.GiftInfo[buyId];
        //获得奖励的tipsV
        List<UIComItemArgs> args1 = new List<UIComItemArgs>();
        int[] num = giftInfo.Num;
        string strType = giftInfo.type;
        // Each entry needs both parts as integers and a matching Num element. More entries than
        // counts throws IndexOutOfRangeException, which this method does not catch.
        string[] type = strType.Split('|');
        for (int k = 0; k < type.Length; k++)
        {
            string[] s_type = type[k].Split('-');
            int T_type = int.Parse(s_type[0]);
            int T_id = int.Parse(s_type[1]);
            int T_number = num[k];

            // A reward prefab is loaded for each entry and activated if inactive.
            GameObject rewardPre = PrefabsKey.Load(PrefabsKey.UIComItem);
            UIComItemArgs comItemArgs = new UIComItemArgs
            {
            };
            switch (T_type)
            {
                case 1:
                    comItemArgs.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[T_id].picture, typeof(Sprite)) as Sprite;
                    comItemArgs.btnNum = T_number.ToString();
                    // Kind 1 sends the negated count under the resource's englishName through
                    // E_ReduceResource, with id -1 and an empty event name.
                    ReduceResourceArgs res1Args = new ReduceResourceArgs
                    {
                        id = -1,
                        eventName = string.Empty,
                        resNum = new Dictionary<string, int> { { Singleton<Game>.Instance.StaticData.ResourcesInfo[T_id].englishName, -T_number } }
                    };
                    MVC.SendEvent("E_ReduceResource", res1Args);

                    break;
                case 2:
                    comItemArgs.icon = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[T_id].picture, typeof(Sprite)) as Sprite;
                    comItemArgs.btnNum = T_number.ToString();
                    // Kind 2 writes the in-memory count plus T_number into the HeroesPieces row
                    // whose ID is T_id. The current count is read at list index T_id - 1, so ID 1
                    // must sit at index 0.
                    Singleton<Game>.Instance.Create.ModifySQL("HeroesPieces",
                            new[] { "num" },
                            new[] { string.Empty + (Singleton<Game>.Instance.Create.SQLHeroesPieces[T_id - 1].num + T_number) },
                            "ID", "=", string.Empty + T_id);
                    break;

                case 3:
                    comItemArgs.icon = Resources.Load("Atlas/VIP/icon_vipexp", typeof(Sprite)) as Sprite;
                    comItemArgs.btnNum = T_number.ToString();
                    // Kind 3 adds the count straight to VIP experience.
                    Util.AddVipExp(T_number);
                    break;


            }
            args1.Add(comItemArgs);
            if (!rewardPre.activeSelf)
            {
                rewardPre.SetActive(true);
            }
        }
        ToastArgs args = new ToastArgs
        {
            text = "兑换成功",
            args = args1
        };
        MVC.SendEvent("EB_NEWTips", args);
        MVC.SendEvent("EB_ResAndMoneyUpd", null);

    }
    /// <summary>
    /// Handles four cards, 1 to 4, each with its own flag key and expiry key, and value 3 marks a
    /// card as active. Renewing an active card only pushes its expiry forward and gives no reward
    /// or toast. A first activation sets the flag, stores an expiry, grants the card's reward and
    /// VIP experience, and shows a two-item toast. Other buyId values only send the two events at
    /// the end.
    /// </summary>
    public void GetMonth(int buyId)
    {
        switch (buyId)
        {
            case 1:
                if (PlayerPrefs.GetInt("MonthCard") == 3)
                {
                    // The stored expiry, the current GameResourcesTime and 2592000 are summed. For
                    // example, stored "2593000" with GameResourcesTime 5000 becomes 5190000. If
                    // the flag is 3 but the expiry string is missing, long.Parse throws.
                    long updateTime = long.Parse(PlayerPrefs.GetString("updateTime")) + Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + 2592000L;
                    PlayerPrefs.SetString("updateTime", updateTime.ToString());
                }
                else
                {
                    PlayerPrefs.SetInt("MonthCard", 3);
                    // First activation stores GameResourcesTime plus 2592000, so GameResourcesTime
                    // 1000 stores "2593000".
                    PlayerPrefs.SetString("updateTime", (Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + 2592000L) + "");

                    // The reward is diamNum plus FirstPresent sent negated through
                    // E_ReduceResource, while the toast below shows only diamNum.
                    ReduceResourceArgs res1Args = new ReduceResourceArgs
                    {
                        id = -1,
                        eventName = string.Empty,
                        resNum = new Dictionary<string, int> { { "S_Diamond", -(Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].diamNum + Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].FirstPresent) } }
                    };
                    MVC.SendEvent("E_ReduceResource", res1Args);

                    List<UIComItemArgs> list = new List<UIComItemArgs>();
                    // Builds exactly two toast items: the reward amount first, the VIP experience
                    // second.
                    for (int i = 0; i < 2; i++)
                    {
                        UIComItemArgs comItemArgs = new UIComItemArgs();
                        if (i == 0)
                        {
                            comItemArgs.icon = Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
                            comItemArgs.btnNum = Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].diamNum.ToString();
                        }
                        else
                        {
                            comItemArgs.icon = Resources.Load("Atlas/VIP/icon_vipexp", typeof(Sprite)) as Sprite;
                            comItemArgs.btnNum = Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].vipExp.ToString();
                        }
                        list.Add(comItemArgs);
                    }
                    Util.AddVipExp(Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].vipExp);
                    ToastArgs args = new ToastArgs
                    {
                        text = "兑换月卡成功",
                        args = list
                    };
                    MVC.SendEvent("EB_NEWTips", args);
                }

                break;
            case 2:
                if (PlayerPrefs.GetInt("SmallMonthCard") == 3)
                {
                    // Same renewal sum as card 1, kept under the smallUpdateTime key so the two
                    // cards expire independently.
                    long updateTime = long.Parse(PlayerPrefs.GetString("smallUpdateTime")) + Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + 2592000L;
                    PlayerPrefs.SetString("smallUpdateTime", updateTime.ToString());
                }
                else
                {
                    PlayerPrefs.SetInt("SmallMonthCard", 3);
                    PlayerPrefs.SetString("smallUpdateTime", (Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + 2592000L) + "");

                    ReduceResourceArgs res1Args = new ReduceResourceArgs
                    {
                        id = -1,
                        eventName = string.Empty,
                        resNum = new Dictionary<string, int> { { "S_Diamond", -(Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].diamNum + Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].FirstPresent) } }
                    };
                    MVC.SendEvent("E_ReduceResource", res1Args);

                    List<UIComItemArgs> list = new List<UIComItemArgs>();
                    for (int i = 0; i < 2; i++)
                    {
                        UIComItemArgs comItemArgs = new UIComItemArgs();
                        if (i == 0)
                        {
                            comItemArgs.icon = Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
                            comItemArgs.btnNum = Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].diamNum.ToString();
                        }
                        else
                        {
                            comItemArgs.icon = Resources.Load("Atlas/VIP/icon_vipexp", typeof(Sprite)) as Sprite;
                            comItemArgs.btnNum = Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].vipExp.ToString();
                        }
                        list.Add(comItemArgs);
                    }
                    Util.AddVipExp(Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].vipExp);
                    ToastArgs args = new ToastArgs
                    {
                        text = "兑换月卡成功",
                        args = list
                    };
                    MVC.SendEvent("EB_NEWTips", args);
                }

                break;
            case 3:
                if (PlayerPrefs.GetInt("ZhaoHuanMonth") == 3)
                {
                    long updateTime = long.Parse(PlayerPrefs.GetString("ZhaoHuanUpdateTime")) + Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + 2592000L;
                    PlayerPrefs.SetString("ZhaoHuanUpdateTime", updateTime.ToString());
                }
                else
                {
                    PlayerPrefs.SetInt("ZhaoHuanMonth", 3);
                    PlayerPrefs.SetString("ZhaoHuanUpdateTime", (Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + 2592000L) + "");
                    // Card 3 uses the diamNum and FirstPresent columns as an S_HighVolume amount
                    // rather than diamonds, and shows it with the hero icon.
                    ReduceResourceArgs res1Args = new ReduceResourceArgs
                    {
                        id = -1,
                        eventName = string.Empty,
                        resNum = new Dictionary<string, int> { { "S_HighVolume", -(Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].diamNum + Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].FirstPresent) } }
                    };
                    MVC.SendEvent("E_ReduceResource", res1Args);

                    List<UIComItemArgs> list = new List<UIComItemArgs>();
                    for (int i = 0; i < 2; i++)
                    {
                        UIComItemArgs comItemArgs = new UIComItemArgs();
                        if (i == 0)
                        {
                            comItemArgs.icon = Resources.Load("Atlas/Pub/icon_hero_2", typeof(Sprite)) as Sprite;
                            comItemArgs.btnNum = Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].diamNum.ToString();
                        }
                        else
                        {
                            comItemArgs.icon = Resources.Load("Atlas/VIP/icon_vipexp", typeof(Sprite)) as Sprite;
                            comItemArgs.btnNum = Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].vipExp.ToString();
                        }
                        list.Add(comItemArgs);
                    }
                    Util.AddVipExp(Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].vipExp);
                    ToastArgs args = new ToastArgs
                    {
                        text = "兑换月卡成功",
                        args = list
                    };
                    MVC.SendEvent("EB_NEWTips", args);
                }

                break;
            case 4:
                if (PlayerPrefs.GetInt("YingHunMonth") == 3)
                {
                    long updateTime = long.Parse(PlayerPrefs.GetString("YingHunUpdateTime")) + Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + 2592000L;
                    PlayerPrefs.SetString("YingHunUpdateTime", updateTime.ToString());
                }
                else
                {
                    PlayerPrefs.SetInt("YingHunMonth", 3);
                    PlayerPrefs.SetString("YingHunUpdateTime", (Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + 2592000L) + "");
                    // Card 4 likewise pays the diamNum and FirstPresent sum as S_War4.
                    ReduceResourceArgs res1Args = new ReduceResourceArgs
                    {
                        id = -1,
                        eventName = string.Empty,
                        resNum = new Dictionary<string, int> { { "S_War4", -(Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].diamNum + Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].FirstPresent) } }
                    };
                    MVC.SendEvent("E_ReduceResource", res1Args);

                    List<UIComItemArgs> list = new List<UIComItemArgs>();
                    for (int i = 0; i < 2; i++)
                    {
                        UIComItemArgs comItemArgs = new UIComItemArgs();
                        if (i == 0)
                        {
                            comItemArgs.icon = Resources.Load("Atlas/Icon/Resources/icon_soul_3", typeof(Sprite)) as Sprite;
                            comItemArgs.btnNum = Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].diamNum.ToString();
                        }
                        else
                        {
                            comItemArgs.icon = Resources.Load("Atlas/VIP/icon_vipexp", typeof(Sprite)) as Sprite;
                            comItemArgs.btnNum = Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].vipExp.ToString();
                        }
                        list.Add(comItemArgs);
                    }
                    Util.AddVipExp(Singleton<Game>.Instance.StaticData.MonthCardInfo[buyId].vipExp);
                    ToastArgs args = new ToastArgs
                    {
                        text = "兑换月卡成功",
                        args = list
                    };
                    MVC.SendEvent("EB_NEWTips", args);
                }

                break;

        }
        // Sent for every buyId, renewals and unknown values included, so the VIP and resource
        // views refresh in all cases.
        MVC.SendEvent("V_VIP", null);
        MVC.SendEvent("EB_ResAndMoneyUpd", null);
    }
    //加入QQ群
    public void JoinQQGroup()
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Passes a fixed key string to the activity's join call. Failures are ignored.
            jo.Call("joinQQGroup", "YOUR_QQ_GROUP_KEY");
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// The reported state is not used.
    /// </summary>
    public void JoinQQResult(string state)
    {
    }
    /// <summary>
    /// 跳到相应渠道评价
    /// </summary>
    public void GotoMarket()
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Opens the rating page through the activity. Failures are ignored.
            jo.Call("gotoMarket");
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// The prId argument is not read. Each call adds 50 diamonds, shows them in a toast, writes
    /// EvaluateOK as 1 and sends V_Evaluate. EvaluateOK is only written here, never read.
    /// </summary>
    public void GotoMarketResult(string prId)
    {
        Debug.Log("-------------评价完成，获得奖励-------------");
        List<UIComItemArgs> list = new List<UIComItemArgs>();
        UIComItemArgs comItemArgs = new UIComItemArgs();
        comItemArgs.icon = Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
        comItemArgs.btnNum = 50.ToString();
        list.Add(comItemArgs);
        ToastArgs args = new ToastArgs
        {
            text = "奖励物品",
            args = list
        };
        MVC.SendEvent("EB_NEWTips", args);
        Saver.DeductRes("S_Diamond", -50);
        PlayerPrefs.SetInt("EvaluateOK", 1);
        MVC.SendEvent("V_Evaluate", null);
    }


    /// <summary>
    /// The error code is only logged. buyOk(false) runs only if some Pay call has stored a
    /// callback.
    /// </summary>
    public void PayError(string code)
    {
        Debug.Log("支付失败回掉==================" + code);
        if (buyOk != null)
        {
            Debug.Log("支付失败回掉==执行回掉步骤================" + code);
            buyOk(false);
        }
    }

    /// <summary>
    /// In the Windows editor, and whenever the bridge call throws, the time comes from
    /// Saver.GetNowTime.
    /// </summary>
    public long SysTime()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return Saver.GetNowTime();
        }
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // The activity's value is divided by 1000 with integer division, so 5432100 becomes
            // 5432 and any remainder is dropped.
            long time = jo.Call<long>("getSysTime") / 1000;
            Debug.Log("===获取系统时间==异常");
            return time;
        }
        catch (Exception)
        {
            Debug.Log("===获取系统时间==异常");
            return Saver.GetNowTime();
        }
    }

    /// <summary>
    /// Returns true when the bridge call throws, so a failed check counts as positive.
    /// </summary>
    public bool CheckQQGroup()
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            return jo.Call<bool>("CheckQQGroup");
        }
        catch (Exception)
        {
            return true;
        }
    }

    /// <summary>
    /// Unlike CheckQQGroup and CheckIsPay, this check returns false when the bridge call throws.
    /// </summary>
    public bool CheckMarket()
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            return jo.Call<bool>("CheckMarket");
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Returns true when the bridge call throws. Pay therefore goes on to the product lookup
    /// whenever the activity cannot be reached.
    /// </summary>
    public bool CheckIsPay()
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            return jo.Call<bool>("CheckIsPay");
        }
        catch (Exception)
        {
            return true;
        }
    }

    /// <summary>
    /// Passes the level string to the activity. FailLevel and FinishLevel below follow the same
    /// pattern.
    /// </summary>
    public void StartLevel(string lv)
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("startLevel", lv);
        }
        catch (Exception)
        {

        }
    }
    public void FailLevel(string lv)
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("failLevel", lv);
        }
        catch (Exception)
        {

        }
    }
    public void FinishLevel(string lv)
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("finishLevel", lv);
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Forwards the amount and trigger value to the activity, ignoring failures.
    /// </summary>
    public void Bonus(double coin, int trigger)
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("bonus", coin, trigger);
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Forwards the item id, count, price and trigger value unchanged.
    /// </summary>
    public void BonusProps(string id, int number, double price, int trigger)
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("bonusProps", id, number, price, trigger);
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Forwards the money, coin and channel values. CountPayBuyProps below adds the item id and
    /// count.
    /// </summary>
    public void CountPay(double money, double coin, int channel)
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("countPay", money, coin, channel);
        }
        catch (Exception)
        {

        }
    }
    public void CountPayBuyProps(double money, string id, int number, double coin, int channel)
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("countPayBuyProps", money, id, number, coin, channel);
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Scans the ConsumeInfo rows and sends the id, count and price of the first row that matches.
    /// For rows with ids 78 to 117, otherId holds two parts joined by '_', and res_id and id must
    /// match them in order. For example, "5_2" matches res_id "5" with id "2". Other rows compare
    /// res_id with the whole otherId. The type must match in both cases. With no match nothing is
    /// sent.
    /// </summary>
    public void buy(string res_id, int type, string id = null)
    {
        try
        {
            for (int i = 0; i < DataTools.GetConsumeLength(); i++)
            {
                ConsumeInfo consumeInfo = Singleton<Game>.Instance.StaticData.ConsumeInfo[i];
                // When id is null, the rows in this range can never match.
                if (consumeInfo.id >= 78 && consumeInfo.id <= 117)
                {
                    string[] otherIds = consumeInfo.otherId.Split('_');
                    // An otherId with no '_' leaves otherIds[1] out of range; that exception is
                    // caught below and the purchase is silently skipped.
                    if (res_id.Equals(otherIds[0]) && id != null && id.Equals(otherIds[1]) && consumeInfo.type == type)
                    {
                        if (jc == null)
                        {
                            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        }
                        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                        jo.Call("buy", consumeInfo.id, consumeInfo.count, consumeInfo.price);
                        break;
                    }
                }
                else
                {
                    if (res_id.Equals(consumeInfo.otherId) && consumeInfo.type == type)
                    {
                        if (jc == null)
                        {
                            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        }
                        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                        jo.Call("buy", consumeInfo.id, consumeInfo.count, consumeInfo.price);
                        break;
                    }
                }

            }

        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Forwards the item id, count and price, ignoring failures.
    /// </summary>
    public void Use(string id, int number, double price)
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("use", id, number, price);
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Forwards the player level, ignoring failures.
    /// </summary>
    public void PlayerLevel(int level)
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("playerLevel", level);
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// 创建通知
    /// </summary>
    /// <param name="time">时间毫秒数</param>
    /// <param name="id">ID</param>
    /// <param name="name">通知名称</param>
    /// <param name="title">通知标题</param>
    /// <param name="content">通知文本</param>
    /// <param name="repeat">是否周期执行循环</param>
    public void Notification(long time, int id, string name, string title, string content, bool repeat = true)
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Passes all six values, with repeat defaulting to true. AndroidJavaObject.Call
            // chooses the Java method by name and argument list.
            jo.Call("RegisterReceiver", time, id, name, title, content, repeat);
        }
        catch (Exception)
        {

        }

    }
    /// <summary>
    /// 删除通知
    /// </summary>
    /// <param name="id"></param>
    public void UnNotification(int id)
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }

            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Uses the same activity method name as Notification but with only the id, so the Java
            // method is chosen by its single-argument signature.
            jo.Call("RegisterReceiver", id);
        }
        catch (Exception)
        {

        }
    }

    public void OnBegin(string id)
    {
        try
        {
            if (jc == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Sends the same id in all three argument positions.
            jo.Call("OnEvent", id, id, id);
        }
        catch (Exception)
        {

        }
    }

}
