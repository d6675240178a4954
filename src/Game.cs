/*
 * Runs the game's persistent root object. Start applies platform settings, fires the E_StartUp
 * command and starts the UpdSysTime ticker. The ticker advances SysTime once per second and polls
 * college research and activity timers held in PlayerPrefs and StaticData. When the app resumes,
 * OnApplicationPause reads the time from a web server's Date header through Loom, falls back to
 * Saver.GetNowTime, and restarts the ticker on the main thread. Scene changes go through events:
 * LoadScene and LoadAddictive send E_OpenLoading, sceneLoaded sends E_OpenLoadingAdd, and
 * endAddictive unloads the active scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using Fenvevex.Game;
using System.Linq;
using UnityEngine.EventSystems;


/// <summary>
/// Unity adds each of these components to the GameObject when Game is added and the component is
/// not already there.
/// </summary>
[RequireComponent(typeof(ObjectPool))]
[RequireComponent(typeof(Sound))]
[RequireComponent(typeof(StaticData))]
[RequireComponent(typeof(Create))]
[RequireComponent(typeof(ResourcesTime))]
[RequireComponent(typeof(Atlas))]
/// <summary> 游戏入口脚本 </summary>
public class Game:ApplicationBase<Game>
{
	/// <summary> 资源管理器引用 </summary>
	[HideInInspector]
	public ObjectPool ObjectPool;
	/// <summary> The running game, as the screens name it. </summary>
	public static Game Scene { get { return Instance; } }
	/// <summary> 声音处理器引用  </summary>
	[HideInInspector]
	public Sound Sound;
	/// <summary> 静态数据引用 </summary>
	[HideInInspector]
	public StaticData StaticData;
	[HideInInspector]
	public Atlas Atlas;
	[HideInInspector]
	public Create Create;
	public CacheUtil cacheUtil;
	public GameState state;
	[HideInInspector]
	public int chanle = 1;
	[HideInInspector]
	public ResourcesTime ResourcesTime;
	[HideInInspector]
	public long SysTime;
	/// <summary>
	/// While true, the per-second ticker skips UpdateCollege, and UpdateCollege also returns early
	/// on its own check.
	/// </summary>
	public bool IsOpenSchool = false;
	public bool IsOpenUIheroPlay = false;

    public LorrofenUtil lorrofenUtil;
    public int comeIn2;
    public int comeIn3;
    /// <summary>
    /// Gates the web time refresh in OnApplicationPause; while false, resuming leaves SysTime
    /// unchanged.
    /// </summary>
    public bool isLoadOk = false;
	/// <summary>
	/// Handle to the running UpdSysTime coroutine, kept so that a resume can stop it before
	/// starting a new one.
	/// </summary>
	private Coroutine sysTimeRoutine;
	void Start()
	{
        // 清除玩家剧情记录
        for (int i = 1; i < 8; i++)
        {
             // Sets ComeIn1 through ComeIn7 back to 0 on every launch.
             UnityEngine.PlayerPrefs.SetInt("ComeIn"+i, 0);
        }


        //新建数据库文件:游戏数据一般有框架存储数据库,也有通过PlayerPref存储

        //pc
		BaseGame<BaseGame>.Instance.DbPath = "idlesHero.db";
		//适应分辨率

		float proportion = Mathf.Ceil(Screen.dpi / 24);
		EventSystem.current.pixelDragThreshold = (int)proportion;
		//开启多线程
		Loom.Initialize();
		//锁定帧数
		Application.targetFrameRate = 60;
		// Keeps this object and its ticker alive across the Single-mode scene loads that LoadScene
		// starts.
		DontDestroyOnLoad(gameObject);


		//注册游戏初始化
		RegisterController("E_StartUp", typeof(StartUpCommand));
		// The controller is registered just before the event is sent, so the first send has a
		// handler.
		SendEvent("E_StartUp", null);
		if (Saver.GetFirstJoin())
		{
			// On a first join, one E_ReduceResource event carries a fixed amount for each of
			// twelve resource keys: negative for six keys and zero for the other six, with id -1
			// and an empty event name.
			ReduceResourceArgs reduceResourceArgs = new ReduceResourceArgs { id = -1,   eventName = string.Empty};
			reduceResourceArgs.resNum = new Dictionary<string, int>();
		 

			reduceResourceArgs.resNum.Add("S_Coins", -15000);
			reduceResourceArgs.resNum.Add("S_Food", -1000); 
			reduceResourceArgs.resNum.Add("S_Iron", -1000);
			reduceResourceArgs.resNum.Add("S_War1", -300);
			reduceResourceArgs.resNum.Add("S_War2",-300); 
			reduceResourceArgs.resNum.Add("S_Diamond", -210);
			reduceResourceArgs.resNum.Add("S_OrdinaryVolume", 0); 
			reduceResourceArgs.resNum.Add("S_HighVolume",  0);
			reduceResourceArgs.resNum.Add("S_Soul", 0);
			reduceResourceArgs.resNum.Add("S_Wishing",  0); 
			reduceResourceArgs.resNum.Add("S_RollBack",  0);
			reduceResourceArgs.resNum.Add("S_Seer", 0);
			SendEvent("E_ReduceResource", reduceResourceArgs);
		}
		sysTimeRoutine = StartCoroutine(UpdSysTime());
	}

	/// <summary>
	/// 逻辑层对游戏预留的退出和返回接口
	/// </summary>
	/// <param name="pause"> ture的时候表示后台返回 不存储数据 </param>
	/// <see cref="OnApplicationQuit"/>
	/// <see cref="Start"/>
	void OnApplicationPause(bool pause)
	{
		// Only the resume case (pause false) does any work; going to the background does nothing
		// here.
		if(!pause)
		{
			if (isLoadOk)
			{
				// The blocking web request is handed to Loom.RunAsync so the caller does not wait
				// for up to the 3000 ms timeout.
				Loom.RunAsync(() => {
					long systime = 0;
					WebRequest request = null;
					WebResponse response = null;
					WebHeaderCollection headerCollection = null;
					string datetime = string.Empty;
					try
					{
						request = WebRequest.Create("http://www.baidu.com");
						request.Timeout = 3000;
						request.Credentials = CredentialCache.DefaultCredentials;
						response = (WebResponse)request.GetResponse();
						headerCollection = response.Headers;
						// Takes the HTTP Date header; if none comes back, datetime stays empty,
						// the parse below throws, and the catch leaves systime at 0.
						foreach (string key in headerCollection.AllKeys)
						{
							if (key == "Date")
							{
								datetime = headerCollection[key];
							}
						}
						datetime = Convert.ToDateTime(datetime).ToString("yyyy-MM-dd HH:mm:ss");
						DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, 0);
						// The time is converted to UTC and subtracted from the Unix epoch, giving
						// seconds since the epoch.
						TimeSpan toNow = Convert.ToDateTime(datetime).ToUniversalTime() - dt;
						systime = Convert.ToInt64(toNow.TotalSeconds);
					}
					catch (Exception)
					{
					}
					finally
					{
						if (request != null)
						{
							request.Abort();
						}
						if (response != null)
						{
							response.Close();
						}
						if (headerCollection != null)
						{
							headerCollection.Clear();
						}
					}
					// Any failure (timeout, no network or an unparsable header) leaves 0, so the
					// local time from Saver.GetNowTime is used instead.
					if (systime == 0)
					{
						systime = Saver.GetNowTime();
					}
					// SysTime and the resource clock are set inside the Loom.RunAsync callback,
					// while the coroutine restart is queued to the main thread because Unity
					// starts coroutines only there.
					SysTime = systime;
					Game.Instance.ResourcesTime.GameResourcesTime = SysTime;
					Loom.QueueOnMainThread(() => {
						// Stopping the old ticker first leaves only one loop incrementing SysTime.
						if (sysTimeRoutine != null)
						{
							StopCoroutine(sysTimeRoutine);
						}
						sysTimeRoutine = StartCoroutine(UpdSysTime());
					});
				});
			}

        }
	}

    void OnEnable()
    {
		// Subscribed in OnEnable and removed in OnDisable, so a disabled Game receives no scene
		// callbacks.
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

	void OnDisable()
	{
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }
    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
		// Making each loaded scene active matters to endAddictive, which unloads whatever scene is
		// active.
		SceneManager.SetActiveScene(scene);
		SceneArgs args = new SceneArgs();
		args.SceneIndex = scene.buildIndex;
		SendEvent("E_OpenLoadingAdd", args);
    }
    // 游戏场景切换
    public void LoadScene(int level)
    {
        //清理资源
        for(int i =0; i < UILoading.LoadGameObject.Count; i++)
        {
            // Each object tracked in UILoading.LoadGameObject is returned to cacheUtil by name,
            // then the list is emptied so no object is released twice.
            Game.Instance.cacheUtil.DelGameObject(UILoading.LoadGameObject[i].name, UILoading.LoadGameObject[i]);
        }
        UILoading.LoadGameObject.Clear();
        SceneArgs args = new SceneArgs();
        args.SceneIndex = SceneManager.GetActiveScene().buildIndex;
        // E_ExitScene carries the build index of the scene being left, before E_OpenLoading asks
        // for the new scene in Single mode.
        SendEvent("E_ExitScene", args);

        //开启加载
        SceneArgs args2 = new SceneArgs();
        args2.SceneIndex = level;
        args2.load = LoadSceneMode.Single;
		SendEvent("E_OpenLoading", args2);
    }

    // 增加场景切换
    public void LoadAddictive(int level, List<PlayHero> heros, List<List<PlayHero>> MonsterData, List<List<fAward>> reward, int custom2,int fightIndex)
    {
        // The fight data is handed over through static fields on FightUtil and DataTools for the
        // additive scene to read.
        FightUtil.MyHeros = heros;
        FightUtil.MonsterHeros = MonsterData;
        if (DataTools.reward != null)
        {
            DataTools.reward = null;
        }
        // The outer reward list is copied, but the inner wave lists are shared with the caller;
        // MonsterHeros is the caller's own list, so the trimming below shortens that list too.
        DataTools.reward = new List<List<fAward>>(reward.ToArray());
        DataTools.custom2 = custom2;

        DataTools.fightIndex = fightIndex;


        // Drops the first fightIndex waves from both monsters and rewards: with five waves and
        // fightIndex 2, waves three to five remain. A fightIndex larger than the wave count throws
        // when index 0 is read from the emptied list.
        for (int i = 0; i < DataTools.fightIndex; i++)
        {
            FightUtil.MonsterHeros.Remove(FightUtil.MonsterHeros[0]);
            DataTools.reward.Remove(DataTools.reward[0]);
		}

		SceneArgs args2 = new SceneArgs();
		args2.SceneIndex = level;
		args2.load = LoadSceneMode.Additive;
		SendEvent("E_OpenLoading", args2);

	}



		// 结束增加场景
		public void endAddictive()
    {	
        SceneArgs args = new SceneArgs();
        args.SceneIndex = SceneManager.GetActiveScene().buildIndex;
        SendEvent("E_ExitScene", args);


        // The active scene is the one OnLevelFinishedLoading made active last, which is normally
        // the additive fight scene.
        SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());
    }

    IEnumerator UpdSysTime()
	{
		// One += 5 covers the first five seconds, then SysTime steps by one each second; while
		// SysTime is 0 or below, it stays unchanged.
		yield return new WaitForSeconds(5f);
		if (SysTime > 0)
		{
			SysTime += 5 ;
		}
		while(true)
		{
			if (SysTime > 0)
			{
				SysTime++;
			}
			if(!IsOpenSchool)
			{
				//更新研究院
				UpdateCollege();
			}
			// GeneralActivity runs on every tick, whatever the value of IsOpenSchool.
			GeneralActivity();
			yield return new WaitForSeconds(1f);
		}
	}

	void UpdateCollege()
	{
		if(StaticData != null && !IsOpenSchool)
		{
			// SchStudyIds holds college ids joined by underscores, for example "3_7"; empty parts
			// and "0" are skipped.
			String[] studyIds = PlayerPrefs.GetString("SchStudyIds", string.Empty).Split('_');
			for (int i = 0; i < studyIds.Length; i++)
			{
				if(!studyIds[i].Equals(string.Empty) && !studyIds[i].Equals("0"))
				{
					long startTime = Convert.ToInt64(PlayerPrefs.GetString("SchStartTime_" + studyIds[i], "0"));
					long iNowTime = Game.Instance.ResourcesTime.GameResourcesTime - startTime;
					CollegeInfo collegeInfo = StaticData.CollegeInfo[int.Parse(studyIds[i])];
					// Remaining seconds are the study duration for the college's current level,
					// from Saver.GetCollegeTime, minus the time since SchStartTime_<id>. For
					// example, a 600-second duration started 650 seconds ago gives -50, so the
					// study completes.
					long lastTime = Saver.GetCollegeTime(collegeInfo.StudyTime[Game.Instance.Create.SQLCollege[collegeInfo.id].lv]) - iNowTime;
					if(lastTime <= 0)//可以研究完成
					{
						// On completion, the start time, the lock for that type and the id list
						// are cleared, and the list is then rewritten without this id: "3_7" with
						// 3 finished becomes "7".
						PlayerPrefs.DeleteKey("SchStartTime_" + collegeInfo.id);
						PlayerPrefs.DeleteKey("SchStudyLock" + collegeInfo.type);
						PlayerPrefs.DeleteKey("SchStudyIds");
						string Ids = string.Empty;
						for (int j = 0; j < studyIds.Length; j++)
						{
							if(!studyIds[j].Equals(collegeInfo.id + string.Empty))
							{
								if(Ids.Equals(string.Empty))
								{
									Ids = studyIds[j];
								}
								else
								{
									Ids = Ids + "_" + studyIds[j];
								}
							}
						}
						PlayerPrefs.SetString("SchStudyIds", Ids);

						SQLCollegeArgs college = Game.Instance.Create.SQLCollege[collegeInfo.id];
						// Achievement row ID 10 is read from SQLAchi index 9, seven-day activity
						// row 1 gains one StudySkill, and the college row is set to research 1
						// with its level raised from the value read before these updates.
						Game.Instance.Create.ModifySQL("achievement", new string[] { "num" }, new string[] { (Game.Instance.Create.SQLAchi[9].num + 1) + string.Empty }, ("ID"), "=", ("10"));
						SQLSevenActivity act = Game.Instance.Create.SQLSevenActivity[1];
						Game.Instance.Create.ModifySQL("SevenActivity", new string[] { "StudySkill" }, new string[] { string.Empty + (act.studySkill + 1) }, ("ID"), "=", "" + 1);
						Game.Instance.Create.ModifySQL("College", new string[] { ("research"), ("lv") }, new string[] { "1",  college.lv + 1  + string.Empty }, ("ID"), "=", Convert.ToString(collegeInfo.id));
						MVC.SendEvent("EB_SchoolUpdLeaderRed", null);
						// The break ends the scan, so at most one study completes per tick; any
						// others finish on later ticks.
						break;
					}
				}
			}
		}
	}

    /// <summary>
    /// 更新正常的活动
    /// </summary>
    void GeneralActivity()
    {
         if(StaticData != null)
         {
            // Checks activity groups 1 to 4. In each group, the first activity flagged IsStar<id>
            // = 1 writes startTime and endTime as "<epoch seconds>|<wheel>". Later groups
            // overwrite the same keys, so the highest group with a started activity wins.
            for(int i = 1; i < 5; i++)
            {
                if(Game.Instance.StaticData.GeneralActivitiesInfo.ContainsKey(i))
                {
                    List<GeneralActivitiesInfo> acts = Game.Instance.StaticData.GeneralActivitiesInfo[i];
                    foreach(GeneralActivitiesInfo act in acts)
                    {
                        if(PlayerPrefs.GetInt("IsStar" + act.id) == 1)
                        {//已经开启的
                            PlayerPrefs.SetString("endTime", string.Empty + TimeToInt(act.endTime) + "|" + act.wheel);
                            PlayerPrefs.SetString("startTime", string.Empty + TimeToInt(act.startTime) + "|" + act.wheel);
                            break;
                        }
                    }
                }
            }
        }
    }

    long TimeToInt(string endTime)
    {
 
        // Both checks test for a non-empty string; an empty string yields 0, and any other value
        // is parsed and returned as seconds since the Unix epoch in UTC.
        if (!endTime.Equals(string.Empty) || endTime != string.Empty)
        {
            string time = endTime;
            time = Convert.ToDateTime(time).ToString("yyyy-MM-dd HH:mm:ss");
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            TimeSpan toNow = Convert.ToDateTime(time).ToUniversalTime() - dt;
            long sys = Convert.ToInt64(toNow.TotalSeconds);
            return (sys);
        }
        else
        {
            return 0;
        }


    }


    //清除所有抢夺地图次数
    public void ClearMapNumData()
    {
        // Runs as a coroutine so the table updates below are spread out at one row per frame.
        StartCoroutine(ClearMapNum());
    }

    IEnumerator ClearMapNum()
    {
        yield return new WaitForEndOfFrame();
        foreach (int _id in Game.Instance.StaticData.ResourcesInfo.Keys)
        {
            // Each resource has two Saver counters, resId[englishName][0] and [1]; each counter is
            // written only when it is not already 0.
            int num = Saver.GetRes(Game.Instance.StaticData.resId[Game.Instance.StaticData.ResourcesInfo[_id].englishName][0]);
            if (num != 0)
            {
                Saver.SetRes(Game.Instance.StaticData.resId[Game.Instance.StaticData.ResourcesInfo[_id].englishName][0], 0);
            }
            num = Saver.GetRes(Game.Instance.StaticData.resId[Game.Instance.StaticData.ResourcesInfo[_id].englishName][1]);
            if (num != 0)
            {
                Saver.SetRes(Game.Instance.StaticData.resId[Game.Instance.StaticData.ResourcesInfo[_id].englishName][1], 0);
            }
        }
        // Equipment rows are updated by dictionary key, while the two hero piece tables are
        // updated by IDs 1 to Count.
        foreach (int _id in Game.Instance.Create.SQLequipment.Keys)
        {
            Game.Instance.Create.ModifySQL("equipment", new string[] { ("MapNum"), ("MapDNum") }, new string[] { "0", "0" }, ("ID"), "=", ("" + (_id)));
            yield return new WaitForEndOfFrame();
        }

        for (int _id = 0; _id < Game.Instance.Create.SQLHeroesPieces.Count; _id++)
        {
            Game.Instance.Create.ModifySQL("HeroesPieces", new string[] { ("MapNum"), ("MapDNum") }, new string[] { "0", "0" }, ("ID"), "=", ("" + (_id + 1)));
            yield return new WaitForEndOfFrame();
        }
        for (int _id = 0; _id < Game.Instance.Create.SQLSureHeroesPieces.Count; _id++)
        {
            Game.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { ("MapNum"), ("MapDNum") }, new string[] { "0", "0" }, ("ID"), "=", ("" + (_id + 1)));
            yield return new WaitForEndOfFrame();
        }
    }
}
