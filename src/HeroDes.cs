/*
 * Holds one hero's combat figures (HP, energy, level, position) and fifteen timed stat lists, each
 * a List<int[]> whose entries are {turns left, amount}. The stat properties read a list by folding
 * its entries into a two-slot array, and their setters append a new entry. InitSkill registers the
 * lists in allState2 under one-letter keys, and loopReduceState counts every entry down once per
 * call, dropping entries that reach zero. AttEnegy, touchEffect, InitBuff and Hurt ask
 * FightConsts.skillSet for a SkillReturn, apply each returned state to the hero whose Activity
 * matches, and hand per-Activity damage, heal and energy back to the caller. InitSkill must run
 * once and before loopReduceState, because it uses Dictionary.Add, which throws on a key that an
 * earlier loopReduceState indexer write would already have created.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 英雄的数据模型
/// </summary>

public class HeroDes : ReusbleObject, IReusable
{
    /// <summary>
    /// Backing value for Activity, the number every skill routine here uses to match a returned
    /// state to the hero in the list that receives it.
    /// </summary>
    int isActivity;
    /// <summary>
    /// Set to 1 at the start of each AttEnegy call.
    /// </summary>
    [HideInInspector]
    public int isAtted;
    [HideInInspector]
    public int m_camp;
    [HideInInspector]
    public int m_kind;
    //普通攻击
    [HideInInspector]
    public int normalId;
    [HideInInspector]
    public int normalTuro;
    //技能ID回合准备技能（无技能为0）
    [HideInInspector]
    public int skillId;
    //技能准备回合（没有为-1）
    [HideInInspector]
    public int skillTuro;

    [HideInInspector]
    public string normalMusic;
    [HideInInspector]
    public string skillMusic;

    [HideInInspector]
    public int m_advance;

    /// <summary>
    /// Entry layout for all fifteen lists: [0] is the turns left, which loopReduceState decrements,
    /// and [1] is the amount the getters add up. A list stays null until its property setter is
    /// first written.
    /// </summary>
    List<int[]> m_attract;//吸引仇恨值
    List<int[]> m_def;//防御物理攻击
    List<int[]> m_speed;//速度行动顺序
    List<int[]> m_crit;//暴击概率
    List<int[]> m_critDamage;//暴击伤害系数
    List<int[]> m_hit;//命中
    List<int[]> m_miss;//闪避率
    List<int[]> m_health;//生命值
    List<int[]> m_freecontrol;//免控概率
    List<int[]> m_reduHurt;//减伤比率
    List<int[]> m_loopHurt;//反击伤害系数（回合）
    List<int[]> m_control;//控制（回合数，可能性）
    List<int[]> m_sunder;//破防（回合数，可能性）
    List<int[]> m_skillAdd;//各种技能的加成
    List<int[]> m_noSkill;//沉默

    /// <summary>
    /// Lets loopReduceState walk all stat lists by key. The lists are reference types, so the
    /// dictionary and the fields share the same list objects, except where a field was still null
    /// when it was stored here.
    /// </summary>
    public Dictionary<string, List<int[]>> allState2  = new Dictionary<string, List<int[]>>();
    /// <summary>
    /// Skill groups passed to every skillSet call: "skill" comes from the Skill setter,
    /// caller-chosen keys from PassiveSkill, and "buff" exists only while InitBuff runs.
    /// </summary>
    public Dictionary<string, AllSkill[]> m_passiveskill = new Dictionary<string, AllSkill[]>();//技能Arry（主技能、被动技能）

    private int m_herolv;
    /// <summary>
    /// HP is clamped to [0, m_hp[1]], so MaxHP must be set before HP. Writing HP = 80 while MaxHP
    /// is still 0 stores 0.
    /// </summary>
    public int[] m_hp = new int[2];//生命值 0当前生命值   1最大生命值
    /// <summary>
    /// {current, cap}: the Energy setter clamps writes to [0, 150] unless the cap slot is changed.
    /// </summary>
    public int[] m_Energy = { 70, 150 };//斗气

    private Vector3 m_LocalPos;


    /// <summary>
    /// AttEnegy clears this at the start of each attack.
    /// </summary>
    public  bool attMiss = false;
    /// <summary>
    /// Set by AttEnegy when it casts the skill, and kept until the next AttEnegy call. While it is
    /// true, the Attract getter scales its amounts by SkillAdd.
    /// </summary>
    bool isSkill;

    /// <summary>
    /// Stores every stat list in allState2, then runs the "F" skill group against all heroes and
    /// applies the resulting states. A field that is null at this point is stored as null and is
    /// only picked up later, when loopReduceState re-syncs.
    /// </summary>
    public void InitSkill(Hero att,List<GameObject> all)
    {
        //状态
        allState2.Add("a", m_attract);
        allState2.Add("b", m_crit);
        allState2.Add("c", m_critDamage);
        allState2.Add("d", m_health);
        allState2.Add("f", m_def);
        allState2.Add("g", m_speed);
        allState2.Add("h", m_hit);
        allState2.Add("i", m_miss);
        allState2.Add("j", m_loopHurt);
        allState2.Add("k", m_freecontrol);
        allState2.Add("l", m_reduHurt);
        allState2.Add("n", m_control);
        allState2.Add("o", m_skillAdd);
        allState2.Add("p", m_noSkill);
        allState2.Add("q",m_sunder);

   // The SkillReturn's state list carries type, activity, loop and damage for each effect to
   // apply.
   SkillReturn skillr =  FightConsts.skillSet("F", gameObject.GetComponent<Hero>(),all, m_passiveskill);

   // For each state, the hero in all whose Activity equals the state's activity receives {loop,
   // damage}, the same {turns, amount} layout the stat setters take. First throws
   // InvalidOperationException if no hero matches.
   for (int i = skillr.state.Count-1; i >=0 ; i--)
   {
       FightConsts.selectValue(skillr.state[i].type,all.First(hero =>
       {
           return hero.GetComponent<Hero>().Activity == skillr.state[i].activity;
       }).GetComponent<Hero>(), new int[] { skillr.state[i].loop, skillr.state[i].damage });
   }
    }
  
    /// <summary>
    /// Called once per round. It first writes the fields into the dictionary, so lists that setters
    /// created after InitSkill (when the field was still null) are included in the countdown.
    /// </summary>
    public void loopReduceState()
    {
        allState2["a"] = m_attract;
        allState2["b"] = m_crit;
        allState2["c"] = m_critDamage;
        allState2["d"] = m_health;
        allState2["f"] = m_def;
        allState2["g"] = m_speed;
        allState2["h"] = m_hit;
        allState2["i"] = m_miss;
        allState2["j"] = m_loopHurt;
        allState2["k"] = m_freecontrol;
        allState2["l"] = m_reduHurt;
        allState2["n"] = m_control;
        allState2["o"] = m_skillAdd;
        allState2["p"] = m_noSkill;
        allState2["q"] = m_sunder;

        // Only list contents change inside this loop and the dictionary itself is not modified, so
        // enumerating Keys does not throw.
        foreach (var item in allState2.Keys)
        {
            if (allState2[item] == null)
            {
                continue;
            }
            // Walks backwards so removing entry j does not shift entries still to be visited. For
            // example, {2,30} becomes {1,30}, then {0,30} on the next call, and is removed then.
            // An entry stored with 0 turns is removed without a decrement. An entry with negative
            // turns, such as -1, is neither decremented nor removed, so it lasts indefinitely.
            for (int j = allState2[item].Count - 1; j >= 0; j--)
            {
                if (allState2[item][j][0] > 0)
                {
                    allState2[item][j][0]--;
                }
                if (allState2[item][j][0] == 0)
                {
                    allState2[item].Remove(allState2[item][j]);
                }
            }
        }

        // Copies the dictionary's lists back into the fields so both views refer to the same list
        // objects.
        m_attract=allState2["a"];
        m_crit=allState2["b"];
        m_critDamage=allState2["c"];
        m_health=allState2["d"];
        m_def=allState2["f"];
        m_speed=allState2["g"];
        m_hit=allState2["h"];
        m_miss=allState2["i"];
        m_loopHurt=allState2["j"];
        m_freecontrol=allState2["k"];
        m_reduHurt=allState2["l"];
        m_control=allState2["n"];
        m_skillAdd=allState2["o"];
        m_noSkill=allState2["p"];
        m_sunder=allState2["q"] ;
    }

    /// <summary>
    /// Applies a camp buff: it builds a temporary "buff" group from DataTools.CampBuff(index) and
    /// runs it with only this hero as a possible target. Add throws if a "buff" group is already
    /// present.
    /// </summary>
    public void InitBuff(int index,Hero att)
    {
        m_passiveskill.Add("buff", FightConsts.groupSkill(DataTools.CampBuff(index)));
        // Because the list holds only this hero, any state whose activity is not this hero's
        // Activity makes First throw.
        List<GameObject> all=new List<GameObject>();
        all.Add(gameObject);
        SkillReturn skillr = FightConsts.skillSet("buff", gameObject.GetComponent<Hero>(), all, m_passiveskill);

        for (int i = skillr.state.Count - 1; i >= 0; i--)
        {
            FightConsts.selectValue(skillr.state[i].type, all.First(hero =>
            {
                return hero.GetComponent<Hero>().Activity == skillr.state[i].activity;
            }).GetComponent<Hero>(), new int[] { skillr.state[i].loop, skillr.state[i].damage });
        }

        // Removing the group keeps later skillSet calls from running the buff again and lets
        // InitBuff be called another time.
        m_passiveskill.Remove("buff");
    }

    /// <summary>
    /// 普通攻击具体方法
    /// </summary>
    public SkillReturn AttEnegy(List<GameObject> all)
    {
        // Runs one attack in up to two phases: the attack itself ("skill|A" or "A"), then, only if
        // some target took nonzero hurt, the "B" follow-up against those targets. The "B" results
        // are merged into the first SkillReturn, which is returned.
        isAtted = 1;
        attMiss = false;
        isSkill = false;
        SkillReturn skillr = null;
        SkillReturn skillr2 = null;
        //判断是否可以释放技能（无沉默并且有斗气）
        if (Energy >= Consts.maxEnergyValue && NoSkill[0] <= 0)
        {
            // The skill is used only when Energy has reached Consts.maxEnergyValue and NoSkill[0],
            // the summed turns of all silence entries, is not positive. Any silence entry with
            // turns left therefore blocks it.
            isSkill = true;
            skillr = FightConsts.skillSet("skill|A", gameObject.GetComponent<Hero>(), all, m_passiveskill);
        }
        else
        {
            skillr = FightConsts.skillSet("A", gameObject.GetComponent<Hero>(), all, m_passiveskill);
        }
        
        // Applies the first phase's states before any hit check, so they take effect even when the
        // attack deals no damage.
        for (int i = skillr.state.Count-1; i >=0 ; i--)
        {
                FightConsts.selectValue(skillr.state[i].type, all.First(hero =>
                {
                    return hero.GetComponent<Hero>().Activity == skillr.state[i].activity;
                }).GetComponent<Hero>(), new int[] { skillr.state[i].loop, skillr.state[i].damage });
        }
        //判断普通攻击是否击中敌人
        bool isHit = false;
        // Energy is gained once per attack, not once per target, on the first key with nonzero
        // hurt. The setter clamps, so with a cap of 150 and a gain of 20, 140 becomes 150, not
        // 160.
        foreach (int leg in skillr.hurtActivity.Keys)
        {
            if (skillr.hurtActivity[leg] != 0)
            {
                if (Energy < Consts.maxEnergyValue)
                {
                    Energy += Consts.attractEnergyValue;
                }
                isHit = true;
                break;
            }
        }
        //普通攻击未击中
        if (!isHit)
        {
            // On a full miss the "B" phase is skipped and the energy reset below is never reached,
            // so a cast skill leaves Energy unchanged.
            return skillr;
        }

        //普通攻击击中 判断是否触发吸血等或者技能伤害
        List<int> listAcount = new List<int>();
        // Collects the Activities that took nonzero hurt. These are the only targets handed to the
        // "B" phase.
        foreach (int act in skillr.hurtActivity.Keys)
        {
            if (skillr.hurtActivity[act] != 0)
            {
                listAcount.Add(act);
            }
        }
        // The fifth argument is null here, while touchEffect passes its effect string in that
        // position.
        skillr2 = FightConsts.skillSet("B", gameObject.GetComponent<Hero>(), all, m_passiveskill, null, listAcount);

        // The follow-up's states are applied here, before they are copied into skillr further
        // down.
        for (int i = skillr2.state.Count-1; i >=0 ; i--)
        {
                FightConsts.selectValue(skillr2.state[i].type, all.First(hero =>
                {
                    return hero.GetComponent<Hero>().Activity == skillr2.state[i].activity;
                }).GetComponent<Hero>(), new int[] { skillr2.state[i].loop, skillr2.state[i].damage });
           
        }
        //把skillr2的heal和hurtActivity合并到skillr
        if (skillr2.healthActivity != null)
        {
            // Sums per Activity. For hurt, skillr {3: 50} merged with skillr2 {3: 20, 5: 10} gives
            // {3: 70, 5: 10}. The same rule applies to heal and energy.
            foreach (int ac in skillr2.healthActivity.Keys)
            {
                if (skillr.healthActivity.ContainsKey(ac))
                {
                    skillr.healthActivity[ac] += skillr2.healthActivity[ac];
                }
                else
                {
                    skillr.healthActivity.Add(ac, skillr2.healthActivity[ac]);
                }
            }
        }
        if (skillr2.hurtActivity != null)
        {
            foreach (int c in skillr2.hurtActivity.Keys)
            {
                if (skillr.hurtActivity.ContainsKey(c))
                {
                    skillr.hurtActivity[c] += skillr2.hurtActivity[c];
                }
                else
                {
                    skillr.hurtActivity.Add(c, skillr2.hurtActivity[c]);
                }
            }
        }
        if (skillr2.enegyActivity != null)
        {
            foreach (int key in skillr2.enegyActivity.Keys)
            {
                if (skillr.enegyActivity.ContainsKey(key))
                {
                    skillr.enegyActivity[key] += skillr2.enegyActivity[key];
                }
                else
                {
                    skillr.enegyActivity.Add(key, skillr2.enegyActivity[key]);
                }
            }
        }
        //把skillr2的state复制到skillr
        if (skillr2.state != null)
        {
            // Appends the follow-up's states after the first phase's, so the caller receives both
            // sets, already applied.
            foreach(var item in skillr2.state)
            {
                skillr.state.Add(item);
            }
        }

        //如果有技能就斗气归0
        if (isSkill)
        {
            // Spent only when the skill was cast and at least one target was hit.
            Energy = 0;
        }
        return skillr;

    }

    //触碰效果技能
    public SkillReturn touchEffect(List<GameObject> all, string effect)
    {
        // Runs the "E" group with the given effect string against all heroes, applies its states
        // and returns the SkillReturn unchanged.
        Hero tatt = gameObject.GetComponent<Hero>();
        SkillReturn skillr = FightConsts.skillSet("E", tatt, all, m_passiveskill, effect, null);

        for (int i = skillr.state.Count - 1; i >= 0; i--)
        {
            FightConsts.selectValue(skillr.state[i].type, all.First(hero =>
            {
                return hero.GetComponent<Hero>().Activity == skillr.state[i].activity;
            }).GetComponent<Hero>(), new int[] { skillr.state[i].loop, skillr.state[i].damage });
        }
        return skillr;
    }
    /// <summary>
    /// 根据攻击伤害计算自身生命
    /// </summary>
    public int attHurt(int hurt)
    {
        // A hurt of 0 leaves HP alone. Otherwise the summed defence Def[1] is subtracted and at
        // least 1 HP is always lost. With Def[1] = 30, hurt 20 costs 1 HP and hurt 50 costs 20.
        if (hurt != 0)
        {
            if (hurt - Def[1] <= 0)
            {
                HP = HP - 1;
            }
            else
            {
                HP = HP - (hurt - Def[1]);
            }
        }
        return HP;
    }
    /// <summary>
    /// 被攻击伤害计算
    /// </summary>
    /// <param name="hurt">普通攻击:1</param>
    public attDescribe Hurt(int hurt, int sunderNum, List<GameObject> all, bool isCrit)
    {
        // For nonzero hurt, runs the "D" group, lowers HP after defence and damage reduction,
        // gains energy, and turns each returned state into counter damage stored on the result. A
        // hurt of 0 returns only the crit flag.
        attDescribe ht = new attDescribe();
        //是否暴击
        ht.isCrit = isCrit;
        if (hurt != 0)
        {
            SkillReturn skillr = FightConsts.skillSet("D", gameObject.GetComponent<Hero>(), all, m_passiveskill);

            //减去防御力
            float f = Def[1] / (HeroLv / 4.0f + 10) / 100 * (1 - sunderNum / 100f);
            // Caps the defence share at 0.7. With Def[1] = 2000 at level 40, f is 1.0, which
            // becomes 0.7, so at least 30% of the hurt still lands before reduction.
            float xishu = f >= 0.7f ? 0.7f : f;
            // Each part is truncated separately. With hurt 1000, xishu 0.15 and ReduHurt[1] = 20:
            // 850 - 170, so HP drops by 680 and is clamped at 0.
            HP = HP - ((int)(hurt * (1 - xishu)) - (int)(hurt * (1 - xishu) * ReduHurt[1] / 100f));
            // Applied on every nonzero hit and clamped to the energy cap.
            Energy += Consts.hurtEnergyValue;
            for (int i = skillr.state.Count-1; i >=0 ; i--)
            {
                // States with loop -2 are not applied to any hero, but they still produce counter
                // damage below.
                if (skillr.state[i].loop != -2)
                {
                    FightConsts.selectValue(skillr.state[i].type,all.First(hero =>
                    {
                        return hero.GetComponent<Hero>().Activity == skillr.state[i].activity;
                    }).GetComponent<Hero>(), new int[] { skillr.state[i].loop, skillr.state[i].damage });
                }

                //判断反击伤害
                ht.isAcco = true;
                // Random.Range(int, int) returns 0 to 99, and the test passes for Crit[1] + 1 of
                // those values. Crit[1] = 20 gives 21 chances in 100.
                if (Random.Range(0, 100) <= Crit[1])
                {//只计算反击暴击 对于技能攻击的暴击不算
                    
                    ht.accoCrit = true;
                    // CritDamage[1] / 100 is integer division. With CritDamage[1] = 150 and damage
                    // 40, the factor is 1.5 and the result is 60. With CritDamage[1] = 99, the
                    // factor is 0.5 and the result is 20.
                    ht.accoDamage = (int)(skillr.state[i].damage * (0.5 + CritDamage[1] / 100));
                }
                else
                {
                    ht.accoDamage = (int)skillr.state[i].damage;
                }

                //移除反击技能状态
                skillr.state.Remove(skillr.state[i]);
            }
            ht.skillr = skillr;
        }
        return ht;
    }

    /// <summary>
    /// 英雄的位置
    /// </summary>
    /// <value>The local position.</value>
    public Vector3 LocalPos
    {
        get { return m_LocalPos; }
        set { m_LocalPos = value; }
    }
    /// <summary>
    /// Herolv
    /// </summary>
    /// <value>The Herolv.</value>
    public int HeroLv
    {
        get { return m_herolv; }
        set { m_herolv = value; }
    }
    /// <summary>
    /// 英雄生命
    /// </summary>
    /// <value>The HP.</value>
    public int HP
    {
        get { return m_hp[0]; }
        // Clamps to [0, MaxHP]: with MaxHP 100, writing 130 stores 100 and writing -5 stores 0.
        // Writing the current value returns early.
        set { value = Mathf.Clamp(value, 0, m_hp[1]); if (value == m_hp[0]) return; m_hp[0] = value; }
    }
    /// <summary>
    /// 英雄最大生命值
    /// </summary>
    /// <value>The max H.</value>
    public int MaxHP
    {
        get { return m_hp[1]; }
        // Negative values become 0. Lowering MaxHP does not pull down a current HP that is above
        // it; only the next HP write clamps it.
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            m_hp[1] = (value);
        }
    }
    /// <summary>
    /// 英雄怒气值
    /// </summary>
    /// <value>The Energy.</value>
    public int Energy
    {
        get { return m_Energy[0]; }
        set
        {
            // Clamped to [0, m_Energy[1]], so gains past the cap are lost.
            value = Mathf.Clamp(value, 0, m_Energy[1]);
            m_Energy[0] = value;
        }
    }

    public string Skill
    {
        set
        {
            // Add throws if "skill" is set a second time.
            m_passiveskill.Add("skill", FightConsts.groupSkill(value));
        }
    }
    //被动技能
    public Dictionary<string, string> PassiveSkill
    {
        set
        {
            // Each entry is turned into a skill group under its own key. Add throws on any key
            // already present, including "skill" or "buff".
            if (m_passiveskill == null)
            { return; }
            foreach (var item in value.Keys)
            {
                m_passiveskill.Add(item,FightConsts.groupSkill(value[item]));
            }
        }
    }
    //斗气+技能提升
    public int[] SkillAdd
    {
        get
        {
            // Slot 0 is the first entry's amount and slot 1 is the sum of all amounts. Entries
            // {2,10} and {1,15} give {10, 25}, and an empty list gives {0, 0}.
            if (m_skillAdd == null || m_skillAdd.Count == 0)
            {
                return new int[2];
            }
            int[] value = { m_skillAdd[0][1], 0 };
            for (int i = 0; i < m_skillAdd.Count; i++)
            {
                value[1] += m_skillAdd[i][1];
            }
          return value;
        }
        set
        {

            // The list is created even for a null value, so a null write only ensures the list
            // exists. Only the first two elements are copied, so the caller's array is not kept.
            if (m_skillAdd == null)
            {
                m_skillAdd = new List<int[]>();
            }
            if (value == null)
            {
                return;
            }
            m_skillAdd.Add(new int[] { value[0], value[1] });
        }
    }
    //破防
    public int[] Sunder
    {
        get
        {
            if (m_sunder == null || m_sunder.Count == 0)
            {
                return new int[2];
            }
            int[] value = { m_sunder[0][1], 0 };
            for (int i = 0; i < m_sunder.Count; i++)
            {
                value[1] += m_sunder[i][1];
            }
            return value;
        }
        set
        {

            if (m_sunder == null)
            {
                m_sunder = new List<int[]>();
            }
            if (value == null)
            {
                return;
            }
            m_sunder.Add(new int[] { value[0], value[1] });
        }
    }
    /// <value>The Attract.</value>
    public int[] Attract
    {
        get
        {
            if (m_attract == null || m_attract.Count == 0)
            {
                return new int[2] { 0, 0 }; ;
            }
            int[] value = { m_attract[0][1], 0 };
            for (int i = 0; i < m_attract.Count; i++)
            {
                if (isSkill)
                {
                  // Each amount is scaled with integer division: an amount of 30 with SkillAdd[1]
                  // = 25 adds 30 * 125 / 100 = 37.
                  value[1] += (m_attract[i][1]) * (100 + SkillAdd[1]) / 100;
                }
                else
                {
                  value[1] += (m_attract[i][1]);
                }
            }
            return value;
        }
        set
        {
            if (m_attract == null)
            {
                m_attract = new List<int[]>();
            }
            if (value == null)
            {
                return;
            }
            m_attract.Add(new int[] { value[0], value[1] });
        }
    }
    /// <summary>
    /// 反射伤害
    /// </summary>
    /// <value>The loop hurt.</value>
    public int[] LoopHurt
    {
        get
        {
            if (m_loopHurt == null || m_loopHurt.Count == 0)
            {
                return new int[] { Attract[1], 0 }; ;
            }
            // Slot 0 is the current Attract total, not a loopHurt amount. Slot 1 sums the loopHurt
            // amounts the same way whether or not isSkill is set.
            int[] value = { Attract[1], 0 };
            for (int i = 0; i < m_loopHurt.Count; i++)
            {
                if (isSkill)
                {
                    value[1] += m_loopHurt[i][1];
                }
                else
                {
                    value[1] += m_loopHurt[i][1];
                }
            }
            return value;
        }
        set
        {
            if (m_loopHurt == null)
            {
                m_loopHurt = new List<int[]>();
            }
            if (value == null)
            {
                return;
            }
            m_loopHurt.Add(new int[] { value[0], value[1] });
        }
    }
    /// <value>The def.</value>
    public int[] Def
    {
        get
        {
            if (m_def == null || m_def.Count == 0)
            {
                return new int[2] { 0, 0 }; ;
            }
            int[] value = { m_def[0][1], 0 };
            for (int i = 0; i < m_def.Count; i++)
            {
                value[1] += m_def[i][1];
            }
            return value;
        }
        set
        {
            if (m_def == null)
            {
                m_def = new List<int[]>();
            }
            if (value == null)
            {
                return;
            }
            m_def.Add(new int[] { value[0], value[1] });
        }
    }
    /// <value>The Speed.</value>
    public int[] Speed
    {
        get
        {
            if (m_speed == null || m_speed.Count == 0)
            {
                return new int[2] { 0, 0 }; ;
            }
            int[] value = { m_speed[0][1], 0 };
            for (int i = 0; i < m_speed.Count; i++)
            {
                value[1] += m_speed[i][1];
            }
            return value;
        }
        set
        {
            if (m_speed == null)
            {
                m_speed = new List<int[]>();
            }
            if (value == null)
            {
                return;
            }
            m_speed.Add(new int[] { value[0], value[1] });
            // After appending, the "E_ReList" event is sent. A null value returns before this
            // point and sends nothing.
            MVC.SendEvent("E_ReList",null);
        }
    }
    /// <value>The Crit.</value>
    public int[] Crit
    {
        get
        {
            if (m_crit == null || m_crit.Count == 0)
            {
                return new int[2] { 0, 0 }; ;
            }
            int[] value = { m_crit[0][1], 0 };
            for (int i = 0; i < m_crit.Count; i++)
            {
                value[1] += m_crit[i][1];
            }
            return value;
        }
        set
        {
            if (m_crit == null)
            {
                m_crit = new List<int[]>();
            }
            if (value == null)
            {
                return;
            }
            m_crit.Add(new int[] { value[0], value[1] });
        }
    }
    /// <value>The CritDamage.</value>
    public int[] CritDamage
    {
        get
        {
            if (m_critDamage == null || m_critDamage.Count == 0)
            {
                return new int[2] { 0, 0 }; ;
            }
            int[] value = { m_critDamage[0][1], 0 };
            for (int i = 0; i < m_critDamage.Count; i++)
            {
                value[1] += m_critDamage[i][1];
            }
            return value;
        }
        set
        {
            if (m_critDamage == null)
            {
                m_critDamage = new List<int[]>();
            }
            if (value == null)
            {
                return;
            }
            m_critDamage.Add(new int[] { value[0], value[1] });
        }
    }
    /// <summary>
    /// 英雄生命提升效果
    /// </summary>
    /// <value>The Health.</value>
    public int[] Health
    {
        get
        {
            if (m_health == null || m_health.Count == 0)
            {
                // As in LoopHurt, slot 0 is Attract[1]. Only slot 1 comes from the health entries.
                return new int[] { Attract[1], 0 }; ;
            }
            int[] value = { Attract[1], 0 };
            for (int i = 0; i < m_health.Count; i++)
            {
                value[1] += m_health[i][1];
            }
            return value;
        }
        set
        {
            if (m_health == null)
            {
                m_health = new List<int[]>();
            }
            if (value == null)
            {
                return;
            }
            m_health.Add(new int[] { value[0], value[1] });
        }
    }
    /// <value>The Hit.</value>
    public int[] Hit
    {
        get
        {
            if (m_hit == null || m_hit.Count == 0)
            {
                return new int[2] { 0, 0 }; ;
            }
            int[] value = { m_hit[0][1], 0 };
            for (int i = 0; i < m_hit.Count; i++)
            {
                value[1] += m_hit[i][1];
            }
            return value;
        }
        set
        {
            if (m_hit == null)
            {
                m_hit = new List<int[]>();
            }
            if (value == null)
            {
                return;
            }
            m_hit.Add(new int[] { value[0], value[1] });
        }
    }
    /// <value>The Miss.</value>
    public int[] Miss
    {
        get
        {
            if (m_miss == null || m_miss.Count == 0)
            {
                return new int[2] { 0, 0 }; ;
            }
            int[] value = { m_miss[0][1], 0 };
            for (int i = 0; i < m_miss.Count; i++)
            {
                value[1] += m_miss[i][1];
            }
            return value;
        }
        set
        {
            if (m_miss == null)
            {
                m_miss = new List<int[]>();
            }
            if (value == null)
            {
                return;
            }
            m_miss.Add(new int[] { value[0], value[1] });
        }
    }
    /// <summary>
    /// 免控概率
    /// </summary>
    /// <value>The free control.</value>
    public int[] FreeControl
    {
        get
        {
            if (m_freecontrol == null || m_freecontrol.Count == 0)
            {
                return new int[2] { 0, 0 }; ;
            }
            int[] value = { m_freecontrol[0][1], 0 };
            for (int i = 0; i < m_freecontrol.Count; i++)
            {
                value[1] += m_freecontrol[i][1];
            }
            return value;
        }
        set
        {
            if (m_freecontrol == null)
            {
                m_freecontrol = new List<int[]>();
            }
            if (value == null)
            {
                return;
            }
            m_freecontrol.Add(new int[] { value[0], value[1] });
        }
    }
    /// <summary>
    /// 减伤比率
    /// </summary>
    /// <value>The redu hurt.</value>
    public int[] ReduHurt
    {
        get
        {
            if (m_reduHurt == null || m_reduHurt.Count == 0)
            {
                return new int[2] { 0, 0 }; ;
            }
            int[] value = { m_reduHurt[0][1], 0 };
            for (int i = 0; i < m_reduHurt.Count; i++)
            {
                value[1] += m_reduHurt[i][1];
            }
            return value;
        }
        set
        {
            if (m_reduHurt == null)
            {
                m_reduHurt = new List<int[]>();
            }
            if (value == null)
            {
                return;
            }
            m_reduHurt.Add(new int[] { value[0], value[1] });
        }
    }
    /// <summary>
    /// 控制
    /// </summary>
    /// <value>The control.</value>
    public int[] Control
    {
        get
        {
            if (m_control == null || m_control.Count == 0)
            {
                return new int[2] { 0, 0 }; ;
            }
            // Both slots sum turns left, not amounts. Entries {2,50} and {3,80} give {5, 5}.
            int[] value = new int[2] { 0, 0 };
            for (int i = 0; i < m_control.Count; i++)
            {
                value[0] += m_control[i][0];
                value[1] += m_control[i][0];
            }
            return value;
        }
        set
        {
            if (m_control == null)
            {
                m_control = new List<int[]>();
            }
            if (value == null)
            {
                return;
            }
            m_control.Add(new int[] { value[0], value[1] });
        }
    }
    /// <summary>
    /// 沉默
    /// </summary>
    /// <value>The no skill.</value>
    public int[] NoSkill
    {
        get
        {
            if (m_noSkill == null || m_noSkill.Count == 0)
            {
                return new int[2] { 0, 0 }; ;
            }
            // Same folding as Control: NoSkill[0] is the total silence turns, which AttEnegy
            // checks before casting the skill.
            int[] value = new int[2] { 0, 0 };
            for (int i = 0; i < m_noSkill.Count; i++)
            {
                value[0] += m_noSkill[i][0];
                value[1] += m_noSkill[i][0];
            }
            return value;
        }
        set
        {
            if (m_noSkill == null)
            {
                m_noSkill = new List<int[]>();
            }
            if (value == null)
            {
                return;
            }
            m_noSkill.Add(new int[] { value[0], value[1] });
        }
    }
    /// <summary>
    /// 英雄是否死亡
    /// </summary>
    /// <value><c>true</c> if this instance is dead; otherwise, <c>false</c>.</value>
    public bool IsDead
    {
        // Reads the raw slot. HP cannot go below 0, so this is true exactly when current HP is 0.
        get { return m_hp[0] <= 0; }
    }
    /// <summary>
    /// 英雄是否活着
    /// </summary>
    public int Activity
    {
        // Used as the identifier that matches SkillReturn states and hurt or heal keys to heroes.
        get { return isActivity; }
        set { isActivity = value; }
    }

    /// <summary>
    /// 受伤
    /// </summary>
    /// <param name="hit">伤害值</param>
    public virtual void Damage(int hit)
    {
        // Hits on a dead hero are ignored. Otherwise HP drops by hit and is clamped at 0.
        if (IsDead) return;
        HP = HP - hit;
    }
    /// <summary>
    ///  英雄死亡
    /// </summary>
    protected virtual void OnDead(HeroDes role)
    {
    }

    public override void OnSpawn()
    {
    }
    public override void OnUnspawn()
    {
        // MaxHP is set to 0 first, so the HP setter then clamps HP to 0. Energy, the stat lists,
        // allState2 and m_passiveskill are left as they are.
        HP = MaxHP = 0;
    }
}
