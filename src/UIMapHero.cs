/*
 * Runs the screen where the player picks heroes for the current checkpoint's map and then enters
 * it. Show fills the map texts, the award items and the combat-power digits, then loads the hero
 * list for camp 0. LoadHero builds the item data on a background thread through Loom and hands the
 * finished list to scrollUtil on the main thread. The click listener from OnClickHero adds or
 * removes heroes in SelectHero, up to Saver.ceiling. The EB_EnterMapHero case then warns, asks for
 * confirmation, or calls ToPlay, which saves the chosen IDs under "mapAllHero" and loads the map
 * scene.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIMapHero : View
{
		
		private DoubtfulArgs e;
		public ScrollUtil scrollUtil;//scrollview Util
		public Transform grid;//grid item list

		public Text selectHeroNum;//出征英雄人数文本
		private int maxSelect=15 ;//最多可出征人数
		/// <summary>
		/// Replaced by each LoadHero on the main thread. Position i must match scrollUtil.items[i],
		/// because the click listener looks up heroes[index].
		/// </summary>
		private List<SQLHero> heroes=new List<SQLHero>();//当前英雄列表
		/// <summary>
		/// When it is 1, closing the screen also sends E_OpenLeader.
		/// </summary>
		public int comIn;//是否由组队界面进入

		/// <summary>
		/// Keyed by SQLHero.ID. LoadHero never clears it, so the selection survives camp switches.
		/// ToPlay and OnClickHide are the only methods that empty it.
		/// </summary>
		private Dictionary<int,SQLHero> SelectHero=new Dictionary<int, SQLHero>();//出征英雄

		/// <summary>
		/// Indexed by camp number. imgs and Images are indexed by camp-1, because camp 0 has no
		/// highlight of its own.
		/// </summary>
		public Toggle[] toglles; //当前阵营选择LIST
		public Image[] imgs;//当前阵营高亮显示
		public Image[] Images;//当前阵营高亮显示图片替换
		public Text mapName;
		public Text monsterLv;
		public Text mapDes;
		public Transform awardShow;
		public Transform forceNum;
		public Text storyDes;
		public override string Name
		{
				get { return "V_UIMapHero"; }
		}   
		
		// Use this for initialization
		private void Awake ()
		{
				MVC.RegisterView(this);
				scrollUtil.PrefabsName = PrefabsKey.UIComItem;
				// OnClickHero is handed to scrollUtil as its item callback, and scrollUtil passes
				// it an item GameObject and an index.
				scrollUtil.CallBack = OnClickHero;
		}
		
		private void OnDestroy ()
		{
				MVC.UnRegisterView(this);
		}

		void Start(){
			MVC.SendEvent("EB_ResAndMoneyUpd",null);
		}

		#region 变强
		/**
		 * 变强按钮
		 */
		public void OnClickDoubtful(){
			SendEvent("EB_Doubtful",null);
		}
		#endregion

		#region 界面打开时执行方法
		/**
		 * 开始战斗
		 */
		public void OnClickToPlay(){
			Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
			// The guide only advances while the BeginnerGuide pref holds the exact string "true".
			if(PlayerPrefs.GetString("BeginnerGuide")=="true")
			{
				SendEvent("E_NextGuide",null);
			}
			// RegisterEvents lists EB_EnterMapHero, and the HandleEvent case for it makes the
			// count checks before ToPlay can run.
			SendEvent("EB_EnterMapHero",null);
		}

		public void Show()
		{
				Game.Instance.Create.Hero_sorting(0);
				mapDesArgs mapDesArgs=DataTools.getMapDes(Saver.Checkpoint);
				mapName.text=mapDesArgs.mapName;
				monsterLv.text=mapDesArgs.monsterLv;
				mapDes.text=mapDesArgs.mapDes;
				storyDes.text=mapDesArgs.storyDes;
				// Destroy is deferred to the end of the frame, so childCount and the child indices
				// stay stable during this loop. SetActive(false) hides each old item right away.
				for (int i = 0; i < awardShow.childCount; i++) {	//清空awardShow中的奖励物品
						awardShow.GetChild (i).gameObject.SetActive (false);
						Destroy (awardShow.GetChild (i).gameObject);
				}
				for (int i = 0; i < mapDesArgs.awardShow.Count; i++) {
						GameObject t_itemGo = PrefabsKey.Load (PrefabsKey.UIComItem);
						// Each awardShow entry must hold at least two ints. Elements 0 and 1 are
						// passed straight to Saver.GetUIComItemArgs.
						UIComItemArgs comArgs = Saver.GetUIComItemArgs (mapDesArgs.awardShow [i] [0], mapDesArgs.awardShow [i] [1]);
						t_itemGo.transform.SetParent (awardShow);
						t_itemGo.GetComponent<UIComItem>().Init(comArgs);
						t_itemGo.transform.localScale= new Vector3(0.7f,0.7f);
						if (!t_itemGo.activeSelf) {
								t_itemGo.SetActive (true);
						}
				}
				// forceNum is stored as a string and parsed here. A value that is not a number
				// makes int.Parse throw.
				CombatNum(int.Parse(mapDesArgs.forceNum),forceNum);
				storyDes.text = mapDesArgs.storyDes;
				// Opens on camp 0, which shows every camp; toggle 0 is switched on so it loads.
				toglles [0].isOn = true;
				LoadHero(0);
				// Shows "count/ceiling" and wraps it in red rich-text tags once the cap is
				// reached. For example, 3 of 5 shows plain "3/5", while 5 of 5 shows red "5/5".
				selectHeroNum.text = (SelectHero.Count == Saver.ceiling ? ("<color=#FF0000FF>") : string.Empty) + SelectHero.Count + "/" + Saver.ceiling + (SelectHero.Count == Saver.ceiling ? ("</color>") : string.Empty);
				gameObject.SetActive (true);
		}

		/**
		 * @param:战斗力 战力容器
		 * @content:将战斗力的数字资源进行拆分，重现组合
		 * */
		private void CombatNum(int num,Transform combatPanel){
			// The old digit images are destroyed only at frame end, so until then the new ones sit
			// after them in the panel.
			for (int i = 0; i < combatPanel.childCount; i++) {
				Destroy (combatPanel.GetChild (i).gameObject);
			}
			int com = num;
			string comNum = com.ToString ();
			// Builds one image per decimal digit, left to right. For example, 1203 gives the
			// sprites num_zhanli_1, _2, _0 and _3 in that order.
			for (int i = 0; i < comNum.Length; i++) {
				GameObject go = new GameObject ();
				go.AddComponent<Image> ();
				Image serialNum = go.GetComponent<Image> ();
				serialNum.overrideSprite = Resources.Load ("Atlas/Common/num/num_zhanli_" + int.Parse (comNum.Substring (i, 1)), typeof(Sprite)) as Sprite;
				serialNum.SetNativeSize ();
				go.transform.SetParent (combatPanel);
				go.transform.localScale = Vector2.one;
			}
		}
		#endregion

		/**
		 * 选择好英雄 开始战斗	调用前需要验证英雄数量
		 */
		public void ToPlay()
		{
				// Adds one to the "Mission5" pref on every call, even when no hero is selected.
				PlayerPrefs.SetInt("Mission"+5, PlayerPrefs.GetInt("Mission"+5,0)+1);
				bool vall = false;
				Dictionary<int,int[]> sel=new Dictionary<int, int[]>();
				foreach (int t_lv_heroTableID in SelectHero.Keys) {
						// Every selected hero's ID goes in with the fixed pair -1,-1.
						sel.Add(SelectHero[t_lv_heroTableID].ID,new int[]{-1,-1});
						vall = true;
				}
				// vall is true only if the loop saw at least one selected hero.
				if (vall) {
						Saver.SaveWitch("mapAllHero",sel);	//将英雄ID字典(英雄ID及其所携带的装备ID)保存，供关卡中当前队伍英雄列表调用，并统计出战力
						SelectHero.Clear();
						ClearHero();
						Game.Instance.LoadScene((int)SceneKey.UIMap);
				} else {
						ToastArgs args=new ToastArgs{text="请选择你的英雄!"};
						SendEvent("EB_NEWTips",args);
				}
		}
		
		public void ClearHero()
		{
				// The loop ends only if each DelGameObject call takes the child out of grid.
				// Otherwise child 0 would stay and childCount would never drop.
				while(grid.childCount>0){
						Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UIComItem,grid.GetChild(0).gameObject);
				}
		}
			
		public void LoadHero(int camp)
		{
				// Only the camp whose toggle is currently on reloads the list, so a toggle being
				// switched off does nothing here.
				if (!toglles [camp].isOn) {
						return;
				}
				// Every highlight is first reset to its default. Then, for camp > 0, the pair at
				// camp-1 is swapped: camp 2 hides imgs[1] and shows Images[1].
				for(int i = 0; i < imgs.Length; i++) {
						imgs [i].enabled = true;
						Images [i].enabled = false;
				}
				if (camp != 0) {
						imgs [camp-1].enabled = false;
						Images [camp-1].enabled = true;
				}
				Game.Instance.Sound.PlayMusic (SoundKey.sfx_button_down);
				ClearHero();
				// The loop runs off the main thread, so the Resources.Load for each icon is queued
				// back to the main thread. Those loads are queued during the loop, ahead of the
				// final refresh.
				Loom.RunAsync (() => {
						List<BaseItemArgs> items=new List<BaseItemArgs>();
						List<SQLHero> loaded=new List<SQLHero>();
						foreach (int heroId in Game.Instance.Create.SQLhero.Keys) {
								// Camp 0 keeps every hero, and any other camp keeps only heroes of
								// that camp.
								if(camp!=0 && camp!=Game.Instance.Create.SQLhero[heroId].camp){
										continue;
								}
								SQLHero hero=Game.Instance.Create.SQLhero[heroId];
								AboutHeroArgs about = DataTools.GetAboutHeroDes (hero.tableID);
								UIComItemArgs itemArgs=new UIComItemArgs();
								
								itemArgs.camp=Game.Instance.Create.SQLhero[heroId].camp;
								Loom.QueueOnMainThread(() => {
										itemArgs.icon = Resources.Load ("Atals_new/Icon/HeroIcon/"+about.imagePic, typeof(Sprite)) as Sprite;
								});
								itemArgs.star=hero.star;
								itemArgs.lv=hero.lv+string.Empty;
								// Marks heroes that are already chosen, so they still show as
								// selected after a camp switch.
								if(SelectHero.ContainsKey(hero.ID)){
										itemArgs.select=true;
								}
								items.Add(itemArgs);
								loaded.Add(hero);
						}
						// heroes and the scroll items are replaced in the same main-thread step,
						// which keeps their indices in line.
						Loom.QueueOnMainThread (() => {
							heroes = loaded;
							scrollUtil.Refresh (items);
						});
				});
		}
			
		//英雄选择 需初始化
		private void OnClickHero(GameObject item,int index)
		{
			// The listener reads heroes[index] at click time, so it uses whatever list the latest
			// LoadHero installed.
			item.GetComponent<Button>().onClick.AddListener(delegate{
					Game.Instance.Sound.PlayMusic (SoundKey.sfx_button_down);	//播放音效
					if(PlayerPrefs.GetString("BeginnerGuide")=="true")
					{
						SendEvent("E_NextGuide",null);
					}
					if(SelectHero.ContainsKey(heroes[index].ID)){
						SelectHero.Remove(heroes[index].ID);
						// The item's args are changed and written back into scrollUtil.items at
						// the same index, so the data matches the visual state.
						UIComItemArgs comItemArgs=(UIComItemArgs)scrollUtil.items[index];
						comItemArgs.select=false;
						scrollUtil.items[index]=comItemArgs;
					}
					else{ 
						// The cap applies only to adding a hero, and removing one is always
						// allowed. At 5 of 5, the toast shows and both the selection and the
						// visual stay unchanged.
						if(SelectHero.Count>=Saver.ceiling){
							ToastArgs args=new ToastArgs{text="您最多只能上场"+Saver.ceiling+"个英雄！"};
							SendEvent("EB_NEWTips",args);
							return;
						} 
						SelectHero.Add(heroes[index].ID,heroes[index]);
						UIComItemArgs comItemArgs=(UIComItemArgs)scrollUtil.items[index];
						comItemArgs.select=true;
						scrollUtil.items[index]=comItemArgs;
					}
					item.GetComponent<UIComItem>().SelectItem();
					selectHeroNum.text = (SelectHero.Count == Saver.ceiling ? ("<color=#FF0000FF>") : string.Empty) + SelectHero.Count + "/" + Saver.ceiling + (SelectHero.Count == Saver.ceiling ? ("</color>") : string.Empty);
			});
		}

		#region 是否变强
		public override void UnRegisterEvents()
		{
			AttentionEvents.Remove("EB_MapHero");
			AttentionEvents.Remove("EB_Doubtful");
			AttentionEvents.Remove("EB_Doubtful_ToPlay");
			AttentionEvents.Remove("EBMapHero_Select");
			AttentionEvents.Remove("EB_SelectHreo");
			AttentionEvents.Remove("EB_NoSelectHreo");
		}

		public override void RegisterEvents() {
			AttentionEvents.Add("EB_MapHero");
			AttentionEvents.Add("EB_EnterMapHero");
			AttentionEvents.Add("EBMapHero_Select");
			AttentionEvents.Add("EB_SelectHreo");
			AttentionEvents.Add("EB_NoSelectHreo");
		}
		#endregion

		public void OnClickHide(){
				Game.Instance.Sound.PlayMusic (SoundKey.sfx_button_close);
				SelectHero.Clear();
				ClearHero();
			Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UIMapHero, this.gameObject);
				if (comIn == 1) {
						SendEvent("E_OpenLeader",null);
				}
		}

		
		/// <summary>
		/// EB_MapHero opens the screen only when at least one hero exists. Otherwise it shows a
		/// toast.
		/// </summary>
		public override void HandleEvent (string eventName, object data)
		{
				switch(eventName){
						case "EB_MapHero":
								Game.Instance.Sound.PlayEffect("sfx_button_down");
								if(Game.Instance.Create.SQLhero.Count>0){
										Show();
								}else{
										ToastArgs args=new ToastArgs{text="没有英雄!"};
										SendEvent("EB_NEWTips",args);
								}
						break;
						case "EB_EnterMapHero":
								// More picks are still possible when fewer than ceiling heroes are
								// chosen and more are owned than chosen. For example, with ceiling
								// 5, 8 owned and 3 chosen, a confirm dialog opens. With 0 chosen a
								// toast shows. With 5 chosen, or with all 3 owned heroes chosen,
								// ToPlay runs at once.
								if(SelectHero.Count<Saver.ceiling && Game.Instance.Create.SQLhero.Count>SelectHero.Count)
								{
										if(SelectHero.Count==0){
										ToastArgs tArgs=new ToastArgs{text="请选择你的英雄!"};
										SendEvent("EB_NEWTips",tArgs);
										}else{
												GameObject alertGo=PrefabsKey.Load(PrefabsKey.UIAlertText);
												// ToPlay is passed to the dialog as its callback.
												alertGo.GetComponent<UIAlertText>().Init("选择英雄",null,ToPlay,"当前可以继续选择出征英雄，是否返回继续选择？","返回选择","进入地图");
												if (!alertGo.activeSelf) {
													alertGo.SetActive(true);
												}
										}
								}else{
								ToPlay();
								}
						break;
						case "EB_SelectHreo":

						break;
						case "EB_NoSelectHreo":
								// Skips any remaining picks and goes to the map with the current
								// selection.
								ToPlay();//放弃剩余英雄选择并进入地图
						break;
					
				}
		}
}
/// <summary>
/// Map data returned by DataTools.getMapDes for a checkpoint. Show parses forceNum as an int and
/// reads two ints from each awardShow entry.
/// </summary>
public class mapDesArgs{
		public string mapName;
		public string monsterLv;
		/// <summary>
		/// 地图简介
		/// </summary>
		public string mapDes;
		/// <summary>
		/// 奖励展示
		/// </summary>
		public List<int[]> awardShow;
		public string forceNum;
		public string storyDes;
}
