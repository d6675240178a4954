/*
 * Parses skill text into AllSkill entries and settles one trigger moment of the older fight.
 * Attack damage goes straight to the target through Hero.Hurt, while heals, energy and state
 * changes are collected in a SkillReturn for the caller to apply. groupSkill turns each '/' entry
 * into a key-to-number dictionary, with its trigger chance (L, default 100), rounds (Y) and
 * no-miss flag (N). skillSet picks the living targets and calls Strike for attacks and Apply for
 * each item of every matching skill. The caller can then write a state's {rounds, value} array
 * onto a hero with selectValue.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 旧战斗（UIFight1、Hero）的技能规则。技能文本与 FightUtil.AnalyzeSkill 同一写法：'/' 分条，
/// '&amp;' 分项，项为 键=值（无 '=' 时值为 0）。技能字典的键是触发时机加序号（"F_0"），
/// 主动技能为 "skill"，阵营加成为 "buff"。触发时机：F 开场，A 普攻，B 命中后，D 被击，E 触碰效果。
/// 效果的目标（FW）：1 自己，3 我方，4 敌方，5 传入的目标；不写时为传入的目标，没有则为自己。
/// </summary>
public static class FightConsts
{
    /// <summary>
    /// 技能项对应的状态键（HeroDes.allState2），'-' 表示减少
    /// </summary>
    static readonly Dictionary<string, string> stateKeys = new Dictionary<string, string>
    {
        { "C", "b" }, { "D", "-b" }, { "E", "c" }, { "H", "l" }, { "I", "-l" }, { "J", "g" }, { "K", "-g" },
        { "M", "q" }, { "O", "h" }, { "P", "i" }, { "Q", "-i" }, { "U", "k" }, { "V", "l" }, { "AM", "a" },
        { "AI", "j" }, { "AJ", "j" }, { "AK", "j" }, { "Z", "n" }, { "AA", "n" }, { "BB", "n" }, { "CC", "p" }
    };

    /// <summary>
    /// 解析技能文本
    /// </summary>
    public static AllSkill[] groupSkill(string skill)
    {
        // Null or empty text yields no entries, not one entry holding an empty key.
        if (string.IsNullOrEmpty(skill))
        {
            return new AllSkill[0];
        }
        return skill.Split('/').Select(entry =>
        {
            AllSkill s = new AllSkill { num = new Dictionary<string, int>() };
            foreach (string item in entry.Split('&'))
            {
                string[] kv = item.Split('=');
                int value = 0;
                if (kv.Length > 1)
                {
                    // An item without '=' keeps 0, and a non-numeric value also ends as 0 because
                    // TryParse sets its out value to 0 on failure.
                    int.TryParse(kv[1], out value);
                }
                // A key repeated within one entry keeps its last value.
                s.num[kv[0]] = value;
            }
            // Example: "A=120&L=50&N" gives num {A:120, L:50, N:0}, percent 50, loop 0 and nomiss
            // true.
            s.percent = s.num.ContainsKey("L") ? s.num["L"] : 100;
            s.loop = s.num.ContainsKey("Y") ? s.num["Y"] : 0;
            s.nomiss = s.num.ContainsKey("N");
            return s;
        }).ToArray();
    }

    /// <summary>
    /// 按触发时机结算技能：攻击的伤害直接作用到目标（Hurt），加血、斗气和状态交给调用者
    /// </summary>
    public static SkillReturn skillSet(string type, Hero att, List<GameObject> all, Dictionary<string, AllSkill[]> skills, string effect = null, List<int> targets = null)
    {
        SkillReturn r = new SkillReturn
        {
            hurtActivity = new Dictionary<int, int>(),
            healthActivity = new Dictionary<int, int>(),
            enegyActivity = new Dictionary<int, int>(),
            state = new List<stateBuff>(),
            isReturnAtt = new Dictionary<int, attDescribe>()
        };
        List<Hero> heroes = all.Select(go => go.GetComponent<Hero>()).Where(h => h.HP > 0).ToList();
        // Sides are split at Activity 6: for an attacker at 3, a hero at 8 is an enemy and one at
        // 2 is an ally.
        List<Hero> enemies = heroes.Where(h => (h.Activity <= 6) != (att.Activity <= 6)).ToList();
        // type can join several kinds with '|', such as "A|skill", and each kind is matched on its
        // own.
        string[] kinds = type.Split('|');
        bool isSkill = kinds.Contains("skill");

        if (kinds.Contains("A"))
        {
            // 普攻打第一个活着的敌人，主动技能打所有活着的敌人，伤害按技能的 A（百分比）
            int ratio = isSkill ? skills["skill"].Select(s => s.num.ContainsKey("A") ? s.num["A"] : 100).DefaultIfEmpty(100).Max() : 100;
            bool nomiss = isSkill && skills["skill"].Any(s => s.nomiss);
            // A normal attack hits only the first living enemy, in the order of all.
            foreach (Hero t in isSkill ? enemies : enemies.Take(1))
            {
                Strike(r, att, t, att.Attract[1] * ratio / 100, nomiss, all);
            }
        }

        foreach (string key in skills.Keys.ToList())
        {
            // The kind is the part before '_', so "F_0" gives "F", while "skill" and "buff" are
            // their own kinds; type "E" lets every key through and filters each entry by effect
            // instead.
            string kind = key.Split('_')[0];
            if (type != "E" && !kinds.Contains(kind))
            {
                continue;
            }
            foreach (AllSkill s in skills[key])
            {
                // Random.Range on ints returns 0 to 99, so L=100 always fires, L=0 never fires and
                // L=30 fires on 30 of the 100 values.
                if ((type == "E" && !s.num.ContainsKey(effect)) || Random.Range(0, 100) >= s.percent)
                {
                    continue;
                }
                int side = s.num.ContainsKey("FW") ? s.num["FW"] : (targets != null ? 5 : 1);
                // An FW of 5 given without targets, or any FW other than 3, 4 or 5, falls back to
                // the attacker alone.
                List<Hero> aim = side == 3 ? heroes.Where(h => (h.Activity <= 6) == (att.Activity <= 6)).ToList()
                    : side == 4 ? enemies
                    : side == 5 && targets != null ? heroes.Where(h => targets.Contains(h.Activity)).ToList()
                    : new List<Hero> { att };
                // Y wins when it is non-zero; otherwise opening (F) and camp (buff) entries get -1
                // and every other entry gets 1.
                int loop = s.loop != 0 ? s.loop : (kind == "F" || kind == "buff" ? -1 : 1);
                foreach (Hero t in aim)
                {
                    // The active skill's A is not struck again here, because its damage was
                    // already settled in the attack above.
                    Apply(r, s, att, t, loop, key != "skill", all);
                }
            }
        }
        return r;
    }

    /// <summary>
    /// 一次攻击：命中看 闪避-命中，暴击看暴击率，暴击伤害为 150%+暴击伤害加成
    /// </summary>
    static void Strike(SkillReturn r, Hero att, Hero t, int hurt, bool nomiss, List<GameObject> all)
    {
        // The miss chance is the target's Miss minus the attacker's Hit: Miss 30 against Hit 10
        // misses on 20 of 100 rolls, and a Hit at or above Miss never misses.
        if (!nomiss && Random.Range(0, 100) < t.Miss[1] - att.Hit[1])
        {
            hurt = 0;
            att.attMiss = true;
        }
        // A missed strike has zero hurt and so cannot crit.
        bool crit = hurt > 0 && Random.Range(0, 100) < att.Crit[1];
        if (crit)
        {
            // CritDamage 20 turns 100 damage into 170; integer division truncates.
            hurt = hurt * (150 + att.CritDamage[1]) / 100;
        }
        // Damage adds up per target over several strikes, while isReturnAtt keeps only the last
        // Hurt result.
        Add(r.hurtActivity, t.Activity, hurt);
        r.isReturnAtt[t.Activity] = t.Hurt(hurt, att.Sunder[1], all, crit);
    }

    static void Apply(SkillReturn r, AllSkill s, Hero att, Hero t, int loop, bool hurts, List<GameObject> all)
    {
        foreach (var item in s.num)
        {
            string state;
            if (stateKeys.TryGetValue(item.Key, out state))
            {
                bool control = state == "n" || state == "p";
                // Control states (n, p) are resisted on FreeControl[1] of 100 rolls, and a
                // resisted item is skipped entirely.
                if (control && Random.Range(0, 100) < t.FreeControl[1])
                {
                    continue;
                }
                r.state.Add(new stateBuff
                {
                    activity = t.Activity,
                    type = state.TrimStart('-'),
                    loop = loop,
                    damage = control ? 1 : (state[0] == '-' ? -item.Value : item.Value)
                });
            }
            switch (item.Key)
            {
                case "A":
                    // 主动技能的伤害已在攻击里结算；其余技能的 A 是对敌人的额外伤害
                    if (hurts && (t.Activity <= 6) != (att.Activity <= 6))
                    {
                        Strike(r, att, t, att.Attract[1] * item.Value / 100, s.nomiss, all);
                    }
                    break;
                case "F"://吸血
                    // Lifesteal heals the attacker once for each aimed hero, so three targets add
                    // the amount three times.
                    Add(r.healthActivity, att.Activity, att.Attract[1] * item.Value / 100);
                    break;
                case "G"://按比例加血
                case "JJ":
                    // The heal is a percentage of the target's own maximum: MaxHP 1000 with G=10
                    // heals 100.
                    Add(r.healthActivity, t.Activity, t.MaxHP * item.Value / 100);
                    break;
                case "W":
                    Add(r.enegyActivity, t.Activity, item.Value);
                    break;
                case "LL"://反击：只作反击伤害，不作状态
                    // The counter is stored as a "j" state with loop -2, and its damage is the
                    // target's own attack.
                    r.state.Add(new stateBuff { activity = t.Activity, type = "j", loop = -2, damage = t.Attract[1] });
                    break;
            }
        }
    }

    static void Add(Dictionary<int, int> values, int key, int value)
    {
        // Values for the same hero add up across items and targets instead of replacing each
        // other.
        values[key] = (values.ContainsKey(key) ? values[key] : 0) + value;
    }

    /// <summary>
    /// 把一条状态（{回合, 数值}）加到英雄对应的属性上
    /// </summary>
    public static void selectValue(string type, Hero hero, int[] value)
    {
        // Letters without a case are ignored; the array itself is stored, not copied.
        switch (type)
        {
            case "a": hero.Attract = value; break;
            case "b": hero.Crit = value; break;
            case "c": hero.CritDamage = value; break;
            case "d": hero.Health = value; break;
            case "f": hero.Def = value; break;
            case "g": hero.Speed = value; break;
            case "h": hero.Hit = value; break;
            case "i": hero.Miss = value; break;
            case "j": hero.LoopHurt = value; break;
            case "k": hero.FreeControl = value; break;
            case "l": hero.ReduHurt = value; break;
            case "n": hero.Control = value; break;
            case "o": hero.SkillAdd = value; break;
            case "p": hero.NoSkill = value; break;
            case "q": hero.Sunder = value; break;
        }
    }
}
