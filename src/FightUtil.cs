/*
 * Resolves combat actions between two sides told apart by Pos: positions below 7 form one side and
 * 7 and up the other. LookAttackHero chooses which enemies an attacker hits, by row, by lowest HP
 * or at random. StartAttack rolls hit and crit for each chosen enemy, passes hits to the target's
 * SufferHurt and logs misses as FightRound entries. TriggerSkill applies a hero's stored skills
 * for one event: it picks targets, heals, logs buff rounds and attaches status values to heroes.
 * AnalyzeSkill turns a coded skill string into FightSkill objects, the type TriggerSkill reads
 * from hero.Skills, and every random choice draws from the shared static rand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Has only static members, so its fields and rand are shared by every caller in the process.
/// </summary>
public class FightUtil {

    public static List<PlayHero> MyHeros;

    public static List<List<PlayHero>> MonsterHeros;

    public static bool IsArena = false;

    public static int ArenaNum = 0;

    public const int DefaultEnergy = 70;

    public const int AddEnergy = 15;

    public const int AttEnergy = 50;

    public const int SkillEnergy = 150;

    /// <summary>
    /// The one generator behind every roll in this class: target picks, hit, crit, trigger and
    /// status chances. Next(0, 100) returns 0 to 99, so a roll against 100 has 100 equally likely
    /// values. System.Random is not thread-safe, so battles must not be resolved through it on
    /// several threads at once.
    /// </summary>
    public static System.Random rand = new System.Random();



    /// <summary>
    /// Returns the enemies hero attacks. The pool is everyone on the opposite side, narrowed by the
    /// first targeting flag that is set, then cut to GetAttackNum. The heroes argument is only
    /// read: the method works on its own filtered copy, so the caller's list is never reordered or
    /// shortened.
    /// </summary>
    public static List<FightHero> LookAttackHero(FightHero hero, List<FightHero> heroes)
    {
        // Built fresh, so the removals below never touch the caller's heroes list.
        List<FightHero> attackhero = new List<FightHero>();
        foreach (var heroitem in heroes)
        {
            // The sides split between Pos 6 and 7. A hero below 7 only collects heroes at 7 and
            // up, and the reverse, so allies are never in the pool.
            if (hero.Pos < 7 && heroitem.Pos > 6)
            {
                attackhero.Add(heroitem);
            }
            else if (hero.Pos > 6 && heroitem.Pos < 7)
            {
                attackhero.Add(heroitem);
            }
        }
        // Ordering by Pos makes index 0 the lowest position, which is the hero every single-target
        // case below takes.
        attackhero = attackhero.OrderBy(oldhero => oldhero.Pos).ToList();
        // GetAttackNum is the wanted number of targets. A value of 0 means exactly one target, the
        // first after sorting, not zero targets.
        int randomtarget = hero.GetAttackNum();
        List<FightHero> newAttackhero = new List<FightHero>();

        // The flags are tested in a fixed order: front row, back row, lowest HP, then plain
        // random. Only the first flag that is true is used.
        if (hero.GetAttackFont())
        {
            // If the enemy count is within the wanted number, every enemy is returned, front row
            // or not. Example: a target count of 3 against 2 enemies returns both.
            if (attackhero.Count <= randomtarget|| randomtarget==0)
            {
                if (randomtarget == 0)
                {
                    if (attackhero.Count > 0)
                    {
                        // Target count 0 picks the lowest-Pos enemy. With no enemies it adds
                        // nothing, so the result can be empty.
                        newAttackhero.Add(attackhero[0]);
                    }
                }
                else
                {
                    newAttackhero.AddRange(attackhero);
                }
            }
            else
            {
                // Front row is any position below 3 on one side, or 7 and 8 on the other.
                List<FightHero> frontheros = new List<FightHero>();
                foreach (FightHero attackheros in attackhero)
                {
                    if (attackheros.Pos < 3||( attackheros.Pos > 6 && attackheros.Pos <9))
                    {
                        frontheros.Add(attackheros);
                    }
                }
                // With too few front heroes, all of them are taken and the rest is filled at
                // random from the other enemies. Example: target 3, front Pos 7 and 8, back Pos 9
                // and 10 gives 7, 8 and one of 9 or 10.
                if (frontheros.Count < randomtarget)
                {
                    newAttackhero.AddRange(frontheros);
                    //去除重复的
                    foreach (var frontheross in frontheros)
                    {
                        foreach (var attackheross in attackhero)
                        {
                            if (attackheross.Pos == frontheross.Pos)
                            {
                                // Removing inside the foreach only works because of the break
                                // right after it. Going on enumerating a List after changing it
                                // would throw.
                                attackhero.Remove(attackheross);
                                break;
                            }
                        }
                    }
                    // Random draw without replacement: each pick is removed from the pool, so no
                    // enemy is chosen twice. The loop also ends early if the pool runs out.
                    while (newAttackhero.Count < randomtarget && attackhero.Count > 0)
                    {
                        // With one candidate left it is taken directly, without a roll.
                        if (attackhero.Count == 1)
                        {
                            newAttackhero.Add(attackhero[0]);
                            attackhero.RemoveAt(0);
                        }
                        else
                        {
                            int num = rand.Next(0, attackhero.Count);
                            if (num < attackhero.Count)
                            {
                                newAttackhero.Add(attackhero[num]);
                                attackhero.RemoveAt(num);
                            }
                        }
                    }
                }
                else
                {
                    // With enough front heroes, picks come only from the front row, so back-row
                    // enemies are never chosen in this branch.
                    while (newAttackhero.Count < randomtarget && frontheros.Count > 0)
                    {
                        if (frontheros.Count == 1)
                        {
                            newAttackhero.Add(frontheros[0]);
                            frontheros.RemoveAt(0);
                        }
                        else
                        {
                            // The index is drawn over the whole enemy list but used only when it
                            // falls inside the front list. Any other draw adds nothing and the
                            // loop rolls again.
                            int num = rand.Next(0, attackhero.Count);
                            if (num < frontheros.Count)
                            {
                                newAttackhero.Add(frontheros[num]);
                                frontheros.RemoveAt(num);
                            }
                        }
                    }
                }
            }
        }
        else if(hero.GetAttackBack())
        {
            // Back row is the complement of the front test: 3 to 6 on one side, above 8 on the
            // other.
            List<FightHero> backheros = new List<FightHero>();
            foreach (FightHero attackheros in attackhero)
            {
                if (attackheros.Pos > 8 || (attackheros.Pos > 2 && attackheros.Pos < 7))
                {
                    backheros.Add(attackheros);
                }
            }
            // Same rule as the front branch: target 0 takes the lowest-Pos back hero, and a back
            // row no larger than the count is returned whole. With no back heroes and a nonzero
            // count the result is empty, even if front heroes remain.
            if (backheros.Count <= randomtarget || randomtarget==0)
            {
                if (randomtarget == 0)
                {
                    if (backheros.Count > 0)
                    {
                        newAttackhero.Add(backheros[0]);
                    }
                }
                else
                {
                    newAttackhero.AddRange(backheros);
                }
            }
            else if (backheros.Count < randomtarget)
            {
                newAttackhero.AddRange(backheros);

                //去除重复的
                foreach (var backheross in backheros)
                {
                    foreach (var attackheross in attackhero)
                    {
                        if (attackheross.Pos == backheross.Pos)
                        {
                            attackhero.Remove(attackheross);
                            break;
                        }
                    }
                }
                while (newAttackhero.Count < randomtarget && attackhero.Count > 0)
                {
                    if (attackhero.Count == 1)
                    {
                        newAttackhero.Add(attackhero[0]);
                        attackhero.RemoveAt(0);
                    }
                    else
                    {
                        int num = rand.Next(0, attackhero.Count);
                        if (num < attackhero.Count)
                        {
                            newAttackhero.Add(attackhero[num]);
                            attackhero.RemoveAt(num);
                        }
                    }
                }
            }
            else
            {
                // More back heroes than wanted: random picks without replacement, from the back
                // row only.
                while (newAttackhero.Count < randomtarget && backheros.Count > 0)
                {
                    if (backheros.Count == 1)
                    {
                        newAttackhero.Add(backheros[0]);
                        backheros.RemoveAt(0);
                    }
                    else
                    {
                        int num = rand.Next(0, attackhero.Count);
                        if (num < backheros.Count)
                        {
                            newAttackhero.Add(backheros[num]);
                            backheros.RemoveAt(num);
                        }
                    }
                }
            }

        }
        else if (hero.GetAttackHpLast())
        {
            // Sorts by current/base HP ratio, rising, computed as float so integer division cannot
            // round every ratio to 0. Example: 300/1000 = 0.3 sorts before 500/800 = 0.625.
            attackhero = attackhero.OrderBy(oldhero => (oldhero.CurHp * 1.0f) / oldhero.BaseHp).ToList();
            // No randomness here: the weakest heroes are taken in order. Example: target 2 with
            // ratios 0.3, 0.6 and 0.9 returns the first two.
            if (attackhero.Count > randomtarget)
            {
                if (randomtarget == 0)
                {
                    newAttackhero.Add(attackhero[0]);
                }
                else
                {
                    for (int i = 0; i < randomtarget; i++)
                    {
                        newAttackhero.Add(attackhero[i]);
                    }
                }
            }
            else
            {
                newAttackhero.AddRange(attackhero);
            }
        }
        else
        {
            // Attackers with no targeting flag: target 0 takes the lowest-Pos enemy, a pool no
            // larger than the count is taken whole, and otherwise that many are drawn at random.
            if (attackhero.Count > randomtarget)
            {
                if (randomtarget == 0 ||attackhero.Count<=randomtarget)
                {
                    if (randomtarget == 0)
                    {
                        newAttackhero.Add(attackhero[0]);
                    }
                    else
                    {
                        newAttackhero.AddRange(attackhero);
                    }
                }
                else
                {
                    while (newAttackhero.Count<randomtarget && attackhero.Count>0)
                    {
                        if(attackhero.Count == 1)
                        {
                            newAttackhero.Add(attackhero[0]);
                            attackhero.RemoveAt(0);
                        }
                        else
                        {
                            int num = rand.Next(0, attackhero.Count);
                            if (num < attackhero.Count)
                            {
                                newAttackhero.Add(attackhero[num]);
                                attackhero.RemoveAt(num);
                            }
                        }
                    }
                }
                
            }
            else
            {
                newAttackhero.AddRange(attackhero);
            }
        }

        // Never null. It is empty when no enemy is on the other side.
        return newAttackhero;
    }



    /// <summary>
    /// 开始攻击
    /// </summary>
    public static List<FightHero> StartAttack(FightHero hero, List<FightHero> atthero, List<FightHero> heroes, List<FightRound> fightRounds, bool attSkill)
    {
        // Collects only the targets that passed the hit roll. A miss is logged, not returned.
        List<FightHero> hhFightHeroes = new List<FightHero>();
        foreach (FightHero fightHero in atthero)
        {
            bool crit = false;
            // The hit roll is skipped only for a skill attack by a hero whose GetMust is true. A
            // normal attack always rolls.
            if (!attSkill || !hero.GetMust())
            {
                int number = FightUtil.rand.Next(0, 100);
                // Hit chance in percent is the attacker's hit minus the target's dodge. Example:
                // hit 90 and dodge 20 give 70, so rolls 0 to 70 hit and 71 to 99 miss, a 71%
                // chance. A difference of zero or less always misses.
                int hit = hero.GetHit() - fightHero.GetDodge();
                if (number > hit || hit == 0)
                {
                    // A miss is logged as a type 27 round carrying the target, its Job and its
                    // Pos. The continue skips the crit roll and damage for that target.
                    FightRound round = new FightRound();
                    round.hero = fightHero;
                    round.type = 27;
                    round.Job = fightHero.Job;
                    round.Pos = fightHero.Pos;
                    if (fightRounds != null)
                    {
                        fightRounds.Add(round);
                    }
                    continue;
                }
            }

            // Crit succeeds when the roll is below GetCrit: a value of 25 succeeds on rolls 0 to
            // 24. A hit therefore draws two numbers, a miss one.
            int randomcrit = FightUtil.rand.Next(0, 100);
            if (randomcrit < hero.GetCrit())
            {
                crit = true;
            }

            // SufferHurt is called only when fightRounds is given. Passing null skips the call,
            // yet the target is still returned as hit.
            if (fightRounds != null)
            {
                fightRounds.AddRange(fightHero.SufferHurt(hero, heroes, crit, attSkill));
            }
            hhFightHeroes.Add(fightHero);


        }
        // In the order of atthero, with misses left out.
        return hhFightHeroes;
    }

    //触发被动技能
    public static void TriggerSkill(string skill, List<FightRound> fightRounds, FightHero hero, List<FightHero> heroes = null, bool Crit = false, bool Death = false, bool HpLeast = false, FightHero triggered = null, List<FightHero> trheros = null, bool attSkill = false)
    {
        // SKILL_1 reads the same list as SKILL, but skill keeps the name it was called with, so
        // later checks still tell the two apart. SKILL_1 never uses sides 1 to 4 and never sets
        // the Skill flag.
        string skillKey = skill;
        if (skill.Equals("SKILL_1"))
        {
            skillKey = "SKILL";
        }
        // A hero with no skills under this key does nothing, and no rounds are logged.
        if (hero.Skills.ContainsKey(skillKey))
        {
            List<FightSkill> fightSkills = hero.Skills[skillKey];
            // bleedHeros queues the caster for the low-HP flag set after the loop. hplast is
            // shared across all skills in this call.
            List<FightHero> bleedHeros = new List<FightHero>();
            bool hplast = false;
            foreach (FightSkill fightSkill in fightSkills)
            {
                // During a skill attack, skills carrying any of the seven status flags are skipped
                // here.
                if (attSkill)
                {
                    if (fightSkill.Frozen || fightSkill.Petrifaction || fightSkill.Vertigo || fightSkill.Silent || fightSkill.Poisoning || fightSkill.Combustion || fightSkill.Bleed)
                    {
                        continue;
                    }
                }
                // A new value object per skill, so nothing carries over from the previous skill in
                // the list.
                FightHeroSkillValue fightSkillValue = new FightHeroSkillValue();
                fightSkillValue.RevenueSide = fightSkill.RevenueSide;
                // Event gates: a crit-only skill (X) needs Crit, and a death-triggered skill (DD,
                // EE, GG) needs Death, both taken from the caller's arguments.
                if (fightSkill.Crit && !Crit)
                {
                    continue;
                }
                if (fightSkill.Death && !Death)
                {
                    continue;
                }
                // A low-HP skill (JJ) fires only if the caller passes HpLeast, the hero's HP
                // percent is at or below the threshold, and the hero's HpLastRation flag is still
                // false. Example: 250/1000 HP is 25%, so a threshold of 30 fires and 20 does not.
                if (fightSkill.HpLastRation > 0)
                {
                    if (!HpLeast)
                    {
                        continue;
                    }
                    else
                    {
                        if (hero.CurHp * 100.0f / hero.BaseHp > fightSkill.HpLastRation || hero.HpLastRation)
                        {
                            continue;
                        }
                        else
                        {
                            hplast = true;
                        }
                    }

                }
                // A counterattack needs the hero that triggered it. It is skipped when
                // hero.Counterattack already has an entry for that hero's Pos.
                if (fightSkill.Counterattack)
                {
                    if (triggered == null || hero.Counterattack.ContainsKey(triggered.Pos))
                    {
                        continue;
                    }
                }


                // These lines copy the parsed skill numbers and flags into the value object that
                // is later stored on targets.
                fightSkillValue.Attack += fightSkill.Attack;
                fightSkillValue.AttackHpRation += fightSkill.AttackHpRation;
                fightSkillValue.AttackRatio += fightSkill.AttackRatio;
                fightSkillValue.Camp = fightSkill.Camp;
                fightSkillValue.CritAttack += fightSkill.CritAttack;
                fightSkillValue.CritRate += fightSkill.CritRate;
                fightSkillValue.Dodge += fightSkill.Dodge;
                fightSkillValue.FreecontrolRate += fightSkill.FreecontrolRate;
                fightSkillValue.Hit += fightSkill.Hit;
                fightSkillValue.Job = fightSkill.Job;
                fightSkillValue.ReductionRate = fightSkill.ReductionRate;
                fightSkillValue.RevenueSide = fightSkill.RevenueSide;
                fightSkillValue.Round = fightSkill.Round;
                fightSkillValue.SkllAttackRation += fightSkill.SkllAttackRation;
                fightSkillValue.SkllAttackRationWX += fightSkill.SkllAttackRationWX;
                fightSkillValue.SunderRation += fightSkill.SunderRation;
                fightSkillValue.Frozen = fightSkill.Frozen;
                fightSkillValue.Petrifaction = fightSkill.Petrifaction;
                fightSkillValue.Vertigo = fightSkill.Vertigo;
                fightSkillValue.Silent = fightSkill.Silent;
                fightSkillValue.Poisoning = fightSkill.Poisoning;
                fightSkillValue.Combustion = fightSkill.Combustion;
                fightSkillValue.Bleed = fightSkill.Bleed;
                // Only the plain SKILL key marks the value as coming from the active skill.
                if (skill.Equals("SKILL"))
                {
                    fightSkillValue.Skill = true;
                }
                // Trigger roll: rand gives 0 to 99 and the skill fires when Probability is at
                // least the roll. So 30 fires on 31 of 100 rolls, 0 still fires on a roll of 0,
                // and 100 or more always fires.
                int random = FightUtil.rand.Next(0, 100);
                Debug.Log("randomMain:===" + random + "==" + fightSkill.Probability);
                if (fightSkill.Probability >= random)
                {
                    List<FightHero> ToHeros = new List<FightHero>();
                    // RevenueSide picks the candidate pool: 1 the hero itself, 2 the triggering
                    // hero, 3 the hero's own side, 4 the other side, 5 the trheros list. Sides 1
                    // to 4 are ignored for SKILL_1, which leaves the pool empty.
                    if (fightSkill.RevenueSide == 1 && !skill.Equals("SKILL_1"))
                    {
                        ToHeros.Add(hero);
                        // Side 1 also copies the targeting settings (N, AB, AD, AC, R) into the
                        // value, so they are stored with it on the hero.
                        fightSkillValue.Must = fightSkill.Must;
                        fightSkillValue.AttackHpLast = fightSkill.HpLeast;
                        fightSkillValue.AttackBack = fightSkill.Back;
                        fightSkillValue.AttackFont = fightSkill.Front;
                        fightSkillValue.AttackNum = fightSkill.RandomTarget;

                    }
                    else if (fightSkill.RevenueSide == 2 && !skill.Equals("SKILL_1"))
                    {
                        // Sides 2 to 4 add the T value to the stored skill damage percentage,
                        // besides using it for direct damage further down.
                        fightSkillValue.SkllAttackRation += fightSkill.SkllAttackRationT;
                        if (triggered != null)
                        {
                            ToHeros.Add(triggered);
                        }

                    }
                    else if (fightSkill.RevenueSide == 3 && !skill.Equals("SKILL_1"))
                    {
                        fightSkillValue.SkllAttackRation+= fightSkill.SkllAttackRationT;
                        // heroes is enumerated directly, so it must be non-null for sides 3 and 4.
                        // Own side uses the same 6/7 Pos split as LookAttackHero.
                        foreach (var heroitem in heroes)
                        {
                            if (hero.Pos < 7)
                            {
                                if (heroitem.Pos < 7)
                                {
                                    ToHeros.Add(heroitem);
                                }
                            }
                            else
                            {
                                if (heroitem.Pos > 6)
                                {
                                    ToHeros.Add(heroitem);
                                }
                            }
                        }

                    }
                    else if (fightSkill.RevenueSide == 4 && !skill.Equals("SKILL_1"))
                    {
                        fightSkillValue.SkllAttackRation += fightSkill.SkllAttackRationT;
                        foreach (var heroitem in heroes)
                        {
                            if (hero.Pos < 7)
                            {
                                if (heroitem.Pos > 6)
                                {
                                    ToHeros.Add(heroitem);
                                }
                            }
                            else
                            {
                                if (heroitem.Pos < 7)
                                {
                                    ToHeros.Add(heroitem);
                                }
                            }
                        }
                    }
                    else if (fightSkill.RevenueSide == 5)
                    {
                        // For SKILL, side 5 clears every status flag and forces Round to 1, so the
                        // stored value lasts one round. The hero itself joins the pool only when T
                        // is positive.
                        if (skill.Equals("SKILL"))
                        {
                            fightSkillValue.Frozen = false;
                            fightSkillValue.Petrifaction = false;
                            fightSkillValue.Vertigo = false;
                            fightSkillValue.Silent = false;
                            fightSkillValue.Poisoning = false;
                            fightSkillValue.Combustion = false;
                            fightSkillValue.Bleed = false;
                            fightSkillValue.Round = 1;
                            if (fightSkill.SkllAttackRationT > 0)
                            {
                                fightSkillValue.SkllAttackRation += fightSkill.SkllAttackRationT;
                                ToHeros.Add(hero);
                            }
                        }
                        else if (skill.Equals("SKILL_1"))
                        {
                            fightSkillValue.SkllAttackRation += fightSkill.SkllAttackRationT;
                        }
                        // trheros is optional. When it is null, side 5 pools only the hero (SKILL
                        // with positive T) or no one.
                        if (trheros != null)
                        {
                            if (skill.Equals("SKILL_1"))
                            {
                                if (fightSkill.Round > 1 && fightSkill.SkllAttackRationT > 0)
                                {
                                    ToHeros.AddRange(trheros);
                                }
                                else
                                {
                                    ToHeros.AddRange(trheros);
                                }
                            }
                            else
                            {
                                ToHeros.AddRange(trheros);
                            }

                        }
                    }

                    List<FightHero> MyHheros = new List<FightHero>();
                    // Row filter: front is below 3 or 7 and 8, back is 3 to 6 or above 8. With
                    // both flags, a hero in either row passes.
                    if (fightSkill.MyFront || fightSkill.MyBack)
                    {
                        foreach (var heroitem in ToHeros)
                        {
                            if (fightSkill.MyFront)
                            {
                                if (heroitem.Pos < 3 || (heroitem.Pos > 6 && heroitem.Pos < 9))
                                {
                                    MyHheros.Add(heroitem);
                                    continue;
                                }
                            }
                            if (fightSkill.MyBack)
                            {
                                if ((heroitem.Pos > 2 && heroitem.Pos < 7) || heroitem.Pos > 8)
                                {
                                    MyHheros.Add(heroitem);
                                    continue;
                                }
                            }
                            if (!fightSkill.MyFront && !fightSkill.MyBack)
                            {
                                MyHheros.Add(heroitem);
                            }
                        }
                    }
                    else
                    {
                        // With no row flag, the whole pool goes on to the job and camp filter.
                        MyHheros.AddRange(ToHeros);
                    }
                    List<FightHero> JobHheros = new List<FightHero>();
                    // The job (S) and camp (ZZ) filters are alternatives, and matching either one
                    // keeps a hero. Example: Job 2 with Camp 3 keeps a job-2 hero of any camp and
                    // a camp-3 hero of any job.
                    if (fightSkill.Job > 0 || fightSkill.Camp > 0)
                    {
                        foreach (var heroitem in MyHheros)
                        {
                            if (fightSkill.Job > 0 && heroitem.Job == fightSkill.Job)
                            {
                                JobHheros.Add(heroitem);
                            }
                            else if (fightSkill.Camp > 0 && heroitem.Camp == fightSkill.Camp)
                            {
                                JobHheros.Add(heroitem);
                            }
                            else if (fightSkill.Job <= 0 && fightSkill.Camp <= 0)
                            {
                                JobHheros.Add(heroitem);
                            }
                        }
                    }
                    else
                    {
                        JobHheros.AddRange(MyHheros);
                    }

                    // AB puts the most wounded candidates first, so a RandomTarget of 0 hits the
                    // lowest HP ratio. Draws between 1 and the pool size stay random.
                    if (fightSkill.HpLeast)
                    {
                        JobHheros = JobHheros.OrderBy(fhero => (fhero.CurHp * 1.0f) / fhero.BaseHp).ToList();
                    }
                    List<FightHero> Targets = new List<FightHero>();
                    // RandomTarget (R) of 0 means one target, the first candidate. A count at or
                    // above the pool size takes everyone. Anything in between draws that many at
                    // random without repeats.
                    if (fightSkill.RandomTarget == 0)
                    {
                        if (JobHheros.Count > 0)
                        {
                            Targets.Add(JobHheros[0]);
                        }
                    }
                    else if (fightSkill.RandomTarget >= JobHheros.Count)
                    {
                        Targets.AddRange(JobHheros);
                    }
                    else
                    {
                        while (Targets.Count < fightSkill.RandomTarget && JobHheros.Count > 0)
                        {
                            if (JobHheros.Count == 1)
                            {
                                Targets.Add(JobHheros[0]);
                                JobHheros.RemoveAt(0);
                            }
                            else
                            {
                                int num = rand.Next(0, JobHheros.Count);
                                Debug.Log("random:===" + num + "==" + fightSkill.Probability);
                                if (num < JobHheros.Count)
                                {
                                    Targets.Add(JobHheros[num]);
                                    JobHheros.RemoveAt(num);
                                }
                            }
                        }
                    }
                    // A Probability above 100 always passes the roll. Once it fires, 100 is
                    // subtracted from the FightSkill held in hero.Skills, so the next call rolls
                    // against the reduced chance (150 becomes 50). The status rolls below already
                    // use the reduced value.
                    if (fightSkill.Probability > 100)
                    {
                        fightSkill.Probability -= 100;
                    }

                    foreach (var heroitem in Targets)
                    {
                        // The caster, not the target, is queued, once for each target.
                        if (hplast)
                        {
                            bleedHeros.Add(hero);
                        }
                        // T deals direct damage only to heroes on the other side. GetSufferHurt
                        // receives T minus 100, so T=150 passes 50.
                        if (fightSkill.SkllAttackRationT > 0)
                        {
                            if ((hero.Pos < 7 && heroitem.Pos > 6) || (hero.Pos > 6 && heroitem.Pos < 7))
                            {
                                fightSkillValue.Hurt = heroitem.GetSufferHurt(hero, fightSkill.SkllAttackRationT - 100);
                            }

                        }

                        heroitem.CurEnergy += fightSkill.Energy;
                        heroitem.CurEnergy += fightSkill.Energy;
                        // Heal amount is G percent of the target's base HP, truncated: 2000 base
                        // HP with G=15 heals 300. F adds a share of the caster's attack, attack ×
                        // (1 + attack ratio/100) × F/100; 400 attack, ratio 50 and F=20 add 120.
                        int addhp = (int)(heroitem.BaseHp * (fightSkill.HPRation / 100f));
                        if (fightSkillValue.AttackHpRation > 0)
                        {
                            addhp += (int)(hero.GetAttack(hero, 0) * (1f + hero.GetAttackRation(hero, 0) / 100f) * (fightSkillValue.AttackHpRation / 100f));
                        }
                        // Speed (J/K) changes on the target at once. It is also logged as a buff
                        // round further down.
                        heroitem.CurSpeed += fightSkill.Speed;
                        fightSkillValue.ArmRation += (int)(heroitem.GetArmRation(0) * fightSkill.ArmRation / 100f);
                        // Buff entries are type 28 rounds with a BuffState code for each stat and
                        // direction, and MaxRound taken from Y. They are written only for a
                        // positive Round, so F skills, which parse with Round -1, log none unless
                        // Y set it.
                        if (fightSkillValue.CritRate != 0)
                        {
                            if (fightSkillValue.CritRate > 0 && fightSkill.Round > 0 && fightRounds != null)
                            {
                                FightRound fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 28;
                                fightRound.BuffState = 2;
                                fightRound.MaxRound = fightSkill.Round;
                                fightRounds.Add(fightRound);

                            }
                            else if (fightSkillValue.CritRate < 0 && fightSkill.Round > 0 && fightRounds != null)
                            {
                                FightRound fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 28;
                                fightRound.BuffState = 1;
                                fightRound.MaxRound = fightSkill.Round;
                                fightRounds.Add(fightRound);
                            }
                        }

                        if (fightSkillValue.ArmRation != 0)
                        {
                            // This positive-armour entry is logged only when fightRounds is
                            // non-null, like the other branches.
                            if (fightSkillValue.ArmRation > 0 && fightSkill.Round > 0 && fightRounds != null)
                            {
                                FightRound fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 28;
                                fightRound.BuffState = 7;
                                fightRound.MaxRound = fightSkill.Round;
                                fightRounds.Add(fightRound);

                            }
                            else if (fightSkillValue.ArmRation < 0 && fightSkill.Round > 0 && fightRounds != null)
                            {
                                FightRound fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 28;
                                fightRound.BuffState = 6;
                                fightRound.MaxRound = fightSkill.Round;
                                fightRounds.Add(fightRound);
                            }
                        }
                        if (fightSkillValue.Dodge != 0)
                        {
                            if (fightSkillValue.Dodge > 0 && fightSkill.Round > 0 && fightRounds != null)
                            {
                                FightRound fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 28;
                                fightRound.BuffState = 12;
                                fightRound.MaxRound = fightSkill.Round;
                                fightRounds.Add(fightRound);

                            }
                            else if (fightSkillValue.Dodge < 0 && fightSkill.Round > 0 && fightRounds != null)
                            {
                                FightRound fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 28;
                                fightRound.BuffState = 11;
                                fightRound.MaxRound = fightSkill.Round;
                                fightRounds.Add(fightRound);
                            }
                        }
                        if (fightSkill.Speed != 0)
                        {
                            if (fightSkill.Speed > 0 && fightSkill.Round > 0 && fightRounds != null)
                            {
                                FightRound fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 28;
                                fightRound.BuffState = 16;
                                fightRound.MaxRound = fightSkill.Round;
                                fightRounds.Add(fightRound);

                            }
                            else if (fightSkill.Speed < 0 && fightSkill.Round > 0 && fightRounds != null)
                            {
                                FightRound fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 28;
                                fightRound.BuffState = 15;
                                fightRound.MaxRound = fightSkill.Round;
                                fightRounds.Add(fightRound);
                            }
                        }
                        // Only a positive amount is applied. A negative G cannot drain HP through
                        // this path.
                        if (addhp > 0)
                        {
                            // For the F key, base and current HP both rise by the amount with no
                            // cap and no log. The continue skips the status and stored-effect
                            // steps for this target.
                            if (skill.Equals("F"))
                            {
                                heroitem.BaseHp += addhp;
                                heroitem.CurHp += addhp;
                                continue;
                            }
                            else
                            {
                                fightSkillValue.HPNum = addhp;
                                heroitem.CurHp += addhp;
                                // Other heals are capped at base HP: 900/1000 healed by 300 ends
                                // at 1000. HPNum still keeps the full 300.
                                if (heroitem.CurHp > heroitem.BaseHp)
                                {
                                    heroitem.CurHp = heroitem.BaseHp;
                                }
                                if (fightRounds != null)
                                {
                                    FightRound fightRound = new FightRound();
                                    fightRound.hero = heroitem;
                                    fightRound.type = 28;
                                    fightRound.BuffState = 13;
                                    fightRound.MaxRound = fightSkill.Round;
                                    fightRounds.Add(fightRound);

                                    // A second round, of type 10, reports the heal with the new
                                    // CurHp and Hp as the amount negated, so a 300 heal is logged
                                    // as -300.
                                    fightRound = new FightRound();
                                    fightRound.hero = heroitem;
                                    fightRound.type = 10;
                                    fightRound.Job = heroitem.Job;
                                    fightRound.Pos = heroitem.Pos;
                                    fightRound.Crit = Crit;
                                    fightRound.CurHp = heroitem.CurHp;
                                    fightRound.Hp = -addhp;
                                    fightRounds.Add(fightRound);
                                }
                            }

                        }
                        // Status effects exclude one another. The else-if chain applies only the
                        // first flag set, in the order frozen, vertigo, silence, petrifaction,
                        // bleed, poison, burn, then counterattack, then a plain stored effect.
                        if (fightSkillValue.Frozen)
                        {
                            int randompro = FightUtil.rand.Next(0, 100);
                            Debug.Log("random:===" + randompro + "==" + fightSkill.Probability);
                            // Frozen, vertigo and petrifaction scale the chance by the target's
                            // control resistance: Probability 80 with resistance 25 gives 60,
                            // succeeding on rolls 0 to 60. Silence and bleed use a strict > with
                            // no resistance, and poison and burn use >= with no resistance.
                            if (fightSkill.Probability * (1f - heroitem.GetFreecontrolRate() / 100f) >= randompro)
                            {
                                // The frozen branch checks fightRounds for null and does not
                                // remove an earlier frozen entry, so a second freeze is stored
                                // beside the first.
                                FightRound fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 28;
                                fightRound.BuffState = 3;
                                fightRound.MaxRound = fightSkill.Round;
                                if (fightRounds != null)
                                {
                                    fightRounds.Add(fightRound);
                                }
                                fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 11;
                                if (fightRounds != null)
                                {
                                    fightRounds.Add(fightRound);
                                }
                                heroitem.TriggeredSkeill.Add(fightSkillValue.Clone() as FightHeroSkillValue);
                            }
                        }
                        else if (fightSkillValue.Vertigo)
                        {
                            int randompro = FightUtil.rand.Next(0, 100);
                            Debug.Log("random:===" + randompro + "==" + fightSkill.Probability);
                            if (fightSkill.Probability * (1f - heroitem.GetFreecontrolRate() / 100f) >= randompro)
                            {
                                // An existing vertigo entry on the target is replaced, not
                                // stacked. The break is needed because removing from
                                // TriggeredSkeill while still enumerating it would throw.
                                foreach (var skitem in heroitem.TriggeredSkeill)
                                {
                                    if (skitem.Vertigo)
                                    {
                                        heroitem.TriggeredSkeill.Remove(skitem);
                                        break;
                                    }
                                }
                                FightRound fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 28;
                                fightRound.BuffState = 17;
                                fightRound.MaxRound = fightSkill.Round;
                                // This and the later status branches add to fightRounds with no
                                // null test, so any caller that can trigger them must pass a list.
                                fightRounds.Add(fightRound);
                                fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 13;
                                fightRounds.Add(fightRound);
                                heroitem.TriggeredSkeill.Add(fightSkillValue.Clone() as FightHeroSkillValue);

                            }

                        }
                        else if (fightSkillValue.Silent)
                        {
                            int randompro = FightUtil.rand.Next(0, 100);
                            Debug.Log("random:===" + randompro + "==" + fightSkill.Probability);
                            if (fightSkill.Probability > randompro)
                            {
                                foreach (var skitem in heroitem.TriggeredSkeill)
                                {
                                    if (skitem.Silent)
                                    {
                                        heroitem.TriggeredSkeill.Remove(skitem);
                                        break;
                                    }
                                }
                                FightRound fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 28;
                                fightRound.BuffState = 8;
                                fightRound.MaxRound = fightSkill.Round;
                                fightRounds.Add(fightRound);
                                fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 15;
                                fightRounds.Add(fightRound);
                                heroitem.TriggeredSkeill.Add(fightSkillValue.Clone() as FightHeroSkillValue);
                            }
                        }
                        else if (fightSkillValue.Petrifaction)
                        {
                            int randompro = FightUtil.rand.Next(0, 100);
                            Debug.Log("random:===" + randompro + "==" + fightSkill.Probability);
                            if (fightSkill.Probability * (1f - heroitem.GetFreecontrolRate() / 100f) >= randompro)
                            {
                                foreach (var skitem in heroitem.TriggeredSkeill)
                                {
                                    if (skitem.Petrifaction)
                                    {
                                        heroitem.TriggeredSkeill.Remove(skitem);
                                        break;
                                    }
                                }
                                FightRound fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 28;
                                fightRound.BuffState = 14;
                                fightRound.MaxRound = fightSkill.Round;
                                fightRounds.Add(fightRound);
                                fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 17;
                                fightRounds.Add(fightRound);
                                heroitem.TriggeredSkeill.Add(fightSkillValue.Clone() as FightHeroSkillValue);
                            }
                        }
                        else if (fightSkillValue.Bleed)
                        {
                            int randompro = FightUtil.rand.Next(0, 100);
                            Debug.Log("random:===" + randompro + "==" + fightSkill.Probability);
                            if (fightSkill.Probability > randompro)
                            {
                                foreach (var skitem in heroitem.TriggeredSkeill)
                                {
                                    if (skitem.Bleed)
                                    {
                                        heroitem.TriggeredSkeill.Remove(skitem);
                                        break;
                                    }
                                }
                                FightRound fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 28;
                                fightRound.BuffState = 9;
                                fightRound.MaxRound = fightSkill.Round;
                                fightRounds.Add(fightRound);
                                fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 19;
                                fightRounds.Add(fightRound);
                                heroitem.TriggeredSkeill.Add(fightSkillValue.Clone() as FightHeroSkillValue);

                            }
                        }
                        else if (fightSkillValue.Poisoning)
                        {
                            int randompro = FightUtil.rand.Next(0, 100);
                            Debug.Log("random:===" + randompro + "==" + fightSkill.Probability);
                            if (fightSkill.Probability >= randompro)
                            {

                                foreach (var skitem in heroitem.TriggeredSkeill)
                                {
                                    if (skitem.Poisoning)
                                    {
                                        heroitem.TriggeredSkeill.Remove(skitem);
                                        break;
                                    }
                                }
                                FightRound fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 28;
                                fightRound.BuffState = 18;
                                fightRound.MaxRound = fightSkill.Round;
                                fightRounds.Add(fightRound);
                                fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 21;
                                fightRounds.Add(fightRound);
                                heroitem.TriggeredSkeill.Add(fightSkillValue.Clone() as FightHeroSkillValue);

                            }
                        }
                        else if (fightSkillValue.Combustion)
                        {
                            int randompro = FightUtil.rand.Next(0, 100);
                            Debug.Log("random:===" + randompro + "==" + fightSkill.Probability);
                            if (fightSkill.Probability >= randompro)
                            {
                                foreach (var skitem in heroitem.TriggeredSkeill)
                                {
                                    if (skitem.Combustion)
                                    {
                                        heroitem.TriggeredSkeill.Remove(skitem);
                                        break;
                                    }
                                }
                                FightRound fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 28;
                                fightRound.BuffState = 10;
                                fightRound.MaxRound = fightSkill.Round;
                                fightRounds.Add(fightRound);
                                fightRound = new FightRound();
                                fightRound.hero = heroitem;
                                fightRound.type = 23;
                                fightRounds.Add(fightRound);
                                heroitem.TriggeredSkeill.Add(fightSkillValue.Clone() as FightHeroSkillValue);

                            }
                        }
                        else if (fightSkill.Counterattack)
                        {
                            // A counterattack acts from the caster. The one-round value, with 100
                            // taken off its skill damage percentage, goes on hero's own
                            // TriggeredSkeill before AttackEnemy strikes back at triggered. The
                            // rounds that call returns are appended.
                            if (triggered != null)
                            {
                                int randompro = FightUtil.rand.Next(0, 100);
                                Debug.Log("random:===" + randompro + "==" + fightSkill.Probability);
                                // N forces the counterattack. Otherwise it rolls again against
                                // Probability, on top of the trigger roll taken earlier.
                                if (fightSkill.Must || fightSkill.Probability >= randompro)
                                {
                                    fightSkillValue.Round = 1;
                                    fightSkillValue.SkllAttackRation -= 100;
                                    hero.TriggeredSkeill.Add(fightSkillValue.Clone() as FightHeroSkillValue);
                                    fightRounds.AddRange(hero.AttackEnemy(heroes, triggered));
                                }
                            }

                        }
                        else
                        {
                            // A SKILL effect with no duration is stored for one round. Other keys
                            // keep their Round as parsed, including F's -1.
                            if (skill.Equals("SKILL") && fightSkillValue.Round < 0)
                            {
                                fightSkillValue.Round = 1;
                            }

                            // Only one crit-damage effect is kept per target: an earlier entry
                            // with positive CritAttack is removed before the new one is added.
                            if (fightSkill.CritAttack > 0)
                            {
                                foreach (var skitem in heroitem.TriggeredSkeill)
                                {
                                    if (skitem.CritAttack > 0)
                                    {
                                        heroitem.TriggeredSkeill.Remove(skitem);
                                        break;
                                    }
                                }
                            }
                            // Clone() is called once per target and its result stored, rather than
                            // the shared value object.
                            heroitem.TriggeredSkeill.Add(fightSkillValue.Clone() as FightHeroSkillValue);
                        }
                    }

                }
            }
            // The once-only low-HP flag is set on the hero whose low-HP passive took effect.
            foreach (var heroitem in bleedHeros)
            {
                heroitem.HpLastRation = true;
            }
        }
    }

    /// <summary>
    /// 解析技能，不规范的相加
    /// </summary>
    /// <param name="key">技能类型PRE,SKILL,REST,F</param>
    /// <param name="skill">技能描述</param>
    /// <returns></returns>
    public static List<FightSkill> AnalyzeSkill(string key, string skill)
    {
        // Parsing has two levels: '/' separates skills and '&' separates key=value fields within a
        // skill. Example: "A=120&L=50/CC&Y=2" yields two FightSkill objects, in that order.
        List<Dictionary<string, int>> skills = new List<Dictionary<string, int>>();
        string[] skillss = skill.Split('/');
        foreach (var skillitem in skillss)
        {
            // Each segment gets its own dictionary, so the same key may appear in different
            // skills.
            Dictionary<string, int> ids = new Dictionary<string, int>();
            string[] skillitems = skillitem.Split('&');
            foreach (var skillitemss in skillitems)
            {
                string[] skilitems = skillitemss.Split('=');
                // A field with no '=' is a bare flag stored as 0, and its key alone turns the
                // effect on. int.Parse throws FormatException on a non-numeric value. A key
                // repeated within one skill makes Dictionary.Add throw ArgumentException.
                if (skilitems.Length > 1)
                {
                    Debug.Log(skill + "===skill=====" + key + "==" + skilitems[1]);
                    ids.Add(skilitems[0], int.Parse(skilitems[1]));
                }
                else
                {
                    ids.Add(skilitems[0], 0);
                }
            }
            skills.Add(ids);
        }

        List<FightSkill> fightSkills = new List<FightSkill>();
        foreach (var vaules in skills)
        {
            FightSkill skillValue = new FightSkill();
            // F skills start with Round -1, and Y overrides it only with a nonzero value.
            if (key.Equals("F"))
            {
                skillValue.Round = -1;
            }
            // Keys not in the switch are ignored. Paired keys raise and lower the same field, so
            // C=10&D=4 nets a crit rate of +6.
            foreach (var vaule in vaules.Keys)
            {
                switch (vaule)
                {
                    case "A"://技能伤害增加
                        // A is a total percentage: A=120 adds 20 to the damage percentage and
                        // A=100 adds nothing. B subtracts its value directly.
                        skillValue.SkllAttackRation += vaules[vaule] - 100;
                        break;
                    case "B"://技能伤害减少
                        skillValue.SkllAttackRation += -vaules[vaule];
                        break;
                    case "C": //暴击几率
                        skillValue.CritRate += vaules[vaule];
                        break;
                    case "D": //暴击几率
                        skillValue.CritRate += -vaules[vaule];
                        break;
                    case "E"://暴击伤害
                        skillValue.CritAttack += vaules[vaule];
                        break;
                    case "F": //技能伤害加血
                        skillValue.AttackHpRation += vaules[vaule];
                        break;
                    case "G": //技能百分比加血
                        skillValue.HPRation += vaules[vaule];
                        break;
                    case "H": //免伤加
                        skillValue.ArmRation += vaules[vaule];
                        break;
                    case "I": //免伤
                        skillValue.ArmRation += -vaules[vaule];
                        break;
                    case "J":
                        skillValue.Speed += vaules[vaule];
                        break;
                    case "K":
                        skillValue.Speed += -vaules[vaule];
                        break;
                    case "L": //触发几率
                        skillValue.Probability += vaules[vaule];
                        break;
                    case "M": //破击
                        skillValue.SunderRation += vaules[vaule];
                        break;
                    // Flag keys such as N, X, Z, AA and AB set true whatever value follows them.
                    case "N"://必杀技
                        skillValue.Must = true;
                        break;
                    case "O"://命中
                        skillValue.Hit += vaules[vaule];
                        break;
                    case "P"://闪避
                        skillValue.Dodge += vaules[vaule];
                        break;
                    case "Q"://闪避
                        skillValue.Dodge += -vaules[vaule];
                        break;
                    // R becomes RandomTarget, where 0 means a single target in TriggerSkill.
                    case "R":
                        skillValue.RandomTarget += vaules[vaule];
                        break;
                    case "S":
                        skillValue.Job = vaules[vaule];
                        break;
                    // T feeds both the stored damage percentage and the direct damage call in
                    // TriggerSkill.
                    case "T":
                        skillValue.SkllAttackRationT += vaules[vaule];
                        break;
                    case "U":
                        skillValue.FreecontrolRate += vaules[vaule];
                        break;
                    case "V":
                        skillValue.ReductionRate += vaules[vaule];
                        break;
                    case "W":
                        skillValue.Energy += vaules[vaule];
                        break;
                    case "X":
                        skillValue.Crit = true;
                        break;
                    // Y is the duration written as MaxRound in buff log entries, and Y=0 leaves
                    // Round unchanged.
                    case "Y":
                        if (vaules[vaule] != 0)
                        {
                            skillValue.Round = vaules[vaule];
                        }
                        break;
                    case "Z":
                        skillValue.Vertigo = true;
                        break;
                    case "AA":
                        skillValue.Frozen = true;
                        break;
                    case "BB":
                        skillValue.Petrifaction = true;
                        break;
                    case "CC":
                        skillValue.Silent = true;
                        break;
                    // DD sets EnemyDeath, and EE and GG both set OurSideDeath. All three also set
                    // Death, which TriggerSkill checks against its Death argument.
                    case "DD":
                        skillValue.Death = true;
                        skillValue.EnemyDeath = true;
                        break;
                    case "EE":
                        skillValue.Death = true;
                        skillValue.OurSideDeath = true;
                        break;
                    case "GG":
                        skillValue.Death = true;
                        skillValue.OurSideDeath = true;
                        break;
                    // JJ is the HP-percent threshold at or below which TriggerSkill's low-HP check
                    // lets the skill fire.
                    case "JJ":
                        skillValue.HpLastRation += vaules[vaule];
                        break;
                    case "LL":
                        skillValue.Counterattack = true;
                        break;
                    case "WW":
                        skillValue.SkllAttackRationWX += vaules[vaule];
                        break;
                    case "XX":
                        skillValue.SkllAttackRationWX += -vaules[vaule];
                        break;
                    case "ZZ":
                        skillValue.Camp = vaules[vaule];
                        break;
                    case "AB":
                        skillValue.HpLeast = true;
                        break;
                    case "AC":
                        skillValue.Front = true;
                        break;
                    case "AD":
                        skillValue.Back = true;
                        break;
                    case "AE":
                        skillValue.MyFront = true;
                        break;
                    case "AF":
                        skillValue.MyBack = true;
                        break;
                    case "AI":
                        skillValue.Poisoning = true;
                        break;
                    case "AJ":
                        skillValue.Combustion = true;
                        break;
                    case "AK":
                        skillValue.Bleed = true;
                        break;
                    case "AM":
                        skillValue.AttackRatio += vaules[vaule];
                        break;

                    // FW picks the RevenueSide pool used by TriggerSkill, 1 to 5. Any other value,
                    // including the unset default, leaves the pool empty there.
                    case "FW":
                        skillValue.RevenueSide = vaules[vaule];
                        break;
                }
            }
            fightSkills.Add(skillValue);
        }
        // One FightSkill per '/' segment, in input order.
        return fightSkills;
    }
}
