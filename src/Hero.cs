/*
 * Drives one combatant on the battle board. Init hooks this object's Spine skeleton events to
 * OnEvent, places the unit, spawns a portrait and a status frame with HP and energy bars, copies
 * stats from a HeroFight record, and starts a coroutine that keeps the frame and effects aligned
 * with the skeleton every frame. Attacks and hits happen in two steps: playAtt and HeroHited store
 * their arguments in fields and start an animation, and OnEvent acts on those fields when the
 * animation's named events fire. Buffs are tracked in three dictionaries keyed by buff name:
 * stateLoop holds remaining and total turns, stateObj holds icons and effectObj holds effects.
 * updateState counts the buffs down once per turn, and Reset and DeleteName empty the collections.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using Spine;
using System.Linq;
using Spine.Unity;

/// <summary>
/// Hero.
/// 战斗英雄类
/// </summary>
public class Hero : HeroDes
{

    #region 私有成员变量
    /// <summary>
    /// 初始位置
    /// </summary>
    private Vector2 InitPos;

    /// <summary>
    /// 镶嵌UI位置
    /// </summary>
    private Transform StatePos;

    /// <summary>
    /// 头像位置
    /// </summary>
    public Transform picPos;

    /// <summary>
    /// 图片
    /// </summary>
    private Image hp;
    /// <summary>
    /// mp.
    /// </summary>
    private Image mp;

    /// <summary>
    /// 状态框
    /// </summary>
    private Transform stateBg;

    /// <summary>
    /// 头像图片
    /// </summary>
    private Transform pic;

    /// <summary>
    /// buff父对象
    /// </summary>
    private Transform statebuffParent;

    /// <summary>
    /// 是否跟随
    /// </summary>
    private bool isFollow;

    /// <summary>
    /// hero动画控制器
    /// </summary>
    private SkeletonAnimation playAnima;

    /// <summary>
    /// 人物位置父对象
    /// </summary>
    private Transform mainPos;

    /// <summary>
    ///状态循环 
    /// </summary>
    private Dictionary<string, int[]> stateLoop = new Dictionary<string, int[]>();
    /// <summary>
    /// 状态对象
    /// </summary>
    private Dictionary<string, GameObject> stateObj = new Dictionary<string, GameObject>();
    /// <summary>
    /// 状态特效
    /// </summary>
    private Dictionary<string, GameObject> effectObj = new Dictionary<string, GameObject>();
    /// <summary>
    /// 状态最大显示数量
    /// </summary>
    private int stateBuffNum = 6;
    /// <summary>
    /// SP特效
    /// </summary>
    private List<GameObject> spPower = new List<GameObject>();
    /// <summary>
    /// 海怪ID
    /// </summary>
    public int sqlId;
    /// <summary>
    /// 海怪战斗前血量
    /// </summary>
    public int beforeFightHp;
    /// <summary>
    /// 是否英雄
    /// </summary>
    public bool isHero;

    /// <summary>
    /// 技能
    /// </summary>
    private SpawnItemArgs spawnArgs;    
    /// <summary>
    /// 英雄加血
    /// </summary>
    private RemoveHeroArgs addHeroArgs;    
    //英雄被攻击
    private RemoveHeroArgs reduceHeroArgs;    
    //SP过满
    private bool isFill = false;
    //是否死亡
    private bool isDead = false;
    #endregion
    #region 公有成员变量
    #endregion

    #region MonoBehaviour公开方法
    #endregion

    #region 自定义公开方法
    /// <summary>
    /// 英雄初始化
    /// </summary>
    /// <param name="isFriend">patity of the role.</param>
    /// <param name="pos">Position.</param>
    /// <param name="heroFight">Hero fight.</param>
    public void Init(bool isFriend, GameObject HeroPic, GameObject stateObj, Transform stateTrans, Transform parentsTrans, Vector2 pos, HeroFight heroFight, int activity)
    {
        // Subscribing OnEvent here lets the skeleton's animation events drive skill spawning, HP
        // changes and death cleanup.
        playAnima = gameObject.GetComponent<SkeletonAnimation>();
        playAnima.AnimationState.Event += new Spine.AnimationState.TrackEntryEventDelegate(OnEvent);


        // 初始化
        isHero = isFriend;
        // These child transforms sit under the animated skeleton. picPos is also read by other
        // units' playAtt as the start and end point of effects.
        picPos = transform.Find("HeroAnima/root/main/head");
        StatePos = transform.Find("HeroAnima/root/main/zhandou_panle");
        transform.SetParent(parentsTrans);

        // 位置
        InitPos = pos;
        // InitPos is kept so playAtt can snap the unit back to this spot before every attack.
        transform.localPosition = InitPos;
        mainPos = transform.Find("HeroAnima/root/main");

        //添加头像
        pic = Instantiate(HeroPic).transform;
        // The portrait takes the head's world position first and is then parented to the head, so
        // it moves with it.
        pic.transform.position = picPos.position;
        pic.transform.rotation = transform.localRotation;
        pic.SetParent(picPos);

        // 添加状态框
        this.stateBg = Instantiate(stateObj).transform;
        this.stateBg.SetParent(stateTrans);
        // The 0.8 scale applies to both the unit and the frame. FollowHeroPic later overwrites the
        // frame's scale every frame.
        transform.localScale = new Vector2(0.8f, 0.8f);
        this.stateBg.localScale = new Vector2(0.8f, 0.8f);
        this.stateBg.position = StatePos.position;
        statebuffParent = this.stateBg.Find("stateLayout");


        LocalPos = pos;
        //属性更新
        this.Attract = new int[2] { -1, heroFight.Attract };
        this.MaxHP = heroFight.MaxHp;
        this.HP = heroFight.HP;
        beforeFightHp = HP;
        this.sqlId = heroFight.sqlId;
        this.Def = new int[2] { -1, heroFight.Def };
        this.Speed = new int[2] { -1, heroFight.Speed };
        this.m_advance = heroFight.advance;
        this.Skill = heroFight.Skill;
        this.PassiveSkill = heroFight.PassiveSkill;
        this.Activity = activity;
        this.HeroLv = heroFight.HeroLv;
        this.m_camp = DataTools.GetAboutHeroDes(heroFight.id).m_camp;
        this.m_kind = DataTools.GetAboutHeroDes(heroFight.id).m_kind;
        this.skillId = heroFight.skillId;
        this.normalId = heroFight.normalId;
        this.skillTuro = heroFight.skillTuro;
        this.normalTuro = heroFight.normalTuro;
        this.normalMusic = DataTools.GetAboutHeroDes(heroFight.id).MusicNormal;
        this.skillMusic = DataTools.GetAboutHeroDes(heroFight.id).MusicSkill;

        //替换头像
        pic.GetComponent<SpriteRenderer>().sprite = Resources.Load("Atlas/HeroPic/" + DataTools.GetAboutHeroDes(heroFight.id).imagePic, typeof(Sprite)) as Sprite;
        //设置英雄等级
        this.stateBg.Find("Text").GetComponent<Text>().text = "等级." + HeroLv;
        //设置英雄国家
        this.stateBg.Find("campImg").GetComponent<Image>().sprite = Resources.Load("Atlas/Pub/jiuguan_hero_" + DataTools.GetAboutHeroDes(heroFight.id).m_camp, typeof(Sprite)) as Sprite;


        hp = this.stateBg.Find("Blood").GetComponent<Image>();
        mp = this.stateBg.Find("Energy").GetComponent<Image>();
        // The cast avoids integer division. For example, HP 350 of MaxHP 500 gives 0.7, where int
        // division would give 0. The energy bar shows whatever Energy already holds, because Init
        // does not set it.
        hp.fillAmount = HP / (float)MaxHP;
        mp.fillAmount = Energy / (float)Consts.maxEnergyValue;

        //播放待机动画
        playAnima.state.SetAnimation(0, "idl", true);

        //跟随人物
        isFollow = true;
        // The coroutine keeps running for as long as isFollow stays true.
        StartCoroutine(FollowHeroPic());
    }

    /// <summary>
    /// 治疗
    /// </summary>
    /// <param name="healthID">Health I.</param>
    public void playHeal(FightContent fcontent, List<GameObject> FightFirst)
    {
        // Does nothing when no heal targets are given.
        if (fcontent.healthID == null)
        {
            return;
        }
        for (int i = 0; i < fcontent.healthID.Length; i++)
        {
            // Entries whose id is 0 are skipped. healthBlood must be at least as long as healthID.
            if (fcontent.healthID[i] != 0)
            {
                // Blood carries the target's resulting HP, not a delta. HeroHited compares it with
                // the current HP, and reduceBlood assigns it directly.
                RemoveHeroArgs heal = new RemoveHeroArgs
                {
                    Id = fcontent.healthID[i],
                    Blood = fcontent.healthBlood[i],
                    icCrit = false
                };
                MVC.SendEvent("E_HeroHited", heal);
            }
        }
    }


    /// <summary>
    /// 状态显示
    /// </summary>
    /// <param name="whichControl">Which control.</param>
    public void showState(string whichControl, int loop)
    {
        // Dead units take no new buffs.
        if (isDead)
        {
            return;
        }
        // A loop below -1 is rejected, and -1 stands for a default of 15 turns.
        if (loop < -1)
        {
            return;
        }
        if (loop == -1)
        {
            loop = 15;
        }
        // With six or more buffs tracked, the buff is only recorded or refreshed and no icon is
        // made now. showNewBuff gives it an icon later, when a shown icon expires.
        if (stateLoop.Count >= stateBuffNum)
        {
            if (!stateLoop.ContainsKey(whichControl))
            {
                stateLoop.Add(whichControl, new int[] { loop, loop });
            }
            else
            {
                // A refresh resets both the remaining and the total turn count, so the mask
                // restarts from empty.
                stateLoop[whichControl] = new int[] { loop, loop };
            }

            return;
        }

        if (whichControl == null)
        {
            return;
        }
        // For a buff already tracked, its countdown restarts. Its icon mask is cleared only if the
        // buff has an icon.
        if (stateLoop.ContainsKey(whichControl))
        {
            stateLoop[whichControl] = new int[] { loop, loop };
            if (stateObj.ContainsKey(whichControl))
            {
                stateObj[whichControl].transform.Find("stateMask").GetComponent<Image>().fillAmount = 0;
            }
        }
        else
        {
            // A new buff under the cap gets an icon whose sprite is loaded by the buff's own key
            // from the state icon folder.
            GameObject objs = Instantiate(Resources.Load("Prefabs/FightPrefabs/buffImg", typeof(GameObject)) as GameObject);
            objs.transform.SetParent(statebuffParent);
            objs.transform.localScale = new Vector3(1, 1, 1);
            objs.GetComponent<Image>().sprite = Resources.Load("Atlas/Icon/State/" + whichControl, typeof(Sprite)) as Sprite;
            objs.transform.Find("stateMask").GetComponent<Image>().fillAmount = 0;
            stateLoop.Add(whichControl, new int[] { loop, loop });
            stateObj.Add(whichControl, objs);

            // The first character of the key decides whether an effect spawns: only keys starting
            // with n, j or p get one. j_AdditionalDamage gets an icon but no effect.
            string str = whichControl.Substring(0, 1);
            if (str.Contains("n") || str.Contains("j") || str.Contains("p"))
            {
                if (!effectObj.ContainsKey(whichControl))
                {
                    if (whichControl == "j_AdditionalDamage")
                    {
                        return;
                    }
                    SpawnItemArgs addArgs = new SpawnItemArgs();
                    addArgs.BlockName = whichControl;
                    addArgs.startPos = picPos.position;
                    // The dictionary itself is passed by reference, not copied.
                    addArgs.effectObj = effectObj;

                    MVC.SendEvent("E_SpawnAddEffect", addArgs);
                }
            }
        }
    }

    /// <summary>
    /// 更新状态 -每回合调用
    /// </summary>
    public void updateState()
    {
        List<string> deleteState = new List<string>();
        foreach (string key in stateLoop.Keys)
        {
            stateLoop[key][0] -= 1;
            if (stateObj.ContainsKey(key))
            {
                // The mask fills in as turns pass. With loop 3, one update leaves 2 turns and
                // gives 1 - 2/3 ≈ 0.33, and the third update gives 1, which removes the buff.
                stateObj[key].transform.Find("stateMask").GetComponent<Image>().fillAmount = 1 - stateLoop[key][0] / (float)stateLoop[key][1];
            }

            if (stateLoop[key][0] <= 0)
            {
                if (stateObj.ContainsKey(key))
                {
                    GameObject state = stateObj[key];

                    // The icon shrinks to nothing over 0.1 s before it is destroyed. When the
                    // tween finishes, the key is already gone from stateObj and stateLoop, so
                    // showNewBuff can hand the freed spot to a buff that was waiting. The icon is
                    // captured in state because the dictionary entry no longer exists by then.
                    stateObj[key].gameObject.transform.DOScale(0, 0.1f).OnComplete(delegate
                    {
                        showNewBuff();
                        Destroy(state);
                    });

                    // The effect goes back to the pool at once, without waiting for the icon
                    // tween.
                    if (effectObj.ContainsKey(key))
                    {
                        Singleton<Game>.Instance.ObjectPool.Unspawn(effectObj[key]);
                        effectObj.Remove(key);
                    }
                }
                // Buffs that never got an icon expire here too.
                deleteState.Add(key);
            }
        }

        for (int i = deleteState.Count - 1; i >= 0; i--)
        {
            stateLoop.Remove(deleteState[i]);
            if (stateObj.ContainsKey(deleteState[i]))
            {
                stateObj.Remove(deleteState[i]);
            }
        }
    }

    /// <summary>
    /// 显示新添加的buff
    /// </summary>
    private void showNewBuff()
    {
        // Finds the first tracked buff without an icon, builds its icon, and returns, so each
        // expired icon frees room for at most one hidden buff. For example, with seven buffs and
        // one expiring, the seventh gets shown.
        if (isDead)
        {
            return;
        }
        foreach (string key in stateLoop.Keys)
        {
            // 判断是否已经显示的buff
            if (!stateObj.ContainsKey(key))
            {
                // 实例化buff图标并赋值
                GameObject objs = Instantiate(Resources.Load("Prefabs/FightPrefabs/buffImg", typeof(GameObject)) as GameObject);
                objs.transform.SetParent(statebuffParent);
                objs.transform.localScale = new Vector3(1, 1, 1);
                objs.GetComponent<Image>().sprite = Resources.Load("Atlas/Icon/State/" + key, typeof(Sprite)) as Sprite;
                // 展示buff倒计时
                objs.transform.Find("stateMask").GetComponent<Image>().fillAmount = 1 - stateLoop[key][0] / (float)stateLoop[key][1];
                stateObj.Add(key, objs);

                // 添加buff特效
                string str = key.Substring(0, 1);
                if (str.Contains("n") || str.Contains("j") || str.Contains("p"))
                {
                    if (!effectObj.ContainsKey(key))
                    {
                        if (key == "j_AdditionalDamage")
                        {
                            return;
                        }
                        SpawnItemArgs addArgs = new SpawnItemArgs();
                        addArgs.BlockName = key;
                        addArgs.startPos = picPos.position;
                        addArgs.effectObj = effectObj;

                        MVC.SendEvent("E_SpawnAddEffect", addArgs);
                    }
                }
                return;
            }
        }
    }

    /// <summary>
    /// 播放技能动画
    /// </summary>
    /// <param name="fcontent">Fcontent.</param>
    /// <param name="FightFirst">Fight first.</param>
    public void playAtt(FightContent fcontent, List<GameObject> FightFirst)
    {
        // tx1 names the skeleton animation, such as skill_hero or attack_enemy. whichPlay names
        // the effect block, such as turo#skill_ when isTuro is nonzero, or normal_ otherwise.
        string tx1 = null;
        //移动带到原位置
        transform.localPosition = InitPos;
        //声音,动作
        string shengyin = string.Empty;
        if (fcontent.isSkillAtt)
        {
            shengyin = "skill_";
            tx1 = "skill_";
            Singleton<Game>.Instance.Sound.PlayEffect(skillMusic);
        }
        else
        {
            shengyin = "normal_";
            tx1 = "attack_";
            Singleton<Game>.Instance.Sound.PlayEffect(normalMusic);
        }
        if (isHero)
        {
            tx1 += "hero";
        }
        else
        {
            tx1 += "enemy";
        }
        //英雄间战斗
        string whichPlay = string.Empty;
        if (fcontent.isTuro != 0)
        {
            whichPlay = "turo#" + shengyin;
        }
        else
        {
            whichPlay = shengyin;
        }
        // Every hurtID and the attractID must match the Activity of some unit in FightFirst.
        // Otherwise First throws InvalidOperationException.
        Vector2[] endPosKey = new Vector2[fcontent.hurtID.Length];
        for (int i = 0; i < fcontent.hurtID.Length; i++)
        {
            endPosKey[i] = FightFirst.First(hero => hero.GetComponent<Hero>().Activity == fcontent.hurtID[i]).GetComponent<Hero>().picPos.position;
        }
        // spawnArgs is stored, not sent. OnEvent passes it on when the animation reaches its
        // attack or skill event, so the effect lines up with the swing.
        spawnArgs = new SpawnItemArgs
        {
            BlockName = whichPlay,
            BlockID = fcontent.AnimalId,
            isTuro = fcontent.isTuro,
            isSkill = fcontent.isSkillAtt,
            isCrit = fcontent.isCrit,
            endPos = endPosKey,
            startPos = FightFirst.First(hero => hero.GetComponent<Hero>().Activity == fcontent.attractID).GetComponent<Hero>().picPos.position,
            isDead = fcontent.hurtID,
            residueBlood = fcontent.enemyBlood,
            attractId = fcontent.attractID,
            residueEnermyEnergy = fcontent.allEnergy
        };
        // Track 0 plays once and replaces the looping idle animation.
        playAnima.state.SetAnimation(0, tx1, false);
    }

    /// <summary>
    /// 动画事件
    /// </summary>
    /// <param name="trackEntry">Track entry.</param>
    /// <param name="e">E.</param>
    private void OnEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        // Dispatches on the event name. Both blood events broadcast E_ReduceBlood with the stored
        // args and then set HP to their Blood, so HeroHited must have stored those args before the
        // event fires.
        if (e.Data.Name == "attack" || e.Data.Name == "skill")
        {
            Singleton<Utilities>.Instance.AddGameObject("E_SpawnAddSkill", spawnArgs);
        }
        else if (e.Data.Name == "reduceBlood")
        {
            MVC.SendEvent("E_ReduceBlood", reduceHeroArgs);
            reduceBlood(reduceHeroArgs.Blood);
        }
        else if (e.Data.Name == "addBlood")
        {
            MVC.SendEvent("E_ReduceBlood", addHeroArgs);
            reduceBlood(addHeroArgs.Blood);
        }
        else if (e.Data.Name == "deathEnd")
        {
            // At the end of the death animation, icons and effects are cleared and E_AddBlood is
            // sent with no payload.
            DeleteName();
            MVC.SendEvent("E_AddBlood", null);
        }
        else if (e.Data.Name == "endEvent")
        {

        }

    }

    /// <summary>
    /// 跟随人物头像
    /// </summary>
    /// <returns>The hero pic.</returns>
    private IEnumerator FollowHeroPic()
    {
        // Runs once per frame at frame end. Scale is the product of the main and root scales. For
        // example, main 1 and root 0.8 give 0.8, and a main x of -1 gives -0.8, which mirrors the
        // frame to match the skeleton.
        while (isFollow)
        {
            stateBg.position = StatePos.position;
            stateBg.localScale = new Vector2(mainPos.localScale.x * transform.localScale.x, mainPos.localScale.y * transform.localScale.y);
            stateBg.rotation = mainPos.rotation;
            foreach (string key in effectObj.Keys)
            {
                effectObj[key].transform.position = mainPos.position;
                effectObj[key].transform.localScale = new Vector2(mainPos.localScale.x * transform.localScale.x, mainPos.localScale.y * transform.localScale.y);
                effectObj[key].transform.rotation = mainPos.rotation;
            }
            // Only the first SP effect is kept aligned.
            if (spPower.Count != 0)
            {
                spPower[0].transform.position = mainPos.position;
                spPower[0].transform.localScale = new Vector2(mainPos.localScale.x * transform.localScale.x, mainPos.localScale.y * transform.localScale.y);
                spPower[0].transform.rotation = mainPos.rotation;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 英雄被打
    /// </summary>
    /// <param name="blood">Blood.</param>
    public void HeroHited(RemoveHeroArgs e)
    {
        // e.Blood is the unit's new HP. A value of 0 or less means death. A value above the
        // current HP plays heal, and anything else plays hit. For example, with HP 300, 350 heals
        // and 300 counts as a hit. The bar itself waits for the animation event.
        if (e.Blood <= 0)
        {
            playDead();
            return;
        }
        //加血
        if (e.Blood > HP)
        {
            addHeroArgs = e;
            playAnima.state.SetAnimation(0, "heal", false);
        }
        //掉血
        else
        {
            reduceHeroArgs = e;
            playAnima.state.SetAnimation(0, "hit", false);
        }
    }

    /// <summary>
    /// 减血量
    /// </summary>
    /// <param name="blood">Blood.</param>
    private void reduceBlood(int blood)
    {
        // Sets HP absolutely and tweens the bar over 0.2 s.
        HP = blood;
        hp.DOFillAmount(HP / (float)MaxHP, 0.2f);
    }

    /// <summary>
    /// 仇恨值 -满后有特效,最大150
    /// </summary>
    /// <param name="energy">Energy.</param>
    public void addEnergy(int energy)
    {
        // Energy is assigned, not added. After the bar tween finishes, addSpEffect checks whether
        // the bar is exactly full.
        Energy = energy;
        mp.DOFillAmount(Energy / (float)Consts.maxEnergyValue, 0.2f).OnComplete(addSpEffect);
    }

    /// <summary>
    /// sp满后添加特效
    /// </summary>
    private void addSpEffect()
    {
        // isFill stops a second SP effect from spawning while the bar stays full. The list is
        // passed by reference. Once energy drops below full, the first SP effect returns to the
        // pool and isFill resets.
        if (mp.fillAmount == 1 && !isFill)
        {
            isFill = true;

            SpawnItemArgs addSp = new SpawnItemArgs();
            addSp.BlockName = "fx_spPower";
            addSp.startPos = mainPos.position;
            addSp.effect = spPower;
            MVC.SendEvent("E_SpawnAddEffect", addSp);
        }
        else if (mp.fillAmount != 1 && spPower.Count != 0)
        {
            Singleton<Game>.Instance.ObjectPool.Unspawn(spPower[0]);
            isFill = false;
            spPower.Remove(spPower[0]);
        }
    }

    /// <summary>
    /// 重置探索地图
    /// </summary>
    public void Reset()
    {
        // HP returns to the value recorded at Init, and energy is set to 70. The zero-duration
        // tweens set both bars immediately.
        HP = beforeFightHp; Energy = 70;
        isDead = false;
        hp.DOFillAmount(HP / (float)MaxHP, 0.0f);
        mp.DOFillAmount(Energy / (float)Consts.maxEnergyValue, 0.0f);
        stateLoop = new Dictionary<string, int[]>();
        stateLoop.Clear();
        foreach (string key in stateObj.Keys)
        {
            Destroy(stateObj[key]);
        }
        stateObj.Clear();
        foreach (string key in effectObj.Keys)
        {
            Singleton<Game>.Instance.ObjectPool.Unspawn(effectObj[key]);
        }
        effectObj.Clear();
    }

    /// <summary>
    /// 自己死亡
    /// </summary>
    public void playDead()
    {
        // isDead blocks showState and showNewBuff from adding icons. The visual cleanup waits for
        // the deathEnd event of the dead animation.
        HP = 0;
        isDead = true;
        //播放死亡动画
        playAnima.state.SetAnimation(0, "dead", false);
    }
    private void DeleteName()
    {
        // Destroys icons and pools effects and the first SP effect, then empties all three
        // collections. stateLoop keeps its entries here, and Reset clears them.
        foreach (string key in stateObj.Keys)
        {
            Destroy(stateObj[key]);
        }
        stateObj.Clear();

        foreach (string key in effectObj.Keys)
        {
            Singleton<Game>.Instance.ObjectPool.Unspawn(effectObj[key]);
        }
        if (spPower.Count != 0)
        {
            Singleton<Game>.Instance.ObjectPool.Unspawn(spPower[0]);
        }
        effectObj.Clear();
        spPower.Clear();
    }
    #endregion
}
