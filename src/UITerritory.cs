/*
 * Runs the territory screen, where up to five production buildings each get a worker row and a
 * resource row. Awake builds these rows hidden, and Show reveals the rows of every building whose
 * level is above zero. Building levels come from PlayerPrefs keys and worker assignments from
 * Saver records keyed by territory id, with row index i serving territory id i+1. Show,
 * changeWorkers and the EB_Territory_red handler each recompute free workers as the worker cap
 * minus every assigned count. Collecting credits each row's current income to its resource and
 * then calls Charged on every built row, while a coroutine refreshes the rows once per second.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UITerritory : View
{
    /// <summary>
    /// Last recorded worker count for each territory id, at index id - 1, covering every entry of
    /// territoryInfo.
    /// </summary>
    private List<int> workersNum = new List<int>();     // 劳工数
    /// <summary>
    /// Levels in the fixed order BuildLV15, BuildLV2, BuildLV13, BuildLV11, BuildLV12, so index k
    /// matches row k and the k-th resource credited in OnClickCharge; 0 means not built.
    /// </summary>
    private List<int> buildingLV = new List<int>();     // 建筑等级
    private List<long> harvestTime = new List<long>();  // 收获时间
    private List<int> currResources = new List<int>();  // 当前点拥有的资源
    /// <summary>
    /// Read from the production table of the territoryInfo entry keyed by its count, at the
    /// BuildLV3 level; left unchanged while BuildLV3 is 0.
    /// </summary>
    private int totalWorkers;       // 领地最大劳工数
    /// <summary>
    /// Cap minus the sum of workersNum; for example a cap of 20 with 3 and 5 assigned leaves 12.
    /// </summary>
    private int remainWorkers;      // 剩余劳工数
    private int[] collegeBonus = new int[5]; // 内政衙门收取资源的百分比
    public Transform grid;    
    public Transform grid2;
    public override string Name { get { return "V_UITerritory"; } }

    /// <summary>
    /// When 1, closing refreshes the task list instead of reopening the leader view; the close
    /// handler resets it to 0.
    /// </summary>
    public int RenWuComein = 0;//判断是否是任务列表进来的
    public Button shopBtn;

    /// <summary>
    /// Filled in Awake together with resources, so both lists have the same length and index i
    /// pairs the two rows of one territory.
    /// </summary>
    public List<Territory_workersArgs> workers = new List<Territory_workersArgs>();
    public List<Territory_resourcesArgs> resources = new List<Territory_resourcesArgs>();
    public Text txt_workers;

    public GameObject RedTips;

    /// <summary>
    /// 返回按钮
    /// </summary>
    public void OnClickTerritory()
    {
        // During the beginner guide, closing this screen also advances the guide.
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            SendEvent("E_NextGuide");
        }
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);
        if (RenWuComein != 1)
        {
            SendEvent("E_OpenLeader");
        }
        else
        {
            SendEvent("E_RenWuRefresh");
        }
        // Returns this object through the cache utility; the flag is cleared afterwards so the
        // next opening defaults to the leader view.
        Singleton<Game>.Instance.cacheUtil.DelGameObject(PrefabsKey.UITerritory, gameObject);
        RenWuComein = 0;
    }

    /// <summary>
    /// 领地一键收取
    /// </summary>
    public void OnClickTerritory_charge()
    {
        SendEvent("EB_Territory_AllCharge");
    }

    /// <summary>
    /// 快速收集
    /// </summary>
    public void OnClickGoldPointing()
    {
        SendEvent("E_UIGoldPointing");
    }

    public void OnClickShopVip()
    {
        SendEvent("E_UIShopVip");
    }

    /// <summary>
    /// 帮助说明
    /// </summary>
    public void OnClickHelpInfo()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject help = PrefabsKey.Load(PrefabsKey.UIHelp);
        // The help panel is parented under the object tagged UITop, centred at unit scale, and
        // activated if it is inactive.
        help.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
        help.transform.localScale = Vector2.one;
        help.transform.localPosition = Vector2.zero;
        SendEvent("E_Help", 2);
        if (!help.activeSelf)
        {
            help.SetActive(true);
        }
    }

    void Start()
    {
        MVC.SendEvent("EB_ResAndMoneyUpd");
    }

    void Awake()
    {
        // Registers this view with MVC; OnDestroy removes it again.
        MVC.RegisterView(this);
        workers = new List<Territory_workersArgs>();
        resources = new List<Territory_resourcesArgs>();
        // Builds one worker row and one resource row for every territoryInfo entry but one, all
        // inactive so Show can reveal only the built ones.
        for (int i = 0; i < Singleton<Game>.Instance.StaticData.territoryInfo.Count - 1 ; i++)
        {
            GameObject item = Instantiate(Resources.Load("Prefabs/UI/Territory_workers", typeof(GameObject))) as GameObject;
            item.SetActive(false);
            item.transform.SetParent(grid, true);
            item.GetComponent<Transform>().localPosition = Vector3.zero;
            item.GetComponent<Transform>().localScale = Vector3.one;
            workers.Add(item.GetComponent<Territory_workersArgs>());
            // Gives each worker row a reference back to this screen object.
            workers[i].Territory = this.gameObject;
            GameObject item2 = Instantiate(Resources.Load("Prefabs/UI/Territory_resources", typeof(GameObject))) as GameObject;
            item2.SetActive(false);
            item2.transform.SetParent(grid2, true);
            item2.GetComponent<Transform>().localPosition = Vector3.zero;
            item2.GetComponent<Transform>().localScale = Vector3.one;
            resources.Add(item2.GetComponent<Territory_resourcesArgs>());
            
        }
    }

    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }

    public void Show()
    {
        // The red marker follows the ShouQu flag, which OnClickCharge sets to 0.
        if (PlayerPrefs.GetInt("ShouQu") == 1)
        {
            RedTips.SetActive(true);
        }
        else
        {
            RedTips.SetActive(false);
        }
        PlayerPrefs.SetInt("lingdiredimg", 0);
        if (PlayerPrefs.GetInt("BuildLV3", 0) > 0)
        {
            totalWorkers = Singleton<Game>.Instance.StaticData.territoryInfo[Singleton<Game>.Instance.StaticData.territoryInfo.Count].production[PlayerPrefs.GetInt("BuildLV3", 0) - 1];
        }
        workersNum.Clear();
        // Reads ids 1 through Count, one more id than there are rows, and every last count it
        // reads is later subtracted from the cap.
        for (int j = 0; j <= Singleton<Game>.Instance.StaticData.territoryInfo.Count - 1;j++)
        {
            List<int> hh = Saver.GetWorkersworkers(Convert.ToString(j + 1));
            // Only the last value of the list returned by Saver counts as the current assignment.
            workersNum.Add(hh[hh.Count - 1]);
        }
        remainWorkers = totalWorkers;
        for (int h = 0; h < workersNum.Count; h++)
        {
            remainWorkers -= workersNum[h];
        }
        buildingLV.Clear();
        buildingLV.Add(PlayerPrefs.GetInt("BuildLV15", 0));
        buildingLV.Add(PlayerPrefs.GetInt("BuildLV2", 0));
        buildingLV.Add(PlayerPrefs.GetInt("BuildLV13", 0));
        buildingLV.Add(PlayerPrefs.GetInt("BuildLV11", 0));
        buildingLV.Add(PlayerPrefs.GetInt("BuildLV12", 0));
        for (int k = 0; k < buildingLV.Count; k++)
        {
            // Rows of unbuilt buildings stay hidden.
            if (buildingLV[k] > 0)
            {
                workers[k].gameObject.SetActive(true);
                resources[k].gameObject.SetActive(true);
                workers[k].RemainingWorkers = remainWorkers;
                workers[k].Init(k + 1, buildingLV[k]);
                // The amount passed to the row is the per-worker production at the current level
                // times the assigned workers; production [10, 20, 30] at level 3 with 4 workers
                // gives 30 × 4 = 120. The production time goes through Saver.GetVipResTime first.
                resources[k].setDate(k + 1, buildingLV[k], (Singleton<Game>.Instance.StaticData.territoryInfo[k + 1].production[buildingLV[k] - 1]) * workersNum[k], Saver.GetVipResTime(Singleton<Game>.Instance.StaticData.territoryInfo[k + 1].productionTime));
                workers[k].red(k + 1, buildingLV[k], remainWorkers);
            }
        }
        txt_workers.text = string.Format("{0}/{1}", remainWorkers, totalWorkers);

        StopCoroutine(TerritoryUpd());
        // Starts TerritoryUpd, which calls UpdResource on the rows every second.
        StartCoroutine(TerritoryUpd());

    }

    /// <summary>
    /// Takes a 1-based territory id, recomputes free workers from the Saver records the same way
    /// Show does, then passes the new count to resource row id - 1.
    /// </summary>
    public void changeWorkers(int _WorkersNum,int id)
    {
        workersNum.Clear();
        for (int j = Singleton<Game>.Instance.StaticData.territoryInfo.Count - 1, i = 0; i <= j; i++)
        {
            List<int> hh = Saver.GetWorkersworkers(Convert.ToString(i + 1));
            workersNum.Add(hh[hh.Count - 1]);
        }
        remainWorkers = totalWorkers;
        for (int h = 0; h < workersNum.Count; h++)
        {
            remainWorkers -= workersNum[h];
        }
        txt_workers.text = string.Format("{0}/{1}", remainWorkers, totalWorkers);
        resources[id - 1].changeWorkers(_WorkersNum);
    }

    /// <summary>
    /// Points resource row _id - 1 at that id before reading its start time; UnlockBuilding uses
    /// the result to build its time stamp.
    /// </summary>
    public int startTime(int _id) { 
        resources[_id - 1].assignmentID(_id);
        return resources[_id - 1].startTime(); 
    }

    public void RemainingWorkers(int _remainingWorkers) { 
        // The bound Count - 1 equals the number of worker rows built in Awake, so every row gets
        // the new free count.
        for (int j = Singleton<Game>.Instance.StaticData.territoryInfo.Count - 1, i = 0; i <j; i++)
        {
            workers[i].RemainingWorkers = _remainingWorkers;
        }
    }

	/// <summary>
	/// 收取资源
	/// </summary>
    public void OnClickCharge()
    {
        //点击收取资源后清除领地剩余时间
        PlayerPrefs.SetString("LingDiTime", string.Empty);
        PlayerPrefs.SetInt("StartRecord", 0);
        RedTips.SetActive(false);
        //清除本地推送通知
        Game.Instance.lorrofenUtil.UnNotification(4444);
        //领地资源为max时间为8小时
        Game.Instance.lorrofenUtil.Notification((long)28800000, 4444, "领地资源", "领地资源", "领主大人，领地资源已满，暂时无法继续生产，点击立即前往收取！", true);
        //领地收取资源结束下一步引导
        PlayerPrefs.SetInt("ShouQu", 0);
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            SendEvent("E_NextGuide");
        }
        // The notification, guide and flag resets above run even when offline; only the collection
        // itself is blocked.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            var args = new ToastArgs()
            {
                text = "请连接网络!",
            };
            Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
            SendEvent("EB_NEWTips", args);
            return;
        }
        List<UIComItemArgs> list = new List<UIComItemArgs>();

        // The toast's item list holds only rows with positive income, each shown with the icon of
        // the resource its territory produces.
        for (int i = 0; i < resources.Count; i++)
        {
            int num = resources[i].NowIncome();
            if (num > 0)
            {
                int resourcesId = Singleton<Game>.Instance.StaticData.territoryInfo[i+1].resourcesID;
                UIComItemArgs itemInfo = new UIComItemArgs();
                itemInfo.btnNum = Saver.scienceNum(num);
                itemInfo.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[resourcesId].picture, typeof(Sprite)) as Sprite;
                list.Add(itemInfo);
            }
        }
        
        // With nothing to collect, a toast reports it and no resources change.
        if (list.Count <= 0)
        {
            Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
            var args = new ToastArgs()
            {
                text = "没有足够的资源可以收取!",
            };
            SendEvent("EB_NEWTips", args);
            return;
        }
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_Charge);
        // Negative amounts make DeductRes add the income. Row order follows buildingLV, so row 0
        // gives coins and row 4 gives S_War2. Income is read here, before any row runs Charged
        // below.
        Saver.DeductRes("S_Coins", -resources[0].NowIncome());
        Saver.DeductRes("S_Food", -resources[1].NowIncome());
        Saver.DeductRes("S_Iron", -resources[2].NowIncome());
        Saver.DeductRes("S_War1", -resources[3].NowIncome());
        Saver.DeductRes("S_War2", -resources[4].NowIncome());
        Game.Instance.Sound.PlayEffect("get_gold_exp");

        var args1 = new ToastArgs()
        {
            text = "收取",
            args = list,
        };
        SendEvent("EB_NEWTips", args1);

        //采集统计
        for (int hh = 0; hh < buildingLV.Count;hh++ )
        {
            // Each built row gets its level, its current worker count and its per-worker
            // production at that level through Charged.
            if (buildingLV[hh] > 0)
            {
                List<int> sss =  Saver.GetWorkersworkers(Convert.ToString(hh + 1));
                int dd = buildingLV[hh];
                int ff = Singleton<Game>.Instance.StaticData.territoryInfo[hh + 1].production[dd - 1];
                resources[hh].Charged(dd, sss[sss.Count - 1], ff);
            }
        }
        // Counts collections in the Mission2 PlayerPrefs counter.
        PlayerPrefs.SetInt("Mission" + 2, PlayerPrefs.GetInt("Mission" + 2, 0) + 1);
        PlayerPrefs.SetInt("lingdiredimg", 0);
        //刷新资源
        MVC.SendEvent("EB_ResAndMoneyUpd");
    }


	/// <summary>
	/// 解锁建筑
	/// </summary>
	/// <param name="Building">建筑类型</param>
	public void UnlockBuilding(string Building)
	{
        // Defaults to 1, so a missing level key takes the first-unlock branch.
        int  _LV = 1;
        int _xiaoshiLV;
        int _markID = 0;
        int _id = 0;
		// Maps each building key to its territory id 1 to 5, in buildingLV order, and to an id 6
		// to 10 that goes to Saver.CollegeData.
		switch (Building) {
		case "BuildLV15":
			_markID = 1;
			_LV = PlayerPrefs.GetInt ("BuildLV15", 1);
			_id = 6;
			break;
		case "BuildLV2":
			_markID = 2;
			_LV = PlayerPrefs.GetInt ("BuildLV2", 1);
			_id = 7;
			break;
		case "BuildLV13":
			_markID = 3;
			_LV = PlayerPrefs.GetInt ("BuildLV13", 1);
			_id = 8;
			break;
		case "BuildLV11":
			_markID = 4;
			_LV = PlayerPrefs.GetInt ("BuildLV11", 1);
			_id = 9;
			break;
		case "BuildLV12":
			_markID = 5;
			_LV = PlayerPrefs.GetInt ("BuildLV12", 1);
			_id = 10;
			break;
		}
        // Records have the form time-level+workers,amount* and are concatenated. At level 1 a new
        // string with zero workers replaces the stored one, for example game time 5000 gives
        // "5000-1+0," followed by the CollegeData value and "*".
        if (_LV == 1)
        {
                _xiaoshiLV = 0;
                Saver.SetWorkers(Convert.ToString(_markID), Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + "-" + _LV + "+" + _xiaoshiLV + "," + Saver.CollegeData(Singleton<Game>.Instance.StaticData.territoryInfo[_markID].production[_LV - 1], _id) + "*");
        }
        else
        {
            // Above level 1 a record is appended instead. Its time is the current game time minus
            // the row's start time, so 9000 - 300 = 8700, and it keeps the last worker count
            // across the upgrade.
            int _starttime = startTime(_markID);
            string _Setstr = Saver.GetWorkersString(Convert.ToString(_markID));
            List<int> list = Saver.GetWorkersworkers(Convert.ToString(_markID));
            _Setstr += Singleton<Game>.Instance.ResourcesTime.GameResourcesTime - _starttime + "-" + _LV + "+" + list[list.Count - 1] + "," + Saver.CollegeData(Singleton<Game>.Instance.StaticData.territoryInfo[_markID].production[_LV - 1], _id) + "*";
            Saver.SetWorkers(Convert.ToString(_markID), _Setstr);
        }
    }

    #region Event
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EB_Territory");
        AttentionEvents.Remove("EB_Territory_AllCharge");
        AttentionEvents.Remove("EB_Territory_Unlocked");
        AttentionEvents.Remove("EB_Territory_mapwar");
        AttentionEvents.Remove("EB_Territory_red");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("EB_Territory");
        AttentionEvents.Add("EB_Territory_AllCharge");
        AttentionEvents.Add("EB_Territory_Unlocked");
        AttentionEvents.Add("EB_Territory_mapwar");
        AttentionEvents.Add("EB_Territory_red");
    }

    public override void HandleEvent(string eventName, object data)
    {
        
        switch (eventName)
        {
            case "EB_Territory":
                // The shop button is disabled only on the first opening, and not at all when
                // BegineClose is "true"; after that the closeShopBtn_T flag makes every opening
                // enable it.
                if (PlayerPrefs.GetInt("closeShopBtn_T") == 0 && PlayerPrefs.GetString("BegineClose") != "true")
                {
                    shopBtn.interactable = false;
                    PlayerPrefs.SetInt("closeShopBtn_T", 1);
                }
                else
                {
                    shopBtn.interactable = true;
                }
                SendEvent("E_CloseLeader");
                // After asking the leader view to close, Show runs on the main thread 0.05 s
                // later.
                Loom.QueueOnMainThread(() =>
                {
                    Game.Instance.Sound.PlayEffect("town_entry_territory");
                
                    Show();
                }, 0.05f);
                break;
            case "EB_Territory_Unlocked":
                // The payload must be one of the five building PlayerPrefs keys.
                UnlockBuilding((string)data);
                break;
            case "EB_Territory_mapwar":
                // The payload is a territory id; the worker row at index id - 1 also receives the
                // id itself.
                workers[(int)data - 1].addWorkers((int)data);
                break;
            case "EB_Territory_red":
                // Recomputes the cap, free workers and levels as Show does, but only refreshes the
                // red markers, without revealing rows or starting the refresh loop.
                if (PlayerPrefs.GetInt("BuildLV3", 0) > 0)
                {

                    totalWorkers = Singleton<Game>.Instance.StaticData.territoryInfo[Singleton<Game>.Instance.StaticData.territoryInfo.Count].production[PlayerPrefs.GetInt("BuildLV3", 0) - 1];
                }
                workersNum.Clear();
                for (int j = 0; j <= Singleton<Game>.Instance.StaticData.territoryInfo.Count - 1; j++)
                {
                    List<int> hh = Saver.GetWorkersworkers(Convert.ToString(j + 1)); 
                    workersNum.Add(hh[hh.Count - 1]);
                }
                remainWorkers = totalWorkers;
                for (int h = 0; h < workersNum.Count; h++)
                {
                    remainWorkers -= workersNum[h];
                }
                buildingLV.Clear();
                buildingLV.Add(PlayerPrefs.GetInt("BuildLV15", 0));
                buildingLV.Add(PlayerPrefs.GetInt("BuildLV2", 0));
                buildingLV.Add(PlayerPrefs.GetInt("BuildLV13", 0));
                buildingLV.Add(PlayerPrefs.GetInt("BuildLV11", 0));
                buildingLV.Add(PlayerPrefs.GetInt("BuildLV12", 0));
                for (int k = 0; k < workers.Count; k++)
                {
                    workers[k].red(k + 1, buildingLV[k], remainWorkers);
                }
                break;
        }
    }
    #endregion

    IEnumerator TerritoryUpd()
    {
        while (true)
        {
            // workers.Count also bounds resources, since Awake fills both lists together.
            for(int i = 0; i < workers.Count; i++){ 
                resources[i].UpdResource();    
            }
            yield return new WaitForSeconds(1.0f);
        }
    }
}
