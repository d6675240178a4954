/*
 * Drives the bottom bar of the level map screen: it tracks stamina and exploration progress, shows
 * the map name and coordinates, and offers the return-to-town, camp, zoom, backpack and search
 * actions. Most of its work happens in HandleEvent, which reacts to the events listed in
 * RegisterEvents. Stamina changes arrive as E_reduceMp and go through PhysicalProgress, which also
 * opens the camp or return prompts. Exploration changes arrive as E_updateProg and go through
 * ExploreProgress, which sends EB_SearchAwardOK back to this view to animate the search box.
 * Return requests (EB_BackByBring, EB_Back) settle the items carried on the map, save the map, and
 * open the result window.
 */
using System.Collections.Generic;
using CreativeSpore.RpgMapEditor;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

#region 关卡界面底部
/// <summary>
/// 关卡界面底部：体力值，地图名，地图等级，探索度
/// </summary>
public class UIMapBotton : View
{
    /// <summary>
    /// 体力值的Fill
    /// </summary>
    public Image img_Physical;
    /// <summary>
    /// 体力值的Text
    /// </summary>
    public Text txt_Physical;
    /// <summary>
    /// 探索度
    /// </summary>
    public Image img_explore;
    /// <summary>
    /// 搜查箱子
    /// </summary>
    public GameObject searchBox;
    /// <summary>
    /// 点击搜查提示
    /// </summary>
    public GameObject tx_Hand;
    /// <summary>
    /// Live copy of tx_Hand placed beside the search box. Each time the box is switched on or off,
    /// the old copy is destroyed first, so there is at most one copy.
    /// </summary>
    GameObject Hand;
    /// <summary>
    /// The new modifier hides the inherited camera member. Start fills this field from the object
    /// tagged MainCamera, and changeSize reads its Camera2DController.
    /// </summary>
    private new Camera camera;
    /// <summary>
    /// 地图名
    /// </summary>
    public Text mapName;
    /// <summary>
    /// Set to true once a return flow has saved the map itself, so that OnDestroy does not save it
    /// a second time.
    /// </summary>
    public bool isSaveMap;
    /// <summary>
    /// Treasure marker panel. TreanSureText shows it and TreanSureTextClose hides it, together with
    /// treanSure.
    /// </summary>
    public GameObject treanObj;
    public Text treanSure;

    /// <summary>
    /// 界面名字
    /// </summary>
    public override string Name
    {
        get
        {
            // Key this view is known by in the MVC layer.
            return "V_UIMapBotton";
        }
    }
    /// <summary>
    /// Display name of the current level, read once in Start and used as the prefix of the
    /// coordinate text in E_updateLocal.
    /// </summary>
    string m_name; //关卡名字
    int maxMp;//最大体力
    /// <summary>
    /// Stamina already spent, kept in the range 0 to maxMp. Zero means the bar is full, so
    /// remaining stamina is maxMp - mp.
    /// </summary>
    float mp = 0;

    player m_player;
    /// <summary>
    /// Last box state handled by EB_SearchAwardOK (1 = highlighted, 2 = idle). It starts at 0, so
    /// the first event of either kind is always applied.
    /// </summary>
    private int isSame;
    void Start()
    {
        PlayMusic();
        // Stretches the bar across the parent's width and sets its lower edge 118 units below the
        // parent's bottom edge.
        gameObject.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        gameObject.GetComponent<RectTransform>().offsetMin = new Vector2(0, -118.0f);
        // The stamina cap is 200, plus the VIP table entry at index VipLv + 1 (entry 1 when no
        // level is stored), plus Util.GetCollegeInfo(2, 0). For example, a VIP bonus of 30 and a
        // college bonus of 10 give maxMp = 240.
        maxMp = 200 + Game.Instance.StaticData.VipInfo[PlayerPrefs.GetInt("VipLv", 0) + 1].PowreUpperLimit+ Util.GetCollegeInfo(2, 0);
        mp = 0f;
        // This local shadows the mapName Text field. It holds only the checkpoint key used to look
        // up the level's display name.
        string mapName = Saver.Checkpoint;
        m_name = DataTools.mapMonster(mapName).mapName;
        camera = GameObject.FindWithTag("MainCamera").gameObject.GetComponent<Camera>();
        Camera2DController controller = GameObject.FindWithTag("MainCamera").gameObject.GetComponent<Camera2DController>();
        Vector2 size = GameObject.FindGameObjectWithTag("UI").GetComponent<CanvasScaler>().referenceResolution;
        // Both (2 * Zoom * PixelToUnits) factors cancel out, so the offset is -(camera.pixelHeight
        // / Screen.height) * referenceResolution.y / 2. When the camera fills the screen the ratio
        // is 1, so a reference height of 1080 places the bar 540 units below the centre.
        transform.localPosition = Vector2.zero + new Vector2(0, -camera.pixelHeight * size.y / (2 * controller.Zoom * controller.PixelToUnits) / (Screen.height / (2 * controller.Zoom * controller.PixelToUnits)) / 2);

    }

