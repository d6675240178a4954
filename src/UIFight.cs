/*
 * Simulates a whole turn-based battle up front and then replays it on screen as a timed animation.
 * Start spawns the first wave and calls StartFight, which steps through rounds, calling each
 * hero's StartRound, AttackEnemy and ClearData and queuing the returned FightRound events into
 * rounds, one inner list per playback step; when a wave is wiped out, LoadFightHero spawns the
 * next one from FightUtil.MonsterHeros. StartPlayFight then drains rounds, dispatching on each
 * event's type to place heroes in heroPos slots and play attacks, hit numbers and buff animations.
 * When playback ends or the player skips, EB_SkipFight reaches HandleEvent, which writes hero and
 * monster HP to Saver and DataTools and sends EB_CombatResults with the survivors and experience.
 * Because _Win is settled before playback starts, skipping gives the same result as watching.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class UIFight : View
{
    /// <summary>
    /// Battle slots indexed by hero Pos minus one: Pos 1 to 6 is the player's side and Pos 7 and up
    /// the monsters', so a hero at Pos 9 sits in heroPos[8].
    /// </summary>
    public Transform[] heroPos;
    /// <summary>
    /// Parent for the projectile effects and floating damage numbers spawned during playback.
    /// </summary>
    public GameObject AllDesc;
    /// <summary>
    /// Round counter label; StartFight sets it to 1 and type 25 events update it during playback.
    /// </summary>
    public Text round;
    public Image leftIcon;
    public GameObject leftObj;
    public GameObject rightObj;
    public Image rightIcon;
    public Text speed;
    public Button speedBtn;
    public Button jumpOverBtn;
    /// <summary>
    /// Hidden in Start and restarted by PlayJuqiEffcet.
    /// </summary>
    public GameObject juqiObj;
    /// <summary>
    /// Set by a skip or by StopFight; StartPlayFight checks it before each step and stops replaying
    /// once it is true.
    /// </summary>
    private bool _SkipFight = false;
    /// <summary>
    /// Heroes whose death event has played, waiting to be destroyed one per playback step.
    /// </summary>
    private List<FightHero> deathHero = new List<FightHero>();
    /// <summary>
    /// Every live hero of both sides in the simulation; fallen heroes are removed as they die and
    /// StartFight re-sorts the list by speed each round.
    /// </summary>
    private List<FightHero> fightHeroes = new List<FightHero>();
    /// <summary>
    /// The precomputed battle script: each inner list is one playback step, replayed in order by
    /// StartPlayFight.
    /// </summary>
    private List<List<FightRound>> rounds = new List<List<FightRound>>();
    /// <summary>
    /// Outcome of the simulation: 1 when the player's side is wiped out (also the starting value),
    /// 2 when the last wave is defeated, 0 while undecided or right after a new wave was loaded.
    /// </summary>
    private int _Win = 1;
    /// <summary>
    /// Number of monster waves in FightUtil.MonsterHeros when Start runs, taken before
    /// LoadMonsterHero starts removing them.
    /// </summary>
    private int monsternum;
    public Image allBg;
    /// <summary>
    /// True once the results have been handed out; Start resets it to false.
    /// </summary>
    public bool FightOk = false;
    /// <summary>
    /// Registers with MVC in Awake and unregisters in OnDestroy, so the view takes part in event
    /// dispatch for as long as this object exists.
    /// </summary>
    void Awake ()
    {
           MVC.RegisterView (this);
    }
    public override string Name
    {
        get
        {
            return "V_UIFight";
        }
    }
    /// <summary>
    /// HandleEvent only acts on EB_SkipFight, which this view sends itself from OnClickJumpOver and
    /// at the end of StartPlayFight.
    /// </summary>
    public override void RegisterEvents ()
    {
        AttentionEvents.Add("EB_SkipFight");
    }
    public override void UnRegisterEvents ()
    {
        AttentionEvents.Remove("EB_SkipFight");
    }
    void OnDestroy ()
    {
        MVC.UnRegisterView (this);
    }
    int LoadHeoNum = 0;//第几波怪
    /// <summary>
    /// Experience reward, summed in LoadMonsterHero as each wave is spawned rather than as monsters
    /// die, so every wave that loads counts in full.
    /// </summary>
    int RawordExp = 0;
    public override void HandleEvent (string eventName, object data)
    {
        switch (eventName)
        {
            case "EB_SkipFight":
                {
                    // Both the skip button and the end of playback send EB_SkipFight; this guard
                    // makes the second one a no-op so results are saved and sent once.
                    if(FightOk)
                    {
                        return;
                    }
                    FightOk = true;
                    // Drops any 2x speed from OnClickSpeed so whatever follows the fight runs at
                    // normal time; the saved FightTimeScale preference is left untouched.
                    Time.timeScale = 1;


                    StopCoroutine(StartPlayFight());
                    // Sets _SkipFight so the replay stops at its next step check, and halts buff
                    // animations on heroes still standing in the slots.
                    StopFight();
                    // _Win is already final because StartFight simulated the whole battle before
                    // playback, so only a cleared last wave (2) maps to custom 1; a loss, or a
                    // fight that reached the round cap with _Win at 0, gives 2.
                    if (_Win == 2)
                    {

                        DataTools.custom = 1;
                    }
                    else
                    {
                        DataTools.custom = 2;
                    }
                    // Builds the survivor list: player-side heroes (Pos below 7) above 0 HP, at
                    // most 7 and without duplicates. Each survivor's current HP goes into slot 0
                    // of its saved mapAllHero entry, and any other hero in fightHeroes whose
                    // DataId is in the saved party is written as 0.
                    List<FightHero> getHeros = new List<FightHero>();
                    Dictionary<int, int[]>  _mapAllHero = Saver.LoadWitch("mapAllHero");
                    foreach (var item in fightHeroes)
                    {
                        if(item.Pos<7&&item.CurHp>0&& getHeros.Count<7 && !getHeros.Contains(item))
                        {
                            getHeros.Add(item);
                            if(_mapAllHero!=null&&_mapAllHero.ContainsKey(item.PlayHero.DataId))
                            {
                                _mapAllHero[item.PlayHero.DataId][0] = item.CurHp;
                            }
                        }
                        else
                        {
                            if (_mapAllHero != null && _mapAllHero.ContainsKey(item.PlayHero.DataId))
                            {
                                _mapAllHero[item.PlayHero.DataId][0] = 0;
                            }
                        }
                    }
                    
                    

                 
                    // Nothing is saved when no map party has been stored yet (a fight off the map).
                    if (_mapAllHero != null)
                    {
                        Saver.SaveWitch("mapAllHero", _mapAllHero);
                    }
                    // Replaced on every result, so it holds only this fight's surviving monsters
                    // keyed by slot from 0: a monster at Pos 9 with 120 HP becomes entry 2 with
                    // value 120.
                    DataTools.monsterHP = new Dictionary<int, int>();
                    foreach (var item in fightHeroes)
                    {
                        if(item.Pos>=7 && item.CurHp>0)
                        DataTools.monsterHP.Add(item.Pos - 7, item.CurHp);

                    }
                    // Hands the experience total and the survivor list to listeners of
                    // EB_CombatResults.
                    FightResultOk FightResultOk = new FightResultOk();
                    FightResultOk.exp = RawordExp;
                    FightResultOk.heroes = getHeros;
                    SendEvent("EB_CombatResults", FightResultOk);
                      
                    break;
                }
            default: break;
        }
    }
    /// <summary>
    /// Requires LoadFightHero to have filled fightHeroes first. Runs up to 15 rounds, or 5000 in
    /// the fight_mapAbattoir mode; each round queues a round-number step (type 25), every hero's
    /// StartRound events, each action in speed order followed by a death step, and finally every
    /// hero's ClearData events. It stops early once a side is wiped with no wave left, then starts
    /// the replay coroutine.
    /// </summary>
    public void StartFight ()
    {
        round.text = "1";
        int num = 15;
        if(DataTools.custom2==Consts.fight_mapAbattoir)
        {
            num = 5000;
        }
        // If the cap is reached with both sides alive, _Win is left at 0 and HandleEvent treats
        // the fight as not won.
        for (int i = 1; i <= num; i++)
        {
            List<FightRound> _rounds = new List<FightRound>();
            FightRound fr = new FightRound();
            fr.type = 25;
            fr.Round = i;
            _rounds.Add(fr);
            rounds.Add(_rounds);
            _rounds = new List<FightRound>();
            //英雄回合开始

            foreach (var hero in fightHeroes)
            {
                _rounds.AddRange(hero.StartRound());
            }
            rounds.Add(_rounds);
            // 按速度排序  然后 英雄开始攻击
            fightHeroes = fightHeroes.OrderByDescending(hero => hero.CurSpeed).ToList();

            int  _attackIndex=0;
            Dictionary<int, List<FightRound>> AllMyRound = new Dictionary<int, List<FightRound>>();
            // Each pass lets the first hero in speed order whose Attack flag is still false act;
            // the loop ends when no such hero is found or a side is decided.
            while (fightHeroes.Count > 0)
            {
                FightHero fgTemp = null;
                foreach (var hero in fightHeroes)
                {

                    if (hero.Attack == false)
                    {
                        fgTemp = hero;
                        break;
                    }
                }
                if (fgTemp == null)
                {
                    break;
                }
                _attackIndex++;
                // AttackEnemy receives the full list of both sides and its returned events become
                // their own playback step.
                rounds.Add(fgTemp.AttackEnemy(fightHeroes, i));

                // After every action, living heroes are counted per side and fallen ones
                // collected; the list can't be changed inside this foreach, so removal happens in
                // the loop below.
                int myNum = 0;
                int enemyNum = 0;
                List<FightHero> dieHeros = new List<FightHero>();
                foreach (var item in fightHeroes)
                {
                    if (item.CurHp <= 0)
                    {
                        dieHeros.Add(item);
                        if (item.Pos < 7)
                        {

                            // A fallen player hero's saved HP is zeroed and stored at once, during
                            // the simulation and before any of it is shown.
                            Dictionary<int, int[]> _mapAllHero = Saver.LoadWitch("mapAllHero");
                            if (_mapAllHero != null&& _mapAllHero.ContainsKey(item.PlayHero.DataId))
                            {
                                _mapAllHero[item.PlayHero.DataId][0] = 0;
                                Saver.SaveWitch("mapAllHero", _mapAllHero);
                            }
                      
                        }
                    }
                    else if (item.Pos < 7)
                    {
                        myNum++;
                    }
                    else
                    {
                        enemyNum++;
                    }
                }
                _rounds = new List<FightRound>();
                foreach (var item in dieHeros)
                {
                    fightHeroes.Remove(item);
                    // Type 2 death events are grouped into one step that plays right after the
                    // action that caused them.
                    FightRound roundDie = new FightRound();
                    roundDie.hero = item;

                    roundDie.type = 2;

                    _rounds.Add(roundDie);
                }
                rounds.Add(_rounds);
                // Checked before the enemy count, so if both sides fall on the same action the
                // fight counts as lost.
                if (myNum == 0)
                {
                    _Win = 1;
                    break;


                }
                if (enemyNum == 0)
                {
                    // Waves remain: spawn only the next monsters and end this round's actions, so
                    // the new wave first acts in the next round after ClearData has run.
                    if (FightUtil.MonsterHeros.Count > 0)
                    {
                        if (DataTools.custom2 == Consts.fight_mapAbattoir)
                        {
                            Debug.Log("角斗场胜利波次：：：：" + FightUtil.ArenaNum);
                            // In the arena mode each cleared wave increments FightUtil.ArenaNum.
                            FightUtil.ArenaNum++;
                        }

                        LoadFightHero(true);
                        _Win = 0;
                        break;
                    }
                    else
                    {


                        // Last wave cleared: victory.
                        _Win = 2;
                        break;
                    }

                }
                else
                {
                    _Win = 0;
                }
            }
            // Only a decided fight stops the round loop; _Win 0 after a freshly loaded wave
            // carries on into the next round.
            if (_Win == 1 || _Win == 2)
            {
                break;
            }
            // End-of-round events from each hero's ClearData form the round's final step.
            _rounds = new List<FightRound>();
            
            foreach (var item in fightHeroes)
            {
                _rounds.AddRange(item.ClearData());
            }
            rounds.Add(_rounds);
           

        }
        StartCoroutine(StartPlayFight());
    }
    /// <summary>
    /// Queues a spawn step (type 1) listing the new heroes and bumps the wave counter. The first
    /// call, with Next false, spawns the player's heroes plus the first wave and always adds a wave
    /// banner (type 26) numbered 0; calls with Next true spawn only the next wave and add a banner
    /// with the wave count only when monsternum is above 1. Heroes join fightHeroes immediately but
    /// move into their slots only when playback reaches the spawn step.
    /// </summary>
    public void LoadFightHero(bool Next = false)
    {
        LoadHeoNum += 1;
        List<FightRound> _rounds = new List<FightRound>();
        FightRound fr = new FightRound();
        fr.type = 1;
        fr.loadHero = new List<FightHero>();
        if(!Next)
        {
            fr.loadHero.AddRange(LoadMyHero());
        }
       
        fr.loadHero.AddRange(LoadMonsterHero());
        _rounds.Add(fr);
        if (LoadHeoNum <= 1)
        {
            FightRound fr1 = new FightRound();
            fr1.type = 26;
            fr1.LoadHeoNum = 0;
            _rounds.Add(fr1);
        }
        else
        {

            if(monsternum>1)
            {


                FightRound fr2 = new FightRound();
                fr2.type = 26;
                fr2.LoadHeoNum = LoadHeoNum;
                _rounds.Add(fr2);
            }


        }
        rounds.Add(_rounds);
       
    }
    /// <summary>
    /// Spawns a UIFightHero prefab per entry of FightUtil.MyHeros, initialises it and adds it to
    /// fightHeroes. The first six heroes' Camp values fill a six-slot array, zero where heroes are
    /// missing, which Saver.buffJudge turns into the left camp bonus id used for the left icon
    /// sprite and its tooltip button.
    /// </summary>
    private List<FightHero> LoadMyHero ()
    {

        List<FightHero> _heros = new List<FightHero>();
        int[] mycamp = new int[6];
        if (FightUtil.MyHeros != null && FightUtil.MyHeros.Count > 0)
        {
            int num = 0;
            foreach (var hero in FightUtil.MyHeros)
            {
                GameObject go = PrefabsKey.Load(PrefabsKey.UIFightHero);
                FightHero fh = go.GetComponent<FightHero>();
                fh.InitLoad(hero);
                fightHeroes.Add(fh);

                _heros.Add(fh);
                // Activated here because the spawn step in playback only reparents the object.
                if (!go.activeSelf)
                    go.SetActive(true);
                if (mycamp.Length > num)
                {
                    mycamp[num] = hero.Camp;
                }
                num++;
            }
        }
        this.leftBfferId = Saver.buffJudge(mycamp);
        this.leftIcon.sprite = Resources.Load<Sprite>("Atals_new/Map/Fighticon/icon_" + this.leftBfferId);
        this.leftIcon.GetComponent<tipTouchBtn>().camp = this.leftBfferId;
        return _heros;
    }
    /// <summary>
    /// Spawns only the first queued wave, FightUtil.MonsterHeros[0], and removes it from the queue
    /// afterwards, so each call takes the next wave and the queue's count tells StartFight whether
    /// waves remain. The right camp icon is set from the wave's Camp values the same way LoadMyHero
    /// sets the left one.
    /// </summary>
    private List<FightHero> LoadMonsterHero ()
    {

        List<FightHero> _heros = new List<FightHero>();
        int[] mycamp = new int[6];

        if (FightUtil.MonsterHeros != null && FightUtil.MonsterHeros.Count > 0)
        {
            List<PlayHero> enemys =  FightUtil.MonsterHeros[0];
        
            int num = 0;
            foreach (var hero in enemys)
            {
                GameObject go = PrefabsKey.Load(PrefabsKey.UIFightHero);
                FightHero fh = go.GetComponent<FightHero>();
                fh.InitLoad(hero);
                fightHeroes.Add(fh);
                HeroExperienceInfo eInfo = null;
                // Experience is read from HeroExperienceInfo by level, clamped: level 250 uses
                // entry 200, level 0 uses entry 1, level 37 uses entry 37.
                if (hero.LV > 200)
                {
                    eInfo = Singleton<Game>.Instance.StaticData.HeroExperienceInfo[200];
                }
                else if(hero.LV==0)
                {
                    eInfo = Singleton<Game>.Instance.StaticData.HeroExperienceInfo[1];
                }
                else
                {
                    eInfo = Singleton<Game>.Instance.StaticData.HeroExperienceInfo[hero.LV];
                }
                    RawordExp += eInfo.exp;
                _heros.Add(fh);
                if (!go.activeSelf)
                    go.SetActive(true);
                if (mycamp.Length > num)
                {
                    mycamp[num] = hero.Camp;
                }
                num++;
            }
            FightUtil.MonsterHeros.Remove(enemys);
        }
      
  

   
        this.rightBuuferId = Saver.buffJudge(mycamp);
        this.rightIcon.sprite = Resources.Load<Sprite>("Atals_new/Map/Fighticon/icon_" + this.rightBuuferId);
        this.rightIcon.GetComponent<tipTouchBtn>().camp = this.rightBuuferId;
        return _heros;
    }

    private int leftBfferId = 0;
    private int rightBuuferId = 0;
    /// <summary>
    /// Toggles Time.timeScale between 1 and 2, which also scales the WaitForSeconds pauses in
    /// StartPlayFight and the DOTween animations, and stores the choice in FightTimeScale for Start
    /// to restore.
    /// </summary>
    public void OnClickSpeed()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // The VIP table is read at VipLv plus one, so VIP level 0 reads entry 1; the toggle works
        // if that entry allows DoubleSpeed or OfficeLv is at least 15, otherwise a tip is shown.
        if (Singleton<Game>.Instance.StaticData.VipInfo[(PlayerPrefs.GetInt("VipLv", 0) + 1)].DoubleSpeed != 1 && PlayerPrefs.GetInt("OfficeLv", 1) < 15)
        {
            TipsArgs arg = new TipsArgs()
            {
                describe = new string[1] { "需要城堡等级达到15或者VIP2" },
            };
            SendEvent("EB_Tips", arg);
            return;
        }
        if (Time.timeScale <= 1)
        {
            Time.timeScale = 2;
            speed.text = "2倍速度";
            PlayerPrefs.SetFloat("FightTimeScale", Time.timeScale);
        }
        else
        {
            Time.timeScale = 1;
            speed.text = "1倍速度";
            PlayerPrefs.SetFloat("FightTimeScale", Time.timeScale);
        }
    }
    /// <summary>
    /// Ends playback early if the VIP entry allows SkipTheBattle or OfficeLv is at least 25; the
    /// results come from the already finished simulation through HandleEvent.
    /// </summary>
    public void OnClickJumpOver()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        if (Singleton<Game>.Instance.StaticData.VipInfo[(PlayerPrefs.GetInt("VipLv", 0) + 1)].SkipTheBattle != 1 && PlayerPrefs.GetInt("OfficeLv", 1) < 25)
        {
            ToastArgs arg = new ToastArgs()
            {
                text = "需要城堡等级达到25或者VIP4"
            };
            SendEvent("EB_NEWTips", arg);
            return;
        }
        rightObj.transform.GetComponent<Image>().material = null;
        // Stops the replay at its next step check; EB_SkipFight then delivers the results.
        _SkipFight = true;
        SendEvent("EB_SkipFight", null);

    }

    /// <summary>
    /// Stops buff animations on the first child of every slot, which is where spawn steps place
    /// each hero; empty slots and children without FightHero are passed over.
    /// </summary>
    public void StopFight ()
    {
        _SkipFight = true;
        for (int i = 0; i < heroPos.Length; i++)
        {
            if (heroPos[i].childCount > 0)
            {
                GameObject tmpHero = heroPos[i].GetChild(0).gameObject;
                if (tmpHero != null)
                {
                    FightHero item = tmpHero.GetComponent<FightHero>();
                    if (item != null)
                    {
                        item.bufferAnim.StopAll();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Replays rounds front to back, one inner list per step, waiting 1 s of scaled time after each
    /// non-empty step; empty steps pass with no wait. Some event types add their own pauses inside
    /// a step.
    /// </summary>
    IEnumerator StartPlayFight ()
    {
        while (rounds.Count > 0)
        {
         

            if (_SkipFight)
            {
                break;
            }
            // At most one dead hero is destroyed per step, and only on a step after its death
            // event, so its death animation has at least the 1 s step wait before the object goes.
            if (deathHero.Count > 0)
            {
                Destroy(deathHero[0].gameObject);// 死亡的英雄要销毁
                deathHero.RemoveAt(0);
            }
            List<FightRound> rs = rounds[0];
            rounds.RemoveAt(0);
            if (rs.Count <= 0)
            {
            }
            else
            {
                foreach (var round in rs)
                {
                    // Spawn: each new hero is parented to heroPos[Pos-1] and reset to the slot's
                    // origin and unit scale.
                    if (round.loadHero != null && round.loadHero.Count > 0 && round.type == 1)
                    {

                        foreach (var item in round.loadHero)
                        {
                            item.gameObject.transform.SetParent(heroPos[item.Pos - 1]);
                            item.gameObject.transform.localPosition = Vector3.zero;
                            item.gameObject.transform.localScale = Vector3.one;

                        }
                    }
                    else if (round.type == 2)
                    {
                        //死亡
                        round.hero.bufferAnim.StopAll();
                        // Death: buffs stop, death animation 3 plays, and the hero is queued for
                        // destruction on a later step.
                        round.hero.PlaySkeleton(3);
                        deathHero.Add(round.hero);
                    }
                    else if (round.type == 3)
                    {
                        //1吸血
                        round.hero.bufferAnim.PlayBuffAnim(1);
                    }
                    else if (round.type == 4)
                    {
                        //1隐身已取消 
                    }
                    else if (round.type == 5)
                    {
                        //1中毒已取消
                    }
                    else if (round.type == 6)
                    {
                        // Skill attack: the attacker animation depends on side (6 for monsters
                        // above Pos 6, 7 for the player's side); the juqi buff is hidden, energy
                        // updated, then a 0.8 s pause.
                        round.hero.allEffects.PlaySkillAttack(round.Job, round.Pos);

                        round.hero.bufferAnim.StopBuffAnim(fightbuffer.juqi_buff);
                        round.hero.PlayEnergy(round.CurEnergy);
                        if (round.hero.Pos > 6)
                        {
                            round.hero.PlaySkeleton(6);
                        }
                        else
                        {
                            round.hero.PlaySkeleton(7);
                        }
                        yield return new WaitForSeconds(0.8f);
                    }
                    else if (round.type == 7)
                    {
                        round.hero.allEffects.PlayAttack(round.Job, round.Pos);

                        round.hero.PlayEnergy(round.CurEnergy);
                        // Energy of 150 or more shows the juqi buff; the same check follows each
                        // hit below.
                        if (round.CurEnergy >= 150)
                        {
                            round.hero.bufferAnim.PlayBuffAnim(fightbuffer.juqi_buff);
                       
                        }
                        if (round.hero.Pos > 6)
                        {
                            round.hero.PlaySkeleton(1);
                        }
                        else
                        {
                            round.hero.PlaySkeleton(2);
                        }
                        yield return new WaitForSeconds(0.8f);
                    }
                    else if (round.type == 8)
                    {

                        // Hit by a normal attack: sound, a projectile from AttPos to the target, a
                        // 0.2 s pause, then the hit effect, HP and energy bars and a damage number
                        // over the target's slot. When Hp is 0 or below, animation 4 and the
                        // normal_gone effect play as well.
                        Singleton<Game>.Instance.Sound.PlayMusic("Sound/" + round.MusicId);
                        PlayTuroEffct(round, 0);
                        yield return new WaitForSeconds(0.2f);
                        round.hero.allEffects.PlayHitAttack(round.Job);
                        round.hero.PlayHp(round.CurHp);
                        round.hero.PlayEnergy(round.CurEnergy);
                        HpEffct(heroPos[round.hero.Pos - 1].gameObject, round.Hp, round.Crit);
                        if (round.CurEnergy >= 150)
                        {
                            round.hero.bufferAnim.PlayBuffAnim(fightbuffer.juqi_buff);
                     
                        }
                        if (round.hero.Pos < 7)
                        {
                            round.hero.PlaySkeleton(5);
                        }
                        else
                        {
                            round.hero.PlaySkeleton(8);
                        }
                        if (round.Hp > 0)
                        {

                        }
                        else
                        {
                            round.hero.PlaySkeleton(4);
                            round.hero.bufferAnim.PlayBuffAnim(fightbuffer.normal_gone);
                        }
                    }
                    else if (round.type == 9)
                    {
                        // Hit by a skill: same sequence as type 8 but with the skill projectile
                        // and the hit effect for SkillId.
                        Singleton<Game>.Instance.Sound.PlayMusic("Sound/" + round.MusicId);
                        PlayTuroEffct(round, 1);

                        yield return new WaitForSeconds(0.2f);
                        round.hero.allEffects.PlayHitSkillAttack(round.SkillId);
                        round.hero.PlayHp(round.CurHp);
                        round.hero.PlayEnergy(round.CurEnergy);
                        HpEffct(heroPos[round.hero.Pos - 1].gameObject, round.Hp, round.Crit);
                        if (round.CurEnergy >= 150)
                        {
                            round.hero.bufferAnim.PlayBuffAnim(fightbuffer.juqi_buff);
             
                        }
                        if (round.hero.Pos < 7)
                        {
                            round.hero.PlaySkeleton(5);
                        }
                        else
                        {
                            round.hero.PlaySkeleton(8);
                        }
                        if (round.Hp > 0)
                        {

                        }
                        else
                        {
                            round.hero.PlaySkeleton(4);
                            round.hero.bufferAnim.PlayBuffAnim(fightbuffer.normal_gone);
                        }

                    }
                    else if (round.type == 10)
                    {
                        // HP change without any attacker effect or pause; the same Hp rule applies
                        // for animation 4.
                        round.hero.PlayHp(round.CurHp);
                        HpEffct(heroPos[round.hero.Pos - 1].gameObject, round.Hp, round.Crit);
                        if (round.Hp > 0)
                        {

                        }
                        else
                        {
                            round.hero.PlaySkeleton(4);
                            round.hero.bufferAnim.PlayBuffAnim(fightbuffer.normal_gone);
                        }
                    }
                    else if (round.type == 11)
                    {

                        // Types 11 to 24 come in pairs: each odd type starts a buff animation on
                        // the hero and the next even type stops it.
                        round.hero.bufferAnim.PlayBuffAnim(fightbuffer.baodong_show);
                    }
                    else if (round.type == 12)
                    {
                        round.hero.bufferAnim.StopBuffAnim(fightbuffer.baodong_show);
                    }
                    else if (round.type == 13)
                    {
                        round.hero.bufferAnim.PlayBuffAnim(fightbuffer.fanji_buff);
                    }
                    else if (round.type == 14)
                    {
                        round.hero.bufferAnim.StopBuffAnim(fightbuffer.fanji_buff);
                    }
                    else if (round.type == 15)
                    {
                        round.hero.bufferAnim.PlayBuffAnim(fightbuffer.kongju_buff);
                    }
                    else if (round.type == 16)
                    {
                        round.hero.bufferAnim.StopBuffAnim(fightbuffer.kongju_buff);
                    }
                    else if (round.type == 17)
                    {
                        round.hero.bufferAnim.PlayBuffAnim(fightbuffer.juqi_show2);
                    }
                    else if (round.type == 18)
                    {
                        round.hero.bufferAnim.StopBuffAnim(fightbuffer.juqi_show2);
                    }
                    else if (round.type == 19)
                    {
                        round.hero.bufferAnim.PlayBuffAnim(fightbuffer.rangshang_show);
                    }
                    else if (round.type == 20)
                    {
                        round.hero.bufferAnim.StopBuffAnim(fightbuffer.rangshang_show);
                    }
                    else if (round.type == 21)
                    {

                        //带圆圈的免疫眩晕
                        round.hero.bufferAnim.PlayBuffAnim(fightbuffer.mianyi_buff);
                    }
                    else if (round.type == 22)
                    {
                        round.hero.bufferAnim.StopBuffAnim(fightbuffer.mianyi_buff);
                    }
                    else if (round.type == 23)
                    {
                        //dot冒泡


                        round.hero.bufferAnim.PlayBuffAnim(fightbuffer.dot_buff);
                      
                    }
                    else if (round.type == 24)
                    {
                        round.hero.bufferAnim.StopBuffAnim(fightbuffer.dot_buff);
                    }
                    else if (round.type == 25)//显示回合
                    {
                        // The loop variable round shadows the Text field, so this.round is needed
                        // to reach the label.
                        this.round.text = round.Round.ToString();
                    }
                    else if (round.type == 26)
                    {
                        // Wave banner: E_ComBatStart carries the wave number (0 for the opening
                        // wave) and playback pauses 2 s.
                        SendEvent("E_ComBatStart", round.LoadHeoNum);
                        yield return new WaitForSeconds(2);
                    }
                    else if (round.type == 27)
                    {
                        round.hero.bufferAnim.PlayBuffAnim(11);
                
                    }
                    else if (round.type == 28)//增益状态
                    {
                        // Buff state display; UpdRound is passed on as 1 or 0 together with the
                        // state and its MaxRound.
                        if(round.UpdRound)
                        {
                              round.hero.PlayBufferState(round.BuffState,round.MaxRound, 1);
                        }
                        else
                        {
                            round.hero.PlayBufferState(round.BuffState,round.MaxRound, 0);
                        }
                      
                        continue;
                    }
                }
                yield return new WaitForSeconds(1);
            }
        }

        // A skip breaks the loop with steps left, so this send normally happens only after a full
        // replay; FightOk guards HandleEvent either way.
        if (rounds.Count <= 0)
        {

            _SkipFight = true;
            SendEvent("EB_SkipFight", null);
        }
    }


    // Use this for initialization
    void Start ()
    {

        // FightUtil.rand gets a new System.Random each time the view starts.
        FightUtil.rand  = new System.Random();
  
        FightOk = false;
        // Zero offsets stretch the view to fill its parent's rect.
        RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
        rectTransform.offsetMax = Vector2.zero;
        rectTransform.offsetMin = Vector2.zero;

        // Drag threshold scales with screen density: at 480 dpi it is ceil(480 / 24) = 20 pixels,
        // and when Unity reports 0 dpi it becomes 0.
        float pixelDragThreshold = Mathf.Ceil(Screen.dpi / 24);
        UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold = (int)pixelDragThreshold;
        // Background choice: a stored Checkpoint name wins, then the tower mode, then any of the
        // three ship modes; otherwise the sprite set on allBg stays.
        if (Saver.Checkpoint != null)
        {
            allBg.sprite = Resources.Load("Atlas/BG_combat/" + Saver.Checkpoint, typeof(Sprite)) as Sprite;
        }
        else if (DataTools.custom2 == Consts.fight_tower)
        {
            allBg.sprite = Resources.Load("Atlas/BG_combat/a", typeof(Sprite)) as Sprite;
        }
        else if (DataTools.custom2 == Consts.fight_shipGold || DataTools.custom2 == Consts.fight_shipBrave || DataTools.custom2 == Consts.fight_shipHero)
        {
            allBg.sprite = Resources.Load("Atlas/BG_combat/ship", typeof(Sprite)) as Sprite;
        }
        // Restores the speed chosen in OnClickSpeed, defaulting to 1x.
        Time.timeScale = PlayerPrefs.GetFloat("FightTimeScale", 1);
        if (Time.timeScale > 1)
        {
             speed.text = "2倍速度";
        }
        else
        {
            speed.text = "1倍速度";
        }
        // Counted before the first wave is spawned and removed from the list.
        monsternum = FightUtil.MonsterHeros.Count;
        Singleton<Game>.Instance.Sound.FmodPlayBg(1);

      
        SendEvent("E_CloseLeader");
        speedBtn.interactable = true;
        jumpOverBtn.interactable = true;

        // Buttons are greyed when the player fails the VIP or office level check but stay
        // interactable; the click handlers repeat their own check and show a tip.
        if (Singleton<Game>.Instance.StaticData.VipInfo[(PlayerPrefs.GetInt("VipLv", 0) + 1)].DoubleSpeed != 1 && PlayerPrefs.GetInt("OfficeLv", 1) < 15)
        {
            speedBtn.GetComponent<Image>().material = Resources.Load(PrefabsKey.GreyMaterial, typeof(Material)) as Material;
        }
        if (Singleton<Game>.Instance.StaticData.VipInfo[(PlayerPrefs.GetInt("VipLv", 0) + 1)].SkipTheBattle != 1 && PlayerPrefs.GetInt("OfficeLv", 1) < 20)
        {
            jumpOverBtn.GetComponent<Image>().material = Resources.Load(PrefabsKey.GreyMaterial, typeof(Material)) as Material;
        }
        juqiObj.SetActive(false);
        // Moved to first sibling, so siblings after it in the hierarchy render on top of it.
        this.gameObject.transform.SetAsFirstSibling();
        // LoadFightHero must run first, since StartFight simulates only heroes already in
        // fightHeroes; both run through Loom's main-thread queue with a 0.05 argument rather than
        // inside Start.
        Loom.QueueOnMainThread(() =>
        {
            LoadFightHero();
            StartFight();
        }, 0.05f);

    }
    /// <summary>
    /// Flies a projectile from the attacker's slot (AttPos) to the target's slot (Pos) when
    /// SkillTuro is above 0; type above 0 picks the skill prefab, otherwise the normal one, and a
    /// missing prefab shows nothing. The copy goes under AllDesc at the attacker's anchored
    /// position, is rotated by Saver.getAngle toward the target, moved there in 0.25 s and then
    /// destroyed.
    /// </summary>
    public void PlayTuroEffct (FightRound round, int type)
    {
        if (round.SkillTuro > 0)
        {
            GameObject effect;
            if (type > 0)
            {
                effect = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Fight_FX_NEW/turo#skill_" + round.SkillTuro);
            }
            else
            {
                effect = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Fight_FX_NEW/turo#normal_" + round.SkillTuro);
            }
            if (effect != null)
            {
                effect = Instantiate(effect);
                Vector2 Pos = heroPos[round.AttPos - 1].gameObject.GetComponent<RectTransform>().anchoredPosition;
                Vector2 TarPos =     heroPos[round.Pos - 1].gameObject.GetComponent<RectTransform>().anchoredPosition;
                effect.transform.SetParent(AllDesc.transform);
                effect.transform.localScale = Vector3.one;
                effect.transform.localPosition = Pos;
                effect.transform.localEulerAngles = new Vector3(0, 0, Saver.getAngle(Pos, TarPos));
                // Trails are cleared after repositioning so they don't draw a streak from where
                // the copy was instantiated.
                for (int i = 0; i < effect.transform.childCount; i++)
                {
                    if (effect.transform.GetChild(i).GetComponent<TrailRenderer>() != null)
                    {
                        effect.transform.GetChild(i).GetComponent<TrailRenderer>().Clear();
                    }
                }
                effect.transform.DOLocalMove(TarPos, 0.25f).OnComplete(() =>
                {
                    Destroy(effect);
                });
            }

        }
    }

    /// <summary>
    /// Turning the object off first makes the activation happen again even when it was already
    /// active, so effects that start on enable restart.
    /// </summary>
    public void PlayJuqiEffcet (FightRound round)
    {
        juqiObj.SetActive(false);
        juqiObj.SetActive(true);
    }
    /// <summary>
    /// Builds a floating number from digit sprites over obj: non-negative values use the num_dps
    /// sheet with sprite 11 in front, negative values use num_heal with sprite 10, and each digit d
    /// uses sprite d, so -35 becomes heal sprites 10, 3, 5. The horizontal layout and content size
    /// fitter line the images up at their native size.
    /// </summary>
    private void HpEffct (GameObject obj, int DamageNum, bool isCrit)
    {
        GameObject hurt = new GameObject("hurtnum");
        hurt.AddComponent<HorizontalLayoutGroup>();
        hurt.GetComponent<HorizontalLayoutGroup>().childControlHeight = false;
        hurt.GetComponent<HorizontalLayoutGroup>().childControlWidth = false;

        hurt.AddComponent<ContentSizeFitter>();
        hurt.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.MinSize;
        hurt.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        int _type = 0;

        string pic = "";
        if (DamageNum >= 0)
        {
            _type = 11;
            pic = "num_dps";
        }
        else
        {
            _type = 10;
            pic = "num_heal";
        }
        Sprite[] _nums = Resources.LoadAll<Sprite>("Atlas/Fight/" + pic);
        string num = Mathf.Abs(DamageNum).ToString();
     

        // The leading sprite is added once, just before the first digit.
        for (int i = 0; i < num.Length; i++)
        {
            if(i==0)
            {

                GameObject subHurt = new GameObject();
                subHurt.AddComponent<Image>();
                Image subHurtImg = subHurt.GetComponent<Image>();
                subHurtImg.sprite = _nums[_type];
                subHurtImg.SetNativeSize();
                subHurt.transform.SetParent(hurt.transform);
            }
           
            
            
            GameObject subhurt = new GameObject();
            subhurt.AddComponent<Image>();
            Image subhurtImg = subhurt.GetComponent<Image>();
            subhurtImg.sprite = _nums[int.Parse(num.Substring(i, 1))];
            subhurtImg.SetNativeSize();
            subhurt.transform.SetParent(hurt.transform);

        }
        hurt.transform.SetParent(this.AllDesc.transform);
        hurt.transform.localScale = Vector3.one;
        // Placed at the target slot's world position but parented to AllDesc, so it isn't tied to
        // the hero object.
        hurt.transform.position = obj.transform.position;

        Sequence seq = DOTween.Sequence();
        Image[] imgs = hurt.GetComponentsInChildren<Image>();
        // Normal hits move for 2 s and fade out between 0.3 s and 0.6 s; critical hits grow to
        // double size and back over 0.6 s, fade in the same window and are destroyed after 0.6 s.
        if (!isCrit)
        {
            // The number is destroyed when its move finishes, ending its life after 2 s.
            seq.Append(hurt.transform.DOMoveY(hurt.transform.position.y - imgs[0].flexibleHeight * 2, 2).OnComplete(() =>
            {
                Destroy(hurt);
            }));//下移
            for (int i = 0; i < imgs.Length; i++)
            {


                // Fade-out tweens start at 0.3 s on every image, so all sprites of the number
                // vanish together.
                seq.Insert(0, imgs[i].DOColor(new Color(imgs[i].color.r, imgs[i].color.g, imgs[i].color.b, 1f), 0.3f).From());
                seq.Insert(0.3f, imgs[i].DOColor(new Color(imgs[i].color.r, imgs[i].color.g, imgs[i].color.b, 0f), 0.3f));
            }
        }
        else
        {
            seq.Append(hurt.transform.DOMoveY(hurt.transform.position.y - imgs[0].flexibleHeight * 2, 0.6f).OnComplete(() =>
            {
                Destroy(hurt);
            }));//下移
            seq.Insert(0, hurt.transform.DOScale(2, 0.3f));
            for (int i = 0; i < imgs.Length; i++)
            {

                seq.Insert(0, imgs[i].DOColor(new Color(imgs[i].color.r, imgs[i].color.g, imgs[i].color.b, 1f), 0.3f).From());
                seq.Insert(0.3f, imgs[i].DOColor(new Color(imgs[i].color.r, imgs[i].color.g, imgs[i].color.b, 0f), 0.3f));
            }
            seq.Insert(0.3f, hurt.transform.DOScale(1, 0.3f));
        }


    }
    public void OnclickLeftClick()
    {

    }
    public void OnclickRightClick()
    {
    }
}
