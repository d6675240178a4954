/*
 * Runs the pre-battle lineup screen: it lists the player's heroes in a scroll list, lets them be
 * placed into a fixed row of slots by click or drag, and shows the combined combat power and which
 * camp buff button is active. The screen is driven by an EB_Doubtful event, whose args are kept in
 * doubtfulArgs and read by almost every later method; custom2 selects between map-mode fights,
 * where hero HP comes from the saved "mapAllHero" state, and other fights, where heroes start at
 * full HP and the last lineup is restored from "otherAllHero". heroIds, camp and heroes are shared
 * state that the slot and list methods keep in step. On the play button, ProcessPlayHero builds
 * the player side, then PocessMonster builds the enemy waves, and both are passed to the battle
 * loader.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class UIHeroPlay : View
{
    public override string Name
    {
        get
        {
            // View name returned to the View base class.
            return "V_UIHeroPlay";
        }
    }
    /// <summary>
    /// Lineup slots; each index is also a key in heroIds and camp.
    /// </summary>
    public UIComItem[] playHeros;
    /// <summary>
    /// Buff buttons; SelectCamp enables at most one, at the index returned by Saver.buffJudge minus
    /// one.
    /// </summary>
    public Button[] buffers;
    public Transform heroViews;
    public Toggle[] toggles;
    private int _camp;
    public Transform combat;
    [HideInInspector]
    public bool isShiLian = false;
    /// <summary>
    /// Set only by the EB_Doubtful event; most methods read its custom2, so Init must run after
    /// that event before anything else here is used.
    /// </summary>
    private DoubtfulArgs doubtfulArgs;
    public ScrollUtil scrollUtil;
    /// <summary>
    /// Slot index to hero ID: -1 for a slot locked since Awake, 0 for an open empty slot, above 0
    /// for a placed hero.
    /// </summary>
    public Dictionary<int, int> heroIds = new Dictionary<int, int>();
    /// <summary>
    /// Heroes in the same order as the list items LoadHero builds, so a list index from the scroll
    /// callback picks the matching hero.
    /// </summary>
    private List<SQLHero> heroes = new List<SQLHero>();
    /// <summary>
    /// Camp of the hero in each slot, 0 when empty; passed whole to Saver.buffJudge, so it is
    /// rewritten whenever a slot changes.
    /// </summary>
    private int[] camp = new int[] { 0, 0, 0, 0, 0, 0 };
    public override void RegisterEvents()
    {
        // Subscribes to the one event HandleEvent reacts to.
        AttentionEvents.Add("EB_Doubtful");
    }
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EB_Doubtful");
    }
    //--------------初始化--------------
    void Awake()
    {
        // Registered here and unregistered in OnDestroy, so the view receives events only while
        // its object exists.
        MVC.RegisterView(this);
        scrollUtil.PrefabsName = PrefabsKey.UIComItem;
        // The scroll list calls OnClickHero with each item and its index.
        scrollUtil.CallBack = OnClickHero;
        for (int i = 0; i < playHeros.Length; i++)
        {
            UIComItemArgs args = new UIComItemArgs();
            args.icon = Resources.Load("Atlas/HeroDetail/yxxq_item_lock", typeof(Sprite)) as Sprite;
            playHeros[i].Init(args);
            // Every slot starts locked; Show later opens the first Saver.fightceiling of them.
            heroIds.Add(i, -1);
            // Copy of the loop variable so each click listener captures its own slot index rather
            // than the shared loop variable.
            int num = i;
            playHeros[i].GetComponent<Button>().onClick.AddListener(delegate() { OnClickExitHero(num); });
            playHeros[i].gameObject.AddComponent<DragUitil>();
            DragUitil drag = playHeros[i].GetComponent<DragUitil>();
            // Dragging a slot reports its own index and the target index to DrapHero.
            drag.Func = DrapHero;
            drag.Index = i;
            drag.Parent = transform;
            playHeros[i].gameObject.AddComponent<BoxCollider2D>();
            // Collider sized to the slot's rect size, so the whole slot area is covered.
            Vector2 v = new Vector2(playHeros[i].gameObject.GetComponent<RectTransform>().sizeDelta.x, playHeros[i].gameObject.GetComponent<RectTransform>().sizeDelta.y);
            playHeros[i].gameObject.GetComponent<BoxCollider2D>().size = v;
        }
    }
    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }
    void Start()
    {
        MVC.SendEvent("EB_ResAndMoneyUpd", null);
        // The guide step fires at most once: it needs the "StudySkill" flag, then sets "B" to 1 so
        // the condition fails on later starts.
        if (PlayerPrefs.GetInt("StudySkill") == 1 && PlayerPrefs.GetInt("B") == 0 && PlayerPrefs.GetString("BegineClose") != "true")
        {
            MVC.SendEvent("E_BeginnerGuide", "ClickBack119");
            PlayerPrefs.SetString("BeginnerGuide", "true");
            PlayerPrefs.SetInt("B",1);
        }
    }
    //-------------end--------------
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "EB_Doubtful":
                doubtfulArgs = (DoubtfulArgs)data;
                // Init touches Unity objects, so it is queued onto the main thread instead of
                // running where the event was delivered.
                Loom.QueueOnMainThread(() => { Init(); });
                break;
        }
    }
    public void Init()
    {
        // With no owned heroes the screen is not filled; only a tip is sent.
        if (Game.Instance.Create.SQLhero.Count > 0)
        {
            if (PlayerPrefs.GetInt("zhengzhanNum") == 0 && PlayerPrefs.GetString("BegineClose") != "true")
            {
                PlayerPrefs.SetString("BeginnerGuide", "true");
                SendEvent("E_BeginnerGuide", "ClickBack66");
            }
            Show();
            return;
        }
        TipsArgs tipsArgs = new TipsArgs();
        tipsArgs.describe = new string[] { "没有英雄!" };
        SendEvent("EB_Tips", tipsArgs);
    }
    //--------------显示部分-----------
    public void Show()
    {
        // Sorts the owned heroes before the list is built from them.
        Game.Instance.Create.Hero_sorting(0);
        int num = Saver.fightceiling;
        for (int i = 0; i < playHeros.Length; i++)
        {
            UIComItemArgs args = new UIComItemArgs();
            int num2 = i;
            // Slots below the fight ceiling are opened and emptied; slots 0 and 1 get the
            // front-row label, later slots the back-row label. The rest show the lock icon and
            // keep their heroIds value.
            if (i < num)
            {
                args.midelDesc = i > 1 ? "后排" : "前排";
                args.icon = null;
                playHeros[num2].Init(args);
                heroIds[i] = 0;
                camp[i] = 0;
            }
            else
            {
                args.icon = Resources.Load("Atlas/HeroDetail/yxxq_item_lock", typeof(Sprite)) as Sprite;
                playHeros[num2].Init(args);
            }
        }

        // Map-mode fights: the same six custom2 values are tested in LoadPlayHero, LoadHero,
        // ProcessPlayHero, OnClickHero and OnClickPlay, and all of them must agree for HP to be
        // handled consistently.
        if (doubtfulArgs.custom2 == Consts.fight_mapMonster || doubtfulArgs.custom2 == Consts.fight_mapPlot || doubtfulArgs.custom2 == Consts.fight_TreanSureText || doubtfulArgs.custom2 == Consts.fight_mapBuilding || doubtfulArgs.custom2 == Consts.fight_mapAbattoir || doubtfulArgs.custom2 == Consts.fight_mapBox)
        {
            //我的英雄，注意英雄阵位
            Dictionary<int, int[]> dicHero = Saver.LoadWitch("mapAllHero");
            // The hero at position i in FightUtil.MyHeros goes back into slot i, but only if it is
            // owned and its saved HP (entry 0) is above 0, so dead heroes leave their slot empty.
            if (dicHero != null && FightUtil.MyHeros != null)
            {
                for (int i = 0; i < FightUtil.MyHeros.Count; i++)
                {
                    PlayHero p = FightUtil.MyHeros[i];
					if (p.DataId > 0
					    && 
					    dicHero.ContainsKey(p.DataId) 
					    && dicHero[p.DataId][0] > 0 
					    && Game.Instance.Create.SQLhero.ContainsKey(p.DataId)
					    )
                    {
						int key=i;
						heroIds[key] = p.DataId;
						LoadPlayHero(p.DataId,key);
                    }
                }
            }
        }
        else
        {
			//非世界属性的，非我的英雄，考虑上阵历史
			Dictionary<int, int[]> dicHero = Saver.LoadWitch("otherAllHero");
			
			// Refills slots 0, 1, 2 and on from the last saved lineup's keys; only keys are read.
			// The loop stops at the fight ceiling or at the first saved hero no longer owned, so
			// later saved heroes are skipped too.
			int heroNum = 0;
            if (dicHero != null)
            {
                foreach (var item in dicHero.Keys)
                {
				if(heroNum < Saver.fightceiling && Game.Instance.Create.SQLhero.ContainsKey(item))
				{
                         heroIds[heroNum] = item;
                         LoadPlayHero(item, heroNum);
                         heroNum++;
						 if(heroNum>heroIds.Count)
                             break;
				}
				else {
					break;
				}
                }
                
            }
        }
        //刷新按钮显示
        ShowCombat();
        //加载英雄
        LoadHero();
    }

    //清除英雄
    public void ClearHero()
    {
        // The loop ends only once DelGameObject detaches child 0 from heroViews, since it always
        // reads child 0 again.
        while (heroViews.childCount > 0)
        {
            Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UIComItem, heroViews.GetChild(0).gameObject);
        }
    }
    //拖拽英雄位置
    public void DrapHero(int oldIndex, int tagIndex)
    {
		//后面空位不可拖动
		if (tagIndex >= Saver.fightceiling)
		{
			return;
		}
        // Source slot must hold a hero (locked -1 and empty 0 both return); the target must be
        // below the fight ceiling, which the check above enforces.
        if (oldIndex >= 0 && tagIndex >= 0)
        {
            int oldHeroID = heroIds[oldIndex];
            int tagHeroID = heroIds[tagIndex];
            if (oldHeroID <= 0)
                return;
            //目标位置为空
            if (tagHeroID == 0)
            {
                heroIds[oldIndex] = 0;
                camp[oldIndex] = 0;
                UIComItemArgs args = new UIComItemArgs();
                args.midelDesc = oldIndex > 1 ? "后排" : "前排";
                args.icon = null;
                playHeros[oldIndex].Init(args);
                DragUitil drag = playHeros[oldIndex].GetComponent<DragUitil>();
                drag.Enabled = false;
            }
            else
            {
                // Swap: the target's hero is loaded into the source slot first, then the source
                // hero into the target below.
                heroIds[oldIndex] = tagHeroID;
                LoadPlayHero(tagHeroID, oldIndex);
            }
            // LoadPlayHero also writes heroIds and camp for the target, so SelectCamp and
            // ShowCombat see the new layout.
            LoadPlayHero(oldHeroID, tagIndex);
            SelectCamp();
            ShowCombat();
            if (PlayerPrefs.GetString("BeginnerGuide") == "true")
            {
                SendEvent("E_NextGuide", null);
            }
        }
    }

    //点击上阵英雄
    public void OnClickExitHero(int i)
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		int num = Saver.fightceiling;
		// Clicks on locked slots beyond the fight ceiling do nothing.
		if (i < num)
		{
            //改变英雄列表
            for (int j = 0; j < scrollUtil.items.Count; j++)
            {
                // Finds the list entry for the hero leaving the slot and enables it again, both in
                // the stored args and, if present in ShowItems, on the shown item.
                UIComItemArgs itemArgs = (UIComItemArgs)scrollUtil.items[j];
                if (itemArgs.Id == heroIds[i])
                {
                    itemArgs.iconDisabled = false;
                    scrollUtil.items[j] = itemArgs;
                    if (scrollUtil.ShowItems.ContainsKey(j))
                    {
                        scrollUtil.ShowItems[j].GetComponent<UIComItem>().Disable = false;
                    }
                    break;
                }
            }
            // Clears the slot and its camp entry, then recomputes the buff button and power.
            heroIds[i] = 0;
            UIComItemArgs args = new UIComItemArgs();
            args.midelDesc = i > 1 ? "后排" : "前排";
            args.icon = null;
            playHeros[i].Init(args);
            camp[i] = 0;
            SelectCamp();
            ShowCombat();
        }
    }
    //点击仓库里的英雄
    public void OnClickHero(GameObject item, int index)
    {
        // Adds a click listener to the given list item; index is used for both heroes and
        // scrollUtil.items, so both must be in LoadHero's order.
        item.GetComponent<Button>().onClick.AddListener(delegate()
        {
            Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
			if (PlayerPrefs.GetString("BeginnerGuide") == "true")
			{
				SendEvent("E_NextGuide", null);
			}
			// In map mode a hero whose saved HP is 0 or less is refused with a toast and never
			// placed.
			if(doubtfulArgs.custom2==Consts.fight_mapMonster || doubtfulArgs.custom2==Consts.fight_mapPlot || doubtfulArgs.custom2==Consts.fight_TreanSureText || doubtfulArgs.custom2==Consts.fight_mapBuilding || doubtfulArgs.custom2==Consts.fight_mapAbattoir || doubtfulArgs.custom2==Consts.fight_mapBox){
				Dictionary<int, int[]> dicHero = Saver.LoadWitch("mapAllHero");
				if(dicHero!=null && dicHero.ContainsKey(heroes[index].ID) && dicHero[heroes[index].ID][0]<=0){
					ToastArgs ta=new ToastArgs(){
						text="英雄已经死亡不能上场!"
					};
					SendEvent("EB_NEWTips",ta);
					return;
				}

			}
            //空选框
            foreach (int i in heroIds.Keys)
            {
                // Places the hero into the first open empty slot found while enumerating heroIds,
                // and only if it is not already in any slot. Locked slots hold -1 and never match.
                if (heroIds[i] == 0&& (!heroIds.ContainsValue(heroes[index].ID)) && heroes[index].ID>0)
				{
					LoadPlayHero(heroes[index].ID, i);
					UIComItemArgs sArgs = (UIComItemArgs)scrollUtil.items[index];
					sArgs.iconDisabled = true;
					scrollUtil.items[index] = sArgs;
					SelectCamp();
					ShowCombat();
					//禁用item点击
					item.GetComponent<UIComItem>().Disable = true;
					// The loop must stop here: LoadPlayHero has just written into heroIds, and
					// continuing to enumerate a dictionary after a write can throw.
					break;
				}
            }
        });

    }
    //--------------阵营部分---------
    //选择阵营
    public void SelectCamp()
    {
        for (int i = 0; i < buffers.Length; i++)
        {
            buffers[i].interactable = false;
        }
        // Only one buff can be active: all buttons are turned off, then the one at index ii - 1 is
        // turned on when buffJudge returns above 0.
        int ii = Saver.buffJudge(camp);
        if (ii > 0)
        {
            buffers[ii - 1].interactable = true;
        }
    }
    //上阵英雄
    public void LoadPlayHero(int id, int key)
    {
        UIComItemArgs args = new UIComItemArgs();
        SQLHero hero = Game.Instance.Create.SQLhero[id];
		//世界boss的战斗血量传递
		if(doubtfulArgs.custom2==Consts.fight_mapMonster 
		   || doubtfulArgs.custom2==Consts.fight_mapPlot 
		   || doubtfulArgs.custom2==Consts.fight_TreanSureText 
		   || doubtfulArgs.custom2==Consts.fight_mapBuilding 
		   || doubtfulArgs.custom2==Consts.fight_mapAbattoir
		   || doubtfulArgs.custom2==Consts.fight_mapBox
		   ){
			// Map mode: the bar shows saved HP against base HP, and the percent uses the smaller
			// of the two. Example: saved 300, base 400 gives 75%; saved 500 gives 100%.
			int havehp=Util.GetHeroHp(id);
			Dictionary<int, int[]> dicHero = Saver.LoadWitch("mapAllHero");
			if(dicHero !=null){
				args.sliderValue = new int[]{dicHero[hero.ID][0], havehp};
				int herohp = (dicHero[hero.ID][0] > havehp ? havehp : dicHero[hero.ID][0]);
				int hp = (int)(herohp / 1f / havehp * 100);
				args.txtHint = hp + "%";
			}else {
				args.sliderValue = new int[]{havehp, havehp};
				int herohp = (havehp);
				int hp = (int)(herohp / 1f / havehp * 100);
				args.txtHint = hp + "%";
			}
		}else{
			// Outside map mode the hero is shown at full HP, so the percent is 100.
			int havehp=Util.GetHeroHp(id);
			args.sliderValue = new int[] { havehp, havehp };
			int hp = (int)(havehp / 1f / havehp * 100);
			args.txtHint =  hp + "%";
		}
		
        heroIds[key] = id;
        AboutHeroArgs ahargs = DataTools.GetAboutHeroDes(hero.tableID);
        args.camp = hero.camp;
        args.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + ahargs.imagePic, typeof(Sprite)) as Sprite;
        args.star = hero.star;
        args.lv = hero.lv + "";
        playHeros[key].Init(args);
        DragUitil drag = playHeros[key].GetComponent<DragUitil>();
        drag.Enabled = true;
        camp[key] = hero.camp;
    }
    //载入英雄
    //camp 阵营
    public void LoadHero(int camp = 0)
    {
        _camp = camp;
        ClearHero();
        List<BaseItemArgs> argsList = new List<BaseItemArgs>();
        heroes.Clear();
		//世界boss显示血量
		if(doubtfulArgs.custom2==Consts.fight_mapMonster 
		   || doubtfulArgs.custom2==Consts.fight_mapPlot 
		   || doubtfulArgs.custom2==Consts.fight_TreanSureText 
		   || doubtfulArgs.custom2==Consts.fight_mapBuilding 
		   || doubtfulArgs.custom2==Consts.fight_mapAbattoir
		   || doubtfulArgs.custom2==Consts.fight_mapBox
		   ){
			// Map mode lists only heroes present in the saved map state that are still owned; a
			// missing save gives an empty list.
			Dictionary<int, int[]> dicHero = Saver.LoadWitch("mapAllHero") ?? new Dictionary<int, int[]>();
			Dictionary<int,SQLHero> allHeroList=new Dictionary<int, SQLHero>();
			foreach (var item in dicHero.Keys)
			{
				if (!Game.Instance.Create.SQLhero.ContainsKey(item))
					continue;
				SQLHero hero = Game.Instance.Create.SQLhero[item];
				// Writes the saved HP onto the shared SQLHero object, not a copy for this list.
				hero.currHp=dicHero[item][0];
				allHeroList.Add(item,hero);
			}
			// Order: star high to low, then level high to low, then camp and table ID low to high.
			// The loop below reads allHeroList in the order ToDictionary inserted it.
			allHeroList = allHeroList.OrderByDescending(SQLHero => SQLHero.Value.star).ThenByDescending(SQLHero => SQLHero.Value.lv).ThenBy(SQLHero => SQLHero.Value.camp).ThenBy(SQLHero => SQLHero.Value.tableID).ToDictionary(k => k.Key, v =>v.Value);

			foreach (var item in allHeroList.Keys)
			{
				if ((camp != 0 && camp != Game.Instance.Create.SQLhero[item].camp))
				{
					continue;
				}
				SQLHero hero=Game.Instance.Create.SQLhero[item];
				AboutHeroArgs ahargs = DataTools.GetAboutHeroDes(hero.tableID);
				UIComItemArgs args = new UIComItemArgs();
				args.camp = Game.Instance.Create.SQLhero[item].camp;
				int havehp=Util.GetHeroHp(item);
				// Heroes already in a slot are shown disabled, so they cannot be placed twice.
				if (heroIds.ContainsValue(hero.ID))
				{
					args.iconDisabled = true;
				}
				args.star = hero.star;
				args.lv = hero.lv + "";
				// Bar shows saved HP against base HP; a saved HP of 0 or less shows as dead and
				// disabled, otherwise the percent uses the capped HP as in LoadPlayHero.
				args.sliderValue = new int[] { dicHero[item][0], havehp };
				//死亡显示
				if(dicHero[item][0]<=0){
					args.txtHint="死亡";
					args.iconDisabled = true;
				}else{
					int herohp = (dicHero[item][0] > havehp ? havehp : dicHero[item][0]);
					int hp = (int)(herohp / 1f / havehp * 100);
					args.txtHint =  hp + "%";
				}
				args.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + ahargs.imagePic, typeof(Sprite)) as Sprite;
				args.Id = hero.ID;
				argsList.Add(args);
				heroes.Add(hero);
			}
		}else{
			// Outside map mode every owned hero is listed at full HP; it shows as dead only when
			// its base HP is 0 or less.
			foreach (var item in Game.Instance.Create.SQLhero.Keys)
			{
				//选择阵营
				if (camp != 0 && camp != Game.Instance.Create.SQLhero[item].camp)
				{
					continue;
				}
				SQLHero hero = Game.Instance.Create.SQLhero[item];
				AboutHeroArgs ahargs = DataTools.GetAboutHeroDes(hero.tableID);
				UIComItemArgs args = new UIComItemArgs();
				args.camp = Game.Instance.Create.SQLhero[item].camp;
				if (heroIds.ContainsValue(hero.ID))
				{
					args.iconDisabled = true;
				}
				args.star = hero.star;
				args.lv = hero.lv + "";
				int havehp=Util.GetHeroHp(item);
				args.sliderValue = new int[] { havehp, havehp };
				//死亡显示
				if(havehp<=0){
					args.txtHint="死亡";
					args.iconDisabled = true;
				}else{
					int hp = (int)(havehp / 1f / havehp * 100);
					args.txtHint =  hp + "%";
				}
				args.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + ahargs.imagePic, typeof(Sprite)) as Sprite;
				args.Id = hero.ID;
				argsList.Add(args);
				heroes.Add(hero);
			}
		}
        // Items were added to argsList and heroes together, so list index and heroes index match.
        scrollUtil.Refresh(argsList);
    }
    public void OnClickTab(int num)
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // Toggles also report being turned off; only the toggle turning on reloads the list.
        if (toggles[num].isOn)
        {
            LoadHero(num);
        }
    }
    //显示战力
    public void ShowCombat()
    {
        // Removes the digit images from the last call and keeps Text children. Destroy takes
        // effect after the frame, so childCount stays fixed while this loop runs.
        for (int i = 0; i < combat.transform.childCount; i++)
        {
            if (combat.transform.GetChild(i).gameObject.GetComponent<Text>() == null)
            {
                Object.Destroy(combat.transform.GetChild(i).gameObject);
            }
        }

        int power = 0;
        // The camp buff is found from the same camp array that SelectCamp uses.
        int p = Saver.buffJudge(camp);
        List<FightSkill> skill = null;
        if (p > 0)
        {
            skill = FightUtil.AnalyzeSkill("buffer", DataTools.CampBuff(p));
        }
        foreach (int i in heroIds.Keys)
        {
            if (heroIds[i] > 0)
            {
                SQLHero sh = Game.Instance.Create.SQLhero[heroIds[i]];
                AboutHeroArgs h = DataTools.GetAboutHeroDes(sh.tableID);
                // Attack and HP include the college bonuses (types 11 and 12) for the hero's kind;
                // each buff adds its AttackRatio percent of base attack, and the summed HPRation
                // percent is applied to base HP.
                int attack = Util.GetHeroAttack(heroIds[i]) + Util.GetCollegeInfo(11, h.m_kind);
                int hp = Util.GetHeroHp(heroIds[i]) + Util.GetCollegeInfo(12, h.m_kind);
                int arm = sh.def;
                int speed = sh.speed;
                if (skill != null)
                {
                    int hpRatio = 0;
                    foreach (FightSkill f in skill)
                    {
                        hpRatio += f.HPRation;
                        attack += (int)(Util.GetHeroAttack(heroIds[i]) * (f.AttackRatio / 100f));
                    }
                    hp += (int)(Util.GetHeroHp(heroIds[i]) * (hpRatio / 100f));
                }
				// Example: attack 100, HP 1000, defence 50, speed 20 gives 50 + 300 + 10 + 1 =
				// 361.
				power += (int)(attack * 0.5f + hp * 0.3f + arm * 0.2f + speed * 0.05);
                //战力=攻击*0.5+血量*0.3+防御*0.2+速度*0.05
            }
        }
        // Each decimal digit of the power becomes one Image child, using the num_zhanli_ sprite
        // for that digit; "361" makes three images.
        string cbt = power.ToString();
        for (int i = 0; i < cbt.Length; i++)
        {
            GameObject item = new GameObject();
            item.AddComponent<Image>();
            Image im = item.GetComponent<Image>();
            im.overrideSprite = Resources.Load("Atlas/Common/num/num_zhanli_" + int.Parse(cbt.Substring(i, 1)), typeof(Sprite)) as Sprite;
            im.SetNativeSize();
            item.transform.SetParent(combat.transform);
            item.transform.localScale = Vector2.one;
        }
    }
    public void OnClickBuffer(int num)
    {

    }
    //点击出征
    public void OnClickPlay()
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		if (PlayerPrefs.GetString("BeginnerGuide") == "true")
		{
			SendEvent("E_NextGuide", null);
		}
		int level = 0;
        int num = 0;
        // num counts the filled slots, and level is the sum (not the average) of their hero
        // levels.
        foreach (int i in heroIds.Keys)
        {
            if (heroIds[i] > 0)
            {
                num += 1;
                level += Game.Instance.Create.SQLhero[heroIds[i]].lv;
            }
        }

        if (num > 0)
        {
            if (doubtfulArgs.custom2 == Consts.fight_tower)
            {
                // Tower fights add 1 to the stored "Mission3" counter.
                PlayerPrefs.SetInt("Mission" + 3, PlayerPrefs.GetInt("Mission" + 3, 0) + 1);
            }
            // Reward entries with no num list get one built from numRate scaled by the summed
            // level. Example: rates [1.5, 2] at level 30 give [45, 60]; entries that already have
            // num keep it.
            for (int i = 0; i < doubtfulArgs.reward.Count; i++)
            {
                for (int j = 0; j < doubtfulArgs.reward[i].Count; j++)
                {
                    if (doubtfulArgs.reward[i][j].num == null || doubtfulArgs.reward[i][j].num.Count == 0)
                    {
                        doubtfulArgs.reward[i][j].num = new List<int[]>();
                        for (int k = 0; k < doubtfulArgs.reward[i][j].numRate.Count; k++)
                        {
                            int[] l = new int[doubtfulArgs.reward[i][j].numRate[k].Length];
                            for (int n = 0; n < doubtfulArgs.reward[i][j].numRate[k].Length; n++)
                            {
                                l[n] = (int)(doubtfulArgs.reward[i][j].numRate[k][n] * level);
                            }
                            doubtfulArgs.reward[i][j].num.Add(l);
                        }
                    }
                }
            }
            // The view is closed before the heroes are built, but the callbacks below still read
            // heroIds and doubtfulArgs from this instance.
            ClearHero();
            Game.Instance.IsOpenUIheroPlay = false;
            Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UIHeroPlay, gameObject);
            // Order: player side first, then monsters only if at least one hero was built, then
            // the battle is loaded with both.
            ProcessPlayHero(delegate (List<PlayHero> playheroes)
            {
                if (playheroes.Count > 0)
                {
                    PocessMonster(delegate (List<List<PlayHero>> monsters)
                    {
                        Game.Instance.LoadAddictive(2, playheroes, monsters, 
							doubtfulArgs.reward, doubtfulArgs.custom2, doubtfulArgs.fightIndex);
                        // custom2 equal to 9 marks the fight as arena.
                        if (doubtfulArgs.custom2.Equals(9))
                        {
                            FightUtil.IsArena = true;
                        }
                        //非世界属性的，非我的英雄，考虑上阵历史
                        if (doubtfulArgs.custom2 == Consts.fight_mapMonster || doubtfulArgs.custom2 == Consts.fight_mapPlot || doubtfulArgs.custom2 == Consts.fight_TreanSureText || doubtfulArgs.custom2 == Consts.fight_mapBuilding || doubtfulArgs.custom2 == Consts.fight_mapAbattoir || doubtfulArgs.custom2 == Consts.fight_mapBox)
                        {
                            // Map-mode fights keep their own saved state and do not overwrite the
                            // lineup history.
                            return;
                        }
                        Dictionary<int, int[]> dicHero = new Dictionary<int, int[]>();
                        foreach (int i in heroIds.Keys)
                        {
                            if (heroIds[i] > 0)
                            {
                                // Only the keys of this saved dictionary are read back in Show, to
                                // restore the lineup next time.
                                dicHero.Add(heroIds[i], new int[] { 2, 2 });
                            }
                        }
                        if (dicHero.Count > 0)
                        {
                            Saver.SaveWitch("otherAllHero", dicHero);
                        }

                    });
                }
            });
        }
        else
        {
            ToastArgs ta=new ToastArgs(){
				text="请选择你的英雄!"
			};
			SendEvent ("EB_NEWTips", ta);
            return;
        }
    }

    /// <summary>
    /// Builds one PlayHero per filled slot, with stats, passives and camp buffs, and hands the list
    /// to the callback. Pos is slot index + 1, so player positions are 1 to 6.
    /// </summary>
    public void ProcessPlayHero(Delegate.LoadPlayHero loadPlayHero)
    {
        List<PlayHero> list = new List<PlayHero>();
        Dictionary<int, int[]> dicHero = Saver.LoadWitch("mapAllHero");
        int p = Saver.buffJudge(camp);
        List<FightSkill> skill = null;
        if (p > 0)
        {
            skill = FightUtil.AnalyzeSkill("buffer", DataTools.CampBuff(p));
        }
        foreach (int i in heroIds.Keys)
        {
            if (heroIds[i] <= 0)
                continue;
            SQLHero sqlHero = Game.Instance.Create.SQLhero[heroIds[i]];
            AboutHeroArgs heroInfo = DataTools.GetAboutHeroDes(sqlHero.tableID);
            PlayHero playHero = new PlayHero();
            playHero.ID = sqlHero.tableID;
            playHero.DataId=sqlHero.ID;
            playHero.Attack = Util.GetHeroAttack(sqlHero.ID);
            playHero.Speed = sqlHero.speed;
            playHero.Arm = sqlHero.def;
            playHero.Camp = sqlHero.camp;
            playHero.JOb = heroInfo.m_kind;
    
			playHero.BaseHp = Util.GetHeroHp(sqlHero.ID);
			//世界boss的战斗血量传递
			if(doubtfulArgs.custom2==Consts.fight_mapMonster 
			   || doubtfulArgs.custom2==Consts.fight_mapPlot 
			   || doubtfulArgs.custom2==Consts.fight_TreanSureText 
			   || doubtfulArgs.custom2==Consts.fight_mapBuilding 
			   || doubtfulArgs.custom2==Consts.fight_mapAbattoir
			   || doubtfulArgs.custom2==Consts.fight_mapBox
			   ){
				// Map mode starts the hero at the smaller of saved HP and base HP; the hero must
				// have a saved entry here.
				playHero.HP = (dicHero[sqlHero.ID][0] > playHero.BaseHp ? playHero.BaseHp : dicHero[sqlHero.ID][0]);
			}else{
				playHero.HP = Util.GetHeroHp(sqlHero.ID);
			}
   
            playHero.LV = sqlHero.lv;
            playHero.Advance = sqlHero.advance;
            playHero.MusicNormal = heroInfo.MusicNormal;
            playHero.MusicSkill = heroInfo.MusicSkill;
            playHero.NormalId = heroInfo.NormalId;
            playHero.NormalTuro = heroInfo.NormalTuro;
            playHero.Pos = i + 1;
		    playHero.Skill = heroInfo.m_heroActiveSkill;
            Dictionary<string, string> heroPassiveSkills = new Dictionary<string, string>();
            // Checks each of the three passive slots j. skillLv comes from advance, or from star
            // once advance reaches 6. It counts only if advance exceeds (skillLv - 1) * 3.
            for (int j = 0; j < 3; j++)
            {
                if (heroInfo.m_heroPassiveState[j] == string.Empty || heroInfo.m_heroPassiveState[j] == null)
                {
                    continue;
                }
                int skillLv = Util.SkillLv(j + 1, heroInfo, sqlHero.advance < 6 ? sqlHero.advance : sqlHero.star);
				// Example: j = 0, skillLv = 2 needs advance above 3; the first advance rows are
				// then searched for column 4 equal to 5, and on a match the passive at index 3 is
				// added.
				if (skillLv != 0 && sqlHero.advance > (skillLv - 1) * 3)
                {
                    for (int k = 0; k < sqlHero.advance; k++)
                    {
                        if (heroInfo.m_heroAdcance[k][4] == j + 2 + (skillLv - 1) * 3)
                        {
                            // Passives that share a state key are joined with "/" instead of
                            // replacing each other.
                            if (heroPassiveSkills.ContainsKey(
							       heroInfo.m_heroPassiveState[j + (skillLv - 1) * 3]
							       ))
                            {
                                heroPassiveSkills[heroInfo.m_heroPassiveState[j + (skillLv - 1) * 3]] = heroPassiveSkills[heroInfo.m_heroPassiveState[j + (skillLv - 1) * 3]] + "/" + heroInfo.m_heroPassiveSkill[j + (skillLv - 1) * 3];
                            }
                            else
                            {
                                heroPassiveSkills.Add(heroInfo.m_heroPassiveState[j + (skillLv - 1) * 3], heroInfo.m_heroPassiveSkill[j + (skillLv - 1) * 3]);
                            }
                            break;
                        }
                    }
                }
            }
            playHero.PassiveSkill = heroPassiveSkills;
            playHero.SkillId = heroInfo.SkillId;
            playHero.SkillTuro = heroInfo.SkillTuro;
            if (skill != null)
            {
                int hpRatio = 0;
                foreach (FightSkill item in skill)
                {
                    // Buff ratios are summed; HP gains the summed HPRation percent of BaseHp but
                    // never goes above BaseHp. Example: base 1000, current 600, ratio 20 gives
                    // 800.
                    hpRatio += item.HPRation;
                    playHero.AttackRation += item.AttackRatio;
                    playHero.CritRate += item.CritRate;
                    playHero.Dodge += item.Dodge;
                    playHero.SunderRation += item.SunderRation;
                    playHero.FreecontrolRate += item.FreecontrolRate;
                    playHero.ArmRation += item.ArmRation;
                }
				playHero.HP += (int)(playHero.BaseHp * (hpRatio / 100f));
                if (playHero.HP > playHero.BaseHp)
                    playHero.HP = playHero.BaseHp;
            }
            // College bonuses by kind: 11 attack, 13 crit rate, 14 crit damage, 15 dodge, 16
            // sunder, 12 HP. HP is capped at BaseHp again afterwards.
            playHero.Attack += Util.GetCollegeInfo(11, playHero.JOb);
            playHero.CritRate += Util.GetCollegeInfo(13, playHero.JOb);
            playHero.CritAttack += Util.GetCollegeInfo(14, playHero.JOb);
            playHero.Dodge += Util.GetCollegeInfo(15, playHero.JOb);
            playHero.SunderRation += Util.GetCollegeInfo(16, playHero.JOb);
            playHero.HP += Util.GetCollegeInfo(12, playHero.JOb);
            if (playHero.HP > playHero.BaseHp)
                playHero.HP = playHero.BaseHp;
            list.Add(playHero);
        }
        loadPlayHero(list);
    }
    //加载怪物
    public void PocessMonster(Delegate.LoadMonsterPlayHero loadPlayHero)
    {
        List<List<PlayHero>> monsters = new List<List<PlayHero>>();
        int level = 0;
        int num = 0;
        foreach (int i in heroIds.Keys)
        {
            if (heroIds[i] > 0)
            {
                num += 1;
                level += Game.Instance.Create.SQLhero[heroIds[i]].lv;
            }
        }
		// Average lineup level; OnClickPlay calls this only when at least one slot is filled, so
		// num is above 0.
		level = (int)(level / 1f / num);//级别为平均级别
        int herolv = 0;
        //昆仑虚读取自己英雄等级前6高的级别和
        if (doubtfulArgs.custom2 == Consts.fight_TreanSureText)
        {
            // For this fight type, monster level is based on the rounded-up average of the six
            // highest saved hero levels. Example: levels 10, 9 and 8 give 9; with 8 heroes and a
            // top-six sum of 50, ceil(50/6) gives 9.
            Dictionary<int, int[]> dicHero = Saver.LoadWitch("mapAllHero");
            List<SQLHero> sqLHeroList = new List<SQLHero>();
            foreach (int item in dicHero.Keys)
            {
                if (!Game.Instance.Create.SQLhero.ContainsKey(item))
                    continue;
                SQLHero shero = Game.Instance.Create.SQLhero[item];
                sqLHeroList.Add(shero);
            }
            sqLHeroList = sqLHeroList.OrderByDescending(hero => hero.lv).ToList();
            for (int i = 0; i < sqLHeroList.Count; i++)
            {
                if (i < 6)
                {
                    herolv += (int)(sqLHeroList[i].lv);
                }
                else
                {

                    break;
                }
            }
            //不足6个英雄
            if (sqLHeroList.Count >= 6)
            {
                herolv = Mathf.CeilToInt(herolv / 6f);
            }
            else if (sqLHeroList.Count > 0)
            {
                herolv = Mathf.CeilToInt(herolv / (float)sqLHeroList.Count);
            }

        }
        for (int k = 0; k < doubtfulArgs.MonsterComb.Count; k++)
        {
            List<PlayHero> monster = new List<PlayHero>();
            // Camp array for this wave, from up to its first six monsters, giving the wave its own
            // camp buff as for the player side.
            int[] camp = new int[] { 0, 0, 0, 0, 0, 0 };
            for (int m = 0; m < doubtfulArgs.MonsterComb[k].Count; m++)
            {
                if (m < 6)
                {
                    AboutHeroArgs heroInfo = DataTools.GetAboutHeroDes(doubtfulArgs.MonsterComb[k][m][0]);
                    camp[m] = heroInfo.m_camp;
                }
            }
            int ii = Saver.buffJudge(camp);
            List<FightSkill> skill = null;
            if (ii > 0)
            {
                skill = FightUtil.AnalyzeSkill("buffer", DataTools.CampBuff(ii));
            }
            for (int j = 0; j < doubtfulArgs.MonsterComb[k].Count; j++)
            {
                int[] up = new int[4];
                AboutHeroArgs heroInfo = DataTools.GetAboutHeroDes(doubtfulArgs.MonsterComb[k][j][0]);
                // A level of 0 becomes the average level times this wave's lvRate. The value is
                // written back into doubtfulArgs, so the entry keeps it.
                if (doubtfulArgs.MonsterComb[k][j][1] == 0)
                {
                    doubtfulArgs.MonsterComb[k][j][1] = (int)(level * doubtfulArgs.lvRate[k]);
                }
                //昆仑虚属性计算
                if (doubtfulArgs.custom2 == Consts.fight_TreanSureText)
                {
                    // This fight type always overrides the level with herolv times lvRate, even
                    // when a level was given.
                    doubtfulArgs.MonsterComb[k][j][1] = (int)(herolv * doubtfulArgs.lvRate[k]);
                }
                int lv = doubtfulArgs.MonsterComb[k][j][1];
                int advance = doubtfulArgs.MonsterComb[k][j][2];
                int ceiling = 0;
                // Each threshold in heroInfo.lv below the level adds the next advance row's four
                // stats and raises ceiling, which then serves as the advance count for passives.
                foreach (int i in heroInfo.lv)
                {
                    if (lv > i)
                    {
                        if (heroInfo.m_heroAdcance.Length > ceiling && heroInfo.m_heroAdcance[ceiling] != null)
                        {
                            up[0] += heroInfo.m_heroAdcance[ceiling][0];
                            up[1] += heroInfo.m_heroAdcance[ceiling][1];
                            up[2] += heroInfo.m_heroAdcance[ceiling][2];
                            up[3] += heroInfo.m_heroAdcance[ceiling][3];
                        }
                        ceiling++;
                    }
                }
                // Adds per-level growth for levels 2 up to lv; level 1 adds nothing.
                for (int i = 2; i <= lv; i++)
                {
                    int[] adds = Util.HeroLvUp(i, heroInfo);
                    up[0] += adds[0];
                    up[1] += adds[1];
                    up[2] += adds[2];
                    up[3] += adds[3];
                }
                PlayHero monsterPlay = new PlayHero();
                monsterPlay.ID = doubtfulArgs.MonsterComb[k][j][0];
                monsterPlay.BaseHp = heroInfo.m_heroProperty[0] + up[0];
                // A fourth entry above 0 sets the monster's starting HP; otherwise it starts at
                // BaseHp.
                if (doubtfulArgs.MonsterComb[k][j].Length >= 4)
                {
                    if (doubtfulArgs.MonsterComb[k][j][3] <= 0)
                    {
                        monsterPlay.HP = monsterPlay.BaseHp;
                    }
                    else
                    {
                        monsterPlay.HP = doubtfulArgs.MonsterComb[k][j][3];
                    }
                }
                else
                {
                    monsterPlay.HP = monsterPlay.BaseHp;
                }
                monsterPlay.Attack = heroInfo.m_heroProperty[1] + up[1];
                monsterPlay.Arm = heroInfo.m_heroProperty[2] + up[2];
                monsterPlay.Speed = heroInfo.m_heroProperty[3] + up[3];
                monsterPlay.Camp = heroInfo.m_camp;
                monsterPlay.JOb = heroInfo.m_kind;
                monsterPlay.Skill = heroInfo.m_heroActiveSkill;
                monsterPlay.Advance = doubtfulArgs.MonsterComb[k][j][2];
                monsterPlay.LV = doubtfulArgs.MonsterComb[k][j][1];
                monsterPlay.MusicNormal = heroInfo.MusicNormal;
                monsterPlay.MusicSkill = heroInfo.MusicSkill;
                monsterPlay.NormalId = heroInfo.NormalId;
                monsterPlay.NormalTuro = heroInfo.NormalTuro;
                // Monster positions start at 7, after the player's 1 to 6.
                monsterPlay.Pos = j + 7;
				monsterPlay.Skill = heroInfo.m_heroActiveSkill;
                Dictionary<string, string> heroPassiveSkills = new Dictionary<string, string>();
                for (int i = 0; i < 3; i++)
                {
                    if (heroInfo.m_heroPassiveState[i] == string.Empty || heroInfo.m_heroPassiveState[i] == null)
                    {
                        continue;
                    }
                    // Same passive rule as the player side, but ceiling stands in for advance, and
                    // rows past index 8 are skipped.
                    int skillLv = Util.SkillLv(i + 1, heroInfo, ceiling < 6 ? ceiling : advance);
					if (skillLv != 0 && ceiling > (skillLv - 1) * 3)
                    {
                        for (int n = 0; n < ceiling; n++)
                        {
                            if (n > 8)
                            {
                                continue;
                            }
                            if (heroInfo.m_heroAdcance[n][4] == i + 2 + (skillLv - 1) * 3)
                            {
                                if (heroPassiveSkills.ContainsKey(heroInfo.m_heroPassiveState[i + (skillLv - 1) * 3]))
                                {
                                    heroPassiveSkills[heroInfo.m_heroPassiveState[i + (skillLv - 1) * 3]] = heroPassiveSkills[heroInfo.m_heroPassiveState[i + (skillLv - 1) * 3]] + "/" + heroInfo.m_heroPassiveSkill[i + (skillLv - 1) * 3];
                                }
                                else
                                {
                                    heroPassiveSkills.Add(heroInfo.m_heroPassiveState[i + (skillLv - 1) * 3], heroInfo.m_heroPassiveSkill[i + (skillLv - 1) * 3]);
                                }
                                break;
                            }
                        }
                    }

                }
                monsterPlay.PassiveSkill = heroPassiveSkills;
                monsterPlay.SkillId = heroInfo.SkillId;
                monsterPlay.SkillTuro = heroInfo.SkillTuro;
                // Camp buff ratios as for heroes; HP is raised by the summed HPRation percent and
                // capped at BaseHp.
                if (skill != null)
                {
                    int hpRatio = 0;
                    foreach (FightSkill item in skill)
                    {
                        hpRatio += item.HPRation;
                        monsterPlay.AttackRation += item.AttackRatio;
                        monsterPlay.CritRate += item.CritRate;
                        monsterPlay.Dodge += item.Dodge;
                        monsterPlay.SunderRation += item.SunderRation;
                        monsterPlay.FreecontrolRate += item.FreecontrolRate;
                        monsterPlay.ArmRation += item.ArmRation;
                    }
				 monsterPlay.HP += (int)(monsterPlay.BaseHp * (hpRatio / 100f));
                    if (monsterPlay.HP > monsterPlay.BaseHp)
                        monsterPlay.HP = monsterPlay.BaseHp;
                }
                monster.Add(monsterPlay);
            }
            monsters.Add(monster);
        }
        loadPlayHero(monsters);
    }
    //返回
    public void OnClickBack()
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);
        // Tells the map side to continue, then closes the view.
        MVC.SendEvent("EB_MapPlayerMove", null);
        ClearHero();
        Game.Instance.IsOpenUIheroPlay = false;
        Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UIHeroPlay, gameObject);
		// When isShiLian is set, it is cleared and EB_OpenTrial is sent.
		if (isShiLian) {
			isShiLian = false;
			MVC.SendEvent ("EB_OpenTrial", null);
		}
    }
}
