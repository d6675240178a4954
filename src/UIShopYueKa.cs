/*
 * Shows one monthly-card panel: its price and rewards from MonthCardInfo, a buy or daily-claim
 * button, and a remaining-time label. Card state, expiry timestamps and claimed flags live in
 * PlayerPrefs under per-card keys for ids 1 to 4. Awake registers with MVC and may reset the
 * claimed flags. Start loads the expiry times and queues GetFixedUpdate, which formats the
 * countdowns and resets expired cards. Init sets type, which decides which countdown that queued
 * call writes into timeTxt.
 */
using UnityEngine;
using UnityEngine.UI;
using static Delegate;
using System;
using System.Collections.Generic;

public class UIShopYueKa : View {

	public Text tatle;
	public Image icon;
	public Image[] iconImg;
	public Text[] interdouce;
	public Text[] num;
	public Button BuyBtn;
	public Text BtnTxt;
	public GameObject redObj;
	public Text timeTxt;
	/// <summary>
	/// Passed to the purchase dialog and invoked after a claim, so it must be assigned before
	/// either can happen.
	/// </summary>
	public FuncClose Rerefsh;
	//月卡过期时间
	long updateTime;
	long smallUpdateTime;
	long zhaohuanUpdateTime;
	long yinghunUpdateTime;
	long time;
	/// <summary>
	/// Picks which card's countdown GetFixedUpdate shows. Init sets it to the card id only when
	/// that card's state is 3; at 0, timeTxt keeps whatever Init put there.
	/// </summary>
	int type;
	/// <summary>
	/// A YK flag of 1 clears all four claimed flags once and is then reset, so later Init calls
	/// show claim buttons again.
	/// </summary>
	void Awake(){
		MVC.RegisterView(this);
		if (PlayerPrefs.GetInt("YK")==1) {
			Again();
			PlayerPrefs.SetInt("YK",0);
		}
	}
	public override string Name {
		get {
			return "E_AgainShop";
		}
	}

	//开始的时候设置定时器
	void Start () {
		// An empty key leaves the expiry at 0, which skips that card's countdown.
		if (PlayerPrefs.GetString("updateTime")!=string.Empty) {
			updateTime=long.Parse(PlayerPrefs.GetString("updateTime"));
		}
		if (PlayerPrefs.GetString("smallUpdateTime")!=string.Empty) {
			smallUpdateTime=long.Parse(PlayerPrefs.GetString("smallUpdateTime"));
		}
		if (PlayerPrefs.GetString("ZhaoHuanUpdateTime")!=string.Empty) {
			zhaohuanUpdateTime=long.Parse(PlayerPrefs.GetString("ZhaoHuanUpdateTime"));
		}
		if (PlayerPrefs.GetString("YingHunUpdateTime")!=string.Empty) {
			yinghunUpdateTime=long.Parse(PlayerPrefs.GetString("YingHunUpdateTime"));
		}
		// FixedUndateTime is parsed without an empty check, so it must already hold a number when
		// the panel starts.
		time=long.Parse(PlayerPrefs.GetString("FixedUndateTime"));
		// GetFixedUpdate runs once through Loom with a 0.05f argument rather than inline, so a
		// type set by Init beforehand is already in place when it reads the field.
		Loom.QueueOnMainThread(()=>{
			GetFixedUpdate();
		},0.05f);
	}

