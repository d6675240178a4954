/*
 * Trial tower panel that lists floors around the player's saved progress and starts tower fights.
 * InitTrial reads the saved floor from Saver, builds three grid items of four floor slots each,
 * binds a click handler only on the current floor's door and scrolls the grid to it. That door
 * opens UITrialAlert, whose confirm calls OnClick_fighting_OK to build DoubtfulArgs and open
 * UIHeroPlay. On EB_QuitFight after a tower fight, the panel raises the saved floor on a win and
 * rebuilds the list either way.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UITrial : View {
	/// <summary>
	/// Holds the saved progress from Saver.GetTrial. InitTrial marks this floor as the open one and
	/// swaps the lock sprite on lower floors.
	/// </summary>
	int TrialLayer=0;/// <summary>
	/// 当前层数
	/// </summary>
	/// <value>The layer.</value>
	int TrialLayerBig = 0;/// <summary>
	/// 40层菜单
	/// </summary>
	/// <value>The layer big.</value>
	int TrialLayerSmall = 0;/// <summary>
	/// 9层菜单
	/// </summary>
	/// <value>The layer small.</value>
	private float itemHigh;
	public override string Name {
		get {
			return "V_UITrial";
		}
	}
	public Transform layout;
	public GameObject prefabs;
	public Transform grid;
	private List<GameObject> monster;
	private List<GameObject> reward;
	public List<Transform> monsterPos;
	public List<Transform> rewardPos;
	public Text txt_TrialLayer;
	/// <summary>
	/// When 1, OnClickTrial returns to the task screens instead of the leader screen, and the value
	/// is reset to 0 on close.
	/// </summary>
	[HideInInspector]
	public int renwuComeIn = 0;
	public UIResAndMoney resAndMoney;
	/// <summary>
	/// Holds the last non-null int passed with EB_Trial, and once it is nonzero, later EB_Trial
	/// events without data still activate the panel.
	/// </summary>
	int aaaa;
	public void OnClickHelpInfo(){
		Singleton <Game>.Instance .Sound .PlayMusic (SoundKey.sfx_button_down);
		GameObject popSystemInfo = PrefabsKey.Load (PrefabsKey.UIHelp);
		popSystemInfo.transform.SetParent (GameObject.FindGameObjectWithTag ("UITop").transform);
		popSystemInfo.transform.localScale = Vector2.one;
		popSystemInfo.transform.localPosition = Vector2.zero;
		SendEvent ("E_Help",10);
		if(!popSystemInfo.activeSelf)
			popSystemInfo.SetActive(true);
	}
	public void OnClickTrial(){
		//点击返回
		Singleton <Game>.Instance.Sound .PlayMusic (SoundKey.sfx_button_close);
		if(renwuComeIn != 1){
			SendEvent ("E_OpenLeader");
		}else{
			SendEvent ("E_OpenRenWu");
			SendEvent ("E_RenWuRefresh");
		}
		Singleton <Game>.Instance .cacheUtil.DelGameObject (PrefabsKey.UITrial,this.gameObject);
		renwuComeIn = 0;
	}

	void Start(){
		MVC.SendEvent ("EB_ResAndMoneyUpd");
	}

	/// <summary>
	/// 点击层数
	/// </summary>
	public void OnClickTrial_door(){
		//点击层数
		Singleton <Game>.Instance.Sound .PlayMusic (SoundKey.sfx_button_down);
		SendEvent("EB_Trial_door");
	}
	/// <summary>
	/// 点击开始挑战后生成的界面-战斗
	/// </summary>
	public void OnClickTrial_fighting(){
		//战斗
		SendEvent ("EB_Trial_fighting");
	}
	/// <summary>
	/// Confirm callback given to UITrialAlert. It hides this panel and builds fight data for the
	/// current floor from DreamlandtowerInfo[TrialLayer].
	/// </summary>
	public void OnClick_fighting_OK(){
		//确定进行挑战的OK回调
		gameObject.SetActive(false);
		//准备战斗的数据
		string[] heroID = Singleton <Game>.Instance.StaticData.DreamlandtowerInfo[TrialLayer].HeroGroup.Split('|');

		DoubtfulArgs da = new DoubtfulArgs ();
		//怪物id，怪物level，怪物星级
		da.MonsterComb = new List<List<int[]>> ();
		List<int[]> MonsterComb = new List<int[]>();
		//奖励列表
		da.reward = new List<List<fAward>> ();
		// Each '|'-separated hero id becomes {id, floor HeroLv, hero's star}. For example, "12|15"
		// gives two entries that share one level.
		for(int i = 0;i<heroID.Length;i++)
		{
			int[] MonsterCombOne = new int[3];
			MonsterCombOne[0] = int.Parse(heroID[i]);
			MonsterCombOne[1] = Singleton <Game>.Instance .StaticData.DreamlandtowerInfo[TrialLayer].HeroLv;
			MonsterCombOne[2] = DataTools.GetAboutHeroDes(int.Parse(heroID[i])).m_star;
			MonsterComb.Add(MonsterCombOne);
		}
		
		da.MonsterComb.Add (MonsterComb);
		#region 奖励的数据
		// Reward codes come from RewardType and amounts from RewardNnm, matched by index, so the
		// amount list needs at least as many entries as the code list.
		string[] rewardNum=Singleton <Game>.Instance.StaticData.DreamlandtowerInfo[TrialLayer].RewardType.Split('|');
		string[] rewardType =Singleton <Game>.Instance.StaticData.DreamlandtowerInfo[TrialLayer].RewardNnm.Split('|');
		List<fAward> fR = new List<fAward>();//页面之间传输
		//显示奖励-怪物数据
		for (int m = 0; m < rewardNum.Length; m++) {
			fAward fA = new fAward();
			fA.kind = new List<int>();
			fA.num = new List<int[]>();
			// Codes 1 to 4 map to kind/kindId pairs 1/1, 1/6, 9/1 and 8/amount, where code 4
			// treats the value as an id with count 1. Any other code still adds an fAward with
			// empty lists and a null kindId.
			switch(int.Parse(rewardNum[m])){
			case 1:
				fA.kind.Add(1);
				fA.num.Add(new int[]{int.Parse(rewardType[m]),int.Parse(rewardType[m])});
				fA.kindId = new List<List<int>>();
				fA.kindId.Add(new List<int>(){1});
				break;
			case 2:
				fA.kind.Add(1);
				fA.num.Add(new int[]{int.Parse(rewardType[m]),int.Parse(rewardType[m])});
				fA.kindId = new List<List<int>>();
				fA.kindId.Add(new List<int>(){6});
				break;
			case 3:
				fA.kind.Add(9);
				fA.num.Add(new int[]{int.Parse(rewardType[m]),int.Parse(rewardType[m])});
				fA.kindId = new List<List<int>>();
				fA.kindId.Add(new List<int>(){1});
				break;
			case 4:
				fA.kind.Add(8);
				fA.num.Add(new int[]{1,1});
				fA.kindId = new List<List<int>>();
				fA.kindId.Add(new List<int>(){int.Parse(rewardType[m])});
				break;
			}
			fR.Add(fA);
		}
		da.reward.Add(fR);
		#endregion
		//战斗类型
		da.custom2=Consts.fight_tower;
		//准备战斗。。。
		if(!Singleton <Game>.Instance .IsOpenUIheroPlay){
			Singleton <Game>.Instance .IsOpenUIheroPlay = true;
			GameObject baseUI = PrefabsKey.Load(PrefabsKey.UIHeroPlay);
			baseUI.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
			baseUI.transform.localScale = Vector2.one;
			baseUI.transform.localPosition = Vector3.zero;
			baseUI.GetComponent <UIHeroPlay>().isShiLian = true;
			MVC.SendEvent("EB_Doubtful",da);
			if(!baseUI.activeSelf)
				baseUI.SetActive(true);
		}
	}
	public void Awake(){
		//将ui的信息保存到集合中
		MVC.RegisterView (this);
		MVC.SendEvent ("EB_ResAndMoneyUpd");
		if (monster != null) {
			monster.Clear ();
			reward.Clear ();
		} else {
			monster = new List<GameObject> ();
			reward = new List<GameObject> ();
		}
	}
	void OnDestroy(){
		MVC.UnRegisterView(this);
	}


	public void Show(){
		//显示界面的时候调用（世界地图上点地图入口的时候）
		//当点胜利的时候调用（战斗界面）
		InitTrial();
		if (resAndMoney) {
			resAndMoney.HandleEvent ("EB_ResAndMoneyUpd", null);	
		}
	}
	/*
	 * 关闭界面调 用此方法清除
	 */
	public void Hide(){
		//进入其他界面的时候调用的方法
		for (int i = 0; i < grid.childCount; i++) {
			Destroy(grid.GetChild(i).gameObject);
		}
	}
	/// <summary>
	/// 初始化ui界面，数据。
	/// </summary>
	public void InitTrial() {
		//清除所有子对象
		ClearItem ();
		TrialLayer = Saver.GetTrial ();
		// Window math for a 12-floor view: at TrialLayer 10, Small is 6 and Big is 17, while at 5
		// or below the view is fixed at floors 1 to 12.
		if (TrialLayer <= 5) {
			TrialLayerSmall = 1;
		} else {
			TrialLayerSmall = TrialLayer-4;
		}
		if (TrialLayer <= 4) {
			TrialLayerBig = TrialLayer+8+4-TrialLayer;
		} else {
			TrialLayerBig = TrialLayer+8-1;
		}
		int TrialLayerTemp = TrialLayerBig;
		// Three items of four slots each fill floors Big down to Big-11, with slot 3 of each item
		// holding its highest floor.
		for (int i = 0; i < 3; i++) {
			GameObject obj = GameObject.Instantiate (prefabs);
			for(int l=3;l>=0;l--){
				obj.GetComponent<Trial_itemArgs>().txt_layer[l].text = string.Empty+TrialLayerTemp;//初始化层数
				//当层数小于当前层数
				if(TrialLayerTemp < TrialLayer){
					obj.GetComponent<Trial_itemArgs>().Locks[l].overrideSprite = Resources.Load ("Atlas/Trial/shilian_panle_5", typeof(Sprite)) as Sprite;
				}
				if(TrialLayerTemp == TrialLayer){
					obj.GetComponent<Trial_itemArgs>().Locks[l].color = new Color(255,255,255,0);
					obj.GetComponent<Trial_itemArgs>().btn_door[l].GetComponent<Button>().onClick.RemoveAllListeners();
					// The lambda reads the TrialLayer field when the door is clicked, not its
					// value when the listener was added.
					obj.GetComponent<Trial_itemArgs>().btn_door[l].GetComponent<Button>().onClick.AddListener(()=>{
						monsterIntroduced(TrialLayer);
					});
					obj.GetComponent<Trial_itemArgs>().Open[l].SetActive(true);
					obj.GetComponent<Trial_itemArgs>().Open[l].GetComponent<ParticleSystem>().Play();
				}
				else{
					obj.GetComponent<Trial_itemArgs>().Open[l].SetActive(false);
				}
				if(TrialLayerTemp > (TrialLayerBig-2)){
					obj.GetComponent<Trial_itemArgs>().img_fog[l].SetActive(false);
				}
				else{
					obj.GetComponent<Trial_itemArgs>().img_fog[l].SetActive(false);
				}
				TrialLayerTemp--;
				
			}
			itemHigh = obj.GetComponent<Trial_itemArgs>().itemHigh();
			
			obj.GetComponent<Transform>().SetParent(grid,true);
			obj.GetComponent<Transform>().localPosition = Vector3.zero;
			obj.GetComponent<Transform>().localScale = Vector3.one;
		}
		// Scrolls the grid so the current floor is in view. With TrialLayer 10 and Small 6, the y
		// offset is minus 4 item heights.
		grid.GetComponent <RectTransform>().anchoredPosition3D = new Vector3(grid.GetComponent <RectTransform>().localPosition.x,0-itemHigh*(TrialLayer-TrialLayerSmall),grid.GetComponent <RectTransform>().localPosition.z);

	}
	/// <summary>
	/// 清除子对象
	/// </summary>
	public void ClearItem() {
		// Destroy takes effect at the end of the frame, so childCount stays fixed during this loop
		// and every child is reached.
		for (int i = 0; i < grid.childCount; i++) {
			Destroy(grid.GetChild(i).gameObject);
		}
	}
	/// <summary>
	/// 怪物介绍
	/// </summary>
	/// <param name="layer">Layer.</param>
	public void monsterIntroduced(int layer){
		//确认进入当前pop弹出框
		Singleton <Game>.Instance.Sound .PlayMusic (SoundKey.sfx_button_down);
		// During the beginner guide, opening the floor moves the guide on to its next step.
		if(PlayerPrefs.GetString("BeginnerGuide") == "true"){

			SendEvent ("E_NextGuide");
		}
		GameObject baseUI = PrefabsKey.Load(PrefabsKey.UITrialAlert);
		baseUI.GetComponent <UITrialAlert>().Init(layer,OnClick_fighting_OK);
		if(!baseUI.activeSelf)
			baseUI.SetActive(true);

	}
	/// <summary>
	/// 取消事件
	/// </summary>
	public override void UnRegisterEvents() {
		AttentionEvents.Remove("EB_Trial");
		AttentionEvents.Remove("EB_Trial_fighting");
		AttentionEvents.Remove("EB_QuitFight");
		AttentionEvents.Remove("EB_OpenTrial");
	}
	/// <summary>
	/// 重新监听事件
	/// </summary>
	public override void RegisterEvents() {
		AttentionEvents.Add("EB_Trial");
		AttentionEvents.Add("EB_Trial_fighting");
		AttentionEvents.Add("EB_QuitFight");
		AttentionEvents.Add("EB_OpenTrial");
	}
	/// <summary>
		/// 处理事件
		/// </summary>
		/// <param name="eventName">Event name.</param>
		/// <param name="data">Data.</param>
	public override void HandleEvent(string eventName, object data) {
		switch(eventName) {
		//进入该界面
		case "EB_Trial":
			//这个条件有点怪，他是必须一进来有data的值，返回来值有就可以，没有不走这，因为逃跑没给data
			if(data!=null || aaaa!=0){
				if(data!=null){
					aaaa = (int)data;
				}

				gameObject.SetActive(true);
				Singleton <Game> .Instance.Sound .PlayEffect ("town_entry_trial");
				Show();
			}else{
				Singleton <Game> .Instance.Sound .PlayEffect ("town_entry_trial");
				Show ();
				SendEvent ("E_CloseLeader");
			}
			break;
		//开始挑战
		case "EB_Trial_fighting":
			Hide();
			break;
		//退出战斗
		case "EB_QuitFight":
			//是否为试炼塔来的
			if(DataTools.custom2==Consts.fight_tower){
				gameObject.SetActive(true);
				//判断输赢
				if(DataTools.custom==1){
					//赢的话那么就清除层数列表重新生成，并且层数加一
					for (int i = 0; i < grid.childCount; i++) {
						Destroy(grid.GetChild(i).gameObject);
					}
					Saver.SetTrial(Saver.GetTrial()+1);
					Show();
				}
				else{
					//输的话那么就清除层数列表重新生成
					for (int i = 0; i < grid.childCount; i++) {
						Destroy(grid.GetChild(i).gameObject);
					}
					Show();
				}
			}
			break;
		case "EB_OpenTrial":
			gameObject.SetActive(true);
			break;
		}
	}
}
