/*
 * Runs the main town screen. It shows or hides itself on MVC events, reveals each building once
 * that building's level reaches 1, and opens the matching panel when a building or menu button is
 * clicked. Progress and daily flags live in PlayerPrefs, which this view both reads and writes, so
 * the key names must match the ones the other panels use. On "E_OpenLeader" it calls Show, which
 * clears the red badge dots and then recomputes them through main-thread and background jobs
 * queued with Loom. FixedUpdate keeps the online-reward countdown current, and BeginGuideSkip
 * either resumes or closes the beginner guide.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;

/// <summary>
/// View registered with the MVC system; it receives the event names added in RegisterEvents and
/// answers them in HandleEvent.
/// </summary>
public class UILeader : View
{
	/// <summary>
	/// Online-reward button; its grandparent object is hidden once every reward in the table has
	/// been claimed.
	/// </summary>
	public GameObject OnlineReward;
	/// <summary>
	/// Countdown text for the next online reward, blanked while a reward is ready or once all
	/// rewards are claimed.
	/// </summary>
	public Text txt_Time1;
	public GameObject BoxPre;
	private GameObject imgbox;
	/// <summary>
	/// Prefab spawned on a building at the moment it unlocks and destroyed three seconds later.
	/// </summary>
	public GameObject fx_unlockbtn;

	/// <summary>
	/// Each building array holds three images that are faded and recoloured together; element 0
	/// also carries the building's Button component.
	/// </summary>
	public Image[] lingdi;
	public Image[] jiuguan;
	public Image[] shichang;
	/// <summary>
	/// Effect objects like this one are active only while their building is unlocked.
	/// </summary>
	public GameObject shichang_fx;
	public Image[] xunbaochuan;
	public GameObject xunbaochuan_fx;
	public Image[] xuyuanchi;
	public GameObject xuyuanchi_fx;
	public Image[] tiejiangpu;
	public Image[] jitan;
	public GameObject jitan_fx;
	public Image[] shilian;
	public GameObject shilian_fx;
	public Image[] xueyuan;
	public GameObject xueyuan_fx;

	/// <summary>
	/// Red badge dots; Show turns several of them off and loadingRedTips turns them back on when
	/// something is waiting.
	/// </summary>
	public GameObject red_jiuguan;
	public GameObject red_lingdi;
	public GameObject red_xueyuan;
	public GameObject red_renwu;
	public GameObject red_chengjiu;
	public GameObject red_qaindao;
	public GameObject red_lianjin;
	public GameObject red_cangku;
	public GameObject red_tiejiangpu;
	public GameObject red_sevenAcitivity;
	public GameObject red_woderfulActivity;
	public GameObject red_VIP;
	public GameObject red_Shop;
	public GameObject red_LianJin;
	public GameObject fx_light;
	private bool IsRed_xueyuan = true;
	public  UnityEngine.UI.Text Txt_jitan;
	public  UnityEngine.UI.Text Txt_chengbao;
	public  UnityEngine.UI.Text Txt_xueyuan;
	public  UnityEngine.UI.Text Txt_jiuguan;
	public  UnityEngine.UI.Text Txt_tiejiangpu;
	public  UnityEngine.UI.Text Txt_lingdi;
	public  UnityEngine.UI.Text Txt_shilian;
	public  UnityEngine.UI.Text Txt_shichang;
	public  UnityEngine.UI.Text Txt_xunbaochuan;
	public  UnityEngine.UI.Text Txt_xuyuanchi;
	public UnityEngine.UI.Button SevenActivi;
	public  UnityEngine.UI.Button WonderfulActivi;
	public UnityEngine.UI.Button Evaluate;
	public UnityEngine.UI.Image S_RedImg;
	public UnityEngine.UI.Image W_RedImg;
	 /// <summary>
	 /// Worker figures for the territory badge, filled in loadingRedTips: the total comes from the
	 /// territory production table and the remainder is what is left after each territory's
	 /// assigned workers are subtracted.
	 /// </summary>
	 int totalWorkers;
	 int remainWorkers;
	/// <summary>
	/// Last worker count of each territory, cleared and refilled on every badge refresh.
	/// </summary>
	List<int> workersNum = new List<int>();
	/// <summary>
	/// Parent transform for the task-line prefab created by loadTaskLine.
	/// </summary>
	public Transform taskLinePoint;
	/// <summary>
	/// Identifier this view reports through the View base class.
	/// </summary>
	public override string Name {
		get { return "V_UILeader"; }
	}

	/// <summary>
	/// -1 is Unity's SleepTimeout.NeverSleep value, so the device screen stays on while this view
	/// exists.
	/// </summary>
	void Awake(){
		Screen.sleepTimeout = -1;
	}

	/// <summary>
	/// Removes this view from MVC so events are no longer routed to the destroyed object.
	/// </summary>
	private void OnDestroy(){
		MVC.UnRegisterView(this);
	}

	/// <summary>
	/// The work is handed to Loom with a 0.5 time argument instead of running directly inside
	/// OnEnable.
	/// </summary>
	private void OnEnable(){
		Loom.QueueOnMainThread (()=>{

		// EnterNum above EnterDays marks a new entry that has not been handled yet. EnterDays
		// catches up, so the daily resets below run once per increase. Example: with EnterNum 5
		// and EnterDays 4 the resets run and EnterDays becomes 5, so the next enable skips them.
		if(PlayerPrefs.GetInt("EnterNum") > PlayerPrefs.GetInt("EnterDays")){
			PlayerPrefs.SetInt("EnterDays",PlayerPrefs.GetInt("EnterNum"));
			PlayerPrefs.SetInt("DJ",1);
			PlayerPrefs.SetInt("XBC",1);
			RenWuRrfrsh();
			PlayerPrefs.SetInt("YK",1);
			PlayerPrefs.SetInt("SCLB",1);
			PlayerPrefs.SetInt("isSignIn",0);
			// The claimable day count starts at 1 when unset, so the first new day stores 2.
			PlayerPrefs.SetInt("dayNum_CanGet",PlayerPrefs.GetInt("dayNum_CanGet",1) + 1);
		}
		if(Util.ShopRedImg()){
			red_Shop.SetActive(true);
		}else{
			red_Shop.SetActive(false);
		}
		// The rating button appears only when the market check passes and the player has not rated
		// yet (EvaluateOK is not 1). The "V_Evaluate" event hides it again.
		if(Game.Instance.lorrofenUtil.CheckMarket()){
			if(PlayerPrefs.GetInt("EvaluateOK") != 1){
				
			Evaluate.gameObject.SetActive(true);
			}
		}else{
			Evaluate.gameObject.SetActive(false);
		}
		},0.5f);
	}
	/// <summary>
	/// Resets daily missions. It clears the two overall flags, then zeroes progress ("Mission"+i)
	/// and claim state ("MissionOk"+i) for each mission index from 1 upward. Index 0 is skipped,
	/// matching the mission badge loop in loadingRedTips, which also starts at 1.
	/// </summary>
	public void RenWuRrfrsh(){
		PlayerPrefs.SetInt("MissionAllOk",0);
		PlayerPrefs.SetInt("MissionOK",0);
		for (int i = 0; i < Game.Instance.StaticData.MissionInfo.Count; i++) {
			if(i == 0){
				continue;
			}
			PlayerPrefs.SetInt("MissionOk"+i.ToString(),0);
			PlayerPrefs.SetInt("Mission"+i.ToString(),0);
		}
	}
	void Start()
	{
		Debug.Log("--------------------"+(int)Math.Ceiling(-0.004999999888241291d));
		// Logs the saved update time and the entry count at start.
		Debug.Log("FixedUndateTime:::::::::" + PlayerPrefs.GetString("FixedUndateTime"));
		Debug.Log("::::long.Parse:::::FixedUndateTime:::::::::" + long.Parse(PlayerPrefs.GetString("FixedUndateTime")));
		Debug.Log("EnterNum:::::::::" + PlayerPrefs.GetInt("EnterNum"));
		// The drag threshold scales with screen density, one pixel per 24 dpi rounded up. At 326
		// dpi, 326/24 = 13.58, so drags shorter than 14 pixels still register as clicks.
		var num=(int)Mathf.Ceil(Screen.dpi / 24);
		EventSystem.current.pixelDragThreshold = num;
		if(Util.CheckSchoolRed()){
			red_xueyuan.SetActive(true);
		}else{
			
			red_xueyuan.SetActive(false);
		}
		Game.Instance.Sound.PlayAmbintMusic(SoundKey.am_guchengyiji);
		Game.Instance.Sound.PlayBgMusic(SoundKey.bg_music_city);
		RectTransform trans = this.gameObject.GetComponent<RectTransform>();
		// Sets the width part of sizeDelta to 0 and keeps the height; on a stretched RectTransform
		// this makes the view exactly as wide as its parent.
		trans.sizeDelta = (new Vector2(0.0f, trans.sizeDelta.y));

		// After the seventh entry the seven-day activity closes. ActiviClose is the flag
		// OnClickSevenBoon checks before opening that panel.
		if(PlayerPrefs.GetInt("EnterNum",1) > 7){
			SevenActivi.gameObject.SetActive(false);
			PlayerPrefs.SetInt("ActiviClose",1);
		}

		// When the number of claimed online rewards has reached the table's count, the widget is
		// removed at start. FixedUpdate repeats the same check while the view runs.
		if(PlayerPrefs.GetInt("GetOR_Num",0) >= Game.Instance.StaticData.OnlineRewardInfo.Count){
			OnlineReward.transform.parent.parent.gameObject.SetActive(false);
			txt_Time1.text = string.Empty;
			fx_light.SetActive(false);
			PlayerPrefs.SetInt("OnLine",1);
		}
		// Runs the end check for activities 1 through 4.
		for (int i = 1; i < 5; i++) {
			Util.ActivityEnd(i);
		}
		// Lays out buildings from their saved levels, then adds the task line if it is still in
		// progress.
		ShowBuild();
		loadTaskLine();
	}
	/// <summary>
	/// Opens the rating panel inside the shared alert frame. The panel's Close delegate is bound to
	/// the alert's Close, so closing the panel closes the whole frame; the alert's own button is
	/// disabled.
	/// </summary>
	public void LoadEvalua(){
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		GameObject alert = PrefabsKey.Load (PrefabsKey.UIAlertDialog);
		GameObject evalua = PrefabsKey.Load(PrefabsKey.UIEvaluateAlert);
		alert.GetComponent<UIAlertDialog> ().Btn.enabled = false;
		evalua.GetComponent<UIEvaluateAlert> ().Close = new Delegate.FuncClose (alert.GetComponent<UIAlertDialog> ().Close);
		alert.GetComponent<UIAlertDialog>().ShowWindow(600,800,"评价我们",evalua);
		if(!alert.activeSelf){
			alert.SetActive(true);
		}
		if(!evalua.activeSelf){
			evalua.SetActive(true);
		}
	}
	/// <summary>
	/// Adds the task-line widget only while the count in task-line record 1 is below 32; at 32 or
	/// more nothing is created.
	/// </summary>
	public void loadTaskLine(){
		if(Game.Instance.Create.SQLTaskLine[1].getNum < 32){
			GameObject task = PrefabsKey.Load (PrefabsKey.TaskLine);
			task.transform.SetParent (taskLinePoint);
			task.GetComponent<TaskLine> ().Btn1.enabled = true;
			task.transform.localScale = Vector2.one;
			task.transform.localPosition = Vector3.zero;
		}
	}

	//主页打开
	public void Show()
	{
		// Frees assets no longer referenced, such as those of panels closed since the last visit,
		// before the town screen returns.
		Resources.UnloadUnusedAssets();
		// These badges are cleared first so loadingRedTips starts from a clean state. Only the
		// checks that find something waiting turn them on again.
		this.red_lingdi.SetActive(false);
		this.red_cangku.SetActive(false);
		this.red_tiejiangpu.SetActive(false);
		this.red_sevenAcitivity.SetActive(false);
		this.red_woderfulActivity.SetActive(false);
		this.red_jiuguan.SetActive(false);
		this.red_VIP.SetActive(false);
		
		this.loadingRedTips();
		this.gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
	void Update()
	{
		// On Android the back button arrives as Escape, so both hand off to the SDK's exit flow.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Game.Instance.lorrofenUtil.ExitSdk();
		}
	}
	/// <summary>
	/// Polled every physics step. While rewards remain, the next reward is looked up at key
	/// GetOR_Num + 1, and its time divided by 60 is passed as the wait. Element 0 of the result is
	/// parsed as a number, where 0 means ready; element 1 is the display text.
	/// </summary>
	void FixedUpdate(){
		if(PlayerPrefs.GetInt("GetOR_Num",0) >= Game.Instance.StaticData.OnlineRewardInfo.Count){
			// The OnLine flag makes the hide happen only once; later steps just return.
			if(PlayerPrefs.GetInt("OnLine") == 0){
				OnlineReward.transform.parent.parent.gameObject.SetActive(false);
				txt_Time1.text = string.Empty;
				fx_light.SetActive(false);
				PlayerPrefs.SetInt("OnLine",1);
			}
			return;
		}
		var timeAndHour = Saver.GetTimeFormatAndComplete("E_OnlineReward", Game.Instance.StaticData.OnlineRewardInfo[PlayerPrefs.GetInt("GetOR_Num",0) + 1].time / 60);
		// When ready, the glow effect and button animation run and the countdown text is blanked.
		// Otherwise the remaining time is shown and the animation is stopped.
		if(int.Parse(timeAndHour[0]) == 0){
			fx_light.SetActive(true);
			OnlineReward.GetComponent<Animator>().enabled = true;
			txt_Time1.text = string.Empty;
		}else{
			txt_Time1.text = timeAndHour[1];
			OnlineReward.GetComponent<Animator>().enabled = false;
			fx_light.SetActive(false);
		}
	}

	//=================================
	//在线奖励
	//=================================
	public void OnClickOnlineReward()
	{
		//引导事件
		if (PlayerPrefs.GetString("BeginnerGuide") == "true") {
			// While the beginner guide is active, this click advances it one step; most other
			// click handlers follow the same pattern.
			SendEvent ("E_NextGuide");
		}

		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		GameObject alert = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
		GameObject panel = PrefabsKey.Load(PrefabsKey.UIOnLineAward);
		// Same dialog pattern as LoadEvalua, in a 590 by 380 frame with an extra argument of 1.
		panel.GetComponent<UIOnLineAward>().Close = new Delegate.FuncClose(alert.GetComponent<UIAlertDialog>().Close);
		alert.GetComponent<UIAlertDialog>().ShowWindow(590, 380, "在线奖励", panel,1);
		if (!alert.activeSelf) { alert.SetActive(true); }
		if (!panel.activeSelf) { panel.SetActive(true); }
		if (!alert.activeSelf) { alert.SetActive(true); }
		if (!panel.activeSelf) { panel.SetActive(true); }
	}
	//=================================
	//建筑升级
	//=================================
	public void ShowBuild()
	{
		// Every building follows the same pattern, with a saved flag that equals 3 once it is
		// unlocked. While locked, its images are transparent and its button and label are
		// disabled. When "BuildLV"+n reaches 1, the images fade in over 3 seconds, the flag is
		// stored as 3, the button and label are enabled and the unlock effect plays. Once the flag
		// is 3, the else branch simply shows the building opaque. The level keys used are 1, 4, 5,
		// 6, 7, 8, 9, 10 and 14.
		if(PlayerPrefs.GetInt("lingdi", 0) != 3)
		{
			lingdi[0].color = new Color(255,255,255,0);
			lingdi[1].color = new Color(255,255,255,0);
			lingdi[2].color = new Color(255,255,255,0);
			lingdi[0].GetComponent<Button>().enabled = false;
			Txt_lingdi.enabled = false ;

			// 1.ToString() builds the key "BuildLV1"; the other buildings append their own number
			// the same way.
			if(PlayerPrefs.GetInt("BuildLV"+1.ToString()) >= 1)
			{
				lingdi[0].DOPlay();
				lingdi[1].DOPlay();
				lingdi[2].DOPlay();
				// SetAutoKill(false) keeps each tween alive after it finishes instead of letting
				// DOTween discard it.
				lingdi[0].DOFade(1,3).SetAutoKill(false);
				lingdi[1].DOFade(1,3).SetAutoKill(false);
				lingdi[2].DOFade(1,3).SetAutoKill(false);
			
				// Storing 3 makes this unlock path run once. The next ShowBuild call, for example
				// from "EB_OfficeUpgrade", takes the else branch with no effect.
				PlayerPrefs.SetInt("lingdi", 3);
				lingdi[0].GetComponent<Button>().enabled = true;
				Txt_lingdi.enabled = true;
				// This building has no separate effect object, so the unlock effect is parented to
				// its first image; the tavern and blacksmith do the same.
				GameObject alert = Instantiate(fx_unlockbtn);
				alert.transform.SetParent(lingdi[0].transform);
				alert.transform.localScale = Vector3.one;
				alert.transform.localPosition = new Vector3(0, 0,0);
				// The effect is destroyed after three seconds, the same length as the fade.
				UnityEngine.GameObject.Destroy (alert , 3f); 
			}

		}
		else
		{
			lingdi[0].color = new Color(255,255,255,255);
			lingdi[1].color = new Color(255,255,255,255);
			lingdi[2].color = new Color(255,255,255,255);
			lingdi[0].GetComponent<Button>().enabled = true;
			Txt_lingdi.enabled = true;
		}
		//酒馆
		if(PlayerPrefs.GetInt("jiuguan", 0) != 3)
		{
			jiuguan[0].color = new Color(255,255,255,0);
			jiuguan[1].color = new Color(255,255,255,0);
			jiuguan[2].color = new Color(255,255,255,0);
			jiuguan[0].GetComponent<Button>().enabled = false;
			Txt_jiuguan.enabled = false ;

			if(PlayerPrefs.GetInt("BuildLV"+4.ToString()) >= 1)
			{
				jiuguan[0].DOPlay();
				jiuguan[1].DOPlay();
				jiuguan[2].DOPlay();
				jiuguan[0].DOFade(1,3).SetAutoKill(false);
				jiuguan[1].DOFade(1,3).SetAutoKill(false);
				jiuguan[2].DOFade(1,3).SetAutoKill(false);
				PlayerPrefs.SetInt("jiuguan", 3);
				jiuguan[0].GetComponent<Button>().enabled = true;
				Txt_jiuguan.enabled = true;

				GameObject alert = Instantiate(fx_unlockbtn);
				alert.transform.SetParent(jiuguan[0].gameObject.transform);
				alert.transform.localScale = Vector3.one;
				alert.transform.localPosition = new Vector3(0, 0,0);
				UnityEngine.GameObject.Destroy (alert , 3f); 
			}

		}
		else
		{
			jiuguan[0].color = new Color(255,255,255,255);
			jiuguan[1].color = new Color(255,255,255,255);
			jiuguan[2].color = new Color(255,255,255,255);
			jiuguan[0].GetComponent<Button>().enabled = true;
			Txt_jiuguan.enabled = true;
		}
		//市场
		if(PlayerPrefs.GetInt("shichang", 0) != 3)
		{
			shichang[0].color = new Color(255,255,255,0);
			shichang[1].color = new Color(255,255,255,0);
			shichang[2].color = new Color(255,255,255,0);
			shichang[0].GetComponent<Button>().enabled = false;
			shichang_fx.SetActive(false);
			Txt_shichang.enabled = false ;

			// Example: when "BuildLV5" first becomes 1, the market fades in and "E_RefreshBazaar"
			// is sent. That event is sent only on this unlock path, never from the else branch.
			if(PlayerPrefs.GetInt("BuildLV"+5.ToString()) >= 1)
			{
				shichang[0].DOPlay();
				shichang[1].DOPlay();
				shichang[2].DOPlay();
				shichang[0].DOFade(1,3).SetAutoKill(false);
				shichang[1].DOFade(1,3).SetAutoKill(false);
				shichang[2].DOFade(1,3).SetAutoKill(false);
				PlayerPrefs.SetInt("shichang", 3);
				shichang[0].GetComponent<Button>().enabled = true;
				shichang_fx.SetActive(true);
				Txt_shichang.enabled = true;

				GameObject alert = Instantiate(fx_unlockbtn);
				alert.transform.SetParent(shichang_fx.transform);
				alert.transform.localScale = Vector3.one;
				alert.transform.localPosition = new Vector3(0, 0,0);
				UnityEngine.GameObject.Destroy (alert , 3f);
				SendEvent("E_RefreshBazaar");
			}

		}
		else
		{
			shichang[0].color = new Color(255,255,255,255);
			shichang[1].color = new Color(255,255,255,255);
			shichang[2].color = new Color(255,255,255,255);
			shichang[0].GetComponent<Button>().enabled = true;
			shichang_fx.SetActive(true);
			Txt_shichang.enabled = true;
		}
		//寻宝船
		if(PlayerPrefs.GetInt("xunbaochuan", 0) != 3)
		{
			xunbaochuan[0].color = new Color(255,255,255,0);
			xunbaochuan[1].color = new Color(255,255,255,0);
			xunbaochuan[2].color = new Color(255,255,255,0);
			xunbaochuan[0].GetComponent<Button>().enabled = false;
			xunbaochuan_fx.SetActive(false);
			Txt_xunbaochuan.enabled = false ;

			if(PlayerPrefs.GetInt("BuildLV"+6.ToString()) >= 1)
			{
				xunbaochuan[0].DOPlay();
				xunbaochuan[1].DOPlay();
				xunbaochuan[2].DOPlay();
				xunbaochuan[0].DOFade(1,3).SetAutoKill(false);
				xunbaochuan[1].DOFade(1,3).SetAutoKill(false);
				xunbaochuan[2].DOFade(1,3).SetAutoKill(false);
				PlayerPrefs.SetInt("xunbaochuan", 3);
				xunbaochuan[0].GetComponent<Button>().enabled = true;
				xunbaochuan_fx.SetActive(true);
				Txt_xunbaochuan.enabled = true;

				GameObject alert = Instantiate(fx_unlockbtn);
				alert.transform.SetParent(xunbaochuan_fx.transform);
				alert.transform.localScale = Vector3.one;
				alert.transform.localPosition = new Vector3(0, 0,0);
				UnityEngine.GameObject.Destroy (alert , 3f);
			}

		}
		else
		{
			xunbaochuan[0].color = new Color(255,255,255,255);
			xunbaochuan[1].color = new Color(255,255,255,255);
			xunbaochuan[2].color = new Color(255,255,255,255);
			xunbaochuan[0].GetComponent<Button>().enabled = true;
			xunbaochuan_fx.SetActive(true);
			Txt_xunbaochuan.enabled = true;

		}
		//许愿池
		if(PlayerPrefs.GetInt("xuyuanchi", 0) != 3)
		{
			xuyuanchi[0].color = new Color(255,255,255,0);
			xuyuanchi[1].color = new Color(255,255,255,0);
			xuyuanchi[2].color = new Color(255,255,255,0);
			xuyuanchi[0].GetComponent<Button>().enabled = false;
			xuyuanchi_fx.SetActive(false);
			Txt_xuyuanchi.enabled = false ;

			if(PlayerPrefs.GetInt("BuildLV"+7.ToString()) >= 1)
			{
				xuyuanchi[0].DOPlay();
				xuyuanchi[1].DOPlay();
				xuyuanchi[2].DOPlay();
				xuyuanchi[0].DOFade(1,3).SetAutoKill(false);
				xuyuanchi[1].DOFade(1,3).SetAutoKill(false);
				xuyuanchi[2].DOFade(1,3).SetAutoKill(false);
				PlayerPrefs.SetInt("xuyuanchi", 3);
				xuyuanchi[0].GetComponent<Button>().enabled = true;
				xuyuanchi_fx.SetActive(true);
				Txt_xuyuanchi.enabled = true;

				GameObject alert = Instantiate(fx_unlockbtn);
				alert.transform.SetParent(xuyuanchi_fx.transform);
				alert.transform.localScale = Vector3.one;
				alert.transform.localPosition = new Vector3(0, 0,0);
				UnityEngine.GameObject.Destroy (alert , 3f);
				// The wishing pool likewise sends "EB_LuckyRefresh" only at the moment it unlocks.
				SendEvent("EB_LuckyRefresh");
			}

		}
		else
		{
			xuyuanchi[0].color = new Color(255,255,255,255);
			xuyuanchi[1].color = new Color(255,255,255,255);
			xuyuanchi[2].color = new Color(255,255,255,255);
			xuyuanchi[0].GetComponent<Button>().enabled = true;
			Txt_xuyuanchi.enabled = true;
			xuyuanchi_fx.SetActive(true);
		}
		//铁匠铺
		if(PlayerPrefs.GetInt("tiejiangpu", 0) != 3)
		{
			tiejiangpu[0].color = new Color(255,255,255,0);
			tiejiangpu[1].color = new Color(255,255,255,0);
			tiejiangpu[2].color = new Color(255,255,255,0);
			tiejiangpu[0].GetComponent<Button>().enabled = false;
			Txt_tiejiangpu.enabled = false ;

			if(PlayerPrefs.GetInt("BuildLV"+8.ToString()) >= 1)
			{
				tiejiangpu[0].DOPlay();
				tiejiangpu[1].DOPlay();
				tiejiangpu[2].DOPlay();
				tiejiangpu[0].DOFade(1,3).SetAutoKill(false);
				tiejiangpu[1].DOFade(1,3).SetAutoKill(false);
				tiejiangpu[2].DOFade(1,3).SetAutoKill(false);
				PlayerPrefs.SetInt("tiejiangpu", 3);
				tiejiangpu[0].GetComponent<Button>().enabled = true;
				Txt_tiejiangpu.enabled = true;

				GameObject alert = Instantiate(fx_unlockbtn);
				alert.transform.SetParent(tiejiangpu[0].gameObject.transform);
				alert.transform.localScale = Vector3.one;
				alert.transform.localPosition = new Vector3(0, 0,0);
				UnityEngine.GameObject.Destroy (alert , 3f);
			}

		}
		else
		{
			tiejiangpu[0].color = new Color(255,255,255,255);
			tiejiangpu[1].color = new Color(255,255,255,255);
			tiejiangpu[2].color = new Color(255,255,255,255);
			tiejiangpu[0].GetComponent<Button>().enabled = true;
			Txt_tiejiangpu.enabled = true;
		}

		//祭坛
		if(PlayerPrefs.GetInt("jitan", 0) != 3)
		{
			jitan[0].color = new Color(255,255,255,0);
			jitan[1].color = new Color(255,255,255,0);
			jitan[2].color = new Color(255,255,255,0);
			jitan[0].GetComponent<Button>().enabled = false;
			jitan_fx.SetActive(false);
			Txt_jitan.enabled = false ;

			if(PlayerPrefs.GetInt("BuildLV"+9.ToString()) >= 1)
			{
				jitan[0].DOPlay();
				jitan[1].DOPlay();
				jitan[2].DOPlay();
				jitan[0].DOFade(1,3).SetAutoKill(false);
				jitan[1].DOFade(1,3).SetAutoKill(false);
				jitan[2].DOFade(1,3).SetAutoKill(false);
				PlayerPrefs.SetInt("jitan", 3);
				jitan[0].GetComponent<Button>().enabled = true;
				jitan_fx.SetActive(true);
				Txt_jitan.enabled = true;

				GameObject alert = Instantiate(fx_unlockbtn);
				alert.transform.SetParent(jitan_fx.transform);
				alert.transform.localScale = Vector3.one;
				alert.transform.localPosition = new Vector3(0, 0,0);
				UnityEngine.GameObject.Destroy (alert , 3f);
			}

		}
		else
		{
			jitan[0].color = new Color(255,255,255,255);
			jitan[1].color = new Color(255,255,255,255);
			jitan[2].color = new Color(255,255,255,255);
			jitan[0].GetComponent<Button>().enabled = true;
			jitan_fx.SetActive(true);
			Txt_jitan.enabled = true;
		}

		//试炼
		if(PlayerPrefs.GetInt("shilian", 0) != 3)
		{
			shilian[0].color = new Color(255,255,255,0);
			shilian[1].color = new Color(255,255,255,0);
			shilian[2].color = new Color(255,255,255,0);
			shilian[0].GetComponent<Button>().enabled = false;
			shilian_fx.SetActive(false);
			Txt_shilian.enabled = false ;

			if(PlayerPrefs.GetInt("BuildLV"+10.ToString()) >= 1)
			{
				shilian[0].DOPlay();
				shilian[1].DOPlay();
				shilian[2].DOPlay();
				shilian[0].DOFade(1,3).SetAutoKill(false);
				shilian[1].DOFade(1,3).SetAutoKill(false);
				shilian[2].DOFade(1,3).SetAutoKill(false);
				PlayerPrefs.SetInt("shilian", 3);
				shilian[0].GetComponent<Button>().enabled = true;
				shilian_fx.SetActive(true);
				Txt_shilian.enabled = true;

				GameObject alert = Instantiate(fx_unlockbtn);
				alert.transform.SetParent(shilian_fx.transform);
				alert.transform.localScale = Vector3.one;
				alert.transform.localPosition = new Vector3(0, 0,0);
				UnityEngine.GameObject.Destroy (alert , 3f);
			}

		}
		else
		{
			shilian[0].color = new Color(255,255,255,255);
			shilian[1].color = new Color(255,255,255,255);
			shilian[2].color = new Color(255,255,255,255);
			shilian[0].GetComponent<Button>().enabled = true;
			shilian_fx.SetActive(true);
			Txt_shilian.enabled = true;
		}

		//学院
		if(PlayerPrefs.GetInt("xueyuan", 0) != 3)
		{
			xueyuan[0].color = new Color(255,255,255,0);
			xueyuan[1].color = new Color(255,255,255,0);
			xueyuan[2].color = new Color(255,255,255,0);
			xueyuan[0].GetComponent<Button>().enabled = false;
			xueyuan_fx.SetActive(false);
			Txt_xueyuan.enabled = false ;

			// The academy reads level key 14, not the next number after the trial's 10.
			if(PlayerPrefs.GetInt("BuildLV"+14.ToString()) >= 1)
			{
				xueyuan[0].DOPlay();
				xueyuan[1].DOPlay();
				xueyuan[2].DOPlay();
				xueyuan[0].DOFade(1,3).SetAutoKill(false);
				xueyuan[1].DOFade(1,3).SetAutoKill(false);
				xueyuan[2].DOFade(1,3).SetAutoKill(false);
				PlayerPrefs.SetInt("xueyuan", 3);
				xueyuan[0].GetComponent<Button>().enabled = true;
				xueyuan_fx.SetActive(true);
				Txt_xueyuan.enabled = true;

				GameObject alert = Instantiate(fx_unlockbtn);
				alert.transform.SetParent(xueyuan_fx.transform);
				alert.transform.localScale = Vector3.one;
				alert.transform.localPosition = new Vector3(0, 0,0);
				UnityEngine.GameObject.Destroy (alert , 3f);
			}

		}
		else
		{
			xueyuan[0].color = new Color(255,255,255,255);
			xueyuan[1].color = new Color(255,255,255,255);
			xueyuan[2].color = new Color(255,255,255,255);
			xueyuan[0].GetComponent<Button>().enabled = true;
			xueyuan_fx.SetActive(true);
			Txt_xueyuan.enabled = true;

		}
	}

	//=================================
	//VIP
	//=================================
	public void OnClickVIP()
	{
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		GameObject panel = PrefabsKey.Load(PrefabsKey.UIVIP);
		GameObject alert = PrefabsKey.Load (PrefabsKey.UIAlertDialog);
		// Shows the VIP panel in a 650 by 700 alert frame; no Close delegate is bound here.
		alert.GetComponent<UIAlertDialog> ().ShowWindow(650, 700, "VIP特权", panel);
		if (!panel.activeSelf) {panel.SetActive(true);}
		if (!alert.activeSelf) {alert.SetActive(true);}
	}

	//金币
	public void OnClickGoldPointing()
	{
		// Hides this view first through its own "E_CloseLeader" handler, then builds the panel.
		SendEvent ("E_CloseLeader");
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		GameObject panel = PrefabsKey.Load(PrefabsKey.UIGoldPointing);
		// Panels are placed under the object tagged "MidUI". The school, map, hero page and tavern
		// panels use the "UI" tag instead.
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("MidUI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		// Util.Adapt gives a horizontal inset. offsetMax (-i,0) and offsetMin (i,0) pull both
		// edges in by i. Example: i = 40 narrows a stretched panel by 80 in total, 40 on each
		// side.
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		SendEvent ("E_UIGoldPointing");
		if(PlayerPrefs.GetString("BeginnerGuide") == "true"){
			SendEvent ("E_NextGuide");
		}
		}

	//点击人口
	public void OnClickWorker()
	{
		// The territory, office and building handlers play their own entry sounds instead of the
		// generic button sound.
		Game.Instance.Sound.PlayMusic(SoundKey.town_entry_territory);
		SendEvent ("E_CloseLeader");
		GameObject panel = PrefabsKey.Load(PrefabsKey.UITerritory);

		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("MidUI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);

		SendEvent ("EB_Territory");
		if(PlayerPrefs.GetString("BeginnerGuide") == "true"){
			SendEvent ("E_NextGuide");
		}
		
		if (!panel.activeSelf) {panel.SetActive(true);}
	}
	
	//点击市长
	public void OnClickOffce()
	{
		Game.Instance.Sound.PlayMusic(SoundKey.town_entry_castle);
		SendEvent ("E_CloseLeader");
		GameObject panel = PrefabsKey.Load(PrefabsKey.UIOffic);
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("MidUI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		SendEvent ("E_UIOffice");
		if(PlayerPrefs.GetString("BeginnerGuide") == "true"){
			SendEvent ("E_NextGuide");
		}

	}

	//点击试练
	public void OnClickShiLian()
	{
		SendEvent ("E_CloseLeader");
		if(PlayerPrefs.GetString("BeginnerGuide") == "true"){
			SendEvent ("E_NextGuide");
		}

		Game.Instance.Sound.PlayMusic(SoundKey.town_entry_altar);
		GameObject panel = PrefabsKey.Load(PrefabsKey.UITrial);
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("MidUI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);

		SendEvent ("EB_Trial");
		if (!panel.activeSelf) {panel.SetActive(true);}
	}

	//点击市场
	public void OnClickShiChang()
	{
		SendEvent ("E_CloseLeader");
		Game.Instance.Sound.PlayMusic(SoundKey.town_entry_market);
		GameObject panel = PrefabsKey.Load(PrefabsKey.UIBazaar);
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("MidUI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		// Adds a RectTransform if the loaded market panel lacks one, so the offset writes below
		// have a target.
		if(panel.GetComponent<RectTransform>() == null){
			panel.AddComponent<RectTransform>();
		}
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		// The market event carries the value 1 as its data.
		SendEvent ("E_UIShiChang", 1);
		if(PlayerPrefs.GetString("BeginnerGuide") == "true"){
			SendEvent ("E_NextGuide");
		}

	}

	//点击学院
	public void OnClickXueYuan()
	{

		Game.Instance.Sound.PlayMusic(SoundKey.town_entry_Institute);
		SendEvent ("E_CloseLeader");
		GameObject panel = PrefabsKey.Load(PrefabsKey.UISchool);
		// ComeIn is set before the panel is placed. The treasure ship, hero page, altar, shop and
		// seven-day panels get the same value 1.
		panel.GetComponent<UISchool>().ComeIn = 1;
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("UI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);

		// Records in the shared game state that the school panel is open.
		Game.Instance.IsOpenSchool = true;
		if(PlayerPrefs.GetString("BeginnerGuide") == "true"){
			SendEvent ("E_NextGuide");
		}
	}

	//点击铁匠铺
	public void OnClickTieJianPu()
	{

		SendEvent ("E_CloseLeader");
		Game.Instance.Sound.PlayMusic(SoundKey.town_entry_smith);
		GameObject panel = PrefabsKey.Load(PrefabsKey.UIBlacksmith);
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("MidUI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		SendEvent ("EB_Blacksmith");
		if (!panel.activeSelf) {panel.SetActive(true);}
		if(PlayerPrefs.GetString("BeginnerGuide") == "true"){
			SendEvent ("E_NextGuide");
		}
	}

	//点击寻宝船
	public void OnClickXunBaoChuanu()
	{
		SendEvent ("E_CloseLeader");
		Game.Instance.Sound.PlayMusic(SoundKey.town_entry_treasure);
		GameObject panel = PrefabsKey.Load(PrefabsKey.UITreasureShip);
		panel.GetComponent<UITreasureShip>().comIn = 1;
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("MidUI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		SendEvent ("E_UIXunBaoChuan");
		if(PlayerPrefs.GetString("BeginnerGuide") == "true"){
			SendEvent ("E_NextGuide");
		}
		if (!panel.activeSelf) {panel.SetActive(true);}
		
	}
	//点击商城
	public void OnClickShangCheng()
	{
		// Only sends "E_UIShopVip", the same event as OnClickShopVip.
		SendEvent ("E_UIShopVip");
	}
	//成就
	public void OnClickChengJiu()
	{
		SendEvent ("E_CloseLeader");
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		GameObject panel = PrefabsKey.Load(PrefabsKey.UIChengjiu);
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("MidUI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		if (!panel.activeSelf) {panel.SetActive(true);}
	}
	
	//征战
	public void OnClickZhengZhan()
	{
		SendEvent ("E_CloseLeader");
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		GameObject panel = PrefabsKey.Load(PrefabsKey.UIMap);
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("UI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		SendEvent ("EB_Map");
		if (!panel.activeSelf) {panel.SetActive(true);}

		if(PlayerPrefs.GetString("BeginnerGuide") == "true"){
			SendEvent ("E_NextGuide");
		}
	}
	//仓库
	public void OnClickCangKu()
	{
		// Unlike the other handlers, the warehouse plays no sound.
		SendEvent ("E_CloseLeader");
		GameObject panel = PrefabsKey.Load(PrefabsKey.UIWareHousePanal);
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("MidUI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		SendEvent ("EB_BackPack");
		if (!panel.activeSelf) {panel.SetActive(true);}
	}
	
	//英灵
	public void OnClickHero()
	{
		SendEvent ("E_CloseLeader");
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		//引导事件
		if(PlayerPrefs.GetString("BeginnerGuide") == "true"){
			SendEvent ("E_NextGuide");
		}
		GameObject panel = PrefabsKey.Load(PrefabsKey.UIHeroPage);
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("UI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		panel.GetComponent<UIHeroPage>().comeIn = 1;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		SendEvent ("EB_UIHeroReflash");
	}
	//幸运轮盘
	public void OnClickLuckyRoll()
	{
		
		SendEvent ("E_CloseLeader");
		if(PlayerPrefs.GetString("BeginnerGuide") == "true"){
			SendEvent ("E_NextGuide");
		}
		Game.Instance.Sound.PlayMusic(SoundKey.town_entry_wish);
		GameObject panel = PrefabsKey.Load(PrefabsKey.UILuckyRoll);
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("MidUI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		SendEvent ("E_UILuckyRoll");
		if (!panel.activeSelf) {panel.SetActive(true);}
	}
	//酒馆
	public void OpenPublic()
	{
		SendEvent ("E_CloseLeader");
		Game.Instance.Sound.PlayMusic(SoundKey.town_entry_tavern);
		GameObject panel = PrefabsKey.Load(PrefabsKey.UIPublic);
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("UI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		
		SendEvent ("E_UIPublic");
		if (!panel.activeSelf) {panel.SetActive(true);}
		//引导
		if(PlayerPrefs.GetString("BeginnerGuide") == "true"){
			SendEvent ("E_NextGuide");
		}
	}

	//祭坛
	public void OnClickHeroDestroy()
	{
		
		Game.Instance.Sound.PlayMusic(SoundKey.town_entry_trial);
		SendEvent ("E_CloseLeader");
		GameObject panel = PrefabsKey.Load(PrefabsKey.UIHeroDestroy);
		panel.GetComponent<UIHeroDestroy>().ComeIn = 1;
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("MidUI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		SendEvent ("EB_HeroDestroy");
		if(PlayerPrefs.GetString("BeginnerGuide") == "true"){
			SendEvent ("E_NextGuide");
		}
		if (!panel.activeSelf) {panel.SetActive(true);}
	}

	//签到
	public void SignIn()
	{
		SendEvent ("EB_SignIn");
	}

	//日常任务
	public void onClickDailyMission()
	{
		SendEvent ("E_CloseLeader");
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down); 
		GameObject panel = PrefabsKey.Load(PrefabsKey.UIRenWu);
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("MidUI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		if (!panel.activeSelf) {panel.SetActive(true);}
		// The refresh is sent through MVC directly, after the panel has been activated.
		MVC.SendEvent ("E_RenWuRefresh");
	}



	
	//商店Vip
	public void OnClickShopVip()
	{
		SendEvent ("E_UIShopVip");
	}

	public void OnClickStore()
	{
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		SendEvent ("E_CloseLeader");
		GameObject panel = PrefabsKey.Load(PrefabsKey.UIShop);
		panel.GetComponent<UIShop>().comIn = 1;
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("MidUI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		if (!panel.activeSelf) {panel.SetActive(true);}
		// The refresh event is sent after the shop panel is active and has its entry value set.
		SendEvent ("E_Refresh");
	}

	public void OnClickSevenBoon(){
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		
		// The panel opens only while ActiviClose is not 1. Start sets it to 1 after the seventh
		// entry, after which a click only plays the sound.
		if(PlayerPrefs.GetInt("ActiviClose") !=  1){
			SendEvent ("E_CloseLeader");
			
			GameObject panel = PrefabsKey.Load(PrefabsKey.UISevenDBoon);
			panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("MidUI").transform);
			panel.transform.localScale = Vector2.one;
			panel.transform.localPosition = Vector3.zero;
			panel.GetComponent<UISevenDBoon>().comeIn = 1;
			int i = Util.Adapt ();
			panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
			panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		}
	}

	public void OnClickWoderfulActivit(){
		
		SendEvent ("E_CloseLeader");

		GameObject panel = PrefabsKey.Load(PrefabsKey.UIWoderfulActivi);
		panel.transform.SetParent(UnityEngine.GameObject.FindGameObjectWithTag("MidUI").transform);
		panel.transform.localScale = Vector2.one;
		panel.transform.localPosition = Vector3.zero;
		int i = Util.Adapt ();
		panel.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
		panel.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
		
	}

	/// <summary>
	/// Removes exactly the names RegisterEvents adds, name for name.
	/// </summary>
	public override void UnRegisterEvents()
	{
		
		AttentionEvents.Remove("E_OpenLeader");
		AttentionEvents.Remove("E_CloseLeader");
		AttentionEvents.Remove("EB_OfficeUpgrade");
		AttentionEvents.Remove("E_RedTips");
		AttentionEvents.Remove("V_Evaluate");
		AttentionEvents.Remove ("E_CloseOnline");
		AttentionEvents.Remove ("EB_SchoolUpdLeaderRed");

	}
	
	public override void RegisterEvents()
	{
		
		// Event names this view receives; HandleEvent switches on them.
		AttentionEvents.Add("E_OpenLeader");
		AttentionEvents.Add("E_CloseLeader");
		AttentionEvents.Add("EB_OfficeUpgrade");
		AttentionEvents.Add ("E_RedTips");
		AttentionEvents.Add ("V_Evaluate");
		AttentionEvents.Add ("E_CloseOnline");
		AttentionEvents.Add ("EB_SchoolUpdLeaderRed");

	}
	
	public override void HandleEvent(string eventName, object data)
	{
		switch (eventName)
		{
		

		case "EB_SchoolUpdLeaderRed":
			if(Util.CheckSchoolRed()){
				red_xueyuan.SetActive(true);
			}else{
				
				red_xueyuan.SetActive(false);
			}
			break;
		case "E_RedTips":
			// The payload is converted with ToString, so this event must carry data.
			switch (data.ToString()) {
			// The seven-day badge can be turned on here but never off.
			case "sevenActivity":
				if(red_sevenAcitivity != null){
					red_sevenAcitivity.SetActive(true);
				}
				break;
			// The VIP badge is recomputed from scratch: it is on if any gift bag from level 1 to
			// VipLv has a state other than 3. Example: VipLv 2, with bag 1 at 3 and bag 2 at 0,
			// shows the badge.
			case "VIP":
				
				red_VIP.SetActive(false);
				for (int i = 1; i <= PlayerPrefs.GetInt("VipLv",0) ; i++) {
					if(PlayerPrefs.GetInt("VipGiftBag" + i) != 3){
						red_VIP.SetActive(true);
					}
				}
				break;
			}
			break;
		case "E_OpenLeader":
				// On the first open only, loading is marked complete and the payment check runs;
				// later opens skip both.
				if(!Game.Instance.isLoadOk){
					Game.Instance.isLoadOk = true;
					Game.Instance.lorrofenUtil.CheckPay();
				}
				Show();

				// Guide handling runs after Show, once the view is active again.
				BeginGuideSkip();
			break;
			
		case "E_CloseLeader":
			Hide();
			break;
			

		case "S_UpdateRes":
			break;
		case "EB_OfficeUpgrade":
			// Re-runs the building reveal, so a new level unlocks its building without leaving the
			// screen.
			ShowBuild();
			break;
		case "V_Evaluate":
			Evaluate.gameObject.SetActive(false);
			break;
		case "E_CloseOnline":
				// Hides the button and also its grandparent container.
				OnlineReward.SetActive(false);
			OnlineReward.transform.parent.parent.gameObject.SetActive(false);
			break;
			
		}
	}
	/// <summary>
	/// Decides whether the beginner guide continues. GuideId, which defaults to 1, is the saved
	/// step. A value of 124 or above, or a GuideVersion of 0, closes the guide and records that in
	/// BegineClose.
	/// </summary>
	public void BeginGuideSkip(){
		Debug.Log(PlayerPrefs.GetString("BegineClose"));
		
			int i = PlayerPrefs.GetInt("GuideId",1);
			if(i >= 124 ||PlayerPrefs.GetFloat("GuideVersion") == 0){
				Debug.Log("关闭引导");
				PlayerPrefs.SetString("BegineClose","true");
				PlayerPrefs.SetString("BeginnerGuide" , "false");
			}else{
				// Building-specific guide segments are checked in a fixed order: school,
				// blacksmith, ship, altar, trial, wishing pool. Only the first pending flag starts
				// its segment and is cleared, so two pending flags take two openings of the
				// screen.
				if(PlayerPrefs.GetString("BegineClose") != "true"){
					if(PlayerPrefs.GetInt("B_Sch") == 1){
						Debug.Log("引导学院");
						MVC.SendEvent ("E_BeginnerGuide","ClickBack88");
						PlayerPrefs.SetString("BeginnerGuide" , "true");
						PlayerPrefs.SetInt("B_Sch" , 0);
					}else if(PlayerPrefs.GetInt("B_Tie") == 1){
						Debug.Log("引导铁匠铺");
						MVC.SendEvent ("E_BeginnerGuide","ClickBack101");
						PlayerPrefs.SetString("BeginnerGuide" , "true");
						PlayerPrefs.SetInt("B_Tie" , 0);
					}else if(PlayerPrefs.GetInt("B_Ship") == 1){
						MVC.SendEvent ("E_BeginnerGuide","ClickBack107");
						PlayerPrefs.SetString("BeginnerGuide" , "true");
						PlayerPrefs.SetInt("B_Ship" , 0);
					}else if(PlayerPrefs.GetInt("B_JiTan") == 1){
						MVC.SendEvent ("E_BeginnerGuide","ClickBack109");
						PlayerPrefs.SetString("BeginnerGuide" , "true");
						PlayerPrefs.SetInt("B_JiTan" , 0);
					}else if(PlayerPrefs.GetInt("B_ShiLian") == 1){
						MVC.SendEvent ("E_BeginnerGuide","ClickBack111");
						PlayerPrefs.SetString("BeginnerGuide" , "true");
						PlayerPrefs.SetInt("B_ShiLian" , 0);
					}else if(PlayerPrefs.GetInt("B_XuYuan") == 1){
						MVC.SendEvent ("E_BeginnerGuide","ClickBack114");
						PlayerPrefs.SetString("BeginnerGuide" , "true");
						PlayerPrefs.SetInt("B_XuYuan" , 0);
					}
				}
		}
		
		// If the guide is still open, the saved step's title decides where to resume: steps
		// ClickBack25, 37 and 56 move on to 26, 38 and 57. When the guide was just closed above,
		// BegineClose is already "true" and this block is skipped.
		if(PlayerPrefs.GetString("BegineClose") != "true"){
			if(Game.Instance.StaticData.BeginGuideInfo[i].title == "ClickBack25"){
				PlayerPrefs.SetString("BeginnerGuide" , "true");
				SendEvent("E_BeginnerGuide" , "ClickBack26");
			}else if(Game.Instance.StaticData.BeginGuideInfo[i].title == "ClickBack37"){
				PlayerPrefs.SetString("BeginnerGuide" , "true");
				SendEvent("E_BeginnerGuide" , "ClickBack38");
			}else if(Game.Instance.StaticData.BeginGuideInfo[i].title == "ClickBack56"){
				PlayerPrefs.SetString("BeginnerGuide" , "true");
				SendEvent("E_BeginnerGuide" , "ClickBack57");
			}
			
			
		}
		
	}

	/// <summary>
	/// Counts heroes with advance exactly 3 and heroes with advance 4 or higher separately, so a
	/// hero at 5 counts only in the second total. Both totals are written into row ID 1 of the
	/// SevenActivity table.
	/// </summary>
	public void HaveHero(){
		int heroCount = 0;
		int fourHeroCount = 0;
		foreach(int i in Game.Instance.Create.SQLhero.Keys){
			SQLHero args = Game.Instance.Create.SQLhero[i];
			if(args.advance == 3 )
			{
				heroCount ++;
			}
			if(args.advance >= 4)
			{
				fourHeroCount ++;
			}
		}
		Game.Instance.Create.ModifySQL("SevenActivity", new []{ "HaveHero", "HaveFourLvHero" }, new []{string.Empty+heroCount, string.Empty + fourHeroCount}, "ID", "=", string.Empty + 1);
	}
	/// <summary>
	/// Recomputes the red badges. Checks that touch Unity objects run on the main thread. The
	/// heavier scans run in Loom.RunAsync and post only the SetActive calls back, because Unity
	/// objects may only be touched from the main thread. The queued main-thread jobs carry
	/// increasing time arguments from 0.04 to 0.14.
	/// </summary>
	private void loadingRedTips()
	{
		// Free gold click: element 0 equal to 0 means the 480-length wait is over.
		var LianJin = Saver.GetTimeFormatAndComplete("E_FreeClickGold",480);
		if(int.Parse(LianJin[0]) == 0){
			red_lianjin.SetActive(true);
		}else{
			
			red_lianjin.SetActive(false);
		}
		Loom.QueueOnMainThread(()=>{
			// The hero counts are written only on entries 4 through 8.
			if(PlayerPrefs.GetInt("EnterNum") >=4 && PlayerPrefs.GetInt("EnterNum") <= 8){
				HaveHero();
			}

			// On the first entry (EnterNum 1 or less) only day 1 is checked; otherwise days 1 up
			// to EnterNum are checked, capped at 7. Example: EnterNum 3 checks days 1 to 3 and
			// stops at the first day with something to claim.
			for (int i = 1; i <= 7 ; i++) {
				if(PlayerPrefs.GetInt("EnterNum") <= 1){
					if(i <= 1 && Util.GetDayActivity(i , 0)){
						red_sevenAcitivity.SetActive(true);
						break;
					}
				}else{
					if(i <= PlayerPrefs.GetInt("EnterNum") && Util.GetDayActivity(i , 0)){
						red_sevenAcitivity.SetActive(true);
						break;
					}
				}
			}
		},0.04f);
		Loom.QueueOnMainThread(()=>{
			// Any pending activity among 1 to 4, or no sign-in yet, lights the badge. Failing
			// those, a first top-up whose activity 101 state is not 1 also lights it. OnEnable
			// resets isSignIn to 0 on each new entry day.
			for (int i = 1; i <= 4 ; i++) {
				if(Util.GetActivity(i) || PlayerPrefs.GetInt("isSignIn") == 0){
					red_woderfulActivity.SetActive(true);
					break;
				}else if(Game.Instance.Create.SQLActivity[1].isFirstTopUp == 1 &&
					Game.Instance.Create.SQLAtivittyState[101].state != 1){
					red_woderfulActivity.SetActive(true);
					break;
				}
			}
		   },0.06f);

		Loom.RunAsync(()=>{
			// Both piece collections are merged. Each entry queues its own main-thread check, and
			// this job only ever turns the warehouse badge on.
			List<SQLBackPack_HeroesPiecesArgs> data = Game.Instance.Create.SQLHeroesPieces.Concat(Game.Instance.Create.SQLSureHeroesPieces).ToList();
			foreach(var args in data){
				Loom.QueueOnMainThread(()=>{
						// Entries that hold pieces are checked by their ID; empty entries fall
						// back to the general resource check.
						if(args.num > 0){
							if(Util.GetCangKuRedImg(args.ID)){
								red_cangku.SetActive(true);
							}
						}else{
							if(Util.GetCangKuResRedImg()){
								red_cangku.SetActive(true);
							}
						}
				});

			}

		});

		Loom.QueueOnMainThread(()=>{
		// The total comes from the production list of the territory entry keyed by the table's
		// count, indexed by BuildLV3 minus 1. When BuildLV3 is 0, the field keeps its previous
		// value.
		if(PlayerPrefs.GetInt("BuildLV3",0) > 0)
		{
			totalWorkers = Game.Instance.StaticData.territoryInfo[Game.Instance.StaticData.territoryInfo.Count].production[PlayerPrefs.GetInt("BuildLV3",0) - 1];
		}

			workersNum.Clear ();
			for ( int i = 0 ; i <= Game.Instance.StaticData.territoryInfo.Count - 1 ; i ++)
			{
				// Takes the last value of each territory's worker list, with territories keyed 1
				// to count.
				List<int> currWorks = Saver.GetWorkersworkers(System.Convert.ToString(i+1));
				workersNum.Add (currWorks[currWorks.Count-1]);
			}
			// Example: a total of 10 with territories holding 3, 2 and 4 leaves 1. Because the
			// remainder is not 0, the territory badge shows if that building is unlocked.
			remainWorkers = totalWorkers;
			for (int j = 0; j < workersNum.Count; j++) {
				remainWorkers -= workersNum[j];
			}
		 if (remainWorkers != 0 && PlayerPrefs.GetInt("lingdi",0) == 3) {
				red_lingdi.SetActive (true);
			} 
		},0.08f);

		Loom.QueueOnMainThread(()=>{
			for (int i = 1; i <= PlayerPrefs.GetInt("VipLv",0) ; i++) {
				if(PlayerPrefs.GetInt("VipGiftBag" + i) != 3){
					red_VIP.SetActive(true);
				}
			}
		},0.1f);
	
		Loom.QueueOnMainThread(()=>{
		if(PlayerPrefs.GetInt("jiuguan") == 3)
		{
			
			string[] str1 = Saver.GetTimeFormatAndComplete("E_TBuyHeroNormal" , 480);
			string[] str2 = Saver.GetTimeFormatAndComplete("E_TBuyHeroHigh" , 2880);
			// "00:00:00" means a recruit timer has run out; either timer being ready lights the
			// tavern badge.
			if (str1[1] == "00:00:00" || str2[1] == "00:00:00") {
				red_jiuguan.SetActive (true);
			}
			
		}
		},0.12f);
		
		Loom.QueueOnMainThread(()=>{
		if(PlayerPrefs.GetInt("tiejiangpu") == 3)
		{
			Loom.RunAsync(()=>{

			// Re-sorts the equipment records and stores them back before scanning them.
			Game.Instance.Create .SQLequipment = Game.Instance.Create.Sorting_EquipmentMin_Max();
			foreach(int i in Game.Instance.Create .SQLequipment.Keys)
			{
				int IFhave = 0;
				// For each equipment ID, SynthesisDemand names another equipment ID, with 0
				// meaning none. Owning 3 or more of that equipment lights the blacksmith badge and
				// ends the scan.
				int NewEquipID = Game.Instance.StaticData.EquipmentInfo[i].SynthesisDemand;
				if(NewEquipID!=0){
					IFhave = Game.Instance.Create.SQLequipment[NewEquipID].num;
					if(IFhave >=3)
					{
						Loom.QueueOnMainThread(()=>{
							red_tiejiangpu.SetActive(true);
						});
						break;
					}else{
						Loom.QueueOnMainThread(()=>{
							red_tiejiangpu.SetActive(false);
						});
					}
				}
			}
			});

		}
		});
		
		Loom.QueueOnMainThread(()=>{
			// Scans missions from index 1. A mission is claimable when its progress reaches the
			// goal and its "MissionOk" state is not 3. The first claimable mission lights the
			// badge and stops the loop; each earlier miss turns the badge off.
			for (int i = 1; i < Game.Instance.StaticData.MissionInfo.Count; i++) {
			int goalNum = Game.Instance.StaticData.MissionInfo[i].num;
			if(PlayerPrefs.GetInt("Mission"+i, 0) >= goalNum && PlayerPrefs.GetInt("MissionOk"+i, 0) != 3)
			{
				red_renwu.SetActive(true);
				break;
				
			}
			else
			{
				red_renwu.SetActive(false);
			}
			}
		},0.14f);
		
		
		
		//        检测成就任务
		Loom.RunAsync(()=>{
		{
			// Achievement states are recomputed before they are read, so the badge and the
			// UpdateChenjiu flag reflect current counts.
			btnState();
			for (int i = 0; i < Game.Instance.Create.SQLAchi.Count; i++) {
				if(Game.Instance.Create.SQLAchi[i].btn_state == 1)
				{
					Loom.QueueOnMainThread(()=>{
						red_chengjiu.SetActive(true);
						PlayerPrefs.SetInt("UpdateChenjiu", 1);
					});
					break;
				}
				else
				{
					
					Loom.QueueOnMainThread(()=>{
						red_chengjiu.SetActive(false);
						PlayerPrefs.SetInt("UpdateChenjiu", 0);
					});
				}
				}
		}
		});
		
		// Same tavern timers checked synchronously; unlike the queued check, this one can also
		// turn the badge off.
		if(PlayerPrefs.GetInt("jiuguan") == 3)
		{
			string[] str1 = Saver.GetTimeFormatAndComplete("E_TBuyHeroNormal" , 480);
			string[] str2 = Saver.GetTimeFormatAndComplete("E_TBuyHeroHigh" , 2880);
			if (str1[1] != "00:00:00" && str2[1] != "00:00:00") {
				red_jiuguan.SetActive (false);
			}
			else
			{
				
				red_jiuguan.SetActive (true);
			}
			
		}
		// Territories 1 to 5. The first time any of them has at least one worker, the current
		// resource time is stored in LingDiTime and StartRecord becomes 1, so the time is stored
		// only once.
		for(int i = 1 ; i < 6 ; i++)
		{
			List<int> currWorks = Saver.GetWorkersworkers(System.Convert.ToString(i));
			if(currWorks[0] >= 1 && PlayerPrefs.GetInt ("StartRecord") != 1){
				long LingDiTime = Game.Instance.ResourcesTime.GameResourcesTime;
				PlayerPrefs.SetString ("LingDiTime", LingDiTime.ToString ());
				PlayerPrefs.SetInt ("StartRecord", 1);
			}
			if (PlayerPrefs.GetString ("LingDiTime") != null && PlayerPrefs.GetString ("LingDiTime") != string.Empty) {
				long StartTime1 = long.Parse (PlayerPrefs.GetString ("LingDiTime"));
				long nowTime1 = Game.Instance.ResourcesTime.GameResourcesTime;
				long invitaltime1 = (nowTime1 - StartTime1);
				// Integer division: an elapsed value of 32400 gives 9, which lights the badge and
				// sets ShouQu; 32399 gives 8 and does not.
				if (invitaltime1 / 3600 > 8) {
					red_lingdi.SetActive (true);
					PlayerPrefs.SetInt("ShouQu" , 1);
				}
			}

		}
		
	}
	/// <summary>
	/// Returns the target for an achievement's current tier. The stored complete value picks
	/// achievement1 for 0, achievement2 for 1, achievement3 for 2, achievement4 for 3 and
	/// achievement5 for anything higher. Example: complete 2 returns achievement3.
	/// </summary>
	public int obtainComplete(int i){
		List<int> complete = new List<int>();
		var carrList = Game.Instance.Create.query2("achievement" , new string[]{"complete"} , new string[]{"ID"} , new string[]{"="} , new string[]{string.Empty + i});
		foreach(int curr in carrList){
			complete.Add(curr);
		}
		return complete[0] == 0 ? 
			Game.Instance.StaticData.AchievementInfo[i].achievement1
			: complete[0] == 1 ? 
			Game.Instance.StaticData.AchievementInfo[i].achievement2
				: complete[0] == 2 ? 
				(Game.Instance.StaticData.AchievementInfo[i].achievement3)
					: complete[0] == 3 ? 
					Game.Instance.StaticData.AchievementInfo[i].achievement4
						: Game.Instance.StaticData.AchievementInfo[i].achievement5 ;
	}
	/// <summary>
	/// Sets each achievement's button state: 3 once complete is 5 or more, 1 when num has reached
	/// the current tier target from obtainComplete, otherwise 2. loadingRedTips calls this before
	/// scanning for state 1.
	/// </summary>
	public void btnState(){
		
		for (int i = 0; i < Game.Instance.Create.SQLAchi.Count; i++) {
			SQLAchievementArgs args = Game.Instance.Create.SQLAchi[i];
			int btn_state;
			//任务状态 1 可领取 2 进行中 3 完成
			if(Game.Instance.Create.SQLAchi[i].complete >= 5){
				btn_state = Game.Instance.Create.SQLAchi[i].btn_state = 3;
			}else{
				if(Game.Instance.Create.SQLAchi[i].num >= obtainComplete(Game.Instance.Create.SQLAchi[i].ID)){
					btn_state = Game.Instance.Create.SQLAchi[i].btn_state = 1;
				}else{
					btn_state = Game.Instance.Create.SQLAchi[i].btn_state = 2;
				}
			}
			args.btn_state = btn_state;
		}
	}

	public void OnClickSet()
	{
	}

}