	void GetFixedUpdate(){
		//月卡过期时间计算
		string day=string.Empty;
		string day1=string.Empty;
		string day2=string.Empty;
		string day3=string.Empty;
		if (updateTime>0) {
			//得出秒
			long seconds= updateTime-Singleton<Game>.Instance.ResourcesTime.GameResourcesTime;
			// Negative remainders are clamped to 0 for display, so an expired card shows 00天00小时
			// while the expire call below still fires.
			long shown=seconds>0?seconds:0;
			string ld=(shown/60/60/24).ToString();//天
			string lh=(shown %(24*3600)/3600).ToString();//小时
			// Days and hours are each printed as two digits. A two-character value is split into
			// its digits, and a one-character value gets a leading 0. Example: 277200 seconds
			// gives ld "3" and lh "5", shown as 03天05小时.
			day=string.Format("{0}{1}天{2}{3}小时",ld.Length==2?(int.Parse(ld.Substring(0,1))):0,ld.Length==2?(int.Parse(ld.Substring(1,1))):(int.Parse(ld.Substring(0,1))),lh.Length==2?(int.Parse(lh.Substring(0,1))):0,lh.Length==2?(int.Parse(lh.Substring(1,1))):(int.Parse(lh.Substring(0,1))));
			// At or past expiry the card's stored state is reset to 0, so the next Init shows the
			// buy button again.
			if (seconds<=0) {
				MonthCardExpire();
			}
		}
		// This block and the two after it repeat the same calculation for cards 2, 3 and 4,
		// filling day1, day2 and day3 and calling each card's own expire method.
		if (smallUpdateTime>0) {
			//得出秒
			long seconds= smallUpdateTime-Singleton<Game>.Instance.ResourcesTime.GameResourcesTime;
			long shown=seconds>0?seconds:0;
			string ld=(shown/60/60/24).ToString();//天
			string lh=(shown %(24*3600)/3600).ToString();//小时
			day1=string.Format("{0}{1}天{2}{3}小时",ld.Length==2?(int.Parse(ld.Substring(0,1))):0,ld.Length==2?(int.Parse(ld.Substring(1,1))):(int.Parse(ld.Substring(0,1))),lh.Length==2?(int.Parse(lh.Substring(0,1))):0,lh.Length==2?(int.Parse(lh.Substring(1,1))):(int.Parse(lh.Substring(0,1))));
			if (seconds<=0) {
				SmallMonthCardExpire();
			}
		}

		if (zhaohuanUpdateTime>0) {
			//得出秒
			long seconds= zhaohuanUpdateTime-Singleton<Game>.Instance.ResourcesTime.GameResourcesTime;
			long shown=seconds>0?seconds:0;
			string ld=(shown/60/60/24).ToString();//天
			string lh=(shown %(24*3600)/3600).ToString();//小时
			day2=string.Format("{0}{1}天{2}{3}小时",ld.Length==2?(int.Parse(ld.Substring(0,1))):0,ld.Length==2?(int.Parse(ld.Substring(1,1))):(int.Parse(ld.Substring(0,1))),lh.Length==2?(int.Parse(lh.Substring(0,1))):0,lh.Length==2?(int.Parse(lh.Substring(1,1))):(int.Parse(lh.Substring(0,1))));
			if (seconds<=0) {
				ZhaoHuanMonthCardExpire();
			}
		}
		if (yinghunUpdateTime>0) {
			//得出秒
			long seconds= yinghunUpdateTime-Singleton<Game>.Instance.ResourcesTime.GameResourcesTime;
			long shown=seconds>0?seconds:0;
			string ld=(shown/60/60/24).ToString();//天
			string lh=(shown %(24*3600)/3600).ToString();//小时
			day3=string.Format("{0}{1}天{2}{3}小时",ld.Length==2?(int.Parse(ld.Substring(0,1))):0,ld.Length==2?(int.Parse(ld.Substring(1,1))):(int.Parse(ld.Substring(0,1))),lh.Length==2?(int.Parse(lh.Substring(0,1))):0,lh.Length==2?(int.Parse(lh.Substring(1,1))):(int.Parse(lh.Substring(0,1))));
			if (seconds<=0) {
				YingHunMonthCardExpire();
			}
		}
		long sec=time- Singleton<Game>.Instance.ResourcesTime.GameResourcesTime;
		// Only the string for the card chosen by type reaches timeTxt; any other type leaves the
		// label as it was.
		switch (type) {
		case 1:
			timeTxt.text=day;
			break;
		case 2:
			timeTxt.text=day1;
			break;
		case 3:
			timeTxt.text=day2;
			break;
		case 4:
			timeTxt.text=day3;
			break;
		}
	}