    void OnDestroy()
    {
        // If the view is destroyed without a return flow having saved the map, the current map
        // state is written out here so that progress on the map is kept.
        if (!isSaveMap && AutoTileMap.Instance.MapData != null)
        {
            AutoTileMap.Instance.SaveMap();
            // Stores the map data as an XML string under a PlayerPrefs key built from the
            // checkpoint, the same key the return flows write.
            PlayerPrefs.SetString("SaveMap_" + Saver.Checkpoint + "data", AutoTileMap.Instance.MapData.Data.GetXmlString());
        }
        // Removes this view from the MVC registry so it receives no more events after destruction.
        MVC.UnRegisterView(this);
    }

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    public void onClickBack(int comeIn = 0)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);

        // Locks player movement while the prompt is open. The prompt's own handling, or a later
        // EB_MapPlayerMove, is what lets the player move again.
        SendEvent("EB_MapPlayerLockMove");
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            SendEvent("E_NextGuide");
        }
        // A return scroll in stock is spent first. With no scroll, the prompt instead asks for 50
        // diamonds.
        if (Saver.GetRes("S_RollBack") >= 1)
        {
            GameObject loadGo = PrefabsKey.Load(PrefabsKey.UIAlertResAndText);
            // On confirm, the callback asks for one S_RollBack to be deducted. The result comes
            // back to this view as EB_BackByBring, where Consts.ReduceFail shows a shortage toast
            // and any other value settles the carried items. comeIn is passed through to the
            // alert, and PhysicalProgress sets it to 1 when it opens the prompt on its own.
            loadGo.GetComponent<UIAlertResAndText>().Init("回城", "是否花费", "x1", "x" + Saver.GetRes("S_RollBack"), "立即回城？", "确认回城", "队伍死亡后在地图获得的所有道具都将丢失", Resources.Load("Atlas/Icon/Resources/icon_back", typeof(Sprite)) as Sprite, Resources.Load("Atlas/Icon/Resources/icon_back", typeof(Sprite)) as Sprite, () =>
            {
                //1个回城卷
                ReduceResourceArgs args1 = new ReduceResourceArgs();
                args1.resNum = new Dictionary<string, int>();
                args1.resNum.Add("S_RollBack", 1);
                args1.eventName = "EB_BackByBring";
                SendEvent("E_ReduceResource", args1);
            }, comeIn);
            // A loaded prefab may come back inactive, so it is activated here before it is shown.
            if (!loadGo.activeSelf)
            {
                loadGo.SetActive(true);
            }
        }
        else
        {
            GameObject loadGo = PrefabsKey.Load(PrefabsKey.UIAlertResAndText);
            loadGo.GetComponent<UIAlertResAndText>().Init("回城", "是否花费", "x50", "x" + Saver.scienceNum(Saver.GetRes("S_Diamond")), "购买回城卷立即回城", "确认回城", "队伍死亡后在地图获得的所有道具都将丢失", Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite, Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite, () =>
             {
                 //50钻
                 ReduceResourceArgs args1 = new ReduceResourceArgs();
                 args1.resNum = new System.Collections.Generic.Dictionary<string, int>();
                 args1.resNum.Add("S_Diamond", 50);
                 args1.eventName = "EB_BackByBring";
                 SendEvent("E_ReduceResource", args1);

             }, comeIn);
            if (!loadGo.activeSelf)
            {
                loadGo.SetActive(true);
            }
        }
    }

    public void onClickTreatment(int comeIn = 0)
    {

        // Same structure as onClickBack: lock movement, then offer either one S_Tent or 50
        // S_Diamond. This time the deduction result is addressed to EB_Treatment.
        SendEvent("EB_MapPlayerLockMove");

        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);


        // A tent in stock is preferred. With no tent, the prompt charges 50 diamonds instead.
        if (Saver.GetRes("S_Tent") >= 1)
        {
            GameObject loadGo = PrefabsKey.Load(PrefabsKey.UIAlertResAndText);
            // The confirm callback plays a click effect and then requests the deduction. A full
            // stamina restore happens only when E_TreatOK reaches this view, which calls
            // PhysicalProgress(-maxMp).
            loadGo.GetComponent<UIAlertResAndText>().Init("扎营", "是否花费", "x1", "x" + Saver.scienceNum(Saver.GetRes("S_Tent")), "立即扎营会恢复体力上限的100%", "确认扎营", "体力归零后征战将失败，所有道具掉落", Resources.Load("Atlas/Icon/Resources/icon_zhangpeng", typeof(Sprite)) as Sprite, Resources.Load("Atlas/Icon/Resources/icon_zhangpeng", typeof(Sprite)) as Sprite,
                () =>
                       {
                           //1个帐篷
                           Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
                           ReduceResourceArgs args1 = new ReduceResourceArgs();
                           args1.resNum = new System.Collections.Generic.Dictionary<string, int>();
                           args1.resNum.Add("S_Tent", 1);
                           args1.eventName = "EB_Treatment";
                           SendEvent("E_ReduceResource", args1);
                       }, comeIn);
            if (!loadGo.activeSelf)
            {
                loadGo.SetActive(true);
            }
        }
        else
        {
            GameObject loadGo = PrefabsKey.Load(PrefabsKey.UIAlertResAndText);
            loadGo.GetComponent<UIAlertResAndText>().Init("扎营", "是否花费", "x50", "x" + Saver.scienceNum(Saver.GetRes("S_Diamond")), "购买帐篷扎营恢复体力上限的100%", "立即扎营", "体力归零后征战将失败，所有道具掉落", Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite, Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite,
                () =>
                 {
                     //50钻
                     Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
                     ReduceResourceArgs args1 = new ReduceResourceArgs();
                     args1.resNum = new System.Collections.Generic.Dictionary<string, int>();
                     args1.resNum.Add("S_Diamond", 50);
                     args1.eventName = "EB_Treatment";
                     SendEvent("E_ReduceResource", args1);
                 }, comeIn);
            if (!loadGo.activeSelf)
            {
                loadGo.SetActive(true);
            }
        }

    }
    /// <summary>
    /// 点击改变地图大小
    /// </summary>
    public void changeSize(Image changeBtn)
    {
        SendEvent("EB_MapPlayerLockMove");

        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);

        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            SendEvent("E_NextGuide");
        }

        // Toggles the camera scale between 100 and 150 pixels per unit. Any value other than 100
        // is treated as zoomed in and reset to 100. The button sprite switches to match.
        if (camera.gameObject.GetComponent<Camera2DController>().PixelToUnits == 100) //---放大地图
        {
            camera.gameObject.GetComponent<Camera2DController>().PixelToUnits = 150;
            changeBtn.sprite = Resources.Load("Atlas/MapLevels/add", typeof(Sprite)) as Sprite;
        }
        else
        {  //---缩小地图
            camera.gameObject.GetComponent<Camera2DController>().PixelToUnits = 100;
            changeBtn.sprite = Resources.Load("Atlas/MapLevels/reduce", typeof(Sprite)) as Sprite;
        }
        // Movement was locked at the start of this method. The coroutine unlocks it shortly
        // afterwards.
        StartCoroutine(WaiteTime());
    }

    System.Collections.IEnumerator WaiteTime()
    {
        // After a 0.05 second delay, sends EB_MapPlayerMove, which HandleEvent turns into
        // player.IsMove = true.
        yield return new WaitForSeconds(0.05f);
        SendEvent("EB_MapPlayerMove");
    }
    /// <summary>
    /// 点击背包按钮-->打开背包界面
    /// </summary>
    public void OnClickBackpack()
    {
        SendEvent("EB_MapPlayerLockMove");
        //获取载入背包界面
        GameObject loadGo = PrefabsKey.Load(PrefabsKey.UIWareHousePanal);
        // Parents the panel to the UI canvas and resets its scale and position before fitting it.
        loadGo.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
        loadGo.transform.localScale = Vector2.one;
        loadGo.transform.localPosition = Vector3.zero;
        // Util.Adapt gives a horizontal inset that is applied equally to the left and right edges
        // of the stretched panel.
        int temp = Util.Adapt();
        loadGo.GetComponent<RectTransform>().offsetMax = new Vector2(-temp, 0.0f);
        loadGo.GetComponent<RectTransform>().offsetMin = new Vector2(temp, 0.0f);
        // Sent before the panel is activated, so listeners see the event while the panel may still
        // be inactive.
        SendEvent("EB_BackPack");  //发送打开背包的事件
        if (!loadGo.activeSelf)
        {
            loadGo.SetActive(true);
        }
    }
    /// <summary>
    /// 点击搜查箱子
    /// </summary>
    public void OnClickSearch()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);

        SendEvent("EB_MapPlayerLockMove");
        // A stored ExpProgress value of 0 for this checkpoint means the reward can still be
        // claimed. Any other value shows the already-claimed tip instead.
        if (PlayerPrefs.GetInt("ExpProgress_" + Saver.Checkpoint) == 0)
        {
            GameObject loadGo = PrefabsKey.Load(PrefabsKey.UIExploreProgress);
            // Saver.alreadyAward chooses the panel title: 0 gives the first-time reward title, any
            // other value the repeat-reward title. The current explore fill is passed in either
            // way.
            if (Saver.alreadyAward == 0)
            {
                loadGo.GetComponent<UIExploreProgress>().Init("首次探索度奖励", img_explore.fillAmount);
            }
            //已经领取了80%的探索奖励
            else
            {
                loadGo.GetComponent<UIExploreProgress>().Init("再次探索度奖励", img_explore.fillAmount);
            }
        }
        else
        {
            TipsArgs args = new TipsArgs();
            args.describe = new string[] { "当前地图奖励已经领取！" };
            SendEvent("EB_Tips", args);
            // No panel opens in this branch, so movement is unlocked right away.
            SendEvent("EB_MapPlayerMove");
        }
    }
    /// <summary>
    /// 体力值进度
    /// </summary>
    /// <param name="num"></param>
    public void PhysicalProgress(float num)
    {
        // num is stamina spent (positive) or restored (negative). Clamping keeps mp between 0 and
        // maxMp, so E_TreatOK's -maxMp always returns mp to 0.
        mp += num;
        mp = Mathf.Clamp(mp, 0, maxMp);
        // Remaining stamina is rounded up. For example, maxMp 200 and mp 180.5 give ceil(19.5) =
        // 20, so the bar reads 20/200 and the camp prompt fires.
        int mpNum = Mathf.CeilToInt(maxMp - mp);

        #region 扎营弹窗和回城弹窗
        ///当体力值盒子的数据有变化的时候还要判断是否等于某个值，等于然后弹窗
        txt_Physical.text = mpNum + "/" + maxMp;
        // fill is the fraction spent. The image shows the remaining fraction, so at mp = 50 of 200
        // it shows 0.75.
        float fill = mp / (maxMp * 1f);
        img_Physical.fillAmount = 1 - fill;
        //因为如果要么不是整数，要么有了浮动值，会受影响，所以当余数是x时弹窗
        if (mpNum == 5) //剩余体力还有5点
        {
            // At exactly 5 remaining, the return-to-town prompt opens automatically, with comeIn
            // 1.
            onClickBack(1);
        }
        // At exactly 20 remaining, the player is stopped and locked, and the camp prompt opens
        // automatically.
        if (mpNum == 20) //剩余体力还有20点
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<player>().StopMove();
            SendEvent("EB_MapPlayerLockMove");
            onClickTreatment(1);
        }
        // A fill of 0 means mp reached maxMp. The clamp guarantees this for any spend that reaches
        // or passes the cap. The run then ends: movement is locked, a tip is shown, and
        // EB_AllHeroDie is broadcast.
        if (img_Physical.fillAmount == 0)
        {

            GameObject.FindGameObjectWithTag("Player").GetComponent<player>().StopMove();
            SendEvent("EB_MapPlayerLockMove");
            TipsArgs args = new TipsArgs();
            args.describe = new string[] { "没有体力了！" };
            SendEvent("EB_Tips", args);
            MVC.SendEvent("EB_AllHeroDie");
            // m_player is looked up lazily, because this branch needs the player's hasMp flag and
            // pathfinding component.
            if (m_player == null)
            {
                m_player = GameObject.FindGameObjectWithTag("Player").GetComponent<player>();
            }
            m_player.hasMp = false;
            m_player.m_pathFindingBehaviour.enabled = false;
        }
        #endregion
        // Passes the spent fraction and the rounded remainder to the player. On the E_reduceMp
        // path, m_player has already been looked up before this call.
        m_player.reduceMp(fill, mpNum);
    }

    /// <summary>
    /// 探索进度
    /// </summary>
    /// <param name="prog"></param>
    /// <param name="maxProg"></param>

    public void ExploreProgress(int prog, int maxProg)
    {
        // The image shows the part not yet explored. prog 10 of maxProg 100 gives 0.9, while prog
        // 30 gives 0.7.
        img_explore.fillAmount = 1 - (prog * 1f / (maxProg * 1f));
        // At 0.8 or more the box is highlighted (state 1), but only while Saver.saveMapProg is not
        // -1. Below 0.8 it goes idle (state 2). A value of 0.8 or more combined with saveMapProg
        // == -1 sends nothing, so the box keeps its last state.
        if (img_explore.fillAmount >= 0.8f)
        {
            //当探索进度大于等于80且领取的状态为没有领取80%奖励之前。
            if (Saver.saveMapProg != -1)
            {
                //发送80%奖励的event
                SendEvent("EB_SearchAwardOK", 1);
            }
        }
        else
        {
            // This event is in this view's own registered list, so the box is updated in
            // HandleEvent.
            SendEvent("EB_SearchAwardOK", 2);
        }
    }
    /// <summary>
    /// 注销事件
    /// </summary>
    public override void UnRegisterEvents()
    {
        // Must remove exactly the names added in RegisterEvents, so that no handler stays
        // subscribed after the view goes away.
        AttentionEvents.Remove("EB_Back");
        AttentionEvents.Remove("EB_BackByBring");
        AttentionEvents.Remove("E_TreatOK");
        AttentionEvents.Remove("E_reduceMp");
        AttentionEvents.Remove("E_updateLocal");
        AttentionEvents.Remove("E_updateProg");
        AttentionEvents.Remove("EB_SearchAwardOK");
        AttentionEvents.Remove("EB_MapPlayerMove");
        AttentionEvents.Remove("EB_MapPlayerLockMove");
        AttentionEvents.Remove("TreanSureText");
        AttentionEvents.Remove("TreanSureTextClose");
        AttentionEvents.Remove("EB_UpdMapMusic");
        AttentionEvents.Remove("EB_PlayerAutoMove");
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    public override void RegisterEvents()
    {
        // Every name added here has a matching case in HandleEvent. A new event needs both an
        // entry here and a case there.
        AttentionEvents.Add("EB_Back");
        AttentionEvents.Add("EB_BackByBring");
        AttentionEvents.Add("E_TreatOK");
        AttentionEvents.Add("E_reduceMp");
        AttentionEvents.Add("E_updateLocal");
        AttentionEvents.Add("E_updateProg");
        AttentionEvents.Add("EB_SearchAwardOK");
        AttentionEvents.Add("EB_MapPlayerMove");
        AttentionEvents.Add("EB_MapPlayerLockMove");
        AttentionEvents.Add("TreanSureText");
        AttentionEvents.Add("TreanSureTextClose");
        AttentionEvents.Add("EB_UpdMapMusic");
        AttentionEvents.Add("EB_PlayerAutoMove");
    }

    /// <summary>
    /// 事件监听
    /// </summary>
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "EB_MapPlayerMove":
                // Allows the player to move again. Several prompts and coroutines end by sending
                // this event.
                GameObject.FindGameObjectWithTag("Player").GetComponent<player>().IsMove = true;
                break;
            case "EB_PlayerAutoMove":
                // data must be an int array holding at least the target x and y. Shorter or null
                // arrays are ignored.
                int[] _nextPos = (int[])data;
                if (_nextPos != null && _nextPos.Length >= 2)
                    GameObject.FindGameObjectWithTag("Player").GetComponent<player>().AutoMove(_nextPos[0], _nextPos[1]);
                break;
            case "EB_MapPlayerLockMove":
                // With no payload (null or an empty string), the player is only blocked from
                // taking new moves. Any other payload also halts the move already under way
                // through StopMove.
                if (data == null || data.Equals(string.Empty))
                {
                    GameObject.FindGameObjectWithTag("Player").GetComponent<player>().IsMove = false;
                }
                else
                {
                    GameObject.FindGameObjectWithTag("Player").GetComponent<player>().StopMove();
                }
                break;
            case "TreanSureText":
                // data is expected to be an int array holding the treasure x and y, which appear
                // both in a toast and in the persistent marker text.
                int[] tPos = (int[])data;
                ToastArgs targs = new ToastArgs();
                targs.text = "已探索到宝藏坐标(" + tPos[0] + "," + tPos[1] + ")";
                MVC.SendEvent("EB_NEWTips", targs);
                treanObj.SetActive(true);
                treanSure.gameObject.SetActive(true);
                treanSure.text = "宝藏位置在(<color=#FF90FF>" + tPos[0] + "," + tPos[1] + ")</color>";
                break;
            case "TreanSureTextClose":
                // Clears the stored HaveTreasure flag so the marker does not come back from that
                // flag.
                PlayerPrefs.SetInt("HaveTreasure", 0);
                treanObj.SetActive(false);
                treanSure.gameObject.SetActive(false);
                break;
            case "E_TreatOK":
                // Restores stamina in full: mp is clamped to 0, and the bar and text refresh to
                // maxMp/maxMp.
                PhysicalProgress(-maxMp);
                break;
            case "E_updateProg":
                // data is an int array of current progress and maximum progress.
                int[] progs = (int[])data;
                ExploreProgress(progs[0], progs[1]);
                break;
            case "EB_UpdMapMusic":
                PlayMusic();
                break;
            #region 回城部分
            case "EB_BackByBring":
                // data is the int result of the deduction requested in onClickBack.
                // Consts.ReduceFail means the scroll or diamonds could not be paid.
                int alert = (int)data;
                if (alert == Consts.ReduceFail)  //不满足消耗的回城卷或者钻石数量
                {
                    ToastArgs tArgs = new ToastArgs();
                    tArgs.text = "资源不足！";
                    SendEvent("EB_NEWTips", tArgs);
                }
                else
                {
                    // Collects what is returned to the player's permanent stores for the result
                    // window. At the same time it builds one E_ReduceResource request that removes
                    // the carried amounts.
                    List<getArgs> backArgs = new List<getArgs>();
                    ReduceResourceArgs reResoureceArgs = new ReduceResourceArgs();
                    reResoureceArgs.id = -1;
                    reResoureceArgs.eventName = string.Empty;
                    reResoureceArgs.resNum = new Dictionary<string, int>();
                    windes window = new windes();
                    //资源列表
                    foreach (int _rid in Game.Instance.StaticData.ResourcesInfo.Keys)
                    {
                        // resId maps each resource name to two Saver keys. Index 0 is the bag
                        // amount and index 1 the map amount. Both are read, zeroed and added
                        // together here.
                        int bag = Saver.GetRes(Game.Instance.StaticData.resId[Game.Instance.StaticData.ResourcesInfo[_rid].englishName][0]);
                        if (bag != 0)
                        {
                            // The amounts are negated so that the E_ReduceResource request adds
                            // them instead of deducting them. id -1 and an empty eventName mean no
                            // reply event is named.
                            reResoureceArgs.resNum.Add(Game.Instance.StaticData.ResourcesInfo[_rid].englishName, (-1) * bag);
                            Saver.SetRes(Game.Instance.StaticData.resId[Game.Instance.StaticData.ResourcesInfo[_rid].englishName][0], 0);
                        }
                        int map = Saver.GetRes(Game.Instance.StaticData.resId[Game.Instance.StaticData.ResourcesInfo[_rid].englishName][1]);
                        if (map != 0)
                        {
                            // A resource that has both a bag and a map amount gets one combined
                            // entry. For example, bag 3 and map 2 give resNum -5 and a window
                            // entry of 5.
                            if (reResoureceArgs.resNum.ContainsKey(Game.Instance.StaticData.ResourcesInfo[_rid].englishName))
                                reResoureceArgs.resNum[Game.Instance.StaticData.ResourcesInfo[_rid].englishName] += (-1) * map;
                            else
                                reResoureceArgs.resNum.Add(Game.Instance.StaticData.ResourcesInfo[_rid].englishName, (-1) * map);
                            Saver.SetRes(Game.Instance.StaticData.resId[Game.Instance.StaticData.ResourcesInfo[_rid].englishName][1], 0);
                        }
                        // Only positive totals appear in the result window, with kind 1 and the
                        // resource id.
                        if (bag + map > 0)
                        {
                            getArgs args = new getArgs();
                            args.kind = 1;
                            args.kindId = _rid;
                            args.num = bag + map;
                            backArgs.Add(args);
                        }
                    }
                    // Sent once, after all resources have been gathered into a single request.
                    SendEvent("E_ReduceResource", reResoureceArgs);
                    //装备列表
                    foreach (int _eid in Game.Instance.Create.SQLequipment.Keys)
                    {
                        // For equipment, both MapNum and MapDNum are folded into num in the
                        // database and reset to 0, then listed with kind 8.
                        int bag = Game.Instance.Create.SQLequipment[_eid].MapNum;
                        if (bag > 0)
                        {
                            Game.Instance.Create.ModifySQL("equipment", new string[] { "num", "MapNum" }, new string[] { (Game.Instance.Create.SQLequipment[_eid].num + bag) + string.Empty, 0 + string.Empty }, "ID", "=", _eid + string.Empty);
                        }
                        int map = Game.Instance.Create.SQLequipment[_eid].MapDNum;
                        if (map > 0)
                        {
                            Game.Instance.Create.ModifySQL("equipment", new string[] { "num", "MapDNum" }, new string[] { (Game.Instance.Create.SQLequipment[_eid].num + map) + string.Empty, 0 + string.Empty }, "ID", "=", _eid + string.Empty);
                        }
                        if (bag + map > 0)
                        {
                            getArgs args = new getArgs();
                            args.kind = 8;
                            args.kindId = _eid;
                            args.num = bag + map;
                            backArgs.Add(args);
                        }
                    }
                    //卡牌碎片列表
                    for (int _h = 0; _h < Game.Instance.Create.SQLHeroesPieces.Count; _h++)
                    {
                        int bag = Game.Instance.Create.SQLHeroesPieces[_h].MapNum;
                        if (bag > 0)
                        {
                            // Hero pieces are indexed from 0 here but use database IDs from 1, so
                            // ID = _h + 1. The window entry keeps the 0-based index with kind 9.
                            Game.Instance.Create.ModifySQL("HeroesPieces", new string[] { "num", "MapNum" }, new string[] { (Game.Instance.Create.SQLHeroesPieces[_h].num + bag) + string.Empty, 0 + string.Empty }, "ID", "=", (_h + 1) + string.Empty);
                        }
                        int map = Game.Instance.Create.SQLHeroesPieces[_h].MapDNum;
                        if (map > 0)
                        {
                            Game.Instance.Create.ModifySQL("HeroesPieces", new string[] { "num", "MapDNum" }, new string[] { (Game.Instance.Create.SQLHeroesPieces[_h].num + map) + string.Empty, 0 + string.Empty }, "ID", "=", (_h + 1) + string.Empty);
                        }
                        if (bag + map > 0)
                        {
                            getArgs args = new getArgs();
                            args.kind = 9;
                            args.kindId = (_h);
                            args.num = bag + map;
                            backArgs.Add(args);
                        }
                    }
                    //0-9必得卡牌碎片列表
                    for (int _i = 0; _i < Game.Instance.Create.SQLSureHeroesPieces.Count; _i++)
                    {
                        // Same folding for the second hero piece table, listed with kind 10 and
                        // its 0-based index.
                        int bag = Game.Instance.Create.SQLSureHeroesPieces[_i].MapNum;
                        if (bag > 0)
                        {
                            Game.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "num", "MapNum" }, new string[] { (Game.Instance.Create.SQLSureHeroesPieces[_i].num + bag) + string.Empty, 0 + string.Empty }, "ID", "=", (_i + 1) + string.Empty);
                        }
                        int map = Game.Instance.Create.SQLSureHeroesPieces[_i].MapDNum;
                        if (map > 0)
                        {
                            Game.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "num", "MapDNum" }, new string[] { (Game.Instance.Create.SQLSureHeroesPieces[_i].num + map) + string.Empty, 0 + string.Empty }, "ID", "=", (_i + 1) + string.Empty);
                        }
                        if (bag + map > 0)
                        {
                            getArgs args = new getArgs();
                            args.kind = 10;
                            args.kindId = (_i + 0);
                            args.num = bag + map;
                            backArgs.Add(args);
                        }
                    }
                    // Forgets the monsters and map objects recorded for this run, so that they are
                    // not carried into the saved state.
                    if (m_player != null)
                    {
                        //清空记录的在整局游戏结束之前的所有怪物
                        m_player.monsters.Clear();
                        //清空所有在整局游戏结束之前的地图物体
                        m_player.mapObjs.Clear();
                    }
                    //保存改变后的地图数据
                    isSaveMap = true;
                    // isSaveMap is set first, so OnDestroy skips its own save. The XML goes to the
                    // same PlayerPrefs key OnDestroy uses.
                    AutoTileMap.Instance.SaveMap();
                    PlayerPrefs.SetString("SaveMap_" + Saver.Checkpoint + "data", AutoTileMap.Instance.MapData.Data.GetXmlString());
                    //发送获取界面的event
                    window.list = backArgs;
                    // isWin 0 marks a paid return. EB_Back sends 1.
                    window.isWin = 0;
                    SendEvent("E_GetWindow", window);
                }
                break;
            // Same structure as EB_BackByBring, with two differences. Only the map-side amounts
            // (resId index 1, MapDNum) are credited and listed, while bag-side amounts (index 0,
            // MapNum) are set to 0 without being credited.
            case "EB_Back":
            {
                //返回结算，先加载所有可加的资源，加完后返回结算
                List<getArgs> backArgs = new List<getArgs>();
                ReduceResourceArgs reResoureceArgs = new ReduceResourceArgs();
                reResoureceArgs.id = -1;
                reResoureceArgs.eventName = string.Empty;
                reResoureceArgs.resNum = new Dictionary<string, int>();
                //资源列表
                foreach (int _rid2 in Game.Instance.StaticData.ResourcesInfo.Keys)
                {
                    int bag = Saver.GetRes(Game.Instance.StaticData.resId[Game.Instance.StaticData.ResourcesInfo[_rid2].englishName][0]);
                    if (bag != 0)
                    {
                        // The bag amount is cleared but added neither to the request nor to the
                        // window.
                        Saver.SetRes(Game.Instance.StaticData.resId[Game.Instance.StaticData.ResourcesInfo[_rid2].englishName][0], 0);
                    }
                    int map = Saver.GetRes(Game.Instance.StaticData.resId[Game.Instance.StaticData.ResourcesInfo[_rid2].englishName][1]);
                    if (map != 0)
                    {
                        // Only the map amount, negated, goes into the request. With map 4 the
                        // request holds -4 and the window lists 4.
                        reResoureceArgs.resNum.Add(Game.Instance.StaticData.ResourcesInfo[_rid2].englishName, (-1) * map);
                        Saver.SetRes(Game.Instance.StaticData.resId[Game.Instance.StaticData.ResourcesInfo[_rid2].englishName][1], 0);
                    }

                    if (map > 0)
                    {
                        getArgs args = new getArgs();
                        args.kind = 1;
                        args.kindId = _rid2;
                        args.num = map;
                        backArgs.Add(args);
                    }
                }
                SendEvent("E_ReduceResource", reResoureceArgs);
                //装备列表
                foreach (int _eid in Game.Instance.Create.SQLequipment.Keys)
                {
                    int bag = Game.Instance.Create.SQLequipment[_eid].MapNum;
                    if (bag > 0)
                    {
                        // Only MapNum is reset here. num is left unchanged.
                        Game.Instance.Create.ModifySQL("equipment", new string[] { "MapNum" }, new string[] { 0 + string.Empty }, "ID", "=", _eid + string.Empty);

                    }
                    int map = Game.Instance.Create.SQLequipment[_eid].MapDNum;
                    if (map > 0)
                    {
                        Game.Instance.Create.ModifySQL("equipment", new string[] { "num", "MapDNum" }, new string[] { (Game.Instance.Create.SQLequipment[_eid].num + map) + string.Empty, 0 + string.Empty }, "ID", "=", _eid + string.Empty);
                    }
                    if (map > 0)
                    {
                        getArgs args = new getArgs();
                        args.kind = 8;
                        args.kindId = _eid;
                        args.num = map;
                        backArgs.Add(args);
                    }
                }
                //卡牌碎片列表
                for (int _h = 0; _h < Game.Instance.Create.SQLHeroesPieces.Count; _h++)
                {
                    int bag = Game.Instance.Create.SQLHeroesPieces[_h].MapNum;
                    if (bag > 0)
                    {
                        // As with equipment, the bag count is zeroed without being added to num.
                        Game.Instance.Create.ModifySQL("HeroesPieces", new string[] { "MapNum" }, new string[] { 0 + string.Empty }, "ID", "=", (_h + 1) + string.Empty);

                    }
                    int map = Game.Instance.Create.SQLHeroesPieces[_h].MapDNum;
                    if (map > 0)
                    {
                        Game.Instance.Create.ModifySQL("HeroesPieces", new string[] { "num", "MapDNum" }, new string[] { (Game.Instance.Create.SQLHeroesPieces[_h].num + map) + string.Empty, 0 + string.Empty }, "ID", "=", (_h + 1) + string.Empty);
                    }
                    if (map > 0)
                    {
                        getArgs args = new getArgs();
                        args.kind = 9;
                        args.kindId = (_h);
                        args.num = map;
                        backArgs.Add(args);
                    }
                }
                //0-9必得卡牌碎片列表
                for (int _i = 0; _i < Game.Instance.Create.SQLSureHeroesPieces.Count; _i++)
                {
                    int bag = Game.Instance.Create.SQLSureHeroesPieces[_i].MapNum;
                    if (bag > 0)
                    {
                        Game.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "MapNum" }, new string[] { 0 + string.Empty }, "ID", "=", (_i + 1) + string.Empty);

                    }
                    int map = Game.Instance.Create.SQLSureHeroesPieces[_i].MapDNum;
                    if (map > 0)
                    {
                        Game.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "num", "MapDNum" }, new string[] { (Game.Instance.Create.SQLSureHeroesPieces[_i].num + map) + string.Empty, 0 + string.Empty }, "ID", "=", (_i + 1) + string.Empty);
                    }
                    if (map > 0)
                    {
                        getArgs args = new getArgs();
                        args.kind = 10;
                        args.kindId = (_i + 0);
                        args.num = map;
                        backArgs.Add(args);
                    }
                }
                if (m_player != null)
                {
                    //清空记录的在整局游戏结束之前的所有怪物
                    m_player.monsters.Clear();
                    //清空所有在整局游戏结束之前的地图物体
                    m_player.mapObjs.Clear();
                }
                //发送获取界面的event
                windes window = new windes();
                window.list = backArgs;
                // Unlike the paid return, the window is sent before the map is saved.
                window.isWin = 1;
                SendEvent("E_GetWindow", window);
                //保存改变后的地图数据
                isSaveMap = true;
                AutoTileMap.Instance.SaveMap();
                PlayerPrefs.SetString("SaveMap_" + Saver.Checkpoint + "data", AutoTileMap.Instance.MapData.Data.GetXmlString());
                break;
            }
            #endregion
            case "E_reduceMp":
                if (m_player == null)
                {
                    // Caches the player before PhysicalProgress, which calls m_player.reduceMp at
                    // its end.
                    m_player = GameObject.FindGameObjectWithTag("Player").GetComponent<player>();
                }
                PhysicalProgress((float)data);
                break;
            case "E_updateLocal":
                int[] local = (int[])data;
                // Shows the level name followed by the player's tile coordinates.
                mapName.text = m_name + "(" + local[0] + "," + local[1] + ")";
                // During the beginner guide, reaching tile (19, 10) moves the guide to its next
                // step.
                if (local[0] == 19 && local[1] == 10 && PlayerPrefs.GetString("BeginnerGuide") == "true")
                {
                    SendEvent("E_NextGuide");
                }
                break;
            case "EB_SearchAwardOK":
                // Repeats of the current state are ignored, so the hand is not rebuilt and the
                // particles do not restart on every progress update.
                if (isSame == (int)data) return;
                isSame = (int)data;
                //箱子的表现形式
                if (isSame == 2)
                {
                    // State 2 (idle) stops the box animation and every child particle system, and
                    // removes the hand.
                    searchBox.GetComponent<Animator>().enabled = false;
                    var emitters = searchBox.GetComponentsInChildren<ParticleSystem>();
                    for (int i = 0; i < emitters.Length; i++)
                    {
                        emitters[i].Stop();
                    }
                    if (Hand != null) Destroy(Hand);
                }
                else
                {
                    // Any other state turns the box animation and particles on and spawns a fresh
                    // hand.
                    searchBox.GetComponent<Animator>().enabled = true;
                    var emitters = searchBox.GetComponentsInChildren<ParticleSystem>();
                    for (int i = 0; i < emitters.Length; i++)
                    {
                        emitters[i].Play();
                    }
                    if (Hand != null) Destroy(Hand);
                    Hand = Instantiate(tx_Hand);
                    Hand.transform.SetParent(searchBox.transform.parent);
                    Hand.transform.localPosition = Vector2.zero;
                    // The hand is flipped horizontally and scaled to half size.
                    Hand.transform.localScale = new Vector3(-Hand.transform.localScale.x / 2, Hand.transform.localScale.y / 2);
                    Hand.transform.GetComponent<SkeletonAnimation>().AnimationName = "finger_animationUp";

                    // The box guide runs only once: it needs BegineClose to be anything other than
                    // "true" and Box to be 0, and it sets Box to 1 right after.
                    if (PlayerPrefs.GetString("BegineClose") != "true" && PlayerPrefs.GetInt("Box") == 0)
                    {
                        MVC.SendEvent("E_BeginnerGuide", "ClickBack116");
                        PlayerPrefs.SetString("BeginnerGuide", "true");
                        PlayerPrefs.SetInt("Box", 1);
                    }

                }
                break;
        }
    }

    private void Update()
    {
        //不知道为什么增加了条件判断，手机版还是经常出现imgRoad线条没有消除。
        bool mo = Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended);
        if (mo)
        {
            // Stops the coroutine started under the name CountLine, if any, and tells listeners to
            // clear the drawn line.
            StopCoroutine("CountLine");
            MVC.SendEvent("E_GameLineClear");
        }

    }

    public void PlayMusic()
    {
        // Chooses the background track index and the ambient sound from the checkpoint key.
        // Checkpoints "1" and "c" share track 2, and an unlisted key leaves the current audio
        // unchanged.
        switch (Saver.Checkpoint)
        {
            case "1":
                Singleton<Game>.Instance.Sound.FmodPlayBg(2);
                Singleton<Game>.Instance.Sound.PlayAmbintMusic(SoundKey.am_guchengyiji);
                break;
            case "2":
                Singleton<Game>.Instance.Sound.FmodPlayBg(3);
                Singleton<Game>.Instance.Sound.PlayAmbintMusic(SoundKey.am_huangwupingyuan);
                break;
            case "3":
                Singleton<Game>.Instance.Sound.FmodPlayBg(4);
                Singleton<Game>.Instance.Sound.PlayAmbintMusic(SoundKey.am_xibuhuangmo);
                break;
            case "4":
                Singleton<Game>.Instance.Sound.FmodPlayBg(5);
                Singleton<Game>.Instance.Sound.PlayAmbintMusic(SoundKey.am_zhigaobilei);
                break;
            case "5":
                Singleton<Game>.Instance.Sound.FmodPlayBg(6);
                Singleton<Game>.Instance.Sound.PlayAmbintMusic(SoundKey.am_youyingzhidi);
                break;
            case "a":
                Singleton<Game>.Instance.Sound.FmodPlayBg(7);
                Singleton<Game>.Instance.Sound.PlayAmbintMusic(SoundKey.am_shenyuanliexi);
                break;
            case "b":
                Singleton<Game>.Instance.Sound.FmodPlayBg(8);
                Singleton<Game>.Instance.Sound.PlayAmbintMusic(SoundKey.am_maigushamo);
                break;
            case "c":
                Singleton<Game>.Instance.Sound.FmodPlayBg(2);
                Singleton<Game>.Instance.Sound.PlayAmbintMusic(SoundKey.am_gankuxiaojing);
                break;
            case "d":
                Singleton<Game>.Instance.Sound.FmodPlayBg(9);
                Singleton<Game>.Instance.Sound.PlayAmbintMusic(SoundKey.am_anyingchaoxue);
                break;
            case "maze":
                Singleton<Game>.Instance.Sound.FmodPlayBg(10);
                Singleton<Game>.Instance.Sound.PlayAmbintMusic(SoundKey.am_wujinmigong);
                break;
            default:
                break;
        }
    }

    System.Collections.IEnumerator StartPlayerMove()
    {
        // After one second, lets the player move again.
        yield return new WaitForSeconds(1f);
        GameObject.FindGameObjectWithTag("Player").GetComponent<player>().IsMove = true;
        StopCoroutine(StartPlayerMove());
    }
}
#endregion
