/*
 * Drives a loading screen that stays alive across scene loads. At startup it fades a logo and
 * registers shared singletons on Game.Instance. On each scene change it runs an asynchronous scene
 * load, then instantiates the scene's panels, and every step advances one shared percentage
 * counter. An E_OpenLoading event starts the sequence: non-additive loads pass through scene 4
 * first, then loadSceneInit sizes the scene-load span so that the steps InitPrefab adds after
 * E_OpenLoadingAdd land exactly on 100. Reaching 100 in InitPrefab triggers the post-load work:
 * day counting in PlayerPrefs, the opening animation, beginner-guide panels and an optional rating
 * prompt.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;


/// <summary>
/// A View that handles the three events named in RegisterEvents. All progress drawing goes through
/// loadingNum and loadingBar, with fillAmount always set to displayProgress divided by 100.
/// </summary>
public class UILoading : View
{

    #region 所有游戏对象的集合
    public static List<GameObject> LoadGameObject = new List<GameObject>();
    #endregion



    public Image loadingBar;                            //加载的条
    public Text loadingNum;                             //加载的百分比
    public Transform jalvanexLogo;
    public GameObject goBack;
    /// <summary>
    /// Set to false only while Start or OnApplicationPause last found no network. It is the gate
    /// for the retry in OnApplicationPause.
    /// </summary>
    private bool IsNetWork = true;
    public Text txt_Tips;
    /// <summary>
    /// Alpha of the logo image, counted down from 1 by logo(). It is never reset, so a second
    /// logo() run after it reaches 0 skips the fade and hides the logo at once.
    /// </summary>
    private float al = 1f;
    public GameObject loadingBg;
    /// <summary>
    /// Handle of the scene load in progress, assigned by loadSceneInit or the E_OpenLoading
    /// handler. loadScene and gotoEmpty poll it, so it must be assigned before either coroutine
    /// starts.
    /// </summary>
    private AsyncOperation async;                       //异步对象
    /// <summary>
    /// Percentage shown on the bar, 0 to 100, shared by loadGameInstance, loadScene and InitPrefab,
    /// which all add to it. InitPrefab's post-load block runs only when it equals exactly 100.
    /// </summary>
    private int displayProgress;                        //界面的进度
    /// <summary>
    /// Width of the bar span reserved for the scene load itself. loadSceneInit computes it as
    /// whatever InitPrefab's steps leave over below 100.
    /// </summary>
    private int loadSceneProgress;
    public GameObject openingAnimation;
    /// <summary>
    /// Instance of openingAnimation, kept so that E_CloseOpenAnim can destroy it.
    /// </summary>
    GameObject OA;


    public void Awake()
    {
        // Keeps this loader alive when a scene is loaded in Single mode, including the detour
        // through scene 4. Without it, the running coroutines and the event registration would be
        // lost mid-load.
        DontDestroyOnLoad(this);       
        
    }

   
    public override string Name
    {
        get
        {
            return "V_UILoading";
        }
    }

    void Start()
    {
        // With no network, only the back panel is shown and no loading starts. OnApplicationPause
        // retries later.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            goBack.SetActive(true);
            IsNetWork = false;
        }
        else
        {
            goBack.SetActive(false);

            // Both coroutines run side by side: the logo fade keeps its own timer while
            // registration advances the bar.
            StartCoroutine(logo());
            StartCoroutine(loadGameInstance());
        }

    }


    public void Quit()
    {
        Game.Instance.lorrofenUtil.OpenNetWork();

    }


    /// <summary>
    /// Unity calls this on both pause and resume. The body runs only after an earlier offline
    /// check, so a pause cycle with a working network leaves loading alone. Once a connection is
    /// found, it restarts the same two coroutines as Start, asks Game to load scene 1, and clears
    /// the offline flag so this does not repeat.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (!IsNetWork)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                goBack.SetActive(true);
                IsNetWork = false;
            }
            else
            {
                goBack.SetActive(false);

                StartCoroutine(logo());
                StartCoroutine(loadGameInstance());
                Game.Instance.LoadScene(1);
                IsNetWork = true;
            }
        }
    }


    //开屏提示ID
    private int TipsId()
    {
        // Random.Range with int arguments excludes its upper bound, so n falls in 1..Count; a
        // Count of 8 gives 1 to 8. TipsInfo is therefore read with keys or indices starting at 1,
        // and a Count of 0 still yields 1.
        int n = UnityEngine.Random.Range(1, Game.Instance.StaticData.TipsInfo.Count + 1);
        return n;

    }

    IEnumerator logo()
    {
        // A real-time wait, so the 3 seconds pass even when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(3f);
        while (al > 0)
        {
            // Alpha drops by each frame's delta time, so the fade from 1 to 0 takes about one
            // second of scaled time before the logo object is hidden.
            al -= Time.deltaTime * 1;
            jalvanexLogo.GetComponent<Image>().color = new Color(255, 255, 255, al);
            yield return new WaitForEndOfFrame();

        }
        jalvanexLogo.gameObject.SetActive(false);
    }
    //加载游戏实例
    private IEnumerator loadGameInstance()
    {
        //注册对象池
        Game.Instance.ObjectPool = ObjectPool.Instance;
        // Each of the six registrations here is followed by a one-frame wait and a 1-point bar
        // step, so this coroutine adds exactly 6 to displayProgress. loadSceneInit later replaces
        // displayProgress with the value carried in SceneArgs.
        yield return new WaitForEndOfFrame();
        displayProgress++;
        loadingNum.text = displayProgress + "%";
        loadingBar.fillAmount = displayProgress / 100f;
        //注册音效
        Game.Instance.Sound = Sound.Instance;
        yield return new WaitForEndOfFrame();
        displayProgress++;
        loadingNum.text = displayProgress + "%";
        loadingBar.fillAmount = displayProgress / 100f;
        //注册数据
        Game.Instance.StaticData = StaticData.Instance;
        yield return new WaitForEndOfFrame();
        displayProgress++;
        loadingNum.text = displayProgress + "%";
        loadingBar.fillAmount = displayProgress / 100f;
        //注册工厂
        Game.Instance.Create = Create.Instance;
        yield return new WaitForEndOfFrame();
        displayProgress++;
        loadingNum.text = displayProgress + "%";
        loadingBar.fillAmount = displayProgress / 100f;
        Game.Instance.ResourcesTime = ResourcesTime.Instance;
        yield return new WaitForEndOfFrame();
        displayProgress++;
        loadingNum.text = displayProgress + "%";
        loadingBar.fillAmount = displayProgress / 100f;
        Game.Instance.Atlas = Atlas.Instance;
        yield return new WaitForEndOfFrame();
        displayProgress++;
        loadingNum.text = displayProgress + "%";
        loadingBar.fillAmount = displayProgress / 100f;
    }

    //设置游戏初始化加载
    private IEnumerator loadScene()
    {
        // Animates the bar through the scene-load span while the new scene is held back, then lets
        // it activate. The bar moves in whole points, one point per frame.
        int toProgress = 0;
        // With activation disabled, Unity stops the load at progress 0.9 until this flag becomes
        // true. This keeps the new scene hidden while the bar is still filling.
        async.allowSceneActivation = false;
        // Polls frame by frame until the load reaches its hold point at 0.9.
        while (async.progress < 0.9f)
        {
            toProgress = (int)async.progress * loadSceneProgress;
            while (displayProgress < toProgress)
            {
                displayProgress += 1;
                loadingNum.text = displayProgress + "%";
                loadingBar.fillAmount = displayProgress / 100f;
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForEndOfFrame();
        }
        // loadSceneProgress is the remaining span, not an absolute value, so it is added to the
        // starting displayProgress to give the target.
        toProgress = displayProgress + loadSceneProgress;

        // A random tip appears once the scene data has loaded and stays up while the bar fills the
        // rest of its span.
        txt_Tips.text = "提示:" + Game.Instance.StaticData.TipsInfo[TipsId()].tipsInfo;
        while (displayProgress < toProgress)
        {
            displayProgress += 1;
            loadingNum.text = displayProgress + "%";
            loadingBar.fillAmount = displayProgress / 100f;
            yield return new WaitForEndOfFrame();
        }
        async.allowSceneActivation = true;
        // Reaching 100 here means loadSceneInit reserved no InitPrefab steps, with num 0, for
        // example for a scene index other than 1, 2 or 3. In that case the loader hides itself
        // right away; otherwise InitPrefab supplies the remaining points.
        if (displayProgress == 100)
        {
            gameObject.SetActive(false);
        }
    }

    //初始化加载数据
    private IEnumerator InitPrefab(int sceneIndex)
    {
        // Waits one frame, then unloads unused assets and runs a garbage collection before any of
        // the scene's panels are instantiated.
        yield return new WaitForEndOfFrame();
        Resources.UnloadUnusedAssets();
        GC.Collect();
        // sceneIndex 1, 2 and 3 select the RunPanel, FightPanel and MapPanel tables. Each entry is
        // a string array read as [0] parent tag, [1] object name, [2] Resources path. Every entry
        // and every later step adds 1 to displayProgress, and these counts must match num in
        // loadSceneInit or the check for 100 below never passes.
        switch (sceneIndex)
        {
            case 1:

                foreach (var itemAle in PanelLoading.RunPanel.Keys)
                {

                    // Resources.Load returns null for a path with no asset, and Instantiate then
                    // throws and ends the coroutine. The tag lookup likewise needs an active
                    // object carrying that tag in the loaded scene, or .transform throws.
                    GameObject prefab = Instantiate(Resources.Load<GameObject>(PanelLoading.RunPanel[itemAle][2])) as GameObject;
                    prefab.name = PanelLoading.RunPanel[itemAle][1];
                    prefab.transform.SetParent(GameObject.FindGameObjectWithTag(PanelLoading.RunPanel[itemAle][0]).transform);

                    // Scale and position are reset after reparenting so that each panel sits at
                    // its parent's origin at unit scale.
                    prefab.transform.localScale = Vector2.one;
                    prefab.transform.localPosition = Vector3.zero;

                    if (PanelLoading.RunPanel[itemAle][1] == "BeginnerGuide")
                    {
                        // Zero offsets stretch the guide overlay to match its parent's anchor
                        // rectangle.
                        prefab.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                        prefab.GetComponent<RectTransform>().offsetMin = Vector2.zero;
                    }
                    if (PanelLoading.RunPanel[itemAle][1] == "Leader")
                    {                        
                    }

                    // In the run scene only these two panels start visible. All others are created
                    // hidden.
                    if (PanelLoading.RunPanel[itemAle][1] == "Notification" || PanelLoading.RunPanel[itemAle][1] == "UIAllTopBar")
                    {
                        prefab.SetActive(true);
                    }
                    else
                    {
                        prefab.SetActive(false);
                    }

                    // Every View component on the panel is registered with MVC, including those on
                    // panels that start hidden.
                    Component[] viewAry = prefab.GetComponents(typeof(View));

                    foreach (View viewItem in viewAry)
                    {
                        MVC.RegisterView(viewItem);
                    }
                    yield return new WaitForEndOfFrame();
                    displayProgress += 1;
                    loadingNum.text = displayProgress + "%";
                    loadingBar.fillAmount = displayProgress / 100f;
                }

                // The eleven cache steps from here on make up the +11 that loadSceneInit adds to
                // RunPanel.Count for scene 1. The first step covers two caches, with UIComItem
                // given 50 where every other cache is given 1.
                Game.Instance.cacheUtil.InitCache(PrefabsKey.UIComItem, 50);
                Game.Instance.cacheUtil.InitCache(PrefabsKey.UIPublic, 1);
                yield return new WaitForEndOfFrame();
                displayProgress++;
                loadingNum.text = displayProgress + "%";
                loadingBar.fillAmount = displayProgress / 100f;

                Game.Instance.cacheUtil.InitCache(PrefabsKey.UIHeroPage, 1);
                yield return new WaitForEndOfFrame();
                displayProgress++;
                loadingNum.text = displayProgress + "%";
                loadingBar.fillAmount = displayProgress / 100f;

                Game.Instance.cacheUtil.InitCache(PrefabsKey.UIHeroDes, 1);
                yield return new WaitForEndOfFrame();
                displayProgress++;
                loadingNum.text = displayProgress + "%";
                loadingBar.fillAmount = displayProgress / 100f;

                Game.Instance.cacheUtil.InitCache(PrefabsKey.UIMap, 1);
                yield return new WaitForEndOfFrame();
                displayProgress++;
                loadingNum.text = displayProgress + "%";
                loadingBar.fillAmount = displayProgress / 100f;

                Game.Instance.cacheUtil.InitCache(PrefabsKey.UIMapHero, 1);
                yield return new WaitForEndOfFrame();
                displayProgress++;
                loadingNum.text = displayProgress + "%";
                loadingBar.fillAmount = displayProgress / 100f;

                Game.Instance.cacheUtil.InitCache(PrefabsKey.UIOffic, 1);
                yield return new WaitForEndOfFrame();
                displayProgress++;
                loadingNum.text = displayProgress + "%";
                loadingBar.fillAmount = displayProgress / 100f;

                Game.Instance.cacheUtil.InitCache(PrefabsKey.UIHeroDestroy, 1);
                yield return new WaitForEndOfFrame();
                displayProgress++;
                loadingNum.text = displayProgress + "%";
                loadingBar.fillAmount = displayProgress / 100f;

                Game.Instance.cacheUtil.InitCache(PrefabsKey.UITerritory, 1);
                yield return new WaitForEndOfFrame();
                displayProgress++;
                loadingNum.text = displayProgress + "%";
                loadingBar.fillAmount = displayProgress / 100f;

                Game.Instance.cacheUtil.InitCache(PrefabsKey.UIShop, 1);
                yield return new WaitForEndOfFrame();
                displayProgress++;
                loadingNum.text = displayProgress + "%";
                loadingBar.fillAmount = displayProgress / 100f;

                Game.Instance.cacheUtil.InitCache(PrefabsKey.UIRenWu, 1);
                yield return new WaitForEndOfFrame();
                displayProgress++;
                loadingNum.text = displayProgress + "%";
                loadingBar.fillAmount = displayProgress / 100f;

                Game.Instance.cacheUtil.InitCache(PrefabsKey.UIChengjiu, 1);
                yield return new WaitForEndOfFrame();
                displayProgress++;
                loadingNum.text = displayProgress + "%";
                loadingBar.fillAmount = displayProgress / 100f;

                break;
            case 2:

                foreach (var itemAle in PanelLoading.FightPanel.Keys)
                {

                    GameObject prefab = Instantiate(Resources.Load<GameObject>(PanelLoading.FightPanel[itemAle][2])) as GameObject;
                    prefab.name = PanelLoading.FightPanel[itemAle][1];
                    // Fight and map entries with a null parent tag are not reparented and stay at
                    // the scene root.
                    if (PanelLoading.FightPanel[itemAle][0] != null)
                    {

                        prefab.transform.SetParent(GameObject.FindGameObjectWithTag(PanelLoading.FightPanel[itemAle][0]).transform);
                    }
                    prefab.transform.localScale = Vector2.one;
                    prefab.transform.localPosition = Vector3.zero;
                    // Of the fight panels, only UIFight, ItemManager and Notification start
                    // visible.
                    if (PanelLoading.FightPanel[itemAle][1] == "UIFight" || PanelLoading.FightPanel[itemAle][1] == "ItemManager" || PanelLoading.FightPanel[itemAle][1] == "Notification")
                    {
                        prefab.SetActive(true);
                    }
                    else
                    {
                        prefab.SetActive(false);
                    }

                    Component[] viewAry = prefab.GetComponents(typeof(View));

                    foreach (View viewItem in viewAry)
                    {
                        MVC.RegisterView(viewItem);
                    }

                    yield return new WaitForEndOfFrame();
                    displayProgress += 1;
                    loadingNum.text = displayProgress + "%";
                    loadingBar.fillAmount = displayProgress / 100f;
                }
                yield return new WaitForEndOfFrame();
                // Sent only after every fight panel exists and its views are registered, one frame
                // after the last panel step.
                SendEvent("E_StartFightInit");

                break;
            case 3:

                foreach (var itemAle in PanelLoading.MapPanel.Keys)
                {

                    GameObject prefab = null;
                    prefab = Instantiate(Resources.Load<GameObject>(PanelLoading.MapPanel[itemAle][2])) as GameObject;
                    prefab.name = PanelLoading.MapPanel[itemAle][1];
                    if (PanelLoading.MapPanel[itemAle][0] != null)
                    {

                        prefab.transform.SetParent(GameObject.FindGameObjectWithTag(PanelLoading.MapPanel[itemAle][0]).transform);
                    }
                    prefab.transform.localScale = Vector2.one;
                    prefab.transform.localPosition = Vector3.zero;

                    if (PanelLoading.MapPanel[itemAle][1] == "BeginnerGuide")
                    {
                        prefab.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                        prefab.GetComponent<RectTransform>().offsetMin = Vector2.zero;
                    }

                    // Map panels named here start visible; every other map panel is created
                    // hidden.
                    if (PanelLoading.MapPanel[itemAle][1] == "AutoTileMap" || PanelLoading.MapPanel[itemAle][1] == "UIAllTopBar" || PanelLoading.MapPanel[itemAle][1] == "UIMapBotton" || PanelLoading.MapPanel[itemAle][1] == "FightDesPanel" || PanelLoading.MapPanel[itemAle][1] == "ItemManager" || PanelLoading.MapPanel[itemAle][1] == "Notification"|| PanelLoading.MapPanel[itemAle][1] == "TaskLine")
                    {
                        prefab.SetActive(true);
                    }
                    else
                    {
                        prefab.SetActive(false);
                    }

                    if (PanelLoading.MapPanel[itemAle][1] == "TaskLine")
                    {
                        // TaskLine is placed at a fixed anchored position of 250, 180, marked with
                        // comeIn 1, and has Btn1 disabled as it is created on the map.
                        prefab.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(250, 180);
                        prefab.GetComponent<TaskLine>().comeIn = 1;
                        prefab.GetComponent<TaskLine>().Btn1.enabled = false;
                    }
                    if (PanelLoading.MapPanel[itemAle][1] == "c")
                    {
                        int num = Util.Adapt();
                        prefab.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                        prefab.GetComponent<RectTransform>().offsetMin = Vector2.zero;
                    }

                    // UIAllTopBar is the only map panel whose View components are not registered
                    // here; instead it gets isMap set to 1 further down.
                    if (PanelLoading.MapPanel[itemAle][1] != "UIAllTopBar")
                    {

                        Component[] viewAry = prefab.GetComponents(typeof(View));

                        foreach (View viewItem in viewAry)
                        {
                            MVC.RegisterView(viewItem);
                        }
                    }
                    if (PanelLoading.MapPanel[itemAle][1] == "UITreatment")
                    {
                        // On UITreatment, an offsetMax of 10 and an offsetMin of -10 widen it by
                        // 10 units past its anchors on each horizontal side.
                        prefab.GetComponent<RectTransform>().offsetMax = new Vector2(10, 0);
                        prefab.GetComponent<RectTransform>().offsetMin = new Vector2(-10, 0);
                    }
                    if (PanelLoading.MapPanel[itemAle][1] == "BeginnerGuide")
                    {
                        int num = Util.Adapt();
                        prefab.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                        prefab.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                    }
                    if (PanelLoading.MapPanel[itemAle][1] == "UIAllTopBar")
                    {
                        prefab.transform.GetComponent<UIAllTopBar>().isMap = 1;
                    }
                    //加载地图
                    if (PanelLoading.MapPanel[itemAle][1] == "AutoTileMap")
                    {
                        // Map settings are requested as soon as the AutoTileMap object exists,
                        // before the frame wait and bar step.
                        SendEvent("E_mapSetting");
                    }

                    yield return new WaitForEndOfFrame();
                    displayProgress += 1;
                    loadingNum.text = displayProgress + "%";
                    loadingBar.fillAmount = displayProgress / 100f;
                    yield return new WaitForEndOfFrame();

                    // AutoTileMap gets one extra step: LoadMapData plus a 1-point advance.
                    // Together with LoadMap and LoadMapSaveObj below, this forms the +3 that
                    // loadSceneInit adds to MapPanel.Count for scene 3.
                    if (PanelLoading.MapPanel[itemAle][1] == "AutoTileMap")
                    {
                        for (int i = 0; i < 1; i++)
                        {
                            switch(i)
                            {
                                case 0: SendEvent("LoadMapData");
                                    break;

                            }
                            yield return new WaitForEndOfFrame();
                            displayProgress += 1;
                            loadingNum.text = displayProgress + "%";
                            loadingBar.fillAmount = displayProgress / 100f;
                        }
                    }
                }

                //加载地图
                yield return new WaitForEndOfFrame();
                // LoadMap and LoadMapSaveObj are sent in this order, each followed by its own
                // 1-point step, after all map panels are in place.
                SendEvent("LoadMap");
                displayProgress += 1;
                loadingNum.text = displayProgress + "%";
                loadingBar.fillAmount = displayProgress / 100f;
                yield return new WaitForEndOfFrame();
                SendEvent("LoadMapSaveObj");
                yield return new WaitForEndOfFrame();
                displayProgress++;
                loadingNum.text = displayProgress + "%";
                loadingBar.fillAmount = displayProgress / 100f;
                break;

        }



        // Only the run that brings the bar to exactly 100 does the post-load work. A step count
        // that overshoots or falls short skips all of it, including clearing the tip text.
        if (displayProgress == 100)
        {

            txt_Tips.text = string.Empty;

            SendEvent("S_UpdateRes");

            // EnterNum 0 means no earlier entry is recorded, as on a fresh install or after
            // ClearData wiped PlayerPrefs. This branch seeds the next daily refresh time and
            // counts this entry as 1.
            if (PlayerPrefs.GetInt("EnterNum", 0) == 0)
            {
                long nowTimeStamp = Game.Instance.ResourcesTime.GameResourcesTime;
                //nowTimeStamp-开始时间戳=差距时间戳
                //差距/一天=ceil(第几天)
                //开始时间戳+一天*第几天=固定绝对刷新时间戳
                long daTime = nowTimeStamp - Consts.initialTime;
                long day = daTime / 86400;
                // Rounds up to the next whole-day boundary counted from Consts.initialTime.
                // Example: initialTime T and now T+200000 give daTime 200000, day 2, and a refresh
                // at T+259200.
                long undateTime = Consts.initialTime + 86400 * (day + 1);
                PlayerPrefs.SetString("FixedUndateTime", undateTime.ToString());
                PlayerPrefs.SetInt("EnterNum", PlayerPrefs.GetInt("EnterNum", 0) + 1);

                // Stores a timer stamp under E_OnlineReward at this first entry.
                Saver.SetTimerStamp("E_OnlineReward");
                //计算开服签到第一次进入游戏天数
                OA = Instantiate<GameObject>(this.openingAnimation);
                OA.transform.SetParent(this.gameObject.transform);
                OA.transform.localPosition = Vector2.zero;
                OA.transform.localScale = Vector2.one;
            }
            else
            {
                long nowTimeStamp = Game.Instance.ResourcesTime.GameResourcesTime;
                // A stored refresh time that has passed means a day boundary was reached since the
                // last load. A missing value is read as 0, which any positive timestamp passes.
                if (nowTimeStamp >= long.Parse(PlayerPrefs.GetString("FixedUndateTime", "0")))
                {
                    //大于0则表示跨天
                    long resTime = nowTimeStamp - long.Parse(PlayerPrefs.GetString("FixedUndateTime"));
                    //计算跨几天
                    int dayNum = (int)Math.Ceiling(resTime / 24.0f / 3600.0f);
                    // Seconds past the boundary are rounded up to whole days, and the boundary
                    // moves forward that many days. Examples: 3600 past gives dayNum 1, boundary
                    // +86400 and EnterNum +1; 90000 past gives dayNum 2, boundary +172800 and
                    // EnterNum +2; exactly 0 past gives dayNum 0, leaving the boundary where it is
                    // while the else branch still adds 1.
                    long newUpdate = long.Parse(PlayerPrefs.GetString("FixedUndateTime")) + 86400 * dayNum;
                    PlayerPrefs.SetString("FixedUndateTime", newUpdate.ToString());
                    //如果跨天则天数加上跨的天数
                    if (dayNum >= 1)
                    {
                        PlayerPrefs.SetInt("EnterNum", PlayerPrefs.GetInt("EnterNum", 0) + dayNum);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("EnterNum", PlayerPrefs.GetInt("EnterNum", 0) + 1);
                    }
                }

                // Unless the stored value is close, the opening animation is shown and the
                // background stays until E_CloseOpenAnim. Otherwise the background is hidden at
                // once, and in scene 1 E_OpenLeader is sent.
                if (PlayerPrefs.GetString("openingAnimation") != "close")
                {
                    OA = Instantiate<GameObject>(this.openingAnimation);
                    OA.transform.SetParent(this.gameObject.transform);
                    OA.transform.localPosition = Vector2.zero;
                    OA.transform.localScale = Vector2.one;
                }
                else
                {
                    if (sceneIndex == 1)
                    {
                        SendEvent("E_OpenLeader");

                    }
                    loadingBg.SetActive(false);
                }

                // GuideId picks the current beginner-guide step from BeginGuideInfo and defaults
                // to 1.
                int j = PlayerPrefs.GetInt("GuideId", 1);
                if (sceneIndex == 1)
                {
                    // The guide is resumed only while BeginnerGuide is true and BegineClose is
                    // not.
                    if (PlayerPrefs.GetString("BeginnerGuide") == "true" && PlayerPrefs.GetString("BegineClose") != "true")
                    {
                       
                        string showUI = Game.Instance.StaticData.BeginGuideInfo[j].showUI;
                        string skip = Game.Instance.StaticData.BeginGuideInfo[j].skip;
                        int num = Util.Adapt();

                        // Only the exact pair showUI a with skip b avoids reopening a panel. That
                        // pair sets BeginReturn to 1 and stores a BeginnerGuide value other than
                        // true, so this branch does not run on the next load.
                        if (!showUI.Equals("a") || !skip.Equals("b"))
                        {
                            //完成返回场景，非完成退出
                            PlayerPrefs.SetInt("BeginReturn", 0);

                            // Each panel case follows one pattern. It loads the prefab through
                            // PrefabsKey, parents it under a tagged UI layer and resets scale and
                            // position. It then insets it horizontally by num from Util.Adapt on
                            // each side, sends the panel's own event, passes skip on with
                            // E_BeginnerGuide, and activates it if hidden.
                            switch (showUI)
                            {
                                case "Office":
                                    GameObject ose = PrefabsKey.Load(PrefabsKey.UIOffic);
                                    ose.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                                    ose.transform.localScale = Vector2.one;
                                    ose.transform.localPosition = Vector3.zero;
                                    ose.GetComponent<RectTransform>().offsetMax = new Vector2(-num , 0);
                                    ose.GetComponent<RectTransform>().offsetMin = new Vector2(num , 0);                                   
                                    SendEvent("E_UIOffice");
                                    SendEvent("E_BeginnerGuide", skip);
                                    if (!ose.activeSelf)
                                    {
                                        ose.SetActive(true);
                                    }
                                    break;
                                case "LingDi":
                                    GameObject lding = PrefabsKey.Load(PrefabsKey.UITerritory);
                                    lding.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                                    lding.transform.localScale = Vector2.one;
                                    lding.transform.localPosition = Vector3.zero;
                                    lding.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0);
                                    lding.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0);
                                    SendEvent("EB_Territory");
                                    SendEvent("E_BeginnerGuide", skip);
                                    if (!lding.activeSelf)
                                    {
                                        lding.SetActive(true);
                                    }
                                    break;
                                case "JiuGuan":

                                    GameObject pubjg = PrefabsKey.Load(PrefabsKey.UIPublic);
                                    // This panel goes under the UI layer rather than MidUI, as do
                                    // those in the GuanQia and Hero cases.
                                    pubjg.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
                                    pubjg.transform.localScale = Vector2.one;
                                    pubjg.transform.localPosition = Vector3.zero;
                                    pubjg.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0);
                                    pubjg.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0);
                                    SendEvent("E_UIPublic");
                                    SendEvent("E_BeginnerGuide", skip);
                                    if (!pubjg.activeSelf)
                                    {
                                        pubjg.SetActive(true);
                                    }
                                    break;
                                case "XueYuan":

                                    GameObject school = PrefabsKey.Load(PrefabsKey.UISchool);
                                    // This panel is parented under UITop, and E_CloseLeader is
                                    // sent before its own event.
                                    school.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
                                    school.transform.localScale = Vector2.one;
                                    school.transform.localPosition = Vector3.zero;                                   
                                    school.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0);
                                    school.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0);                                    
                                    SendEvent("E_CloseLeader");
                                    SendEvent("EB_Colleget");
                                    SendEvent("E_BeginnerGuide", skip);
                                    if (!school.activeSelf)
                                    {
                                        school.SetActive(true);
                                    }
                                    break;
                                case "Shichang":

                                    GameObject market = PrefabsKey.Load(PrefabsKey.UIBazaar);
                                    market.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                                    market.transform.localScale = Vector2.one;
                                    market.transform.localPosition = Vector3.zero;
                                    // A RectTransform is added when the prefab lacks one, because
                                    // the offsets set next need it.
                                    if (market.GetComponent<RectTransform>() == null)
                                    {
                                        market.AddComponent<RectTransform>();

                                    }
                                    market.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0);
                                    market.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0);
                                    
                                    SendEvent("E_UIShiChang");
                                    SendEvent("E_BeginnerGuide", skip);
                                    if (!market.activeSelf)
                                    {
                                        market.SetActive(true);
                                    }
                                    break;
                                case "JiangLi":

                                    GameObject daigoke = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
                                    GameObject myuselessos = PrefabsKey.Load(PrefabsKey.UIOnLineAward);
                                    // The online-award content is handed the dialog's Close
                                    // delegate and then shown inside a 590 by 380 alert window.
                                    myuselessos.GetComponent<UIOnLineAward>().Close = daigoke.GetComponent<UIAlertDialog>().Close;
                                    daigoke.GetComponent<UIAlertDialog>().ShowWindow(590, 380, "在线奖励", myuselessos);
                                    SendEvent("E_BeginnerGuide", skip);
                                    if (!daigoke.activeSelf)
                                    {
                                        daigoke.SetActive(true);
                                    }
                                    if (!myuselessos.activeSelf)
                                    {
                                        myuselessos.SetActive(true);
                                    }
                                    break;
                                case "GuanQia":
                                    SendEvent("E_CloseLeader");
                                    GameObject zc = PrefabsKey.Load(PrefabsKey.UIMap);
                                    zc.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
                                    zc.transform.localScale = Vector2.one;
                                    zc.transform.localPosition = Vector3.zero;
                                    zc.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0);
                                    zc.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0);
                                    
                                    SendEvent("EB_Map");
                                    SendEvent("E_BeginnerGuide", skip);
                                    if (!zc.activeSelf)
                                    {
                                        zc.SetActive(true);
                                    }
                                    break;
                                // Map, HeroGo and Close end the guide by setting BeginnerGuide to
                                // false, without opening a panel or sending E_BeginnerGuide.
                                case "Map":
                                    PlayerPrefs.SetString("BeginnerGuide", "false");
                                    break;
                                case "HeroGo":
                                    PlayerPrefs.SetString("BeginnerGuide", "false");
                                    break;
                                case "TieJiangPu":
                                    SendEvent("E_CloseLeader");
                                    GameObject Blacksmith = PrefabsKey.Load(PrefabsKey.UIBlacksmith);
                                    Blacksmith.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                                    Blacksmith.transform.localScale = Vector2.one;
                                    Blacksmith.transform.localPosition = Vector3.zero;

                                    Blacksmith.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0);
                                    Blacksmith.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0);

                                    SendEvent("EB_Blacksmith");
                                    SendEvent("E_BeginnerGuide", skip);
                                    if (!Blacksmith.activeSelf)
                                    {
                                        Blacksmith.SetActive(true);
                                    }
                                    break;
                                case "XunBaoChuan":
                                    SendEvent("E_CloseLeader");
                                    GameObject letus = PrefabsKey.Load(PrefabsKey.UITreasureShip);
                                    letus.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                                    letus.transform.localScale = Vector2.one;
                                    letus.transform.localPosition = Vector3.zero;

                                    letus.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0);
                                    letus.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0);

                                    SendEvent("E_UIXunBaoChuan");
                                    SendEvent("E_BeginnerGuide", skip);
                                    if (!letus.activeSelf)
                                    {
                                        letus.SetActive(true);
                                    }
                                    break;
                                case "JiTan":
                                    SendEvent("E_CloseLeader");
                                    GameObject daigodestroy = PrefabsKey.Load(PrefabsKey.UIHeroDestroy);
                                    daigodestroy.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                                    daigodestroy.transform.localScale = Vector2.one;
                                    daigodestroy.transform.localPosition = Vector3.zero;

                                    daigodestroy.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0);
                                    daigodestroy.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0);

                                    SendEvent("EB_HeroDestroy");
                                    SendEvent("E_BeginnerGuide", skip);
                                    if (!daigodestroy.activeSelf)
                                    {
                                        daigodestroy.SetActive(true);
                                    }
                                    break;
                                case "ShiLian":
                                    SendEvent("E_CloseLeader");
                                    GameObject superman = PrefabsKey.Load(PrefabsKey.UITrial);
                                    superman.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                                    superman.transform.localScale = Vector2.one;
                                    superman.transform.localPosition = Vector3.zero;

                                    superman.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0);
                                    superman.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0);
                                 
                                    SendEvent("EB_Trial");
                                    SendEvent("E_BeginnerGuide", skip);
                                    if (!superman.activeSelf)
                                    {
                                        superman.SetActive(true);
                                    }
                                    break;
                                case "XuYuanChi":
                                    GameObject wishing = PrefabsKey.Load(PrefabsKey.UILuckyRoll);
                                    wishing.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                                    wishing.transform.localScale = Vector2.one;
                                    wishing.transform.localPosition = Vector3.zero;

                                    wishing.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0);
                                    wishing.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0);

                                 
                                    SendEvent("E_UILuckyRoll");
                                    SendEvent("E_BeginnerGuide", skip);
                                    if (!wishing.activeSelf)
                                    {
                                        wishing.SetActive(true);
                                    }
                                    break;
                                case "Close":
                                    PlayerPrefs.SetString("BeginnerGuide", "false");
                                    break;
                                case "Hero":
                                    SendEvent("E_CloseLeader");
                                    GameObject heroPage = PrefabsKey.Load(PrefabsKey.UIHeroPage) as GameObject;
                                    
                                    heroPage.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
                                    heroPage.transform.localScale = Vector2.one;
                                    heroPage.transform.localPosition = Vector3.zero;

                                    heroPage.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0);
                                    heroPage.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0);

                                    SendEvent("EB_UIHeroReflash");
                                    SendEvent("E_BeginnerGuide", skip);
                                    if (!heroPage.activeSelf)
                                    {
                                        heroPage.SetActive(true);
                                    }
                                    break;
                                default:
                                    // Any other showUI value opens nothing and only forwards skip
                                    // to the guide.
                                    SendEvent("E_BeginnerGuide", skip);
                                    break;
                            }
                        }
                        else
                        {
                            PlayerPrefs.SetInt("BeginReturn", 1);

                            PlayerPrefs.SetString("BeginnerGuide", "fasle");
                        }



                    }
                    //是否显示评价
                    if (PlayerPrefs.GetString("BegineClose") != "true" && PlayerPrefs.GetInt("EvaluateOK") != 1 && PlayerPrefs.GetString("GuaiWu") == "true" && PlayerPrefs.GetInt("F_Hint") != 1)
                    {
                        // The rating prompt needs all of the following: the guide not closed, no
                        // EvaluateOK recorded, GuaiWu set to true, and no earlier hint.
                        // CheckMarket must also return true, and F_Hint 1 then stops the prompt
                        // from appearing on later loads.
                        if (Game.Instance.lorrofenUtil.CheckMarket())
                        {
                            Evaluate();
                            PlayerPrefs.SetInt("F_Hint", 1);
                        }
                    }


                }
                else if (PlayerPrefs.GetString("BegineClose") != "true")
                {
                     // Outside scene 1, two guide titles restart the guide. ClickBack63 moves on
                     // to ClickBack64, but only while GuaiWu is not true; ClickBack65 moves on to
                     // ClickBack66.
                     if (PlayerPrefs.GetString("GuaiWu") != "true" && Game.Instance.StaticData.BeginGuideInfo[j].title == "ClickBack63")
                     {
                         PlayerPrefs.SetString("BeginnerGuide", "true");
                         SendEvent("E_BeginnerGuide", "ClickBack64");
                     }
                     if (Game.Instance.StaticData.BeginGuideInfo[j].title == "ClickBack65")
                     {
                         PlayerPrefs.SetString("BeginnerGuide", "true");
                         SendEvent("E_BeginnerGuide", "ClickBack66");
                     }
                 }
              
          }
           

     }

        // A final frame wait; the coroutine ends here whether or not the bar reached 100.
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Opens the rating dialog. An alert dialog with its button disabled wraps the UIEvaluateAlert
    /// content, which is given the dialog's Close delegate, in a 600 by 800 window titled for the
    /// rating request.
    /// </summary>
    public void Evaluate()
    {
        GameObject dead = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject evaluate = PrefabsKey.Load(PrefabsKey.UIEvaluateAlert);
        dead.GetComponent<UIAlertDialog>().Btn.enabled = false;
        evaluate.GetComponent<UIEvaluateAlert>().Close = dead.GetComponent<UIAlertDialog>().Close;
        dead.GetComponent<UIAlertDialog>().ShowWindow(600, 800, "评价我们", evaluate);
        if (!evaluate.activeSelf)
        {
            evaluate.SetActive(true);
        }
        if (!evaluate.activeSelf)
        {
            evaluate.SetActive(true);
        }
    }
    //读取新场景
    private IEnumerator gotoEmpty(SceneArgs e)
    {
        // Runs after scene 4 began loading in Single mode. It waits until that load passes 0.9
        // before freeing memory and starting the target load through loadSceneInit.
        while (async.progress < 0.9f)
        {
            yield return new WaitForEndOfFrame();
        }


        UnityEngine.Object[] materialAry = Resources.FindObjectsOfTypeAll(typeof(Material));

        for (int i = 0; i < materialAry.Length; i++)
        {
            materialAry[i] = null;
        }

        UnityEngine.Object[] textueAry = Resources.FindObjectsOfTypeAll(typeof(Texture));

        for (int i = 0; i < textueAry.Length; i++)
        {
            textueAry[i] = null;
        }
        // UnloadUnusedAssets starts an asynchronous unload. GC.Collect and
        // WaitForPendingFinalizers then release managed memory before the next scene load begins.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        GC.WaitForPendingFinalizers();
        loadSceneInit(e);
    }

    /// <summary>
    /// 加载场景的初始化
    /// </summary>
    /// <param name="e">E.</param>
    void loadSceneInit(SceneArgs e)
    {
        // Starts from the percentage carried in SceneArgs instead of the bar's current value.
        displayProgress = e.displayProgress;


        // num counts the 1-point steps InitPrefab will add for this scene: one per panel entry,
        // plus 11 cache steps for scene 1 and 3 map steps for scene 3. Any change to InitPrefab's
        // steps needs the matching change here.
        int num = 0;

        //注册组件数量
        if (e.SceneIndex == 1)
        {
            //run有这么多个
            num = PanelLoading.RunPanel.Count + 11;
            // Scene 1 records LeaderOrMap 1 and xinshou 3 in PlayerPrefs; scene 3 records
            // LeaderOrMap 2.
            PlayerPrefs.SetInt("LeaderOrMap", 1);
            PlayerPrefs.SetInt("xinshou", 3);
        }
        else if (e.SceneIndex == 2)
        {
            num = PanelLoading.FightPanel.Count;
            // Fights whose DataTools.custom2 equals fight_shipGold or fight_tower get
            // bg_music_battle2, and all other fights get bg_music_battle. Both paths call StopAm.
            if (DataTools.custom2 == Consts.fight_shipGold || DataTools.custom2 == Consts.fight_tower)
            {
                Game.Instance.Sound.PlayBgMusic(SoundKey.bg_music_battle2);
                Game.Instance.Sound.StopAm();
            }
            else
            {
                Game.Instance.Sound.PlayBgMusic(SoundKey.bg_music_battle);
                Game.Instance.Sound.StopAm();
            }
        }
        else if (e.SceneIndex == 3)
        {
            num = PanelLoading.MapPanel.Count + 3;

            // Entering the map scene stops the background music and starts no other track here.
            Game.Instance.Sound.StopBg();



            PlayerPrefs.SetInt("LeaderOrMap", 2);
        }
        //计算出场景的进度值区间
        loadSceneProgress = 100 - displayProgress - num;

        // The span left for loadScene is 100 minus the starting value minus num. For example, a
        // start of 6 with 20 RunPanel entries gives num 31 and a span of 63: loadScene's final
        // fill takes the bar from 6 to 69, and InitPrefab's 31 steps then end on 100.
        loadingNum.text = displayProgress + "%";
        loadingBar.fillAmount = displayProgress / 100f;
        // Starts the target scene load in the mode given by SceneArgs. loadScene then disables
        // activation at once, holding the load at 0.9.
        async = SceneManager.LoadSceneAsync(e.SceneIndex, e.load);

        StartCoroutine(loadScene());
    }

    /// <summary>
    /// Packs a fixed set of resource keys, each with a negative amount, into one E_ReduceResource
    /// event with id -1 and an empty event name. The event's handler decides how the amounts are
    /// applied.
    /// </summary>
    public void changeResource()
    {
        ReduceResourceArgs a = new ReduceResourceArgs();
        a.id = -1;
        a.eventName = string.Empty;
        a.resNum = new Dictionary<string, int>();
        a.resNum.Add("S_Coins", -100000000);
        a.resNum.Add("S_Food", -10000000);
        a.resNum.Add("S_Iron", -10000000);
        a.resNum.Add("S_War1", -1000000);
        a.resNum.Add("S_War2", -1000000);
        a.resNum.Add("S_Diamond", -100000);
        a.resNum.Add("S_OrdinaryVolume", -10);
        a.resNum.Add("S_HighVolume", -10);
        a.resNum.Add("S_Soul", -10000);
        a.resNum.Add("S_Wishing", -10);
        a.resNum.Add("S_RollBack", -1);
        a.resNum.Add("S_Seer", -10000);
        SendEvent("E_ReduceResource", a);
    }

    /// <summary>
    /// 更新资源文件
    /// </summary>
    public void ClearData()
    {
        //清除玩家缓存
        PlayerPrefs.DeleteAll();
        //继续玩家预设之前的基础数据
        ReduceResourceArgs a = new ReduceResourceArgs();
        // PlayerPrefs.DeleteAll above wipes EnterNum, the guide flags and nowVersion, so the next
        // InitPrefab run takes the first-entry branch. The same event type then carries smaller
        // negative amounts for five keys and 0 for the rest.
        a.id = -1;
        a.eventName = string.Empty;
        a.resNum = new Dictionary<string, int>();
        a.resNum.Add("S_Coins", -10000);
        a.resNum.Add("S_Food", -1000);
        a.resNum.Add("S_Iron", -1000);
        a.resNum.Add("S_War1", -100);
        a.resNum.Add("S_War2", -100);
        a.resNum.Add("S_Diamond", 0);
        a.resNum.Add("S_OrdinaryVolume", 0);
        a.resNum.Add("S_HighVolume", 0);
        a.resNum.Add("S_Soul", 0);
        a.resNum.Add("S_Wishing", 0);
        a.resNum.Add("S_RollBack", 0);
        a.resNum.Add("S_Seer", 0);
        SendEvent("E_ReduceResource", a);
        //开始更新资源
       
        string path = Application.streamingAssetsPath + "/ddl";       
        // Every TextAsset in a Resources folder named ddl is read. Its version number comes from
        // the asset name: the last dot-separated piece is dropped and the others are joined, so
        // 12.3 gives 12 and 1.2.3 gives 12.
        TextAsset[] n11 = Resources.LoadAll<TextAsset>("ddl");     
        Dictionary<string, int> dicHi = new Dictionary<string, int>();
        Dictionary<string, TextAsset> dicHis = new Dictionary<string, TextAsset>();
        for (int j = 0; j < n11.Length; j++)
        {
            string[] sName = n11[j].name.Split('.');
            string temp = String.Empty;
            for (int k = 0; k < sName.Length - 1; k++)
            {
                temp += sName[k];
            }
            // int.Parse throws when the kept pieces are not digits, including for a name with no
            // dot, which leaves temp empty. Add throws when two assets share a name.
            dicHi.Add(n11[j].name, int.Parse(temp));
            dicHis.Add(n11[j].name, n11[j]);
        }

        // Sorting uses the asset name as a string, not the parsed number, so a name starting with
        // 10 sorts before one starting with 9.
        dicHi = dicHi.OrderBy(v => v.Key).ToDictionary(k => k.Key, v => v.Value);

        // DeleteAll has just removed nowVersion, so nowV is 0 here and every asset with a positive
        // number counts as newer.
        string nowV = PlayerPrefs.GetString("nowVersion", "0");
        int ve = 0;
        foreach (string item in dicHi.Keys)
        {
            // Each newer asset whose text splits into at least one line sets ve, so the last
            // qualifying asset in name order wins. ve stays 0 when no asset is newer.
            if (int.Parse(nowV) < dicHi[item])
            {                            
                string[] resData = dicHis[item].ToString().Split('\n', '\r');

                if (resData != null && resData.Length > 0)
                {
                    ve = dicHi[item];
                }
            }
        }
            // Stores the chosen version as a string; the next call reads it back as nowV.
            PlayerPrefs.SetString("nowVersion", ve.ToString());
    }


    #region Event
    /// <summary>
    /// 取消事件
    /// </summary>
    public override void UnRegisterEvents()
    {
        // Removes the same three event names that RegisterEvents adds.
        AttentionEvents.Remove("E_OpenLoading");
        AttentionEvents.Remove("E_OpenLoadingAdd");
        AttentionEvents.Remove("E_CloseOpenAnim");
    }
    /// <summary>
    /// 注册事件
    /// </summary>
    public override void RegisterEvents()
    {
        // These names match the cases HandleEvent switches on; an event missing here is never
        // handled by this view.
        AttentionEvents.Add("E_OpenLoading");
        AttentionEvents.Add("E_OpenLoadingAdd");
        AttentionEvents.Add("E_CloseOpenAnim");
    }
    /// <summary>
    /// 处理事件
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="data"></param>
    public override void HandleEvent(string eventName, object data)
    {

        switch (eventName)
        {
            // Resets the visible bar to 0% and shows the background; displayProgress itself is
            // replaced later in loadSceneInit. data must be a SceneArgs, and any other type throws
            // on the cast.
            case "E_OpenLoading":
                loadingBg.SetActive(true);
                loadingNum.text = 0 + "%";
                loadingBar.fillAmount = 0;

                SceneArgs e = (SceneArgs)data;

                // Additive loads go straight to loadSceneInit. Single-mode loads first switch to
                // scene 4 and let gotoEmpty free memory before the target load starts.
                if (e.load == LoadSceneMode.Additive)
                {
                    loadSceneInit(e);
                }
                else
                {
                    async = SceneManager.LoadSceneAsync(4);
                    StartCoroutine(gotoEmpty(e));
                }

                break;
            case "E_OpenLoadingAdd":
                SceneArgs e2 = (SceneArgs)data;
                // InitPrefab runs for the SceneArgs index and carries the bar from where loadScene
                // stopped to 100.
                StartCoroutine(InitPrefab(e2.SceneIndex));
                break;
            case "E_CloseOpenAnim":
                // Ends the opening-animation path started in InitPrefab: the background is hidden
                // and OA is destroyed.
                loadingBg.SetActive(false);
                GameObject.DestroyObject(OA);               
                break;            

        }
    }

    #endregion
}