	//初始化
	public void Init(int id){
		// The id both indexes MonthCardInfo and decides which PlayerPrefs keys below choose
		// between buying and claiming.
		MonthCardInfo res=Singleton<Game>.Instance.StaticData.MonthCardInfo[id];
		icon.sprite=Resources.Load("Atals_new/"+res.picture,typeof(Sprite))as Sprite;
		BtnTxt.text="￥"+res.rmb;
		tatle.text=res.name;
		// The type field has the form kind|id. Kind 1 takes the picture from ResourcesInfo under
		// Atlas, kind 2 from HeroesPiecesInfo under Atals_new, and any other kind leaves the three
		// icons unchanged.
		string[] typeParts=res.type.Split('|');//1|150
		int ty=int.Parse(typeParts[0]);
		int iconId=int.Parse(typeParts[1]);
		switch (ty) {
		case 1:
			//sprite
			for (int i = 0; i < 3; i++) {
				iconImg[i].sprite=Resources.Load("Atlas/"+Singleton<Game>.Instance.StaticData.ResourcesInfo[iconId].picture,typeof(Sprite))as Sprite;
			}
			break;
		case 2:
			for (int i = 0; i < 3; i++) {
				iconImg[i].sprite=Resources.Load("Atals_new/"+Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[iconId].picture,typeof(Sprite))as Sprite;
			}
			break;
		}
		num[0].text=res.diamNum.ToString();
		num[1].text=res.DailyPresent.ToString();
		// Shows the total over 30 days of daily rewards; for example, a DailyPresent of 100 shows
		// 3000.
		num[2].text=(res.DailyPresent*30).ToString();
		num[3].text="+"+res.vipExp+" VIP经验";
		if (id==1) {//月卡
			// A stored state of 3 marks an active card. The button then takes the quest_btn_3 look
			// and either claims today's reward or, if the card's claimed flag is 1, reads as
			// claimed and does nothing. Any other state shows the price and opens the purchase
			// dialog with type 3.
			if (PlayerPrefs.GetInt("MonthCard",0)==3) {
				BuyBtn.GetComponent<Image>().sprite=Resources.Load("Atals_new/UIDayTest/quest_btn_3",typeof(Sprite))as Sprite;
				// Set only in the active branches, so an inactive card keeps the 30天有效期 label
				// instead of a countdown.
				type=1;
				if(PlayerPrefs.GetInt("B_GetOk")==1){
					//已领取
					redObj.SetActive(false);
					BtnTxt.text="已领取";
					BuyBtn.enabled=false;
					// Listeners are cleared before every rebind so that repeated Init calls do not
					// stack handlers on the button.
					BuyBtn.onClick.RemoveAllListeners();
				}else{
					redObj.SetActive(true);
					BtnTxt.text="领取";
					BuyBtn.enabled=true;
					BuyBtn.onClick.RemoveAllListeners();
					BuyBtn.onClick.AddListener(delegate {
						OnClickGetDiam(id);
					});
				}
			}else{
				BuyBtn.GetComponent<Button>().enabled=true;
				BuyBtn.onClick.RemoveAllListeners();
				BtnTxt.text="￥"+Singleton<Game>.Instance.StaticData.MonthCardInfo[id].rmb;
				timeTxt.text="30天有效期";
				BuyBtn.onClick.AddListener(delegate {
					BuyOkOrNo(3,id);
				});
				BuyBtn.GetComponent<Image>().sprite=Resources.Load("Atals_new/UIDayTest/quest_btn_2",typeof(Sprite))as Sprite;
			}
		}

		// Ids 2, 3 and 4 follow the same pattern with their own state and claimed keys. These
		// branches also enable the Button component first.
		if (id==2) {//小月卡
			if (PlayerPrefs.GetInt("SmallMonthCard",0)==3) {
				BuyBtn.GetComponent<Button>().enabled=true;
				BuyBtn.GetComponent<Image>().sprite=Resources.Load("Atals_new/UIDayTest/quest_btn_3",typeof(Sprite))as Sprite;
				type=2;
				if(PlayerPrefs.GetInt("S_GetOk")==1){
					//已领取
					redObj.SetActive(false);
					BtnTxt.text="已领取";
					BuyBtn.enabled=false;
					BuyBtn.onClick.RemoveAllListeners();
				}else{
					redObj.SetActive(true);
					BtnTxt.text="领取";
					BuyBtn.enabled=true;
					BuyBtn.onClick.RemoveAllListeners();
					BuyBtn.onClick.AddListener(delegate {
						OnClickGetDiam(id);
					});
				}
			}else{
				BuyBtn.GetComponent<Button>().enabled=true;
				BuyBtn.onClick.RemoveAllListeners();
				BuyBtn.onClick.AddListener(delegate {
					BuyOkOrNo(3,id);
				});
				BuyBtn.GetComponent<Image>().sprite=Resources.Load("Atals_new/UIDayTest/quest_btn_2",typeof(Sprite))as Sprite;
				BtnTxt.text="￥"+Singleton<Game>.Instance.StaticData.MonthCardInfo[id].rmb;
				timeTxt.text="30天有效期";
			}
		}

		if (id==3) {//招唤
			if (PlayerPrefs.GetInt("ZhaoHuanMonth",0)==3) {
				BuyBtn.GetComponent<Button>().enabled=true;
				BuyBtn.GetComponent<Image>().sprite=Resources.Load("Atals_new/UIDayTest/quest_btn_3",typeof(Sprite))as Sprite;
				type=3;
				if(PlayerPrefs.GetInt("Z_GetOk")==1){
					//已领取
					redObj.SetActive(false);
					BtnTxt.text="已领取";
					BuyBtn.enabled=false;
					BuyBtn.onClick.RemoveAllListeners();
				}else{
					redObj.SetActive(true);
					BtnTxt.text="领取";
					BuyBtn.enabled=true;
					BuyBtn.onClick.RemoveAllListeners();
					BuyBtn.onClick.AddListener(delegate {
						OnClickGetDiam(id);
					});
				}
			}else{
				BuyBtn.GetComponent<Button>().enabled=true;
				BuyBtn.onClick.RemoveAllListeners();
				BuyBtn.onClick.AddListener(delegate {
					BuyOkOrNo(3,id);
				});
				BuyBtn.GetComponent<Image>().sprite=Resources.Load("Atals_new/UIDayTest/quest_btn_2",typeof(Sprite))as Sprite;
				BtnTxt.text="￥"+Singleton<Game>.Instance.StaticData.MonthCardInfo[id].rmb;
				timeTxt.text="30天有效期";
			}
		}

		if (id==4) {//英魂
			if (PlayerPrefs.GetInt("YingHunMonth",0)==3) {
				BuyBtn.GetComponent<Button>().enabled=true;
				BuyBtn.GetComponent<Image>().sprite=Resources.Load("Atals_new/UIDayTest/quest_btn_3",typeof(Sprite))as Sprite;
				type=4;
				if(PlayerPrefs.GetInt("Y_GetOk")==1){
					//已领取
					redObj.SetActive(false);
					BtnTxt.text="已领取";
					BuyBtn.enabled=false;
					BuyBtn.onClick.RemoveAllListeners();
				}else{
					redObj.SetActive(true);
					BtnTxt.text="领取";
					BuyBtn.enabled=true;
					BuyBtn.onClick.RemoveAllListeners();
					BuyBtn.onClick.AddListener(delegate {
						OnClickGetDiam(id);
					});
				}
			}else{
				BuyBtn.GetComponent<Button>().enabled=true;
				BuyBtn.onClick.RemoveAllListeners();
				BuyBtn.onClick.AddListener(delegate {
					BuyOkOrNo(3,id);
				});
				BuyBtn.GetComponent<Image>().sprite=Resources.Load("Atals_new/UIDayTest/quest_btn_2",typeof(Sprite))as Sprite;
				BtnTxt.text="￥"+Singleton<Game>.Instance.StaticData.MonthCardInfo[id].rmb;
				timeTxt.text="30天有效期";
			}
		}
	}

