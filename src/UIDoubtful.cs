/*
 * Runs a formation screen. Awake builds one slot button per formationPos. Show and CreateHero fill
 * a scrolling hero list and place heroes back into slots from saved data, while Choose and
 * emptyHeadPortrait add and remove heroes and keep forceNum and buffJudge up to date. ToPlay
 * writes each slot's hero, HP and position to a save table chosen by e.custom2. The slots'
 * ImageBox.sqlId (-1 means empty) and the entry colors in scroll.getData are shared state.
 * HandleEvent must store e before Show runs, because CreateHero and ToPlay read e.custom2, and
 * Awake must already have filled Formation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Collections.Generic;

public class UIDoubtful : View
{
	/// <summary>
	/// Camp filter for the hero list. -1 means every camp; any other value is 1-based, since
	/// HeroCamp indexes btn_camp and img_camp with camp - 1.
	/// </summary>
	private int _Camp;
	public override string Name {
		get {
			return "V_UIDoubtful";
		}
	}

	/// <summary>
	/// Arguments of the last EB_Doubtful event. custom2 chooses the save table that is read and
	/// written, and ToPlay fills monster levels and reward amounts into it.
	/// </summary>
	private DoubtfulArgs e;
	private int[] buff= new int[]{ 0,0,0,0,0,0};//上阵英雄职业
	public Text forceNum;
	/// <summary>
	/// Number of unlocked slots, read from Saver.fightceiling in Show. Slots with an index at or
	/// above it are locked and never receive a hero.
	/// </summary>
	private int ceiling;
	public Transform[] formationPos;
	/// <summary>
	/// Slot buttons in formationPos order. A slot's index is the position that ToPlay saves for its
	/// hero.
	/// </summary>
	private List<Button> Formation;//阵型
	public    List<Image>  m_buff;
	public Button prefabs;//显示预制体
	public Transform  grid;//gird父级
	public  Image[] btn_camp;
	public  Image[] img_camp;

	[SerializeField]
	ScrollLoopController scroll;

	/// <summary>
	/// Sends EB_Doubtful, which HandleEvent treats as a toggle: it hides the screen if open,
	/// otherwise opens it.
	/// </summary>
	public void OnClickDoubtful ()
	{
		SendEvent ("EB_Doubtful", null);
	}

	/// <summary>
	/// HandleEvent answers EB_Doubtful_ToPlay by playing a button sound and calling ToPlay.
	/// </summary>
	public void OnClickToPlay ()
	{
		if (PlayerPrefs.GetString ("BeginnerGuide") == "true") {
			SendEvent ("E_NextGuide", null);
		}
		SendEvent ("EB_Doubtful_ToPlay", null);
	}



	#region event callback
	/// <summary>
	/// Creates one ImageBox slot per formationPos. Slots 0 and 1 get the front-row label and the
	/// rest the back-row label. Clicking a slot empties it through emptyHeadPortrait.
	/// </summary>
	public void Awake ()
	{
		//添加UI
		if (Formation != null) {
			Formation.Clear ();
		} else {
			Formation = new List<Button> ();
		}
		for (int i = 0; i < formationPos.Length; i++) {
			GameObject Prefabsgame = Instantiate (Resources.Load ("Prefabs/UI/ImageBox", typeof(GameObject))) as GameObject;
			ImageBoxArgs add_lack = new ImageBoxArgs ();
			add_lack.centertext = i > 1 ? "后排" : "前排";
			add_lack.img = Resources.Load ("Atlas/College/xy_skillpanle_2", typeof(Sprite)) as Sprite;
			Prefabsgame.GetComponent<ImageBox> ().Init (add_lack);
			Prefabsgame.transform.SetParent (formationPos [i]);
			Prefabsgame.transform.localPosition = Vector3.zero;
			Prefabsgame.transform.localScale = Vector3.one;
			// The for loop variable is shared across iterations, so this copy gives each click
			// handler its own slot index.
			int temp = i;

			Prefabsgame.GetComponent<Button> ().onClick.AddListener(() => { //添加点击事件
				emptyHeadPortrait (Prefabsgame.GetComponent<Button> (), temp);//从这个位置删除
			});

			// The collider is sized to the slot image and is enabled or disabled in Show depending
			// on whether the slot is locked.
			Prefabsgame.AddComponent<BoxCollider2D> ();
			Prefabsgame.GetComponent<BoxCollider2D> ().size = new Vector2 (Prefabsgame.GetComponent<ImageBox> ().img.GetComponent<RectTransform> ().sizeDelta.x, Prefabsgame.GetComponent<ImageBox> ().img.GetComponent<RectTransform> ().sizeDelta.y);
			Formation.Add (Prefabsgame.GetComponent<Button> ());
		}
	}


	/// <summary>
	/// Resets the camp filter and combat power, clears every slot, then sets each slot up as empty
	/// or locked based on ceiling, and rebuilds the hero list.
	/// </summary>
	public void Show ()
	{
		_Camp = -1;
		Singleton<Game>.Instance.Create.Hero_sorting (0); //优先等级最高
		forceNum.text = "0";
		for (int i = 0; i < Formation.Count; i++) {
			// Must happen before emptyHeadPortrait below, which subtracts the combat power of the
			// slot's current sqlId from forceNum. With -1 nothing is subtracted from the fresh
			// "0".
			Formation [i].GetComponent<ImageBox> ().sqlId = -1;//对应的英雄id
		}
		ceiling = Saver.fightceiling;//上限
		for (int i = 0; i < Formation.Count; i++) {//添加空格子
			if (i < ceiling) {
				emptyHeadPortrait (Formation [i], i);//添加“加”格子
				// The check keeps repeated Show calls from adding a second DragPic.
				if (!Formation [i].gameObject.GetComponent<DragPic> ()) {
					Formation [i].gameObject.AddComponent<DragPic> ();//添加dragPic组件
					Formation [i].gameObject.GetComponent<DragPic> ().Formation = Formation;//阵型 分
				}
				Formation [i].gameObject.GetComponent<BoxCollider2D> ().enabled = true;
			} else {
				Formation [i].gameObject.GetComponent<BoxCollider2D> ().enabled = false;
				HeadPortraitLock (Formation [i]);//加锁定组件
			}
		}

		//按钮
		for (int i = 0; i < btn_camp.Length; i++) {
			btn_camp [i].overrideSprite = Resources.Load ("Atlas/HeroBackpack/yx_btn_2", typeof(Sprite)) as Sprite;
		}
		// CreateHero also puts saved heroes back into slots through Choose, so forceNum and the
		// slots are refilled here.
		CreateHero ();
		gameObject.SetActive (true);
	}

	public void Hide ()
	{
		
		if (PlayerPrefs.GetString ("BeginnerGuide") == "true") {
			SendEvent ("E_NextGuide", null);
		}
		gameObject.SetActive (false);
	}

	/// <summary>
	/// 确认 储存阵型并开始户外闯关
	/// </summary>
	public void ToPlay ()
	{
		// Keys are hero ids for occupied slots and -i for empty ones, with value {0, i}. Empty
		// slot 2 gives key -2; empty slot 0 gives key 0.
		var DisHeroIDAndPos = new Dictionary<int, int[]> ();
		bool isExistHero = false;
		switch (e.custom2) {
		case 1: //户外关卡,
		case 2:
		case 7:
		case 8:
		case 9:
		case 10:
			{   
				// Each value is read as [0] current HP and [1] slot index. Every [1] is reset to
				// -1 first, so only heroes in the current formation keep a position.
				var AllHero = Saver.LoadWitch ("mapAllHero");//加载所有英雄的数据   dict<instance_id,fightDes>
				if (AllHero != null) {
					foreach (var key in AllHero.Keys) {//归0
						AllHero [key] [1] = -1;
					}
				}
				for (int i = 0; i < Formation.Count; i++) {//阵型
					if (AllHero.ContainsKey (Formation [i].GetComponent<ImageBox> ().sqlId)) {//阵型的英雄是否存在数据 	
						// A hero whose saved HP is 0 or less is recorded like an empty slot.
						if (AllHero [Formation [i].GetComponent<ImageBox> ().sqlId] [0] > 0) {//判断活着
							AllHero [Formation [i].GetComponent<ImageBox> ().sqlId] [1] = i;//阵型数据保存
							DisHeroIDAndPos.Add (Formation [i].GetComponent<ImageBox> ().sqlId, AllHero [Formation [i].GetComponent<ImageBox> ().sqlId]);//本次计算出来的数据
							isExistHero = true;
						} else {//死亡
							DisHeroIDAndPos.Add (-i, new int[] {0, i});
						}
					} else {
						DisHeroIDAndPos.Add (-i, new int[] {0, i});
					}
				}
				// The full table for all heroes is saved back, not just the formation.
				Saver.SaveWitch ("mapAllHero", AllHero);
			}
			break;
		case 4: //海滩
		case 5:
		case 6:
			{
				var AllHero = Saver.LoadWitch ("ShipAllHero");//加载英雄的保存数据
				// Each placed hero is stored with the same equipmentHP value that Choose uses as
				// maximum HP.
				for (int i = 0; i < Formation.Count; i++) {
					if (Formation [i].GetComponent<ImageBox> ().sqlId != -1) {
						isExistHero = true;
                            //英雄当前血量，位置
                            DisHeroIDAndPos.Add (Formation [i].GetComponent<ImageBox> ().sqlId, new int[2] {
                                Saver.equipmentHP(Formation [i].GetComponent<ImageBox> ().sqlId),  i
						});
					} else {
						DisHeroIDAndPos.Add (-i, new int[] {0, i});
					}
				}
				// Replaces the stored table with only this formation, empty-slot entries included.
				Saver.SaveWitch ("ShipAllHero", DisHeroIDAndPos);
			}
			break;
		case 3://试炼之塔
			{
				var AllHero = Saver.LoadWitch ("TrialAllHero");//加载英雄的保存数据
				for (int i = 0; i < Formation.Count; i++) {
					if (Formation [i].GetComponent<ImageBox> ().sqlId != -1) {
						isExistHero = true;
                            //英雄当前血量，位置
                            DisHeroIDAndPos.Add (Formation [i].GetComponent<ImageBox> ().sqlId, new int[2] {
                                Saver.equipmentHP(Formation [i].GetComponent<ImageBox> ().sqlId),  i
						});
					} else {
						DisHeroIDAndPos.Add (-i, new int[] {0, i});
					}
				}
				Saver.SaveWitch ("TrialAllHero", DisHeroIDAndPos);
			}
			break;
		}

		// Lv becomes the integer average level of heroes with positive keys. Levels 10, 20 and 31
		// give 61 / 3 = 20.
		if (isExistHero) {
			Hide ();
			var Lv = 0;
			var num = 0;
			foreach (var key in DisHeroIDAndPos.Keys) {
				if (key > 0) {
					num++;
					Lv += Singleton<Game>.Instance.Create.SQLhero [key].lv;
				}
			}
			Lv /= num;
			var e_Level = e;
			for (int i = 0; i < e_Level.MonsterComb.Count; i++) {
			for (int k = 0; k < e_Level.MonsterComb [i].Count; k++) {
					// Only monster entries whose level is 0 are filled, with Lv * lvRate[i]
					// truncated. Lv 20 and rate 1.5 give 30. Levels that are already set stay as
					// they are.
					if (e_Level.MonsterComb [i] [k] [1] == 0) {
						e_Level.MonsterComb [i] [k] [1] = (int)(Lv * e_Level.lvRate [i]);
					}
				}
			}
			for (int i = 0; i < e_Level.reward.Count; i++) {//数量
			for (int j = 0; j < e_Level.reward[i].Count; j++) {
					// Amounts are built only when num is missing or empty: each numRate value
					// times Lv, truncated. 2.5 with Lv 20 gives 50.
					if (e_Level.reward [i] [j].num == null || e_Level.reward [i] [j].num.Count == 0) {
						e_Level.reward [i] [j].num = new List<int[]> ();
						for (int k = 0; k < e_Level.reward[i][j].numRate.Count; k++) {
							int[] temp = new int[e_Level.reward [i] [j].numRate [k].Length];
							for (int l = 0; l < e_Level.reward[i][j].numRate[k].Length; l++) {
								temp [l] = (int)(e_Level.reward [i] [j].numRate [k] [l] * Lv);
							}
							e_Level.reward [i] [j].num.Add (temp);
						}
					}
				}


			}
		} else {
			// With no hero placed, only a tip is shown and the screen stays open.
			TipsArgs a = new TipsArgs ();
			a.describe = new String[] {"请选择你的英雄!"};
			SendEvent ("EB_NEWTips", a);
		}
	}

	/// <summary>
	/// Puts a hero into slot local, or into the first free unlocked slot when local is -1. If the
	/// hero already sits in any slot, nothing happens, so a hero holds at most one slot.
	/// </summary>
	public void Choose (cellDataArgs cellArgs, int local = -1)
	{
		if (PlayerPrefs.GetString ("BeginnerGuide") == "true") {
			SendEvent ("E_NextGuide", null);
		}
		//点击从右侧选人到左侧
		if (local != -1) {
			// A slot that is taken or locked ignores the request.
			if (Formation [local].GetComponent<ImageBox> ().sqlId == -1 && local < ceiling) {
				for (int i = 0; i < Formation.Count; i++) {
					if (Formation [i].GetComponent<ImageBox> ().sqlId == cellArgs.id) {
						return;
					}
				}
				Formation [local].GetComponent<ImageBox> ().sqlId = cellArgs.id;
				HeadPortrait (Formation [local], cellArgs, cellArgs.id, 2);
				var a = new List<cellDataArgs> ();
				for (int i = 0; i < scroll.getData.Count; i++) {
					a.Add (scroll.getData [i]);
				}
				// cellArgs.index is the entry's position in the list built by CreateHero, so it is
				// only valid for the current scroll data.
				a [cellArgs.index].color = Color.gray;
				scroll.getData = a;
				// For map fight types the slot also shows an HP bar: the maximum comes from
				// equipmentHP and the current value from the hero's currHp.
				if (e.custom2 == Consts.fight_mapMonster || e.custom2 == Consts.fight_mapPlot || e.custom2 == Consts.fight_mapBuilding || e.custom2 == Consts.fight_mapAbattoir || e.custom2 == Consts.fight_mapBox) {
					ImageBoxArgs bloodArgs = new ImageBoxArgs ();
					bloodArgs.maxBlood = Saver.equipmentHP(Formation [local].GetComponent<ImageBox> ().sqlId);
					bloodArgs.blood = Singleton<Game>.Instance.Create.SQLhero [Formation [local].GetComponent<ImageBox> ().sqlId].currHp;
					Formation [local].GetComponent<ImageBox> ().change (bloodArgs);
				}
				buffJudge ();
			}
		}
			//不存在的状态
			else {
			for (int i = 0; i < Formation.Count; i++) {
				if (Formation [i].GetComponent<ImageBox> ().sqlId == cellArgs.id) {
					return;
				}
			}
			for (int i = 0; i < Formation.Count; i++) {
				// If no unlocked slot is empty, the hero is not placed.
				if (Formation [i].GetComponent<ImageBox> ().sqlId == -1 && i < ceiling) {//判断为空
					Formation [i].GetComponent<ImageBox> ().sqlId = cellArgs.id;
					HeadPortrait (Formation [i], cellArgs, cellArgs.id, 2);
					var a = new List<cellDataArgs> ();
					for (int j = 0; j < scroll.getData.Count; j++) {
						a.Add (scroll.getData [j]);//scroll的data游戏初始数据
					}
					a [cellArgs.index].color = Color.gray;
					scroll.getData = a;
					if (e.custom2 == Consts.fight_mapMonster || e.custom2 == Consts.fight_mapPlot || e.custom2 == Consts.fight_mapBuilding || e.custom2 == Consts.fight_mapAbattoir || e.custom2 == Consts.fight_mapBox) {
						ImageBoxArgs bloodArgs = new ImageBoxArgs ();
						bloodArgs.maxBlood = Saver.equipmentHP(Formation [i].GetComponent<ImageBox> ().sqlId);
						bloodArgs.blood = Singleton<Game>.Instance.Create.SQLhero [Formation [i].GetComponent<ImageBox> ().sqlId].currHp;
						Formation [i].GetComponent<ImageBox> ().change (bloodArgs);
					}
					buffJudge ();
					break;
				}
			}
		}
	}

	/// <summary>
	/// 添加创建
	/// </summary>
	public void CreateHero ()
	{//创建 右侧英雄
			//显示
		Singleton<Game>.Instance.Create.staticObj = UnityEngine.Object.Instantiate<GameObject> (Resources.Load ("Prefabs/UI/ImageBox", typeof(GameObject)) as GameObject);
		// Each call makes a fresh ImageBox instance carrying UIDoubCellData and uses it as the
		// scroll cell prefab.
		Singleton<Game>.Instance.Create.staticObj.AddComponent<UIDoubCellData> ();
		scroll.cellPrefab = Singleton<Game>.Instance.Create.staticObj.GetComponent<UIDoubCellData> ();
		var hero_dict = new Dictionary<int, SQLHero> ();//所有英雄的数据
		var ScrollCellData = new List<cellDataArgs> ();//右侧英雄scro需要的数据

		// For map fight types only heroes in the saved mapAllHero table are listed, and the saved
		// HP is written into currHp on the SQLhero entry.
		if (e.custom2 == Consts.fight_mapMonster || e.custom2 == Consts.fight_mapPlot || e.custom2 == Consts.fight_TreanSureText || e.custom2 == Consts.fight_mapBuilding || e.custom2 == Consts.fight_mapAbattoir || e.custom2 == Consts.fight_mapBox) {
			//获取所有英雄信息
			var mapAllHero = Saver.LoadWitch ("mapAllHero");//获取已经保存的户外关卡的数据
			if (mapAllHero != null) {
				foreach (var key in mapAllHero.Keys) {
					SQLHero valuecurrHp = Singleton<Game>.Instance.Create.SQLhero [key];
					valuecurrHp.currHp = mapAllHero [key] [0];
					hero_dict.Add (key, valuecurrHp);
				}
			}
			//同步阵营
			hero_dict = hero_dict.OrderByDescending (SQLHero => SQLHero.Value.star).ThenByDescending (SQLHero => SQLHero.Value.lv).ThenBy (SQLHero => SQLHero.Value.camp).ThenBy (SQLHero => SQLHero.Value.tableID).ToDictionary (k => k.Key, v => v.Value);
			foreach (var key in hero_dict.Keys) {
				if (_Camp != -1 && _Camp != Singleton<Game>.Instance.Create.SQLhero [key].camp) {
					continue;
				}
				cellDataArgs CellData = new cellDataArgs ();
				CellData.id = key;
				// index is the entry's position in ScrollCellData, used by Choose and HeadPortrait
				// to grey the entry.
				CellData.index = ScrollCellData.Count;
				CellData.camp = _Camp;
				CellData.maxBlood = Saver.equipmentHP(key);
				CellData.fightDes = mapAllHero [key];
				ScrollCellData.Add (CellData);
			}
			hero_dict.Clear ();
		} else {
			// For other fight types every hero is listed with maxBlood -1. Ship and tower fights
			// then attach saved fightDes from their own table.
			foreach (var key in Singleton<Game>.Instance.Create.SQLhero.Keys) {
				if (_Camp != -1 && _Camp != Singleton<Game>.Instance.Create.SQLhero [key].camp) {
					continue;
				}
				cellDataArgs CellData = new cellDataArgs ();
				CellData.id = key;
				CellData.index = ScrollCellData.Count;
				CellData.camp = _Camp;
				CellData.maxBlood = -1;
				ScrollCellData.Add (CellData);
			}
			if (e.custom2 == Consts.fight_shipGold || e.custom2 == Consts.fight_shipBrave || e.custom2 == Consts.fight_shipHero) {
				var ShipAllHero = Saver.LoadWitch ("ShipAllHero");
				if (ShipAllHero != null) {
					foreach (var key in ShipAllHero.Keys) {
						for (int i = 0; i < ScrollCellData.Count; i++) {
							if (ScrollCellData[i].id == key) {
								ScrollCellData [i].fightDes = ShipAllHero [key];
								break;
							}
						}

					}
				}
			} else if (e.custom2 == Consts.fight_tower) {
				var TrialAllHero = Saver.LoadWitch ("TrialAllHero");
				if (TrialAllHero != null) {
					foreach (var key in TrialAllHero.Keys) {
						for (int i = 0; i < ScrollCellData.Count; i++) {
							if (ScrollCellData[i].id == key) {
								ScrollCellData [i].fightDes = TrialAllHero [key];
								break;
							}
						}

					}
				}
			}
		}
		scroll.initWithData (ScrollCellData, false);
		// Re-places saved heroes. If HP [0] is not -1, the hero goes to slot [1] only when [1] >=
		// 0: {120, 3} fills slot 3 and {50, -1} is skipped. If HP is -1, [1] is passed straight to
		// Choose, so {-1, -1} takes the first free slot.
		for (int i = 0; i < ScrollCellData.Count; i++) {
			if (ScrollCellData [i].fightDes != null) {
				if (ScrollCellData [i].fightDes [0] != -1) {
					if (ScrollCellData [i].fightDes [1] >= 0) {
						Choose (ScrollCellData [i], ScrollCellData [i].fightDes [1]);
					}
				} else {
					Choose (ScrollCellData [i], ScrollCellData [i].fightDes[1]);
				}
			}
		}
		scroll.getData = ScrollCellData;
		buffJudge ();//羁绊判断
	}

	//lack_prompt 添加的树形头像 add_lack传过来的数据
	public void HeadPortraitLock (Button lack_prompt)
	{
		// Shows a locked slot: the lock sprite, star "0", and sqlId -1 so the slot counts as
		// empty.
		ImageBoxArgs headArgs = new ImageBoxArgs ();
		headArgs.img = Resources.Load ("Atlas/College/xy_skillpanle_2", typeof(Sprite)) as Sprite;
		headArgs.star = 0 + string.Empty;//类型转换
		lack_prompt.GetComponent<ImageBox> ().Init (headArgs);
		lack_prompt.GetComponent<ImageBox> ().img.SetNativeSize ();
		lack_prompt.GetComponent<ImageBox> ().sqlId = -1;
		lack_prompt.GetComponent<ImageBox> ().img.color = new Color (255, 255, 255, 255);
	}
	/// <summary>
	/// 添加“空”格子，在那个位置空中
	/// </summary>
	/// <param name="lack_prompt">Lack_prompt.</param>
	public void emptyHeadPortrait (Button lack_prompt, int num)
	{
		// Locked slots, with an index at or above ceiling, are left unchanged.
		for (int i = 0; i < Formation.Count; i++) {
			if (lack_prompt == Formation [i]) {
				if (i >= ceiling) {
					return;
				}
				break;
			}
		}
		ImageBoxArgs add_lack = new ImageBoxArgs ();
		add_lack.centertext = num > 1 ? "后排" : "前排";//三元运算
		lack_prompt.GetComponent<ImageBox> ().Init (add_lack);
		// Turns the removed hero's list entry back to white. This has to happen before sqlId is
		// cleared below, because the match uses it.
		if (scroll.getData != null) {
			var hero_dict = new List<cellDataArgs> ();
			for (int i = 0; i < scroll.getData.Count; i++) {
				hero_dict.Add (scroll.getData [i]);
			}
			for (int i = 0; i < hero_dict.Count; i++) {
				if (hero_dict [i].id == lack_prompt.GetComponent<ImageBox> ().sqlId) {
					hero_dict [i].color = Color.white;
				}
			}
			scroll.getData = hero_dict;
		}

		lack_prompt.GetComponent<ImageBox> ().img.SetNativeSize ();

		// forceNum is parsed as an int, so it must always hold digits. The removed hero's combat
		// power is subtracted only if the slot held one.
		if (lack_prompt.GetComponent<ImageBox> ().sqlId != -1) {
			forceNum.text = (int.Parse (forceNum.text) - Saver.getCombat (lack_prompt.GetComponent<ImageBox> ().sqlId)).ToString ();
		}
		lack_prompt.GetComponent<ImageBox> ().sqlId = -1;
		buffJudge ();//上阵英雄的影响判断

	}

	/// <summary>
	/// i is the hero's id. Every call adds that hero's combat power to forceNum. The grey-marking
	/// block runs only for type 1, and Choose passes 2.
	/// </summary>
	public void HeadPortrait (Button lack_prompt, cellDataArgs cellArgs, int i, int type)
	{//添加英雄头像  选择英雄
		lack_prompt.GetComponent<ImageBox> ().img.color = Color.white;
		var data= DataTools.GetAboutHeroDes (Singleton<Game>.Instance.Create.SQLhero [i].tableID);//当前ID
		ImageBoxArgs headArgs = new ImageBoxArgs ();
		headArgs.img = Resources.Load ("Atlas/HeroIcon/" + data.imagePic, typeof(Sprite)) as Sprite;
		headArgs.lv = Singleton<Game>.Instance.Create.SQLhero [i].lv + string.Empty;
		headArgs.star = Singleton<Game>.Instance.Create.SQLhero [i].star + string.Empty;
		headArgs.campImg =Resources.Load("Atlas/Pub/jiuguan_hero_"+data.m_camp, typeof(Sprite)) as Sprite;
		lack_prompt.GetComponent<ImageBox> ().Init (headArgs);
		lack_prompt.GetComponent<ImageBox> ().img.SetNativeSize ();
		//右侧scrol数据源克隆
		var a = new List<cellDataArgs> ();
		for (int j = 0; j < scroll.getData.Count; j++) {
			a.Add (scroll.getData [j]);
		}
		if (type == 1) {//本身右侧点击  就设置选中状态
			for (int j = 0; j < Formation.Count; j++) {
				if (Formation [j].GetComponent<ImageBox> ().sqlId == i) {
					lack_prompt.GetComponent<ImageBox> ().img.color = Color.gray;
					a [cellArgs.index].color = Color.gray;
					scroll.getData = a;
					break;
				}
			}
		}
		forceNum.text = (int.Parse (forceNum.text) + Saver.getCombat (i)).ToString ();
	}
	#endregion


	#region 阵营选择
	/// <summary>
	/// Clicking the selected camp again clears the filter. Otherwise the previous camp's button is
	/// reset and the new one highlighted. The list is then rebuilt, which also re-runs the saved
	/// placement in CreateHero.
	/// </summary>
	public void HeroCamp (int camp)
	{
		if (_Camp == camp) {
			btn_camp [camp - 1].overrideSprite = Resources.Load ("Atlas/HeroBackpack/yx_btn_2", typeof(Sprite)) as Sprite;
			img_camp [camp - 1].overrideSprite = Resources.Load ("Atlas/HeroBackpack/zhenying_" + camp + "_1", typeof(Sprite)) as Sprite;
			_Camp = -1;
		} else {
			if (_Camp != -1) {
				btn_camp [_Camp - 1].overrideSprite = Resources.Load ("Atlas/HeroBackpack/yx_btn_2", typeof(Sprite)) as Sprite;
				img_camp [_Camp - 1].overrideSprite = Resources.Load ("Atlas/HeroBackpack/zhenying_" + _Camp + "_1", typeof(Sprite)) as Sprite;
			}
			_Camp = camp;
			btn_camp [_Camp - 1].overrideSprite = Resources.Load ("Atlas/HeroBackpack/yx_btn_1", typeof(Sprite)) as Sprite;
			img_camp [_Camp - 1].overrideSprite = Resources.Load ("Atlas/HeroBackpack/zhenying_" + _Camp + "_1", typeof(Sprite)) as Sprite;
		}
		CreateHero ();
	}
	#endregion

	#region 羁绊判断
	/// <summary>
	/// 羁绊判断
	/// </summary>
	public void buffJudge ()
	{
		// Greys every m_buff icon, collects the camp of each occupied slot into buff_dict by slot
		// index (0 for empty), and lights the icon at the 1-based index returned by
		// Saver.buffJudge, if it is above 0.
		for (int i = 0; i < m_buff.Count; i++) { //影藏所有状态，默认
			m_buff [i].color = Color.gray;
		} 
		for (int i = 0; i < buff.Length; i++) {
			buff [i] = 0;
		} 		
		var buff_dict = new int[6];
		for (int i = 0; i < Formation.Count; i++) {
			if (Formation [i].GetComponent<ImageBox> ().sqlId != -1) {// 当前SQLID有上阵英雄     没有就是-1
			AboutHeroArgs Heroddes = DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLhero[Formation[i].GetComponent<ImageBox>().sqlId].tableID);
				buff_dict [i] = Heroddes.m_camp;
			}
		}//职业
		int camp_buff = Saver.buffJudge (buff_dict);
		if (camp_buff > 0) {
			m_buff [camp_buff - 1].color = Color.white;
		}

	}
	#endregion

	public override void UnRegisterEvents ()
	{
		AttentionEvents.Remove ("EB_Doubtful");
		AttentionEvents.Remove ("EB_Doubtful_ToPlay");
		AttentionEvents.Remove ("EB_DoubtfulSelect");
	}

	public override void RegisterEvents ()
	{
		AttentionEvents.Add ("EB_Doubtful");
		AttentionEvents.Add ("EB_Doubtful_ToPlay");
		AttentionEvents.Add ("EB_DoubtfulSelect");
	}

	public override void HandleEvent (string eventName, object data)
	{
		switch (eventName) {
		case "EB_Doubtful":
			// A second EB_Doubtful while open closes the screen, as a toggle.
			if (gameObject.activeSelf) {
				Hide ();
			} else {
				e = (DoubtfulArgs)data;
				// The screen opens only when the player has at least one hero. A tower fight also
				// increments the "Mission3" counter.
				if (Singleton<Game>.Instance.Create.SQLhero.Count > 0) {
					if (e.custom2 == Consts.fight_tower) {
						PlayerPrefs.SetInt ("Mission" + 3, PlayerPrefs.GetInt ("Mission" + 3, 0) + 1);
					}
					// Starts the beginner guide when zhengzhanNum is 0 and BegineClose is not
					// "true".
					if (PlayerPrefs.GetInt ("zhengzhanNum", 0) == 0 && PlayerPrefs.GetString ("BegineClose") != "true") {
						PlayerPrefs.SetString ("BeginnerGuide", "true");
						SendEvent ("E_BeginnerGuide", "ClickBack66");
					}
					Show ();
				} else {
					var tipArgs = new TipsArgs ();
					tipArgs.describe = new string[] {"没有英雄!"};
					SendEvent ("EB_Tips", tipArgs);
				}
			}
			break;
		case "EB_Doubtful_ToPlay":
			Singleton<Game>.Instance.Sound.PlayEffect ("sfx_button_down");
			ToPlay ();
			break;
		case "EB_DoubtfulSelect":
			// local names the target slot, and -1 means the first free one.
			var tmpArgs = (doubtfulSelectArgs)data;
			Choose (tmpArgs.cellArgs, tmpArgs.local);
			break;
		}
	}
}


/// <summary>
/// Payload of EB_DoubtfulSelect. local defaults to -1, which makes Choose use the first free
/// unlocked slot.
/// </summary>
public class doubtfulSelectArgs
{
	public cellDataArgs cellArgs;
	public int local = -1;
}
