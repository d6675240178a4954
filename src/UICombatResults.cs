/*
 * Drives the post-battle results panel. EB_CombatResults stores the fight type and the result,
 * then calls Show. Show applies the win or loss side effects (database counters, map and plot
 * progress, boss HP reset) and recomputes hero levels from the gained experience. It then hands
 * the reward lists to victory or victoryArena, which grant and display them. Show next raises
 * E_comBatReduceAward, which this view also listens for, to pick the victory page and advance the
 * wave label. Reward items are built once in Awake and reparented into the victoryPos slots, and
 * exit, Hide and Next close the panel and send the follow-up map or fight events.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Xml.Serialization;
using System.Text;

public class UICombatResults : View
{
	/// <summary>
	/// Outcome passed to the last Show call; exit forwards it with EB_QuitFight and shows the
	/// monster-escape toast only when it is not 1.
	/// </summary>
	private int VictoryFailure;
	/// <summary>
	/// Fight zone copied from DataTools.custom2 when results arrive; Show, Hide and the reward
	/// handler all branch on it, so it must be set before Show runs.
	/// </summary>
	private int type;
	/// <summary>
	/// Slots for the victory reward icons; victoryReward holds one item object per slot.
	/// </summary>
	public Transform[] victoryPos;
	private GameObject[] victoryReward;
	/// <summary>
	/// Three result pages: index 0 is shown on a win, index 1 on a loss, and index 2 only by the
	/// reward handler.
	/// </summary>
	public GameObject[] inter;
	public GameObject interWave;
	private DoubtfulArgs DFA = new DoubtfulArgs();
	public Text text_Font;
	public Text lossTxt;
	public Transform lossReward;
	public GameObject[] lossGameobj;
	public GameObject heros;
	public Button lossBtn;
	/// <summary>
	/// Wave counter seeded from DataTools.fightIndex in Awake and incremented each time
	/// E_comBatReduceAward is handled.
	/// </summary>
	private int lv;

	private void Start()
	{
		// Zero offsets make the panel's rect coincide exactly with its anchors.
		this.gameObject.GetComponent<RectTransform>().offsetMax = Vector2.zero;
		this.gameObject.GetComponent<RectTransform>().offsetMin = Vector2.zero;
	}

	public override string Name
	{
		get
		{
			return "V_UICombatResults";
		}
	}
	public void Awake()
	{

		lv = DataTools.fightIndex;
		// Items are created once here and reused afterwards, with only their slots toggled, so
		// victoryPos must be filled in the inspector before Awake runs.
		victoryReward = new GameObject[victoryPos.Length];
		for (int i = 0; i < victoryReward.Length; i++)
		{
			victoryReward[i] = PrefabsKey.Load(PrefabsKey.UIComItem);
			victoryReward[i].transform.SetParent(victoryPos[i]);
			victoryReward[i].transform.localPosition = Vector3.zero;
			victoryReward[i].transform.localScale = Vector3.one;
			if (!victoryReward[i].activeSelf)
			{
				victoryReward[i].SetActive(true);
			}
		}
		// All slots start hidden; victory re-enables only the ones it fills.
		for (int i = 0; i < victoryPos.Length; i++)
		{
			victoryPos[i].gameObject.SetActive(false);

		}

	}

	/// <summary>
	/// 显示面板
	/// </summary>
	/// <param name="outcome">Outcome (1-胜利 其他-失败)</param>
	public void Show(int outcome, List<List<fAward>> faward)
	{


		if (PlayerPrefs.GetString("GuaiWu") != "true")
		{
			PlayerPrefs.SetString("GuaiWu", "true");
		}

		// Hides every slot from the previous result before this one fills them again.
		for (int i = 0; i < victoryPos.Length; i++)
		{
			victoryPos[i].gameObject.SetActive(false);

		}
		PlayerPrefs.SetString("JuQing", "true");
		VictoryFailure = outcome;
		bool isMap = false;
		// Outcome 1 is a win; any other value takes the loss branch.
		if (outcome == 1)
		{


			// Each treasure boat win adds one to the XunBaoChallengs counter of the SevenActivity
			// row whose ID is data_one.
			if (type == (int)WarDefine.WarZone.Treasure_boat || type == (int)WarDefine.WarZone.Treasure_boat_boss_first || type == (int)WarDefine.WarZone.Treasure_boat_boss_second)
			{
				Debug.Log("寻宝船挑战胜利=====");

				SQLSevenActivity SQLSeven = Game.Instance.Create.SQLSevenActivity[WarDefine.data_one];
				string[] _names1 = { "XunBaoChallengs" };
				string[] _values1 = { string.Format("{0}", SQLSeven.xunBaoChallengs + 1) };
				Game.Instance.Create.ModifySQL("SevenActivity", _names1, _values1, "ID", "=", string.Format("{0}", WarDefine.data_one));
			}


			// isMap marks map-based fights and is passed through to Saver.getKindAdd when the
			// rewards are granted.
			if (type == (int)WarDefine.WarZone.Copy || type == (int)WarDefine.WarZone.secret_pit)
			{
				isMap = true;
				SendEvent("E_reduceMonster", DataTools.saveObjDes);
			}
			else if (type == (int)WarDefine.WarZone.Copy_class)
			{
				isMap = true;
			}
			else if (type == (int)WarDefine.WarZone.double_inherit)
			{
				isMap = true;
				SendEvent("E_abattoirBack", DataTools.saveObjDes);
			}
			else if (type == (int)WarDefine.WarZone.Main_Plot)
			{

				isMap = true;
				// When the saved object is the current plot step, the loop counts SQLMap entries
				// already named after the checkpoint; a map row is inserted only if none exists.
				if (DataTools.saveObjDes.order == Saver.savePlot)
				{
					int check = 0;

					foreach (string se in Game.Instance.Create.SQLMap.Keys)
					{

						if (Game.Instance.Create.SQLMap[se].mapName == Saver.Checkpoint)
						{
							check += 1;
						}
					}
					if (check == 0)
					{
						int cp = 0;
						int.TryParse(Saver.Checkpoint, out cp);
						// A checkpoint of 0, or one that does not parse, returns from Show here,
						// so the panel is not activated and no rewards are granted.
						if (cp == 0)
						{
							return;
						}
						// The row is inserted for each lock number equal to the checkpoint plus
						// one; for example, checkpoint 4 inserts when the list contains 5.
						for (int i = 0; i < DataTools.totalCanCorssLockNum.Count; i++)
						{
							if (int.Parse(Saver.Checkpoint) + 1 == int.Parse(DataTools.totalCanCorssLockNum[i]))
							{
								Game.Instance.Create.InsertIntoSQL3("map", new string[] { "name", "nextAnimaPlay" }, new string[] { Saver.Checkpoint, "0" });
							}
						}


					}
				}
				else
				{
					// Otherwise the current plot counter advances, as long as it is below the
					// saved object's order plus data_one.
					if (DataTools.saveObjDes != null && Saver.saveCurrPlot < DataTools.saveObjDes.order + WarDefine.data_one)
					{
						Saver.saveCurrPlot++;
					}
				}

				SendEvent("E_reducePlot", DataTools.saveObjDes);
			}
			else
			{
				isMap = false;
			}
			// Returns hero items from an earlier result to the cache, so the row shows only this
			// fight's heroes.
			while (heros.transform.childCount > WarDefine.data_zero)
			{
				Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UIComItem, heros.transform.GetChild(WarDefine.data_zero).gameObject);
			}



			// Heroes missing from SQLhero are skipped and get no item.
			foreach (var hero in resultOk.heroes)
			{
				if (Game.Instance.Create.SQLhero.ContainsKey(hero.PlayHero.DataId))
				{

					SQLHero _SQLHero = Game.Instance.Create.SQLhero[hero.PlayHero.DataId];

					AboutHeroArgs args = DataTools.GetAboutHeroDes(_SQLHero.tableID);
					GameObject gameObject = PrefabsKey.Load(PrefabsKey.UIComItem);
					gameObject.transform.SetParent(heros.transform);
					gameObject.transform.localScale = Vector2.one;
					gameObject.transform.localPosition = Vector2.zero;

					UIComItem item = gameObject.GetComponent<UIComItem>();
					UIComItemArgs iargs = new UIComItemArgs();
					iargs.camp = Game.Instance.Create.SQLhero[hero.PlayHero.DataId].camp;
					iargs.lv = Game.Instance.Create.SQLhero[hero.PlayHero.DataId].lv.ToString();
					iargs.icon = (Sprite)(Resources.Load("Atals_new/Icon/HeroIcon/" + args.imagePic, typeof(Sprite))) as Sprite;
					// The experience path runs unless the hero's level has a breakthrough entry
					// and equals the cap for its current advance; in that case the card shows full
					// level.
					if (DataTools.GetHeroUpRes(_SQLHero.lv + "!") == null || args.lv[_SQLHero.advance] != _SQLHero.lv)
					{
						if (_SQLHero.lv < 200)
						{
							iargs.expDesc = "经验+" + resultOk.exp;
							//计算当前级别还需要多少经验
							int exp = _SQLHero.exp + resultOk.exp;
							int lvUpNum = _SQLHero.lv;
							int[] addTmpProperty = new int[args.m_heroLvUp[_SQLHero.advance].Length];
							// Levels up while the next level's threshold is strictly below the
							// remaining experience, subtracting the threshold of each level
							// reached and adding that advance's per-level property gains. Example:
							// level 5 with 80 exp gaining 50 gives 130; a level-6 threshold of 100
							// moves the hero to level 6 with 30 left, and a level-7 threshold of
							// 200 stops the loop.
							while (DataTools.getHeroUpResGhost(lvUpNum + 1 + string.Empty) < exp)
							{
								lvUpNum++;

								// At a breakthrough level or at level 200, the loop stops before
								// subtracting if that level is the cap for the current advance, so
								// the surplus experience is kept.
								if (DataTools.GetHeroUpRes(lvUpNum + "!") != null || lvUpNum >= 200)
								{
									if (args.lv.Length > _SQLHero.advance && args.lv[_SQLHero.advance] == lvUpNum)
									{
										break;

									}
								}
								exp -= DataTools.getHeroUpResGhost(lvUpNum + string.Empty);
								for (int i = 0; i < args.m_heroLvUp[_SQLHero.advance].Length; i++)
								{
									//将属性叠加
									addTmpProperty[i] += args.m_heroLvUp[_SQLHero.advance][i];
								}

							}
							//发送消息
							Util.UpdHeroProperty(_SQLHero.ID, lvUpNum, exp, addTmpProperty);
							// Below the cap, the bar shows the remaining experience against the
							// next threshold; at the cap it is drawn full with that level's
							// threshold.
							if (DataTools.GetHeroUpRes(lvUpNum + "!") == null || args.lv[_SQLHero.advance] != lvUpNum)
							{
								int max = DataTools.getHeroUpResGhost(lvUpNum + 1 + string.Empty);
								iargs.expMax = new int[] { exp, max };
							}
							else
							{
                                int _temp = DataTools.getHeroUpResGhost(lvUpNum + string.Empty);
								iargs.expMax = new int[] { _temp, _temp };
							}
							if (!gameObject.activeSelf)
							{
								gameObject.SetActive(true);
							}
						}
						else
						{
							// Heroes at level 200 or above gain no experience and show a full bar.
							iargs.expDesc = "已满级";
							int max = DataTools.getHeroUpResGhost(_SQLHero.lv + string.Empty);
                            iargs.expMax = new int[] { max, max };
						}
					}
					else
					{
						iargs.expDesc = "已满级";
						int max = DataTools.getHeroUpResGhost(_SQLHero.lv + string.Empty);
						iargs.expMax = new int[] { max, max };
					}
					item.Init(iargs);

				}
			}
			//宝箱打开
			if (type == (int)WarDefine.WarZone.Treasure)
			{
				SendEvent("TreanSureTextClose", DataTools.saveObjDes);
				PlayerPrefs.SetInt("HaveTreasure", WarDefine.data_zero);

				PlayerPrefs.SetInt("GetAward", WarDefine.data_zero);


				int lv = PlayerPrefs.GetInt("treasureLv");

				ReduceResourceArgs r_args = new ReduceResourceArgs();
				r_args.id = -1;
				r_args.eventName = "";
				r_args.resNum = new Dictionary<string, int>();

				switch (lv)
				{
					case WarDefine.data_one: r_args.resNum.Add(Game.Instance.StaticData.ResourcesInfo[14].englishName, 1); break;
					case WarDefine.data_two: r_args.resNum.Add(Game.Instance.StaticData.ResourcesInfo[15].englishName, 1); break;
					case WarDefine.data_three: r_args.resNum.Add(Game.Instance.StaticData.ResourcesInfo[16].englishName, 1); break;
				}

				MVC.SendEvent("E_ReduceResource", r_args);
				SQLSevenActivity SQLSeven = Game.Instance.Create.SQLSevenActivity[WarDefine.data_one];
				string[] _names1 = { "TreasureMap" };
				string[] _values1 = { string.Format("{0}", SQLSeven.treasureMap + 1) };
				Game.Instance.Create.ModifySQL("SevenActivity", _names1, _values1, "ID", "=", string.Format("{0}", WarDefine.data_one));
			}
			// Winning a secret pit sets the saved map progress to data_minusOne and the portal
			// flag to data_one.
			if (type == (int)WarDefine.WarZone.secret_pit)
			{
				Saver.saveMapProg = WarDefine.data_minusOne;

				Saver.savePortal = WarDefine.data_one;
			}

			// victory empties the list it is given, which is DataTools.reward when Show is called
			// from HandleEvent.
			victory(faward, isMap);
			SendEvent("E_comBatReduceAward");
		}
		else
		{
			Game.Instance.Sound.PlayMusic(SoundKey.sfx_battle_lose);
			// A loss shows page 1 only.
			inter[WarDefine.data_zero].SetActive(false);
			inter[WarDefine.data_one].SetActive(true);
			inter[WarDefine.data_two].SetActive(false);

			//重置Boss血量
			if (DataTools.saveObjDes != null)
			{
				// The monster's HP entry for this fight index is overwritten with
				// DataTools.monsterHP (removed first, because Dictionary.Add throws on an existing
				// key), and then E_reSetBoss is sent; monsters without an Hp map are left alone.
				if (DataTools.saveObjDes.gameObj.GetComponent<monster>())
				{

					if (DataTools.saveObjDes.gameObj.GetComponent<monster>().Hp != null)
					{
						if (DataTools.saveObjDes.gameObj.GetComponent<monster>().Hp.ContainsKey(DataTools.fightIndex))
						{
							DataTools.saveObjDes.gameObj.GetComponent<monster>().Hp.Remove(DataTools.fightIndex);
							DataTools.saveObjDes.gameObj.GetComponent<monster>().Hp.Add(DataTools.fightIndex, DataTools.monsterHP);
						}
						else
						{
							DataTools.saveObjDes.gameObj.GetComponent<monster>().Hp.Add(DataTools.fightIndex, DataTools.monsterHP);
						}
						MVC.SendEvent("E_reSetBoss", DataTools.saveObjDes);
					}
				}
			}
			// An arena fight that is lost still pays out the rounds already won; any other loss
			// shows the loss objects.
			if (DataTools.custom2 == (int)WarDefine.WarZone.double_inherit)
			{
				victoryArena(faward, isMap);
			}
			else
			{
				foreach (GameObject go in lossGameobj)
				{
					go.SetActive(true);
				}
			}

		}
		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// 角斗场胜利或失败逻辑
	/// </summary>
	private void victoryArena(List<List<fAward>> reward, bool isMap)
	{
		// Rewards are merged per kind and id, so each shows once with its summed count; for
		// example, [1, 5, 10] and [1, 5, 3] give menu[1][5] = 13.
		Dictionary<int, Dictionary<int, int>> menu = new Dictionary<int, Dictionary<int, int>>();//胜利奖励菜单
		// Processes at most FightUtil.ArenaNum rounds, removing the first list each time, so lists
		// beyond that count stay in reward; each entry is granted right away through getKindAdd
		// rather than from the merged menu.
		for (int i = 0; reward.Count > WarDefine.data_zero && i < FightUtil.ArenaNum; i++)//胜利后将各轮奖励叠加
		{
			List<int[]> tmp = Saver.getKindDes(reward, WarDefine.data_minusOne);

			for (int j = 0; j < tmp.Count; j++)
			{
				Saver.getKindAdd(tmp[j][WarDefine.data_zero], tmp[j][WarDefine.data_one], tmp[j][WarDefine.data_two], isMap, false);
				if (menu.ContainsKey(tmp[j][WarDefine.data_zero]))
				{
					if (menu[tmp[j][WarDefine.data_zero]].ContainsKey(tmp[j][WarDefine.data_one]))
					{
						menu[tmp[j][WarDefine.data_zero]][tmp[j][WarDefine.data_one]] += tmp[j][WarDefine.data_two];
					}
					else
					{
						menu[tmp[j][WarDefine.data_zero]].Add(tmp[j][WarDefine.data_one],tmp[j][WarDefine.data_two]);
					}
				}
				else
				{
					Dictionary<int, int> tmpDic = new Dictionary<int, int>();
					tmpDic.Add(tmp[j][WarDefine.data_one], tmp[j][WarDefine.data_two]);
					menu.Add(tmp[j][WarDefine.data_zero], tmpDic);
				}
			}

			reward.RemoveAt(WarDefine.data_zero);
		}
		// With zero rounds won, nothing is listed and the loss objects stay visible.
		if (FightUtil.ArenaNum > WarDefine.data_zero)
		{
			lossTxt.text = "角斗场胜利" + FightUtil.ArenaNum + "轮获得以下奖励：";
			foreach (GameObject item in lossGameobj)
			{
				item.SetActive(false);
			}
			foreach (int key in menu.Keys)
			{
				foreach (int value in menu[key].Keys)
				{
					GameObject gameObject = PrefabsKey.Load(PrefabsKey.UIComItem);
					UIComItemArgs args = new UIComItemArgs();
					// Kinds data_one, data_eight, data_nine and data_ten read ResourcesInfo,
					// EquipmentInfo, HeroesPiecesInfo and the hero descriptions; any other kind
					// gets an item with default args.
					switch (key)
					{
						case WarDefine.data_one:
							args.icon = (Sprite)(Resources.Load("Atlas/" + Game.Instance.StaticData.ResourcesInfo[value].picture, typeof(Sprite))) as Sprite;
							args.btnNum = Saver.scienceNum(menu[key][value]);
							// The colour is set only when the resource's colour string is
							// non-empty; int.Parse throws if that string is not numeric.
							if (Game.Instance.StaticData.ResourcesInfo[value].color != null && !Game.Instance.StaticData.ResourcesInfo[value].color.Equals(string.Empty))
							{
								args.color = int.Parse(Game.Instance.StaticData.ResourcesInfo[value].color);
							}
							break;
						case WarDefine.data_eight:
							args.icon = (Sprite)(Resources.Load("Atlas/" + Game.Instance.StaticData.EquipmentInfo[value].picture, typeof(Sprite))) as Sprite;
							args.btnNum = Saver.scienceNum(menu[key][value]);
							args.star = Game.Instance.StaticData.EquipmentInfo[value].star;
							if (Game.Instance.StaticData.EquipmentInfo[value].color > WarDefine.data_zero)
							{
								args.color = Game.Instance.StaticData.EquipmentInfo[value].color;
							}
							break;
						case WarDefine.data_nine:
							args.icon = (Sprite)(Resources.Load("Atals_new/" + Game.Instance.StaticData.HeroesPiecesInfo[value].picture, typeof(Sprite))) as Sprite;
							args.btnNum = Saver.scienceNum(menu[key][value]);
							args.fragment = true;
							break;
						case WarDefine.data_ten:
							args.icon = (Sprite)(Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(value).imagePic, typeof(Sprite))) as Sprite;
							args.btnNum = Saver.scienceNum(menu[key][value]);
							args.star = DataTools.GetAboutHeroDes(value).m_star;
							args.fragment = true;
							break;
					}
					gameObject.GetComponent<UIComItem>().Init(args);
					// Items are parented under lossReward, and exit returns them to the cache.
					gameObject.transform.SetParent(lossReward);
					gameObject.transform.localScale = Vector3.one;
					gameObject.transform.localPosition = Vector3.zero;
					if (!gameObject.activeSelf)
					{
						gameObject.SetActive(true);
					}
				}
			}

		}

	}



	/// <summary>
	/// Merges every reward list into one entry per kind and id, keyed as "kind_id", and grants each
	/// merged entry once. The first victoryPos.Length entries are shown in the reward slots; any
	/// entries past that are granted but not shown.
	/// </summary>
	private void victory(List<List<fAward>> reward, bool isMap)

	{
		//战斗结束的结算
		Dictionary<string, int[]> menu = new Dictionary<string, int[]>();
		while (reward.Count > WarDefine.data_zero)
		{
			List<int[]> tmp = Saver.getKindDes(reward, WarDefine.data_minusOne);

			for (int i = 0; i < tmp.Count; i++)
			{
				int key = tmp[i][WarDefine.data_zero];
				int key1 = tmp[i][WarDefine.data_one];
				int value = tmp[i][WarDefine.data_two];
				if (menu.ContainsKey(key + "_" + key1))
				{
					menu[key + "_" + key1][WarDefine.data_two] += value;
				}
				else
				{
					// The first array for a key is stored as it is, so later counts are added into
					// that same array; for example, [1, 5, 10] followed by [1, 5, 3] leaves it as
					// [1, 5, 13].
					menu.Add(key + "_" + key1, tmp[i]);
				}
			}

			// Every list is removed, so reward is empty on return.
			reward.RemoveAt(WarDefine.data_zero);
		}
		int tmpN = WarDefine.data_zero;
		foreach (string _string in menu.Keys)
		{
			int key = menu[_string][WarDefine.data_zero];
			int key1 = menu[_string][WarDefine.data_one];
			int value = menu[_string][WarDefine.data_two];

			Saver.getKindAdd(menu[_string][WarDefine.data_zero], menu[_string][WarDefine.data_one], menu[_string][WarDefine.data_two], isMap, false);
			if (tmpN < victoryPos.Length)
			{
				UIComItemArgs args = new UIComItemArgs();
				// Enabling the slot undoes the hiding done in Show, and only filled slots become
				// visible.
				victoryPos[tmpN].gameObject.SetActive(true);
				switch (key)
				{
					case WarDefine.data_one:
						args.icon = (Sprite)(Resources.Load("Atlas/" + Game.Instance.StaticData.ResourcesInfo[key1].picture, typeof(Sprite))) as Sprite;
						args.btnNum = Saver.scienceNum(value);
						if (Game.Instance.StaticData.ResourcesInfo[key1].color != null && !Game.Instance.StaticData.ResourcesInfo[key1].color.Equals(string.Empty))
						{
							args.color = int.Parse(Game.Instance.StaticData.ResourcesInfo[key1].color);
						}
						break;
					case WarDefine.data_eight:
						args.icon = (Sprite)(Resources.Load("Atlas/" + Game.Instance.StaticData.EquipmentInfo[key1].picture, typeof(Sprite))) as Sprite;
						args.btnNum = Saver.scienceNum(value);
						args.star = Game.Instance.StaticData.EquipmentInfo[key1].star;
						if (Game.Instance.StaticData.EquipmentInfo[key1].color > WarDefine.data_zero)
						{
							args.color = Game.Instance.StaticData.EquipmentInfo[key1].color;
						}
						break;
					case WarDefine.data_nine:
						args.icon = (Sprite)(Resources.Load("Atals_new/" + Game.Instance.StaticData.HeroesPiecesInfo[key1].picture, typeof(Sprite))) as Sprite;
						args.btnNum = Saver.scienceNum(value);
						break;
					case WarDefine.data_ten:
						args.icon = (Sprite)(Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(key1).imagePic, typeof(Sprite))) as Sprite;
						args.btnNum = Saver.scienceNum(value);
						args.star = DataTools.GetAboutHeroDes(key1).m_star;
						break;
				}
				victoryReward[tmpN].GetComponent<UIComItem>().Init(args);
			}
			tmpN++;
		}
	}

	/// <summary>
	/// Closes the results panel: returns item objects to the cache, updates the tutorial flags,
	/// sends the map and quit events, and ends with Game.Instance.endAddictive.
	/// </summary>
	public void exit()
	{
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		while (heros.transform.childCount > WarDefine.data_zero)
		{
			Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UIComItem, heros.transform.GetChild(WarDefine.data_zero).gameObject);
		}

		while (lossReward.childCount > WarDefine.data_zero)
		{
			Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UIComItem, lossReward.GetChild(WarDefine.data_zero).gameObject);
		}

		// At checkpoint "1" during the story intro, PassFlot 1 becomes 10 and PassFlot 3 sets
		// xinshou to 3; any other value is left alone.
		if (Saver.Checkpoint == WarDefine.data_one.ToString() && PlayerPrefs.GetInt("PassFlot") != WarDefine.data_zero && PlayerPrefs.GetString("BegineClose") != "true" && PlayerPrefs.GetString("JuQing") == "true")
		{

			switch (PlayerPrefs.GetInt("PassFlot"))
			{
				case WarDefine.data_one:
					{
						PlayerPrefs.SetInt("PassFlot", WarDefine.data_ten);
						break;
					}
				case WarDefine.data_three:
					{
						PlayerPrefs.SetInt("xinshou", WarDefine.data_three);
						break;
					}
			}
		}

		// The next guide step is sent only at checkpoint "1", when PassFlot is 0, Story is below 1
		// and the beginner guide is on.
		if (Saver.Checkpoint == WarDefine.data_one.ToString() && PlayerPrefs.GetString("BegineClose") != "true" && PlayerPrefs.GetInt("PassFlot") == WarDefine.data_zero && PlayerPrefs.GetInt("Story") < WarDefine.data_one && PlayerPrefs.GetString("BeginnerGuide") == "true")
		{

			SendEvent("E_NextGuide");
		}

		MVC.SendEvent("EB_MapPlayerMove");

		SendEvent("EB_UpdMapMusic");

		// Hide runs before EB_QuitFight, so its plot return and all-heroes-dead check are sent
		// first.
		Hide();
		SendEvent("EB_QuitFight", VictoryFailure);


		// After a loss against a monster that keeps an Hp map, a toast tells the player where it
		// escaped to.
		if (DataTools.saveObjDes != null && VictoryFailure != WarDefine.data_one)
		{
			if (DataTools.saveObjDes.gameObj.GetComponent<monster>())
			{

				if (DataTools.saveObjDes.gameObj.GetComponent<monster>().Hp != null)
				{

					ToastArgs t_args = new ToastArgs();
					t_args.text = "怪物逃向了坐标（" + DataTools.saveObjDes.x + "," + DataTools.saveObjDes.y + "）";
					SendEvent("EB_NEWTips", t_args);
				}
			}
		}


		// zhengzhanNum counts closed result panels but stops at 2.
		if (PlayerPrefs.GetInt("zhengzhanNum", WarDefine.data_zero) < WarDefine.data_two)
		{
			PlayerPrefs.SetInt("zhengzhanNum", PlayerPrefs.GetInt("zhengzhanNum", WarDefine.data_zero) + 1);
		}
		while (heros.transform.childCount > WarDefine.data_zero)
		{
			Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UIComItem, heros.transform.GetChild(WarDefine.data_zero).gameObject);
		}
		Game.Instance.endAddictive();
	}
	/// <summary>
	/// Hides the panel and pages, rebuilds DataTools.hero from Saver.GetHeroData with an empty HP
	/// map, then requests the next fight with E_NextFight.
	/// </summary>
	public void Next()
	{
		inter[0].SetActive(false);
		inter[1].SetActive(false);
		inter[2].SetActive(false);
		this.gameObject.SetActive(false);
		Dictionary<int, int[]> heroHp = new Dictionary<int, int[]>();

		Dictionary<int, int[]> temSave = Saver.LoadWitch("mapAllHero");
		DataTools.hero = Saver.GetHeroData(heroHp);


		SendEvent("E_NextFight");
	}
	/// <summary>
	/// Hides the panel, pages and slots. For map-type fights it then checks the saved map heroes
	/// and sends EB_AllHeroDie plus a return-to-town tip when no hero can fight.
	/// </summary>
	public void Hide()
	{
		this.gameObject.SetActive(false);
		inter[0].SetActive(false);
		inter[1].SetActive(false);
		inter[2].SetActive(false);
		for (int i = 0; i < victoryPos.Length; i++)
		{
			victoryPos[i].gameObject.SetActive(false);
		}
		// E_plotBack is sent only after a win in a Main_Plot fight.
		if (DataTools.custom == WarDefine.data_one && type == (int)WarDefine.WarZone.Main_Plot)
		{
			SendEvent("E_plotBack", DataTools.saveObjDes);
		}

		if (type == (int)WarDefine.WarZone.Copy || type == (int)WarDefine.WarZone.double_inherit || type == (int)WarDefine.WarZone.Copy_class || type == (int)WarDefine.WarZone.Main_Plot || type == (int)WarDefine.WarZone.secret_pit || type == (int)WarDefine.WarZone.Treasure)
		{
			Dictionary<int, int[]> temSave = Saver.LoadWitch("mapAllHero");
			// Any entry with a positive first value returns at once; an empty save falls through
			// and triggers the all-dead events.
			foreach (int key in temSave.Keys)
			{
				if (temSave[key][WarDefine.data_zero] > WarDefine.data_zero)
				{
					return;
				}
			}
			SendEvent("EB_AllHeroDie");
			TipsArgs _args = new TipsArgs();
			_args.describe = new string[] { "没有英雄能继续战斗了，回城！" };

			SendEvent("EB_Tips", _args);
		}

	}



	public void OnClickColleget()
	{
		SendEvent("EB_Colleget");
	}
	/// <summary>
	/// Starts the fight and hides the panel only while no result has arrived. isEndCombat is set
	/// true on EB_CombatResults and is not reset anywhere in this class, so after that this method
	/// only destroys s, which it destroys in both cases.
	/// </summary>
	public void StartFight(GameObject s)
	{

		if (!isEndCombat)
		{
			SendEvent("E_StartFight", null);
			this.gameObject.SetActive(false);
			inter[0].SetActive(false);
			inter[1].SetActive(false);
			inter[2].SetActive(false);
		}
		Destroy(s);
	}

	/// <summary>
	/// Result from EB_CombatResults; Show reads its heroes and exp, so it must be assigned before
	/// Show runs.
	/// </summary>
	FightResultOk resultOk;
	bool isEndCombat = false;
	public override void HandleEvent(string eventName, object data)
	{
		switch (eventName)
		{
			case "EB_CombatResults":
                {

                    isEndCombat = true;

                    // type must be set before Show, because Show branches on it; the two branches
                    // below do the same work whether or not the panel is active.
                    type = DataTools.custom2;
                    if (this.gameObject.activeSelf)
                    {
                        Game.Instance.Sound.StopBg();
                        resultOk = (FightResultOk)data;
                        Show(DataTools.custom, DataTools.reward);
                    }
                    else
                    {
                        Game.Instance.Sound.StopBg();
                        resultOk = (FightResultOk)data;
                        Show(DataTools.custom, DataTools.reward);
                    }



                    break;
                }
			case "E_ComBatStart":
				{
					// The payload is the wave or round number that startFightSet later shows,
					// where 0 means the fight is just starting.
					LoadHeoNum = (int)data;

					this.gameObject.SetActive(true);
					// A fresh copy of interWave is placed under the panel on each start.
					GameObject gameObject = Instantiate(interWave);
					gameObject.transform.SetParent(transform);
					gameObject.transform.localScale = Vector3.one;
					gameObject.transform.localPosition = Vector3.zero;


					gameObject.SetActive(true);
					break;
				}
			case "E_comBatReduceAward":
				{
					if (DataTools.reward.Count != 0)
					{
						DataTools.reward.Clear();
					}

					int id = 0;
					if (DataTools.reward.Count != 0)
					{
						inter[WarDefine.data_zero].SetActive(false);
						inter[WarDefine.data_one].SetActive(false);
						inter[WarDefine.data_two].SetActive(true);
						id = victoryReward.Length;
						int num2 = 0;
						for (int ii = WarDefine.data_zero; ii < victoryPos.Length; ii++)
						{
							if (victoryPos[ii].gameObject.activeSelf)
							{
								num2++;
							}
						}
						if (num2 == WarDefine.data_zero)
						{
							inter[WarDefine.data_zero].SetActive(false);
							inter[WarDefine.data_one].SetActive(false);
							inter[WarDefine.data_two].SetActive(false);
							Next();
						}
					}
					else
					{
						// Win path: plays the win sound and shows page 0; for Copy_class it also
						// bumps MapOccupyMine and stamps the saved object's creation time before
						// sending it back with E_BuildingBack.
						Game.Instance.Sound.PlayMusic(SoundKey.sfx_battle_win);
						inter[WarDefine.data_zero].SetActive(true);
						inter[WarDefine.data_one].SetActive(false);
						inter[WarDefine.data_two].SetActive(false);
						id = WarDefine.data_zero;
						if (type == (int)WarDefine.WarZone.Copy_class)
						{
							SQLSevenActivity SQLSeven = Game.Instance.Create.SQLSevenActivity[WarDefine.data_one];
							string[] _names1 = { "MapOccupyMine" };
							string[] _values1 = { string.Format("{0}", SQLSeven.mapOccupyMine + 1) };
							Game.Instance.Create.ModifySQL("SevenActivity", _names1, _values1, "ID", "=", string.Format("{0}", WarDefine.data_one));

							DataTools.saveObjDes.timeCreate = Game.Instance.ResourcesTime.GameResourcesTime;
							SendEvent("E_BuildingBack", DataTools.saveObjDes);
						}
					}
					// Reparents item i into slot i + id; with id 0 each item goes back to its own
					// slot, and victoryPos needs at least id more entries than victoryReward.
					for (int i = 0; i < victoryReward.Length; i++)
					{
						victoryReward[i].transform.SetParent(victoryPos[i + id]);
						victoryReward[i].transform.localPosition = Vector3.zero;
						victoryReward[i].transform.localScale = Vector3.one;
					}
					// The label shows lv + 1 before lv advances; for example, a fightIndex of 0
					// shows the first wave and leaves lv at 1.
					text_Font.text = "第" + (lv + 1).ToString() + "波";
					lv++;
					// Arena fights store the new wave count on the saved object.
					if (type == (int)WarDefine.WarZone.double_inherit)
					{
						DataTools.saveObjDes.lv = lv;
					}
					break;
				}

		}
	}
	private void OnDestroy()
	{
		MVC.UnRegisterView(this);
	}
	/// <summary>
	/// A positive LoadHeoNum shows a round (轮) for arena fights or a wave (波) otherwise; 0 shows
	/// the start label and plays the start effect, and negative values leave the text unchanged.
	/// </summary>
	public void startFightSet(UnityEngine.UI.Text s)
	{
		if (LoadHeoNum > WarDefine.data_zero)
		{
			if (DataTools.custom2 == (int)WarDefine.WarZone.double_inherit)
			{
				s.text = "第" + LoadHeoNum + "轮";
			}
			else
			{
				s.text = "第" + LoadHeoNum + "波";
			}
		}
		if (LoadHeoNum == WarDefine.data_zero)
		{
			s.text = "战斗开始";
			Game.Instance.Sound.PlayEffect("fight_start_button");
		}
	}
	private int LoadHeoNum = 0;
	public override void UnRegisterEvents()
	{
		AttentionEvents.Remove("E_ComBatStart");
		AttentionEvents.Remove("EB_CombatResults");
		AttentionEvents.Remove("E_comBatReduceAward");
	}

	/// <summary>
	/// These three events must match the cases in HandleEvent and the removals in UnRegisterEvents.
	/// </summary>
	public override void RegisterEvents()
	{
		AttentionEvents.Add("E_ComBatStart");
		AttentionEvents.Add("EB_CombatResults");
		AttentionEvents.Add("E_comBatReduceAward");
	}
}