	/// <summary>
	/// The parameter receives the card id. Each case puts the negated DailyPresent under its own
	/// resource key in an E_ReduceResource event and sets that card's claimed flag, which Again
	/// clears.
	/// </summary>
	public void OnClickGetDiam(int type){
		Singleton<Game>.Instance.Sound.PlayMusic (SoundKey.sfx_getAward);
		MonthCardInfo res=Singleton<Game>.Instance.StaticData.MonthCardInfo[type];
		ReduceResourceArgs arg = new ReduceResourceArgs
		{
			id = -1,
			eventName=string.Empty,
			resNum = new Dictionary<string, int>()
		};
		List<UIComItemArgs> list=new List<UIComItemArgs>();
		UIComItemArgs item=new UIComItemArgs();
		switch (type) {
		case 1:
			item.icon=Resources.Load("Atlas/Icon/Resources/icon_gem",typeof(Sprite))as Sprite;
			// The amount is sent negated: a DailyPresent of 100 goes out as -100 under S_Diamond.
			arg.resNum.Add("S_Diamond",-res.DailyPresent);
			item.btnNum=res.DailyPresent.ToString();
			MVC.SendEvent("E_ReduceResource", arg);
			PlayerPrefs.SetInt("B_GetOk",1);
			break;
		case 2:
			item.icon=Resources.Load("Atlas/Icon/Resources/icon_gem",typeof(Sprite))as Sprite;
			arg.resNum.Add("S_Diamond",-res.DailyPresent);
			item.btnNum=res.DailyPresent.ToString();
			MVC.SendEvent("E_ReduceResource", arg);
			PlayerPrefs.SetInt("S_GetOk",1);
			break;
		case 3:
			item.icon=Resources.Load("Atlas/Pub/icon_hero_2",typeof(Sprite))as Sprite;
			arg.resNum.Add("S_HighVolume",-res.DailyPresent);
			item.btnNum=res.DailyPresent.ToString();
			MVC.SendEvent("E_ReduceResource", arg);
			PlayerPrefs.SetInt("Z_GetOk",1);
			break;
		case 4:
			item.icon=Resources.Load("Atlas/Icon/Resources/icon_soul_3",typeof(Sprite))as Sprite;
			arg.resNum.Add("S_War4",-res.DailyPresent);
			item.btnNum=res.DailyPresent.ToString();
			MVC.SendEvent("E_ReduceResource", arg);
			PlayerPrefs.SetInt("Y_GetOk",1);
			break;
		}
		list.Add(item);
		ToastArgs arg1=new ToastArgs{
			text="领取成功",
			args=list
		};
		MVC.SendEvent("EB_NEWTips",arg1);
		//刷新
		Loom.QueueOnMainThread(()=>{
			Rerefsh();
		},0.05f);
		BuyBtn.enabled=false;
		//刷新
		BtnTxt.text="已领取";
		BuyBtn.onClick.RemoveAllListeners();
		MVC.SendEvent("E_ShopRedImg", null);
	}

