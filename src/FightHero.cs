/*
 * Holds one combatant's stats and active effects for a turn-based fight, turns each action into a
 * list of FightRound records describing what happened, and drives the hero's bars, animator and
 * buff icons. InitLoad copies a PlayHero's values and fills Skills. After that, AttackEnemy (both
 * overloads), SufferHurt and StartRound each build and return FightRound lists, calling
 * FightUtil.TriggerSkill at fixed points with keys such as "A", "B", "C", "D", "E" and "SKILL".
 * Temporary effects live in TriggeredSkeill, and most Get methods sum or scan it to derive attack,
 * armor, crit, control and targeting values. ClearData ages those entries by one round, drops
 * expired ones and resets Attack and Counterattack. The Play methods only update visuals from
 * numbers passed in.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FightHero : MonoBehaviour
{
    public Image icon;
    public Text lv;
    public Image camp;
    public Image hpBar;
    public Image energyBar;
    public HeroBuffAnim bufferAnim;
    public AllEffects allEffects;
    /// <summary>
    /// Parent transform that PlayBufferState attaches newly created buff icons to.
    /// </summary>
    public Transform BufferAll;
    private bool _Attack;
    /// <summary>
    /// Buff icon objects in display order. PlayBufferState keeps only the first five active.
    /// </summary>
    public List<GameObject> buffers = new List<GameObject>();
    private bool _HpLastRation;
    private int _ID;
    private int _Job;
    /// <summary>
    /// Set true by the main AttackEnemy even when a control effect skips the turn, and reset to
    /// false by ClearData.
    /// </summary>
    public bool Attack
    {
        get { return _Attack; }
        set { _Attack = value; }
    }
    /// <summary>
    /// Positions of attackers this hero has already countered, with the attacker's Pos as both key
    /// and value. The counter AttackEnemy fills it and ClearData empties it.
    /// </summary>
    private Dictionary<int, int> counterattack = new Dictionary<int, int>();
    public Dictionary<int, int> Counterattack
    {
        get { return this.counterattack; }
        set { this.counterattack = value; }
    }


    public bool HpLastRation
    {
        get { return _HpLastRation; }
        set { _HpLastRation = value; }
    }
    private int _Camp;
    private int _Lv;
    private int _Pos;
    private int _BaseHp;
    private int _CurHp;
    private int _BaseDef;
    private int _BaseSpeed;
    private int _CurSpeed;
    private int _BaseAttack;
    private int _CurEnergy;
    private int _SkillId;
    private int _SkillTuro;
    /// <summary>
    /// Skill lists keyed by trigger key: "SKILL" for the special skill plus each PassiveSkill key
    /// from the PlayHero.
    /// </summary>
    private Dictionary<string, List<FightSkill>> _Skills = new Dictionary<string, List<FightSkill>>();
    /// <summary>
    /// Effects currently applied to this hero. Each carries stat deltas, control flags, an optional
    /// Job or Camp filter and a Round count that ClearData ticks down.
    /// </summary>
    private List<FightHeroSkillValue> _TriggeredSkeill = new List<FightHeroSkillValue>();
    /// <summary>
    /// 每个角色的唯一id
    /// </summary>
    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }
    /// <summary>
    /// 兵种类型
    /// </summary>
    public int Job
    {
        get { return _Job; }
        set { _Job = value; }
    }
    /// <summary>
    /// 阵营
    /// </summary>
    public int Camp
    {
        get { return _Camp; }
        set { _Camp = value; }
    }
    /// <summary>
    /// 等级
    /// </summary>
    public int Lv
    {
        get { return _Lv; }
        set { _Lv = value; }
    }
    /// <summary>
    /// 在阵容的位置
    /// </summary>
    public int Pos
    {
        get { return _Pos; }
        set { _Pos = value; }
    }
    /// <summary>
    /// 基础生命
    /// </summary>
    public int BaseHp
    {
        get { return _BaseHp; }
        set { _BaseHp = value; }
    }
    /// <summary>
    /// 当前生命
    /// </summary>
    public int CurHp
    {
        get { return _CurHp; }
        set { _CurHp = value; }
    }
    /// <summary>
    /// 基础防御
    /// </summary>
    public int BaseDef
    {
        get
        {
            return _BaseDef;
        }

        set
        {
            _BaseDef = value;
        }
    }
    /// <summary>
    /// 基础行动力
    /// </summary>
    public int BaseSpeed
    {
        get { return _BaseSpeed; }
        set { _BaseSpeed = value; }
    }
    /// <summary>
    /// 当前行动力
    /// </summary>
    public int CurSpeed
    {
        get { return _CurSpeed; }
        set { _CurSpeed = value; }
    }
    /// <summary>
    /// 基础攻击
    /// </summary>
    public int BaseAttack
    {
        get { return _BaseAttack; }
        set { _BaseAttack = value; }
    }
    /// <summary>
    /// 当前能量
    /// </summary>
    public int CurEnergy
    {
        get { return _CurEnergy; }
        set { _CurEnergy = value; }
    }
    /// <summary>
    ///技能ID
    /// </summary>
    public int SkillId
    {
        get { return _SkillId; }
        set { _SkillId = value; }
    }
    /// <summary>
    /// 技能表现开始回合数
    /// </summary>
    public int SkillTuro
    {
        get { return _SkillTuro; }
        set { _SkillTuro = value; }
    }
    /// <summary>
    /// 本场战斗所有携带的技能
    /// </summary>
    public Dictionary<string, List<FightSkill>> Skills
    {
        get { return _Skills; }
        set { _Skills = value; }
    }
    /// <summary>
    /// 战斗触发的技能
    /// </summary>
    public List<FightHeroSkillValue> TriggeredSkeill
    {
        get { return _TriggeredSkeill; }
        set { _TriggeredSkeill = value; }
    }

    private PlayHero _PlayHero;
    public PlayHero PlayHero
    {
        get { return _PlayHero; }
        set { _PlayHero = value; }
    }
    public Animator animator;
    public void InitLoad(PlayHero hero)
    {
        PlayHero = hero;
        // A level of 0 is written back to the PlayHero as 1 before it is copied, so both Lv and
        // the label start at 1.
        if (hero.LV == 0) hero.LV = 1;
        Lv = hero.LV;
        BaseAttack = hero.Attack;
        // CurHp takes the PlayHero's current HP rather than BaseHp, so a hero can enter the fight
        // already damaged. The bar below shows the ratio, e.g. 300 of 600 fills half.
        CurHp = hero.HP;
        BaseHp = hero.BaseHp;
        BaseSpeed = hero.Speed;
        CurSpeed = hero.Speed;
        BaseDef = hero.Arm;
        Pos = hero.Pos;
        Job = hero.JOb;
        Camp = hero.Camp;
        SkillId = hero.SkillId;
        SkillTuro = hero.SkillTuro;
        // Every hero starts the fight with 70 energy whatever the PlayHero holds. The energy bar
        // shows it as a fraction of FightUtil.SkillEnergy.
        CurEnergy = 70;
        AboutHeroArgs data = DataTools.GetAboutHeroDes(hero.ID);
        animator.Play("idl");
        lv.text = "LV." + hero.LV;
        icon.sprite = Resources.Load("Atals_new/Icon/HeroPic/" + data.imagePic, typeof(Sprite)) as Sprite;
        //camp icon
        camp.sprite = Resources.Load("Atlas/Icon/camp/jiuguan_hero_" + data.m_camp, typeof(Sprite)) as Sprite;
        //硬直状态
        bufferAnim.InitHeroPic(data.imagePic + "");
        hpBar.fillAmount = hero.HP * 1.0f / hero.BaseHp;
        energyBar.fillAmount = CurEnergy * 1.0f / FightUtil.SkillEnergy;
        //必杀技保存
        if (Skills.ContainsKey("SKILL"))
        {
            Skills["SKILL"].AddRange(FightUtil.AnalyzeSkill("SKILL", hero.Skill));
        }
        else
        {
            Skills.Add("SKILL", FightUtil.AnalyzeSkill("SKILL", hero.Skill));
        }
        //被动技能保存
        foreach (string key in hero.PassiveSkill.Keys)
        {
            if (Skills.ContainsKey(key))
            {
                Skills[key].AddRange(FightUtil.AnalyzeSkill(key, hero.PassiveSkill[key]));
            }
            else
            {
                Skills.Add(key, FightUtil.AnalyzeSkill(key, hero.PassiveSkill[key]));
            }
        }

        // Comes after the skill tables and UI are set up, so the "F" trigger is handed this hero
        // with its full Skills.
        FightUtil.TriggerSkill("F", null, this);
    }

    public List<FightRound> AttackEnemy(List<FightHero> heroes, int round)
    {
        // Collects every round of this hero's action in order; the caller receives all of them at
        // once.
        List<FightRound> list = new List<FightRound>();
        Attack = true;
        // A freeze, stun or petrify effect skips the whole action and returns an empty list.
        // Attack has already been set, so the hero still counts as having acted.
        if (GetEffect()) return list;
        List<FightHero> attHeroes;
        bool SkillAttack = false;
        FightRound fightRound;
        // The special skill fires only when energy has reached FightUtil.SkillEnergy and no Silent
        // effect is active. Otherwise the hero makes a normal attack.
        if (CurEnergy >= FightUtil.SkillEnergy && !GetSilent())
        {
            fightRound = new FightRound();
            fightRound.hero = this;
            fightRound.type = 3;
            list.Add(fightRound);
            FightUtil.TriggerSkill("SKILL", list, this, heroes);
            attHeroes = FightUtil.LookAttackHero(this, heroes);
            // 触发说明技能
            _CurEnergy = 0;
            SkillAttack = true;
            fightRound = new FightRound();
            fightRound.hero = this;
            fightRound.type = 6;
            fightRound.Job = Job;
            fightRound.Pos = Pos;
            fightRound.CurEnergy = _CurEnergy;
            list.Add(fightRound);
        }
        else
        {
            FightUtil.TriggerSkill("A", list, this, heroes);
            attHeroes = FightUtil.LookAttackHero(this, heroes);
            SkillAttack = false;
            // A normal attack gains FightUtil.AttEnergy. The new total is stored on the round so
            // the bar can be redrawn from it.
            _CurEnergy += FightUtil.AttEnergy;
            fightRound = new FightRound();
            fightRound.hero = this;
            fightRound.type = 7;
            fightRound.Job = Job;
            fightRound.Pos = Pos;
            fightRound.CurEnergy = CurEnergy;
            list.Add(fightRound);
        }
        // StartAttack returns the heroes actually hit. That list goes to the "SKILL_1" and "B"
        // triggers, and SkillAttack tells StartAttack which kind of attack this is.
        List<FightHero> sufferHeroes = FightUtil.StartAttack(this, attHeroes, heroes, list, SkillAttack);
        if (SkillAttack)
        {
            //必杀技执行后触发
            FightUtil.TriggerSkill("SKILL_1", list, this, heroes, false, false, false, null, sufferHeroes);
        }
        // One-round skill damage bonuses are removed after the hits resolve and before "B", so
        // they apply to this attack only.
        ClearSkllAttackRation();
        FightUtil.TriggerSkill("B", list, this, heroes, false, false, false, null, sufferHeroes, SkillAttack);
        return list;
    }
    /// <summary>
    /// 反击
    /// </summary>
    /// <param name="heroes"></param>
    /// <param name="hero"></param>
    /// <returns></returns>
    public List<FightRound> AttackEnemy(List<FightHero> heroes, FightHero hero)
    {
        // Dictionary.Add throws if this attacker's Pos is already present, so one attacker can be
        // countered at most once between ClearData calls.
        Counterattack.Add(hero.Pos, hero.Pos);
        List<FightRound> list = new List<FightRound>();
        //说明
        FightRound fightRound = new FightRound();
        fightRound.hero = this;
        fightRound.type = 7;
        fightRound.Job = Job;
        fightRound.Pos = Pos;
        // A counterattack is always a normal attack on the attacker alone. It neither spends nor
        // gains energy and never checks control effects.
        FightUtil.TriggerSkill("A", list, this, heroes);
        list.Add(fightRound);
        List<FightHero> attHeroes = new List<FightHero>();
        attHeroes.Add(hero);
        List<FightHero> sufferHeroes = FightUtil.StartAttack(this, attHeroes, heroes, list, false);
        ClearSkllAttackRation();
        FightUtil.TriggerSkill("B", list, this, heroes, false, false, false, null, sufferHeroes);
        return list;
    }



    /// <summary>
    /// 受到伤害
    /// </summary>
    /// <param name="SkillAttack"></param>
    /// <param name="type">1.普通 2.crit暴击</param>
    /// <returns></returns>
    public List<FightRound> SufferHurt(FightHero hero, List<FightHero> heroes, bool Crit, bool attSkill)
    {
        List<FightRound> list = new List<FightRound>();
        // "C" runs before the damage formula reads either hero's effect lists.
        FightUtil.TriggerSkill("C", list, this, heroes, false, false, false, hero, null, attSkill);
        // Damage = attack × (1+attack%) × (1+skill%) × (1 − armor% × (1 − sunder%)), rounded up,
        // with armor% capped at 70 by type 1. Example: attack 100, attack% 20, skill% 0, armor%
        // 30, sunder% 10 gives 120 × 0.73 = 87.6, so 88.
        int attackInt = Mathf.CeilToInt(hero.GetAttack(this, 1) * (1 + hero.GetAttackRation(this, 1) / 100f) * (1 + hero.GetSkillAttack(attSkill, this, false, 1) / 100f) * (1 - (GetArmRation(1) / 100f) * (1 - hero.GetSunder(this) / 100f)));
        // Damage reduction is applied as a separate factor: 88 with 25% reduction gives 66.
        attackInt = Mathf.CeilToInt(attackInt * (1 - this.GetReduceHurt() / 100f));
        if (Crit)
        {
            // A crit multiplies by 2 plus the attacker's crit bonus percent, e.g. 66 with 50% crit
            // damage gives 165.
            attackInt = Mathf.CeilToInt(attackInt * (2 + hero.GetCritHurt() / 100f));
        }
        // Reduction above 100% can make damage negative; it is floored at 0 so a hit never heals.
        if (attackInt <= 0) attackInt = 0;
        _CurHp = _CurHp - attackInt;

        // 自己增加能量
        CurEnergy += FightUtil.AddEnergy;
        FightRound fightRound = new FightRound();
        fightRound.hero = this;
        // A skill hit records the attacker's SkillId, SkillTuro and skill sound. A normal hit
        // records the PlayHero's normal attack id, timing and sound.
        if (attSkill)
        {
            fightRound.type = 9;
            fightRound.SkillId = hero.SkillId;
            fightRound.SkillTuro = hero.SkillTuro;
            fightRound.MusicId = hero.PlayHero.MusicSkill;
        }
        else
        {
            fightRound.type = 8;
            fightRound.MusicId = hero.PlayHero.MusicNormal;
            fightRound.SkillId = hero.PlayHero.NormalId;
            fightRound.SkillTuro = hero.PlayHero.NormalTuro;
        }
        fightRound.AttPos = hero.Pos;
        fightRound.Job = hero.Job;
        fightRound.Pos = Pos;
        fightRound.Crit = Crit;

        fightRound.CurHp = _CurHp;
        fightRound.CurEnergy = CurEnergy;
        fightRound.Hp = attackInt;

        list.Add(fightRound);

        // Positions below 7 form one side and 7 or above the other. Only the lower side's HP is
        // written to the saved "mapAllHero" map.
        if(Pos < 7)
        {
            // 每个战斗结束后要保存一下
            Dictionary<int, int[]> ddd = Saver.LoadWitch("mapAllHero");
            // Only heroes whose DataId is already in the saved map are updated. Element 0 of their
            // entry holds HP, floored at 0.
            if(ddd != null && ddd.ContainsKey(this.PlayHero.DataId))
            {
                if(_CurHp<=0)
                {
                    ddd[this.PlayHero.DataId][0] = 0;
                }
                else
                {
                    ddd[this.PlayHero.DataId][0] = _CurHp;
                }
                Saver.SaveWitch("mapAllHero", ddd);
            }
        }
        
        //被攻击后
        FightUtil.TriggerSkill("D", list, this, heroes, false, false, false, hero, null, attSkill);
        // At 0 HP or below, death triggers run. Otherwise the hero gets a survive-variant "E"
        // trigger instead.
        if (CurHp <= 0)
        {
            //自身死亡
            if (CheckDeath(1, this))
            {
                // The dead hero fires its own "E" only if one of its E skills is flagged MyDeath.
                FightUtil.TriggerSkill("E", list, this, heroes, false, true, false, this, null, attSkill);
            }
            // Every other hero on the field gets a chance to react to this death, checked against
            // the side it stands on.
            foreach (FightHero other in heroes)
            {
                if (other.Pos != Pos)
                {
                    // Same side means both positions are above 6 or both below 7. Such a hero
                    // fires "E" only if it has an OurSideDeath skill, and the dead hero is passed
                    // as the subject.
                    if (((Pos > 6 && other.Pos > 6) || (Pos < 7 && other.Pos < 7)) && CheckDeath(2, other))
                    {
                        //某人死亡（自己阵营）
                        FightUtil.TriggerSkill("E", list, other, heroes, false, true, false, this, null, attSkill);
                    }
                    else if (((Pos > 6 && other.Pos < 7) || (Pos < 7 && other.Pos > 6)) && CheckDeath(3, other))
                    {
                        //某人死亡（敌方阵营）
                        FightUtil.TriggerSkill("E", list, other, heroes, false, true, false, this, null, attSkill);
                    }
                }
            }
        }
        else
        {
            // Survival call: the flag pattern (false, false, true) and a null subject distinguish
            // it from the death calls.
            FightUtil.TriggerSkill("E", list, this, heroes, false, false, true, null, null, attSkill);
        }
        return list;
    }
    /// <summary>
    /// 检查是否存在E类型技能
    /// </summary>
    /// <param name="type"></param>
    /// <param name="hero"></param>
    /// <returns></returns>
    public bool CheckDeath(int type, FightHero hero)
    {
        // Type 1 checks MyDeath, 2 OurSideDeath and 3 EnemyDeath on the hero's "E" skills. Any
        // other type, or no "E" key, returns false.
        if (hero.Skills.ContainsKey("E"))
        {
            List<FightSkill> skills = hero.Skills["E"];
            foreach (FightSkill skill in skills)
            {
                if (type == 1 && skill.MyDeath)
                {
                    return true;
                }
                else if (type == 2 && skill.OurSideDeath)
                {
                    return true;
                }
                else if (type == 3 && skill.EnemyDeath)
                {
                    return true;
                }
            }
        }
        return false;
    }



    // 获取被攻击力
    public int GetSufferHurt(FightHero hero, int SkillAttack)
    {
        // Estimates damage from hero without crit, in the same shape as SufferHurt. Type 0 leaves
        // negative parts unclamped except armor, (int) truncates instead of rounding up, effects
        // marked Skill are excluded, and the SkillAttack percent passed in is added.
        int attackInt = (int)(hero.GetAttack(this, 0) * (1 + hero.GetAttackRation(this, 0) / 100f) * (1 + (hero.GetSkillAttack(false, this, true, 0) + SkillAttack) / 100f) * (1 - (GetArmRation(1) / 100f) * (1 - hero.GetSunder(this) / 100f)));
        attackInt =(int)(attackInt * (1 - this.GetReduceHurt() / 100f));
        return attackInt;
    }


    //获取攻击
    public int GetAttack(FightHero hero,int type = 0)
    {
        // Base attack plus every matching effect's Attack delta.
        int add = _BaseAttack;
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            // An effect with a Job or Camp filter counts only when the target hero matches that
            // Job or Camp. With a null target, filtered effects are skipped; unfiltered ones
            // always count.
            if (value.Job > 0 || value.Camp > 0)
            {
                if (hero != null && value.Job > 0 && value.Job == hero.Job)
                {
                    add += value.Attack;
                }
                else if (hero != null && value.Camp > 0 && value.Camp == hero.Camp)
                {
                    add += value.Attack;
                }
            }
            else
            {
                add += value.Attack;
            }
        }
        // Type above 0 floors a negative total at 0. Type 0 returns the raw sum, which can be
        // negative.
        if (add < 0 && type > 0)
        {
            add = 0;
        }
        return add;
    }
    /// <summary>
    /// 获取戒指加成
    /// </summary>
    /// <param name="hero"></param>
    /// <returns></returns>
    public int GetAttackRation(FightHero hero,int type = 0)
    {
        
        // Starts from the PlayHero's own percent and adds matching effect percents under the same
        // Job/Camp filter as GetAttack.
        int add = this.PlayHero.AttackRation;
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            if (value.Job > 0 || value.Camp > 0)
            {
                if (hero != null && value.Job > 0 && value.Job == hero.Job)
                {
                    add += value.AttackRatio;
                }
                else if (hero != null && value.Camp > 0 && value.Camp == hero.Camp)
                {
                    add += value.AttackRatio;
                }
            }
            else
            {
                add += value.AttackRatio;
            }
        }
        if (add < 0 && type > 0)
        {
            add = 0;
        }
        return add;
    }
    /// <summary>
    /// 获取眩晕
    /// </summary>
    /// <returns></returns>
    public bool GetEffect()
    {
        // True while any freeze, stun or petrify effect remains. AttackEnemy uses this to skip the
        // turn.
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            if (value.Frozen || value.Vertigo || value.Petrifaction)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 获取获取技能攻击
    /// </summary>
    /// <param name="hero"></param>
    /// <returns></returns>
    public int GetSkillAttack(bool skill, FightHero hero, bool notSkill = false,int type = 0)
    {
        int add = 0;
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            // With notSkill set, effects flagged Skill are ignored entirely.
            if (notSkill && value.Skill) continue;
            if (value.Job > 0 || value.Camp > 0)
            {
                if (hero != null && value.Job > 0 && value.Job == hero.Job)
                {
                    add += value.SkllAttackRation;
                    // SkllAttackRationWX adds on top only when the attack is a special skill.
                    if (skill) add += value.SkllAttackRationWX;
                }
                else if (hero != null && value.Camp > 0 && value.Camp == hero.Camp)
                {
                    add += value.SkllAttackRation;
                    if (skill) add += value.SkllAttackRationWX;
                }
            }
            else
            {
                add += value.SkllAttackRation;
                if (skill) add += value.SkllAttackRationWX;
            }
        }
        if (add < 0 && type > 0)
        {
            add = 0;
        }
        return add;
    }
    /// <summary>
    /// 获取减少收到的伤害比
    /// </summary>
    /// <returns></returns>
    public int GetReduceHurt()
    {
        // Sums every effect's ReductionRate with no filter and no cap.
        int add = 0;
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            add += value.ReductionRate;
        }
        return add;
    }

    /// <summary>
    /// 获取防御值
    /// </summary>
    /// <returns></returns>
    public int GetArm()
    {
        // Only the base defence; effects change armor through ArmRation in GetArmRation instead.
        int def = _BaseDef;
        return def;
    }
    /// <summary>
    /// 获取伤害减免率
    /// </summary>
    /// <returns></returns>
    public int GetArmRation(int type = 0)
    {
        // Defence is converted to a percent scaled by level: defence 200 at Lv 10 gives 200 / 11 =
        // 18.18, truncated to 18, before the PlayHero and effect percents are added.
        int add = (int)(GetArm() / ((Lv / 10f) + 10));
        add += this.PlayHero.ArmRation;
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            add += value.ArmRation;
        }
        //计算出的最低是0
        if (add < 0)
        {
            add = 0;
        }
        // Type 0 returns the uncapped percent. Any other type caps it at 70, so 80 becomes 70 and
        // armor alone never removes more than 70% of a hit.
        if (type == 0)
        {
            return add;
        }
        else
        {
            return add > 70 ? 70 : add;
        }
    }

    /// <summary>
    /// 获取暴击伤害
    /// </summary>
    /// <returns></returns>
    public int GetCritHurt()
    {
        // Extra crit damage percent. SufferHurt adds it to a base multiplier of 2.
        int add = this.PlayHero.CritAttack;
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            add += value.CritAttack;
        }
        return add;
    }

    //获取破甲
    public int GetSunder(FightHero hero)
    {
        // Armor penetration percent from the PlayHero plus matching effects. In the formula it
        // shrinks the defender's armor percent proportionally.
        int add = this.PlayHero.SunderRation;
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            if (value.Job > 0 || value.Camp > 0)
            {
                if (hero != null && value.Job > 0 && value.Job == hero.Job)
                {
                    add += value.SunderRation;
                }
                else if (hero != null && value.Camp > 0 && value.Camp == hero.Camp)
                {
                    add += value.SunderRation;
                }
            }
            else
            {
                add += value.SunderRation;
            }
        }
        return add;
    }
    /// <summary>
    /// 获取命中
    /// </summary>
    /// <returns></returns>
    public int GetHit()
    {
        // Hit starts at 100 and effects add or subtract from it.
        int add = 100;
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            add += value.Hit;
        }
        return add;
    }
    /// <summary>
    /// 获取闪避
    /// </summary>
    /// <returns></returns>
    public int GetDodge()
    {
        // Dodge starts from the PlayHero value and adds every effect's Dodge.
        int add = this.PlayHero.Dodge;
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            add += value.Dodge;
        }
        return add;
    }
    /// <summary>
    /// 获取暴击
    /// </summary>
    /// <returns></returns>
    public int GetCrit()
    {
        // Crit chance starts from the PlayHero value and adds every effect's CritRate.
        int add = this.PlayHero.CritRate;
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            add += value.CritRate;
        }
        return add;
    }
    /// <summary>
    /// 获取沉默
    /// </summary>
    /// <returns></returns>
    public bool GetSilent()
    {
        // Any active Silent effect blocks the special skill in AttackEnemy.
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            if (value.Silent) return true;
        }
        return false;
    }

    /// <summary>
    /// 获取最后血量百分比攻击
    /// </summary>
    /// <returns></returns>
    public bool GetAttackHpLast()
    {
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            if (value.AttackHpLast) return true;
        }
        return false;
    }

    /// <summary>
    /// 获取攻击数量
    /// </summary>
    /// <returns></returns>
    public int GetAttackNum()
    {
        // Returns the first effect's positive AttackNum rather than a sum; 0 means no effect sets
        // a target count.
        int add = 0;
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            if (value.AttackNum > 0)
            {
                return value.AttackNum;
            }
        }
        return add;
    }

    /// <summary>
    /// 获取攻击第一个死的英雄(主要是不是仙女)
    /// </summary>
    /// <returns></returns>
    public bool GetAttackFont()
    {
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            if (value.AttackFont) return true;
        }
        return false;
    }

    /// <summary>
    ///血量最低的英雄（可重复）
    /// </summary>
    /// <returns></returns>
    public bool GetAttackBack()
    {
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            if (value.AttackBack) return true;
        }
        return false;
    }

    /// <summary>
    /// 获取免控技能概率
    /// </summary>
    /// <returns></returns>
    public int GetFreecontrolRate()
    {
        // Unlike the other getters, this reads every carried skill in Skills, not the active
        // effects.
        int add = this.PlayHero.FreecontrolRate;
        foreach (string key in Skills.Keys)
        {
            var skills = Skills[key];
            foreach (FightSkill skill in skills)
            {
                add += skill.FreecontrolRate;
            }
        }
        return add;
    }
    /// <summary>
    /// 双模块技能必发
    /// </summary>
    /// <returns></returns>
    public bool GetMust()
    {
        // True if any active effect carries Must.
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            if (value.Must)
                return true;
        }
        return false;
    }

    public void ClearSkllAttackRation()
    {
        // Matching entries are gathered first and removed in a second loop, because removing from
        // a List inside its foreach throws.
        List<FightHeroSkillValue> remove = new List<FightHeroSkillValue>();
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            // Only entries that last one round and carry a skill damage bonus are dropped;
            // longer-lasting or other effects stay.
            if (value.Round == 1 && value.SkllAttackRation != 0)
            {
                remove.Add(value);
            }
        }
        foreach (FightHeroSkillValue value in remove)
        {
            TriggeredSkeill.Remove(value);
        }

    }

    /// <summary>
    /// 清除数据
    /// </summary>
    /// <returns></returns>
    public List<FightRound> ClearData()
    {
        // End-of-round cleanup. Returns display rounds for buff icon updates and expiries.
        List<FightRound> list = new List<FightRound>();
        Counterattack.Clear();
        Attack = false;
        List<FightHeroSkillValue> clear = new List<FightHeroSkillValue>();
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            // Positive counts drop by one, and an entry is cleared once it reaches 0. Negative
            // counts are never ticked, so such entries stay until removed elsewhere.
            if (value.Round > 0)
                value.Round--;
            if (value.Round == 0)
                clear.Add(value);
            //增加buffer显示 
            AddBufferRound(value, list);
        }
        FightRound fightRound;
        // Each expiring entry adds one removal round per control or damage-over-time flag it
        // carries, then is removed after the first loop has finished.
        foreach (FightHeroSkillValue value in clear)
        {
            if (value.Frozen)
            {
                //冻结buffer
                fightRound = new FightRound();
                fightRound.hero = this;
                fightRound.type = 12;
                list.Add(fightRound);
            }
            if (value.Vertigo)
            {
                //眩晕buffer
                fightRound = new FightRound();
                fightRound.hero = this;
                fightRound.type = 14;
                list.Add(fightRound);
            }
            if (value.Silent)
            {
                //沉默buffer
                fightRound = new FightRound();
                fightRound.hero = this;
                fightRound.type = 16;
                list.Add(fightRound);
            }
            if (value.Petrifaction)
            {
                //石化buffer
                fightRound = new FightRound();
                fightRound.hero = this;
                fightRound.type = 18;
                list.Add(fightRound);
            }
            if (value.Bleed)
            {
                //流血buffer
                fightRound = new FightRound();
                fightRound.hero = this;
                fightRound.type = 20;
                list.Add(fightRound);
            }
            if (value.Poisoning)
            {
                //中毒buffer
                fightRound = new FightRound();
                fightRound.hero = this;
                fightRound.type = 22;
                list.Add(fightRound);
            }
            if (value.Combustion)
            {
                //燃烧buffer
                fightRound = new FightRound();
                fightRound.hero = this;
                fightRound.type = 24;
                list.Add(fightRound);
            }
            TriggeredSkeill.Remove(value);
        }
        return list;
    }
    /// <summary>
    /// 增加区分buffer类型
    /// </summary>
    /// <param name="value"></param>
    /// <param name="fightRounds"></param>
    public void AddBufferRound(FightHeroSkillValue value, List<FightRound> fightRounds)
    {
        // One type-28 round is added per property on the entry. Signed stats choose the raise or
        // lower state by sign and are skipped at 0; each set flag adds its own state. An entry
        // with several properties yields several rounds.
        if (value.CritRate != 0)
        {
            if (value.CritRate > 0)
            {
                //提升暴击buffer
                FightRound fightRound = new FightRound();
                fightRound.hero = this;
                fightRound.type = 28;
                fightRound.BuffState = 2;
                fightRound.UpdRound = true;
                fightRounds.Add(fightRound);
            }
            else if (value.CritRate < 0)
            {
                //降低暴击buffer
                FightRound fightRound = new FightRound();
                fightRound.hero = this;
                fightRound.type = 28;
                fightRound.BuffState = 1;
                fightRound.UpdRound = true;
                fightRounds.Add(fightRound);
            }
        }

        if (value.ArmRation != 0)
        {
            if (value.ArmRation > 0)
            {
                //提升裙甲buffer
                FightRound fightRound = new FightRound();
                fightRound.hero = this;
                fightRound.type = 28;
                fightRound.BuffState = 7;
                fightRound.UpdRound = true;
                fightRounds.Add(fightRound);
            }
            else if (value.ArmRation < 0)
            {
                //降低裙甲buffer
                FightRound fightRound = new FightRound();
                fightRound.hero = this;
                fightRound.type = 28;
                fightRound.BuffState = 6;
                fightRound.UpdRound = true;
                fightRounds.Add(fightRound);
            }
        }

        if (value.Dodge != 0)
        {
            if (value.Dodge > 0)
            {
                //提升闪避buffer
                FightRound fightRound = new FightRound();
                fightRound.hero = this;
                fightRound.type = 28;
                fightRound.UpdRound = true;
                fightRound.BuffState = 12;
                fightRounds.Add(fightRound);
            }
            else if (value.Dodge < 0)
            {
                //降低闪避buffer
                FightRound fightRound = new FightRound();
                fightRound.hero = this;
                fightRound.type = 28;
                fightRound.BuffState = 11;
                fightRound.UpdRound = true;
                fightRounds.Add(fightRound);
            }
        }

        if (value.Speed != 0)
        {
            if (value.Speed > 0)
            {
                //提升速度buffer
                FightRound fightRound = new FightRound();
                fightRound.hero = this;
                fightRound.type = 28;
                fightRound.BuffState = 16;
                fightRound.UpdRound = true;
                fightRounds.Add(fightRound);
            }
            else if (value.Speed < 0)
            {
                //降低速度buffer
                FightRound fightRound = new FightRound();
                fightRound.hero = this;
                fightRound.type = 28;
                fightRound.BuffState = 15;
                fightRound.UpdRound = true;
                fightRounds.Add(fightRound);
            }
        }

        if (value.Frozen)
        {
            //冻结buffer
            FightRound fightRound = new FightRound();
            fightRound.hero = this;
            fightRound.type = 28;
            fightRound.BuffState = 3;
            fightRound.UpdRound = true;
            fightRounds.Add(fightRound);
        }
        if (value.Vertigo)
        {
            //眩晕buffer
            FightRound fightRound = new FightRound();
            fightRound.hero = this;
            fightRound.type = 28;
            fightRound.BuffState = 17;
            fightRound.UpdRound = true;
            fightRounds.Add(fightRound);
        }
        if (value.Silent)
        {
            //沉默buffer
            FightRound fightRound = new FightRound();
            fightRound.hero = this;
            fightRound.type = 28;
            fightRound.BuffState = 8;
            fightRound.UpdRound = true;
           fightRounds.Add(fightRound);
        }
        if (value.Petrifaction)
        {
            //石化buffer
            FightRound fightRound = new FightRound();
            fightRound.hero = this;
            fightRound.type = 28;
            fightRound.BuffState = 14;
            fightRound.UpdRound = true;
            fightRounds.Add(fightRound);
        }
        if (value.Bleed)
        {
            //流血buffer
            FightRound fightRound = new FightRound();
            fightRound.hero = this;
            fightRound.type = 28;
            fightRound.BuffState = 9;
            fightRound.UpdRound = true;
            fightRounds.Add(fightRound);
        }
        if (value.Poisoning)
        {
            //中毒buffer
            FightRound fightRound = new FightRound();
            fightRound.hero = this;
            fightRound.type = 28;
            fightRound.BuffState = 18;
            fightRound.UpdRound = true;
            fightRounds.Add(fightRound);
        }
        if (value.Combustion)
        {
            //燃烧buffer
            FightRound fightRound = new FightRound();
            fightRound.hero = this;
            fightRound.type = 28;
            fightRound.BuffState = 10;
            fightRound.UpdRound = true;
            fightRounds.Add(fightRound);
        }
    }
    /// <summary>
    /// 回合开始前触发
    /// </summary>
    /// <returns></returns>
    public List<FightRound> StartRound()
    {
        List<FightRound> list = new List<FightRound>();
        FightRound fightRound;
        int addHp = 0;
        int subHp = 0;
        // Heal-over-time (HPNum) and damage-over-time (Hurt) from all effects are summed
        // separately; only positive values count.
        foreach (FightHeroSkillValue value in TriggeredSkeill)
        {
            if (value.HPNum > 0) 
                addHp += value.HPNum;
            if (value.Hurt > 0)
                subHp += value.Hurt;
        }
        if (addHp > 0)
        {
            // The heal is recorded with Hp negated, so in these rounds a negative Hp means healing
            // and a positive Hp means damage.
            CurHp += addHp;
            fightRound = new FightRound();
            fightRound.hero = this;
            fightRound.type = 10;
            fightRound.Job = Job;
            fightRound.Pos = Pos;
            fightRound.CurHp = CurHp;
            fightRound.Hp = -addHp;
            list.Add(fightRound);
            // Healing cannot leave HP above BaseHp.
            if (CurHp > BaseHp)
                CurHp = BaseHp;
        }
        if (subHp > 0)
        {
            // Damage over time goes straight to HP. No reduction, armor or energy gain applies
            // here, unlike SufferHurt.
            _CurHp -= subHp;
            fightRound = new FightRound();
            fightRound.hero = this;
            fightRound.type = 10;
            fightRound.Job = Job;
            fightRound.Pos = Pos;
            fightRound.CurHp = CurHp;
            fightRound.Hp = subHp;
            list.Add(fightRound);
        }
        return list;
    }

    public void ClearTriggerNum()
    {
    }

    public void PlayHp(int curhp)
    {
        // Tweens the bar over 0.2 seconds to curhp / BaseHp, e.g. 150 of 600 eases to a quarter.
        hpBar.DOFillAmount(curhp * 1.0f / BaseHp, 0.2f);
    }

    public void PlayEnergy(int curEnergy)
    {
        // Tweens the energy bar over 0.2 seconds to curEnergy / FightUtil.SkillEnergy.
        energyBar.DOFillAmount(curEnergy * 1.0f / FightUtil.SkillEnergy, 0.2f);
    }

    public void PlaySkeleton(int type)
    {
        // Types 1 to 8 each pick one animator state; any other value leaves the current animation
        // playing.
        switch (type) {
            case 1:
                animator.Play("attack_enemy");
                break;
            case 2:
                animator.Play("attack_hero");
                break;
            case 3:
                animator.Play("dead");
                break;
            case 4:
                animator.Play("heal");
                break;
            case 5:
                animator.Play("hit_hero");
                break;
            case 6:
                animator.Play("skill_enemy");
                break;
            case 7:
                animator.Play("skill_hero");
                break;
            case 8:
                animator.Play("hit_enemy");
                break;
        }
    }

    /// <summary>
    /// newadd 0 adds or extends the icon for a buff type; newadd 1 ticks the existing icon down one
    /// round. The visibility pass at the end always runs.
    /// </summary>
    public void  PlayBufferState (int type,int round,int newadd)
    {
        bool isHas = false;
        foreach(GameObject obj in buffers)
        {
            BuffState buff = obj.GetComponent<BuffState>();
            if(buff != null)
            {
                if(type == buff.type)
                {
                    // Extending keeps the remaining time in step: MaxRound 2, CurRound 1 and a new
                    // round of 3 give CurRound 2 and MaxRound 3. A shorter or equal round changes
                    // nothing.
                    if(buff.MaxRound < round && newadd == 0)
                    {
                        buff.CurRound += (round - buff.MaxRound);
                        buff.MaxRound = round;
                    }
                    else if(newadd == 1)
                    {
                        buff.UpdRound();
                        // An icon whose count has reached 0 is taken out of buffers, so the
                        // visibility loop below no longer manages it.
                        if (buff.CurRound == 0) {
                            buffers.Remove(obj);
                        }
                    }
                    isHas = true;
                    // Leaving the loop right away also makes the Remove above possible without
                    // breaking the foreach.
                    break;
                }
            }
        }
        // A new icon is created only when adding a type that has no icon yet; a tick for an
        // unknown type does nothing.
        if(isHas == false && newadd == 0)
        {
            GameObject buff = PrefabsKey.Load(PrefabsKey.BuffState);
            buff.GetComponent<BuffState>().Init(type, round);
            buff.transform.SetParent(BufferAll);
            buff.transform.localPosition = new Vector3(0, 0, 0);
            buff.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            buffers.Add(buff);
            if(buff.activeSelf == false)
                buff.SetActive(true);
        }
        
        for(var i = 0; i<buffers.Count;i ++)
        {
            // Only the first five icons in the list are shown and the rest are hidden, so removing
            // an earlier one reveals the next.
            if(i < 5)
            {
                buffers[i].SetActive(true);
            }
            else
                buffers[i].SetActive(false);
        }
    }
}