	/// <summary>
	/// Clears all four claimed flags; Awake calls this when YK is 1.
	/// </summary>
	void Again(){
		PlayerPrefs.SetInt("S_GetOk",0);
		PlayerPrefs.SetInt("B_GetOk",0);
		PlayerPrefs.SetInt("Z_GetOk",0);
		PlayerPrefs.SetInt("Y_GetOk",0);
	}
	//购买确定窗口
	void BuyOkOrNo(int type,int id){
		Singleton<Game>.Instance.Sound.PlayMusic (SoundKey.sfx_button_down);
		GameObject alertDlg=PrefabsKey.Load(PrefabsKey.UIAlertDialog);
		GameObject dlgContent=PrefabsKey.Load(PrefabsKey.UIBuyOKorNo);
		var item=dlgContent.GetComponent<UIShopAlert>();
		item.InitData(type,id);
		item.close=alertDlg.GetComponent<UIAlertDialog>().Close;
		item.Rrfresh=Rerefsh;
		alertDlg.GetComponent<UIAlertDialog>().ShowWindow(590f,250f, "购买提示", dlgContent, 0);
		if(!alertDlg.activeSelf){
			alertDlg.SetActive(true);
		}
		if(!dlgContent.activeSelf){
			dlgContent.SetActive(true);
		}
	}
	//月卡过期
	public void MonthCardExpire(){
		PlayerPrefs.SetInt("MonthCard",0);

	}
	//小月卡
	public void SmallMonthCardExpire(){
		PlayerPrefs.SetInt("SmallMonthCard",0);
	}
	//招唤
	public void ZhaoHuanMonthCardExpire(){
		PlayerPrefs.SetInt("ZhaoHuanMonth",0);
	}
	//英魂
	public void YingHunMonthCardExpire(){
		PlayerPrefs.SetInt("YingHunMonth",0);
	}
	/// <summary>
	/// These overrides are empty, so this view reacts to no MVC events.
	/// </summary>
	public override void RegisterEvents ()
	{
		
	}
	
	public override void UnRegisterEvents ()
	{
		
	}
	
	public override void HandleEvent (string eventName, object data)
	{
		
	}
}
