/*
 * Runs a turn-based battle between the player's units and a wave of monsters in two phases: the
 * whole fight is simulated first, then replayed with animations. StartFightInit builds monster
 * stats from the current wave in DataTools.monster. Init then spawns every unit, simulates up to
 * 15 rounds on the speed-sorted list fightCopy, and stores each round's ordered FightContent
 * entries in FightDes, after which startFight writes HP back and resets the units. When
 * E_StartFight arrives, the startFight2 coroutine replays FightDes. It pauses on the isStartLoop
 * flag and the isSkillDestroy counter, which HandleEvent updates as hit, death, number and skill
 * events come in. Both the end of playback and the skip button finish through ClickSkip, which
 * reports isWin with EB_SkipFight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIFight1 : View
{
    /// <summary>
    /// Prefab instantiated once per unit in InitHero; it must carry a Hero component, since every
    /// lookup in this class reads one.
    /// </summary>
    public GameObject HeroLocal;
    /// <summary>
    /// heroImg and heroState are handed unchanged to each unit's Hero.Init call.
    /// </summary>
    public GameObject heroImg;
    public GameObject heroState;

    /// <summary>
    /// Container found by the UIHeroDes tag in InitHero. It is passed to each Hero.Init and parents
    /// every floating number from numFly, and E_NextFight destroys all its children.
    /// </summary>
    private Transform stateTrans;
    /// <summary>
    /// Camp icons for the two sides; InitHero picks their sprites from BuffId.
    /// </summary>
    public Image campMy;
    public Image campEnemy;
    /// <summary>
    /// Prefab used as the root of a floating number; numFly adds one Image child to it per sprite.
    /// </summary>
    public GameObject hurtNum;

    /// <summary>
    /// LoopText shows the 1-based round during playback; FightSpeedText shows the current time
    /// scale.
    /// </summary>
    public Text LoopText;
    public Text FightSpeedText;

    /// <summary>
    /// Camp buff per side, computed by Saver.buffJudge over the units' camps. Index 0 is the player
    /// side and index 1 the monsters. Init hands it to each unit's InitBuff, and InitHero builds
    /// the icon sprite name from it; a value of 0 removes the icon's tipTouchBtn.
    /// </summary>
    private int[] BuffId = new int[2];
    /// <summary>
    /// Simulation result. It is set wherever a side's HeroNum reaches 0 and forced to false when
    /// all 15 rounds pass; ClickSkip sends it as SpawnItemArgs.isSkill.
    /// </summary>
    bool isWin;
    /// <summary>
    /// Set by ClickSkip and cleared by StartFightInit. It stops the playback coroutine at its next
    /// entry and blocks further skip requests for the current fight.
    /// </summary>
    bool isSkip;

    /// <summary>
    /// Both buttons start disabled in StartFightInit; btnSet enables them when the skip button's
    /// intro tween completes.
    /// </summary>
    [SerializeField]Transform skipBtn;
    [SerializeField]Transform doubleBtn;

    public override string Name
    {
        get { return "V_UIFight"; }
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_NextFight");
        AttentionEvents.Remove("E_ReList");
        AttentionEvents.Remove("E_DeleteHero");
        AttentionEvents.Remove("E_ReduceBlood");
        AttentionEvents.Remove("E_HeroHited");
        AttentionEvents.Remove("E_AddBlood");
        AttentionEvents.Remove("E_AddEnergy");
        AttentionEvents.Remove("E_DeleteSkill");
        AttentionEvents.Remove("EB_SkipFight");
        AttentionEvents.Remove("E_StartFight");
        AttentionEvents.Remove("E_StartFightInit");
    }

    /// <summary>
    /// Each name added here has a case in HandleEvent, and UnRegisterEvents removes the same
    /// eleven; keep the three lists in step.
    /// </summary>
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_NextFight");
        AttentionEvents.Add("E_ReList");
        AttentionEvents.Add("E_DeleteHero");
        AttentionEvents.Add("E_ReduceBlood");
        AttentionEvents.Add("E_HeroHited");
        AttentionEvents.Add("E_AddBlood");
        AttentionEvents.Add("E_AddEnergy");
        AttentionEvents.Add("E_DeleteSkill");
        AttentionEvents.Add("EB_SkipFight");
        AttentionEvents.Add("E_StartFight");
        AttentionEvents.Add("E_StartFightInit");
    }

    /// <summary>
    /// Per-side parents (MyHero, Enemy) for spawned units, indexed like HeroNum.
    /// </summary>
    Transform[] heroLine;
    /// <summary>
    /// CanvasScaler reference resolution, used by InitHero to lay out unit positions.
    /// </summary>
    Vector2 viewSize;
    /// <summary>
    /// Every spawned unit in creation order, players first. Playback, the event handlers and
    /// startFight look units up here by Activity.
    /// </summary>
    List<GameObject> FightFirst;
    /// <summary>
    /// Simulated battle: the key is the 0-based round and the value is that round's entries in
    /// replay order. Keys are added as 0, 1, 2 and so on, which startFight2 relies on when it
    /// indexes by its loop counter.
    /// </summary>
    Dictionary<int,List<FightContent>> FightDes;
    /// <summary>
    /// Living unit count per side, [0] players and [1] monsters; a side reaching 0 ends the
    /// simulation.
    /// </summary>
    int[] HeroNum;
    /// <summary>
    /// Working list for the simulation: a copy of FightFirst that E_ReList reorders by Speed[1], so
    /// list position is turn order.
    /// </summary>
    List<GameObject> fightCopy;
    /// <summary>
    /// Playback gate. startFight2 clears it after each action and waits until E_DeleteSkill sets it
    /// again.
    /// </summary>
    bool isStartLoop;
    /// <summary>
    /// Count of pending hit and death reactions. E_HeroHited and E_DeleteHero add one, and
    /// E_AddBlood, sent by numFly, removes one. Playback waits for it to leave 0 after starting an
    /// animation and to return to 0 before moving on.
    /// </summary>
    int isSkillDestroy;
    /// <summary>
    /// True only between E_StartFight and the first accepted ClickSkip, so skipping before playback
    /// starts has no effect.
    /// </summary>
    bool skipEnable;

    /// <summary>
    /// Spawns both sides, then simulates the whole battle synchronously before any animation plays.
    /// Each round, every unit in speed order gets one turn. An acting unit's attack, its hit
    /// triggers, death triggers and counterattacks are written to fightContents as FightContent
    /// entries, followed by damage and heal over time and the deaths those cause. The method
    /// returns through startFight as soon as one side's HeroNum reaches 0, storing the partial
    /// round first, or after 15 rounds with isWin false.
    /// </summary>
    void Init(List<HeroFight> heroList, List<HeroFight> monter) //设置英雄数值
    {
        FightFirst = new List<GameObject>();
        FightDes = new Dictionary<int, List<FightContent>>();
        // Reference resolution rather than the actual screen size, so the computed positions are
        // the same on every device.
        viewSize = GameObject.FindGameObjectWithTag("UI").GetComponent<CanvasScaler>().referenceResolution;

        InitHero(heroList, monter);

        // Snapshot of the spawn list. The simulation reorders and mutates units through this list
        // while FightFirst keeps creation order.
        fightCopy = new List<GameObject>(FightFirst.ToArray());
        var fightList = new List<int>();
        for (int i = 0; i < fightCopy.Count; i++)
        {
            fightList.Add(fightCopy[i].GetComponent<Hero>().Activity);
        }
        // Skills and buffs are set up in spawn order, before the first sort by speed.
        for (int i = 0; i < fightList.Count; i++)
        {
            fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fightList[i]).GetComponent<Hero>().InitSkill(null, fightCopy);
            // The side is read from Activity: heroes hold 1 to 6 and get BuffId[0], monsters hold
            // 7 and up and get BuffId[1].
            fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fightList[i]).GetComponent<Hero>().InitBuff(BuffId[fightList[i] <= 6 ? 0 : 1], fightCopy[i].GetComponent<Hero>());
        }
        // HandleEvent answers E_ReList by sorting fightCopy by Speed[1] descending, breaking ties
        // by lower Activity; the turn loop below reads positions in that order.
        SendEvent("E_ReList");
        // number never changes during the fight, so the empty-roster check below can only trigger
        // on the first pass, and then FightDes stays empty.
        int number = fightCopy.Count;
        for (int i = 0; i < 15; i++)
        {
            if (number == 0)
            {
                startFight();
                return;
            }
            var fightContents = new List<FightContent>();
            #region 单回合循环
            // Runs number times per round; each pass picks the next unit by its turn flag rather
            // than by j.
            for (int j = 0; j < number; j++)
            {
                // The turn goes to the first unit in speed order whose isAtted is not 1. Within
                // this method only the lost-turn branch below sets the flag, and round cleanup
                // resets every flag to 0.
                int attacker = 0;
                for (attacker = 0; attacker < number; attacker++)
                    if (fightCopy[attacker].GetComponent<Hero>().isAtted != 1)
                        break;
                // Only units that are alive and have Control[0] equal to 0 act this turn.
                if (fightCopy[attacker].GetComponent<Hero>().HP > 0 && fightCopy[attacker].GetComponent<Hero>().Control[0] == 0)
                {
                    FightContent fight = new FightContent();
                    int curr = 0;
                    if (fightCopy[attacker].GetComponent<Hero>().Activity <= 6)
                    {
                        curr = 0;
                    }
                    else
                    {
                        curr = 1;
                    }

                    // A skill attack needs Energy of at least 150 and NoSkill[0] at 0 or below;
                    // otherwise the normal attack's turo flag and animation id are recorded.
                    fight.isSkillAtt = fightCopy[attacker].GetComponent<Hero>().Energy >= 150 && fightCopy[attacker].GetComponent<Hero>().NoSkill[0] <= 0 ? true : false;

                    if (fight.isSkillAtt)
                    {
                        fight.isTuro = fightCopy[attacker].GetComponent<Hero>().skillTuro;
                        fight.AnimalId = fightCopy[attacker].GetComponent<Hero>().skillId;
                    }
                    else
                    {
                        fight.isTuro = fightCopy[attacker].GetComponent<Hero>().normalTuro;
                        fight.AnimalId = fightCopy[attacker].GetComponent<Hero>().normalId;
                    }

                    fight.attractID = fightCopy[attacker].GetComponent<Hero>().Activity;
                    // AttEnegy resolves the turn against fightCopy and returns the targets hit,
                    // heals, energy changes and status effects; the code below turns that result
                    // into one FightContent.
                    SkillReturn returns = fightCopy[attacker].GetComponent<Hero>().AttEnegy(fightCopy);

                    Dictionary<int, attDescribe> isReturn = returns.isReturnAtt;
                    // Arrays are sized from AttEnegy's maps so that each index matches one key.
                    fight.hurtID = new int[isReturn.Count];
                    fight.healthID = new int[returns.healthActivity.Count];
                    fight.healthBlood = new int[returns.healthActivity.Count];
                    fight.isCrit = new bool[isReturn.Count];
                    fight.allEnergy = new System.Collections.Generic.Dictionary<int, int>();
                    fight.enemyBlood = new int[isReturn.Count];
                    fight.stateEffect = returns.state;

                    int numRe = 0;

                    // Target HP is read after AttEnegy returns, so enemyBlood holds each target's
                    // HP as that call left it. The arrays stay parallel: hurtID[n], isCrit[n] and
                    // enemyBlood[n] describe the same target.
                    foreach (int key in isReturn.Keys)
                    {
                        fight.hurtID[numRe] = key;
                        fight.isCrit[numRe] = isReturn[fight.hurtID[numRe]].isCrit;
                        fight.enemyBlood[numRe] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight.hurtID[numRe]).GetComponent<Hero>().HP;
                        numRe++;
                    }

                    numRe = 0;
                    // Heals apply only to targets still alive. A dead target's slot is skipped,
                    // but numRe still advances, so healthID keeps 0 there; playback skips ids of
                    // 0.
                    foreach (int key in returns.healthActivity.Keys)
                    {
                        if (fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP > 0)
                        {
                            fight.healthID[numRe] = key;
                            // The heal is added to the unit's HP here and the new HP is recorded;
                            // for example, HP 40 with a heal of 25 stores 65.
                            fight.healthBlood[numRe] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight.healthID[numRe]).GetComponent<Hero>().HP += returns.healthActivity[key];
                        }
                        numRe++;
                    }

                    // allEnergy starts as a snapshot of every unit's energy before this turn's
                    // gains; the next loop adds each gain both to the unit and to the snapshot.
                    for (int o = 0; o < fightCopy.Count; o++)
                    {
                        fight.allEnergy.Add(fightCopy[o].GetComponent<Hero>().Activity, fightCopy[o].GetComponent<Hero>().Energy);
                    }
                    foreach (var key in returns.enegyActivity.Keys)
                    {
                        fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().Energy += returns.enegyActivity[key];
                        fight.allEnergy[key] += returns.enegyActivity[key];
                    }

                    // The attack entry is stored before the trigger and counter entries built
                    // below, which is the order they replay in.
                    fightContents.Add(fight);

                    // Trigger entries gathered for this attack. togetherEffect merges them into
                    // one entry when a living target is reached, after a counter, or after the
                    // last target.
                    var together = new List<FightContent>();
                    for (int k = 0; k < fight.hurtID.Length; k++)
                    {
                        // Each hit first runs the JJ trigger of every living unit.
                        together.Add(touchEffect("JJ"));
                        var stuck = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight.hurtID[k]).GetComponent<Hero>();
                        // The target was killed by this attack. Its side loses one living unit;
                        // then DD runs on all living units, EE on the living units of the dead
                        // unit's side, and GG and FF on the dead unit itself.
                        if (stuck.HP <= 0)
                        {
                            if (stuck.Activity < 7)
                            {
                                curr = 0;
                            }
                            else
                            {
                                curr = 1;
                            }
                            // The kill is counted before the unit's death triggers run.
                            HeroNum[curr]--;

                            together.Add(touchEffect("DD"));
                            together.Add(touchEffectEE("EE", curr));
                            together.Add(deathTouchEffect(stuck,"GG"));

                            // Units left dead by the FF effect are counted as well, and each such
                            // kill can end the fight on its own. On that early exit only the FF
                            // entry is stored; the pending together list is not merged.
                            FightContent deathContent = deathTouchEffect(stuck, "FF");
                            together.Add(deathContent);

                            if (deathContent != null)
                            {
                                for (int kl = 0; kl < deathContent.hurtID.Length; kl++)
                                {
                                    var deathCatuck = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == deathContent.hurtID[kl]).GetComponent<Hero>();
                                    if (deathCatuck.HP <= 0)
                                    {
                                        if (deathCatuck.Activity < 7)
                                        {
                                            HeroNum[0]--;
                                            if (HeroNum[0] == 0)
                                            {
                                                fightContents.Add(deathContent);
                                                isWin = false;
                                                FightDes.Add(i, fightContents);
                                                startFight();
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            HeroNum[1]--;
                                            if (HeroNum[1] == 0)
                                            {
                                                fightContents.Add(deathContent);
                                                isWin = true;
                                                FightDes.Add(i, fightContents);
                                                startFight();
                                                return;
                                            }
                                        }
                                    }
                                }
                            }

                            // The killed target's own side is checked after the FF kills; curr
                            // still holds that side here.
                            if (HeroNum[curr] == 0)
                            {
                                if (curr == 0)
                                {
                                    isWin = false;
                                }
                                else
                                {
                                    isWin = true;
                                }
                                FightDes.Add(i, fightContents);
                                startFight();
                                return;
                            }
                        }
                        else
                        {
                            // The target is alive, so pending triggers are merged into one entry
                            // before any counterattack and replay ahead of it.
                            var chage = togetherEffect(together);
                            if (chage != null)
                            {
                                fightContents.Add(chage);
                            }
                            together.Clear();
                            // A counter needs isAcco on this hit, and the target must be alive
                            // with Control[0] equal to 0.
                            if (isReturn[fight.hurtID[k]].isAcco)
                            {
                                if (fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight.hurtID[k]).GetComponent<Hero>().Control[0] == 0)
                                {
                                    if (fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight.hurtID[k]).GetComponent<Hero>().HP > 0)
                                    {
                                        //反击持续输出，PK血量
                                        FightContent copyFight = new FightContent();
                                        if (fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight.hurtID[k]).GetComponent<Hero>().Activity <= 6)
                                        {
                                            curr = 1;
                                        }
                                        else
                                        {
                                            curr = 0;
                                        }

                                        // Counters always use the normal attack and hit only the
                                        // unit that attacked this turn.
                                        copyFight.isSkillAtt = false;

                                        copyFight.isTuro = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight.hurtID[k]).GetComponent<Hero>().normalTuro;
                                        copyFight.AnimalId = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight.hurtID[k]).GetComponent<Hero>().normalId;
                                        copyFight.attractID = fight.hurtID[k];
                                        copyFight.isCrit = new bool[] { isReturn[fight.hurtID[k]].accoCrit };

                                        // attacker is still the index chosen at the start of this
                                        // turn, so the counter damages that unit.
                                        copyFight.hurtID = new int[] { fightCopy[attacker].GetComponent<Hero>().Activity };
                                        copyFight.allEnergy = new System.Collections.Generic.Dictionary<int, int>();
                                        for (int m = 0; m < fightCopy.Count; m++)
                                        {
                                            copyFight.allEnergy.Add(fightCopy[m].GetComponent<Hero>().Activity, fightCopy[m].GetComponent<Hero>().Energy);
                                        }
                                        // Damage from attHurt is applied to the original attacker
                                        // and its new HP is recorded.
                                        copyFight.enemyBlood = new int[] { fightCopy[attacker].GetComponent<Hero>().attHurt(isReturn[fight.hurtID[k]].accoDamage) };

                                        // The counter is stored before its own triggers, matching
                                        // the order used for attacks.
                                        fightContents.Add(copyFight);

                                        together.Add(touchEffect("JJ"));
                                        var attritacker = fightCopy[attacker].GetComponent<Hero>();

                                        // The counter killed the attacker. The same death-trigger
                                        // sequence and side counting follow as for a killed
                                        // target, with curr taken from the attacker's side.
                                        if (attritacker.HP <= 0)
                                        {
                                            if (attritacker.Activity < 7)
                                            {
                                                curr = 0;
                                            }
                                            else
                                            {
                                                curr = 1;
                                            }
                                            HeroNum[curr]--;

                                            together.Add(touchEffect("DD"));
                                            together.Add(touchEffectEE("EE", curr));
                                            together.Add(deathTouchEffect(attritacker,"GG"));

                                            FightContent deathContent = deathTouchEffect(attritacker, "FF");
                                            together.Add(deathContent);

                                            if (deathContent != null)
                                            {
                                                for (int kl = 0; kl < deathContent.hurtID.Length; kl++)
                                                {
                                                    var deathCatuck = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == deathContent.hurtID[kl]).GetComponent<Hero>();
                                                    if (deathCatuck.HP <= 0)
                                                    {
                                                        if (deathCatuck.Activity < 7)
                                                        {
                                                            HeroNum[0]--;
                                                            if (HeroNum[0] == 0)
                                                            {
                                                                fightContents.Add(deathContent);
                                                                isWin = false;
                                                                FightDes.Add(i, fightContents);
                                                                startFight();
                                                                return;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            HeroNum[1]--;
                                                            if (HeroNum[1] == 0)
                                                            {
                                                                isWin = true;
                                                                fightContents.Add(deathContent);
                                                                FightDes.Add(i, fightContents);
                                                                startFight();
                                                                return;
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // Flushed before the end check, so the stored round
                                            // includes these triggers whether or not the fight
                                            // ends here.
                                            var chages = togetherEffect(together);
                                            if (chages != null)
                                            {
                                                fightContents.Add(chages);
                                            }
                                            together.Clear();

                                            if (HeroNum[curr] == 0)
                                            {
                                                if (curr == 0)
                                                {
                                                    isWin = false;
                                                }
                                                else
                                                {
                                                    isWin = true;
                                                }
                                                FightDes.Add(i, fightContents);
                                                startFight();
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            var chages = togetherEffect(together);
                                            if (chages != null)
                                            {
                                                fightContents.Add(chages);
                                            }
                                            together.Clear();
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //反击效果
                    var remain = togetherEffect(together);
                    // Whatever is still pending, such as the triggers after a killed last target,
                    // is merged and stored here.
                    if (remain != null)
                    {
                        fightContents.Add(remain);
                    }
                }
                else
                {
                    // Dead or controlled units lose their turn; setting isAtted to 1 stops the
                    // search above from choosing them again this round.
                    fightCopy[attacker].GetComponent<Hero>().isAtted = 1;
                }
            }
            #endregion
            #region isOver

            // End of round: damage over time, then heal over time, for every unit alive when the
            // pass reaches it. loopHurt and loopHealth map Activity to HP after the tick.
            FightContent last = new FightContent();
            Dictionary<int, int> loopHurt = new Dictionary<int, int>();
            Dictionary<int, int> loopHealth = new Dictionary<int, int>();
            List<int> runETime = new List<int>();
            for (int errg = 0; errg < fightCopy.Count; errg++)
            {
                if (fightCopy[errg].GetComponent<Hero>().HP <= 0)
                    continue;
                //持续伤害
                if (fightCopy[errg].GetComponent<Hero>().LoopHurt[1] != 0)
                {
                    // A unit with a nonzero LoopHurt[1] loses that much HP; for example, HP 30
                    // with LoopHurt[1] of 12 records 18.
                    if (!loopHurt.ContainsKey(fightCopy[errg].GetComponent<Hero>().Activity))
                        loopHurt.Add(fightCopy[errg].GetComponent<Hero>().Activity, fightCopy[errg].GetComponent<Hero>().HP -= fightCopy[errg].GetComponent<Hero>().LoopHurt[1]);
                    else
                        loopHurt[fightCopy[errg].GetComponent<Hero>().Activity] = fightCopy[errg].GetComponent<Hero>().HP -= fightCopy[errg].GetComponent<Hero>().LoopHurt[1];

                    // A unit killed by the tick is counted off its side. If that empties the side,
                    // the fight ends before this pass's summary entry is built; otherwise its
                    // Activity goes to runETime for death triggers.
                    if (fightCopy[errg].GetComponent<Hero>().HP <= 0)
                    {
                        int curr = 0;
                        if (fightCopy[errg].GetComponent<Hero>().Activity <= 6)
                        {
                            curr = 0;
                        }
                        else
                        {
                            curr = 1;
                        }
                        HeroNum[curr]--;
                        if (HeroNum[curr] == 0)
                        {
                            if (curr == 0)
                            {
                                isWin = false;
                            }
                            else
                            {
                                isWin = true;
                            }
                            FightDes.Add(i, fightContents);
                            startFight();
                            return;
                        }
                        runETime.Add(fightCopy[errg].GetComponent<Hero>().Activity);
                    }
                }

                // Heal over time from Health[1] is applied after damage over time. A unit has to
                // be alive at the start of this pass and still alive after the tick to receive it.
                if (fightCopy[errg].GetComponent<Hero>().Health[1] != 0 && fightCopy[errg].GetComponent<Hero>().HP > 0)
                {
                    if (!loopHealth.ContainsKey(fightCopy[errg].GetComponent<Hero>().Activity))
                        loopHealth.Add(fightCopy[errg].GetComponent<Hero>().Activity, fightCopy[errg].GetComponent<Hero>().HP += fightCopy[errg].GetComponent<Hero>().Health[1]);
                    else
                        loopHealth[fightCopy[errg].GetComponent<Hero>().Activity] = fightCopy[errg].GetComponent<Hero>().HP += fightCopy[errg].GetComponent<Hero>().Health[1];
                }
            }

            // The summary entry is stored only when some tick happened. It never sets attractID,
            // and playback's attractID-0 branch replays such entries as HP changes only.
            last.hurtID = new int[loopHurt.Count];
            last.enemyBlood = new int[loopHurt.Count];
            last.healthID = new int[loopHealth.Count];
            last.healthBlood = new int[loopHealth.Count];

            int num = 0;
            foreach (var key in loopHurt.Keys)
            {
                last.hurtID[num] = key;
                last.enemyBlood[num] = loopHurt[key];
                num++;
            }

            num = 0;
            foreach (var key in loopHealth.Keys)
            {
                last.healthID[num] = key;
                last.healthBlood[num] = loopHealth[key];
                num++;
            }
            if (last.hurtID.Length != 0 || last.healthID.Length != 0)
            {
                fightContents.Add(last);
            }
            
            //死亡效果
            var togethers = new List<FightContent>();
            // Death handling for tick kills always starts with one JJ pass over all living units,
            // even when nobody died.
            togethers.Add(touchEffect("JJ"));

            // Uses the same DD, EE, GG and FF sequence as for a killed target. HeroNum was already
            // reduced in the tick loop, so only kills from FF are counted here.
            for (int k = 0; k < runETime.Count; k++)
            {
                var stuck = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == runETime[k]).GetComponent<Hero>();
                if (stuck.HP <= 0)
                {
                    int curr = 0;
                    if (stuck.Activity < 7)
                    {
                        curr = 0;
                    }
                    else
                    {
                        curr = 1;
                    }
                    togethers.Add(touchEffect("DD"));
                    togethers.Add(touchEffectEE("EE", curr));
                    togethers.Add(deathTouchEffect(stuck, "GG"));
                    FightContent deathContent = deathTouchEffect(stuck, "FF");
                    togethers.Add(deathContent);

                    if (deathContent != null)
                    {
                        for (int kl = 0; kl < deathContent.hurtID.Length; kl++)
                        {
                            var deathCatuck = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == deathContent.hurtID[kl]).GetComponent<Hero>();
                            if (deathCatuck.HP <= 0)
                            {
                                if (deathCatuck.Activity < 7)
                                {
                                    HeroNum[0]--;
                                    if (HeroNum[0] == 0)
                                    {
                                        fightContents.Add(deathContent);
                                        isWin = false;
                                        FightDes.Add(i, fightContents);
                                        startFight();
                                        return;
                                    }
                                }
                                else
                                {
                                    HeroNum[1]--;
                                    if (HeroNum[1] == 0)
                                    {
                                        isWin = true;
                                        fightContents.Add(deathContent);
                                        FightDes.Add(i, fightContents);
                                        startFight();
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            var changen = togetherEffect(togethers);
            if (changen != null)
            {
                fightContents.Add(changen);
            }

            //是否战斗已经结束
            if (HeroNum[0] == 0)
            {
                // The player side is checked first, so if both sides are empty at this point the
                // result is a loss.
                isWin = false;
                FightDes.Add(i, fightContents);
                startFight();
                return;
            }
            if (HeroNum[1] == 0)
            {
                isWin = true;
                FightDes.Add(i, fightContents);
                startFight();
                return;
            }
            #endregion

            // Round cleanup: loopReduceState runs on every unit, turn flags are cleared, and the
            // list is re-sorted so the next round follows the current Speed[1].
            for (int lk = 0; lk < fightCopy.Count; lk++)
            {
                fightCopy[lk].GetComponent<Hero>().loopReduceState();
                fightCopy[lk].GetComponent<Hero>().isAtted = 0;
            }
            SendEvent("E_ReList");

            FightDes.Add(i, fightContents);

        }

        // Reaching the 15-round limit counts as a loss.
        isWin = false;
        startFight();
    }

    //颜色效果（buff:自己的，jj：攻击特有的）
    private FightContent touchEffect(string effectName)
    {
        // Runs the named trigger on every living unit and records the outcome as one entry.
        // Damaged ids are recorded with their HP after the triggers, and heals are added to HP as
        // they arrive. state keeps only the last living unit's list, and the method returns null
        // when no trigger hit or healed anyone.
        Dictionary<int, int> blood = new Dictionary<int, int>();
        Dictionary<int, int> heal = new Dictionary<int, int>();
        List<stateBuff> state = null;
        int num = 0;
        for (int i = 0; i < fightCopy.Count; i++)
        {
            if (fightCopy[i].GetComponent<Hero>().HP > 0)
            {
                SkillReturn returnSkill = fightCopy[i].GetComponent<Hero>().touchEffect(fightCopy, effectName);
                Dictionary<int, attDescribe> isReturn = returnSkill.isReturnAtt;
                state = returnSkill.state;
                num = 0;
                if (isReturn != null)
                {
                    foreach (int key in isReturn.Keys)
                    {
                        if (blood.ContainsKey(key))
                        {
                            // A unit hit by several triggers keeps a single entry; its HP is read
                            // again when the entry is built.
                            blood[key] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP;
                        }
                        else
                        {
                            blood.Add(key, fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP);
                        }
                        num++;
                    }
                }
                num = 0;
                if (returnSkill.healthActivity != null)
                {
                    foreach (int key in returnSkill.healthActivity.Keys)
                    {
                        if (heal.ContainsKey(key))
                        {
                            heal[key] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP += returnSkill.healthActivity[key];
                        }
                        else
                        {
                            heal.Add(key, fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP += returnSkill.healthActivity[key]);
                        }
                        num++;
                    }
                }
            }
        }
        // Returning null lets callers add the result to a list without a check, because
        // togetherEffect skips null entries.
        if (blood.Count == 0 && heal.Count == 0)
        {
            return null;
        }
        FightContent fight = new FightContent();
        fight.hurtID = new int[blood.Count];
        fight.healthID = new int[heal.Count];
        fight.healthBlood = new int[heal.Count];
        fight.enemyBlood = new int[blood.Count];

        if(state != null && state.Count > 0)
        {
            fight.stateEffect = state;
        }

        num = 0;
        foreach (int key in blood.Keys)
        {
            fight.hurtID[num] = key;
            fight.enemyBlood[num] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight.hurtID[num]).GetComponent<Hero>().HP;
            num++;
        }
        num = 0;
        // Heal ids of units no longer alive stay 0, which playback skips.
        foreach (int key in heal.Keys)
        {
            if (fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP > 0)
            {
                fight.healthID[num] = key;
                fight.healthBlood[num] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight.healthID[num]).GetComponent<Hero>().HP;
            }
            num++;
        }

        return fight;
    }

    //死亡颜色效果
    private FightContent deathTouchEffect(Hero hreo, string effectName)
    {
        // Records results the same way as touchEffect, but only the given unit runs the trigger,
        // alive or not; it serves the GG and FF death triggers of the unit that just died.
        Dictionary<int, int> blood = new Dictionary<int, int>();
        Dictionary<int, int> heal = new Dictionary<int, int>();
        List<stateBuff> state = null;
        int num = 0;
        SkillReturn returnSkill = hreo.touchEffect(fightCopy, effectName);
        Dictionary<int, attDescribe> isReturn = returnSkill.isReturnAtt;
        state = returnSkill.state;
        num = 0;
        if (isReturn != null)
        {
            foreach (int key in isReturn.Keys)
            {
                if (blood.ContainsKey(key))
                {
                    blood[key] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP;
                }
                else
                {
                    blood.Add(key, fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP);
                }
                num++;
            }
        }
        num = 0;
        if (returnSkill.healthActivity != null)
        {
            foreach (int key in returnSkill.healthActivity.Keys)
            {
                if (heal.ContainsKey(key))
                {
                    heal[key] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP += returnSkill.healthActivity[key];
                }
                else
                {
                    heal.Add(key, fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP += returnSkill.healthActivity[key]);
                }
                num++;
            }
        }
        if (blood.Count == 0 && heal.Count == 0)
        {
            return null;
        }
        FightContent fight = new FightContent();
        fight.hurtID = new int[blood.Count];
        fight.healthID = new int[heal.Count];
        fight.healthBlood = new int[heal.Count];
        fight.enemyBlood = new int[blood.Count];

        if (state != null && state.Count > 0)
        {
            fight.stateEffect = state;
        }

        num = 0;
        foreach (int key in blood.Keys)
        {
            fight.hurtID[num] = key;
            fight.enemyBlood[num] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight.hurtID[num]).GetComponent<Hero>().HP;
            num++;
        }
        num = 0;
        foreach (int key in heal.Keys)
        {
            if (fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP > 0)
            {
                fight.healthID[num] = key;
                fight.healthBlood[num] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight.healthID[num]).GetComponent<Hero>().HP;
            }
            num++;
        }

        return fight;
    }

    private FightContent touchEffectEE(string effectName, int reduce)
    {
        // Same as touchEffect but restricted to living units of one side. reduce 0 selects
        // Activity below 7, and any other value selects Activity above 6; callers pass the side of
        // the unit that died.
        Dictionary<int, int> blood = new Dictionary<int, int>();
        Dictionary<int, int> heal = new Dictionary<int, int>();
        List<stateBuff> state = null;
        int num = 0;
        for (int i = 0; i < fightCopy.Count; i++)
        {
            Hero hreo = fightCopy[i].GetComponent<Hero>();
            if (hreo.HP > 0)
            {
                if (reduce == 0 ? hreo.Activity < 7 : hreo.Activity > 6)
                {
                    SkillReturn returnSkill = fightCopy[i].GetComponent<Hero>().touchEffect(fightCopy, effectName);
                    Dictionary<int, attDescribe> isReturn = returnSkill.isReturnAtt;
                    state = returnSkill.state;
                    num = 0;
                    if (isReturn != null)
                    {
                        foreach (int key in isReturn.Keys)
                        {
                            if (blood.ContainsKey(key))
                            {
                                blood[key] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP;
                            }
                            else
                            {
                                blood.Add(key, fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP);
                            }
                            num++;
                        }
                    }
                    num = 0;
                    if (returnSkill.healthActivity != null)
                    {
                        foreach (int key in returnSkill.healthActivity.Keys)
                        {
                            if (heal.ContainsKey(key))
                            {
                                heal[key] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP += returnSkill.healthActivity[key];
                            }
                            else
                            {
                                heal.Add(key, fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP += returnSkill.healthActivity[key]);
                            }
                            num++;
                        }
                    }
                }
            }
        }
        if (blood.Count == 0 && heal.Count == 0)
        {
            return null;
        }
        FightContent fight = new FightContent();
        fight.hurtID = new int[blood.Count];
        fight.healthID = new int[heal.Count];
        fight.healthBlood = new int[heal.Count];
        fight.enemyBlood = new int[blood.Count];

        if (state != null && state.Count > 0)
        {
            fight.stateEffect = state;
        }

        num = 0;
        foreach (int key in blood.Keys)
        {
            fight.hurtID[num] = key;
            fight.enemyBlood[num] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight.hurtID[num]).GetComponent<Hero>().HP;
            num++;
        }
        num = 0;
        foreach (int key in heal.Keys)
        {
            if (fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP > 0)
            {
                fight.healthID[num] = key;
                fight.healthBlood[num] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight.healthID[num]).GetComponent<Hero>().HP;
            }
            num++;
        }

        return fight;
    }

    //合并战斗效果（一次进行一手）
    private FightContent togetherEffect(List<FightContent> fight)
    {
        // Merges several trigger entries into one, listing once every id hit or healed in any
        // input. The values summed into blood and heal only decide which ids appear; each output
        // value is read again from the unit's current HP. For example, two inputs that hit unit 8
        // at HP 50 and then 30 give one entry for 8 holding its current HP, 30.
        FightContent fight1 = new FightContent();
        Dictionary<int, int> blood = new Dictionary<int, int>();
        Dictionary<int, int> heal = new Dictionary<int, int>();

        for (int i = 0; i < fight.Count; i++)
        {
            if (fight[i] == null)
                continue;
            for (int j = 0; j < fight[i].hurtID.Length; j++)
            {
                if (blood.ContainsKey(fight[i].hurtID[j]))
                {
                    blood[fight[i].hurtID[j]] += fight[i].enemyBlood[j];
                }
                else
                {
                    blood.Add(fight[i].hurtID[j], fight[i].enemyBlood[j]);
                }
            }
            for (int j = 0; j < fight[i].healthID.Length; j++)
            {
                if (heal.ContainsKey(fight[i].healthID[j]))
                {
                    heal[fight[i].healthID[j]] += fight[i].healthBlood[j];
                }
                else
                {
                    heal.Add(fight[i].healthID[j], fight[i].healthBlood[j]);
                }
            }
        }
        fight1.hurtID = new int[blood.Count];
        fight1.healthID = new int[heal.Count];
        fight1.healthBlood = new int[heal.Count];
        fight1.enemyBlood = new int[blood.Count];

        // Returns null when every input was null or empty.
        if (blood.Count == 0 && heal.Count == 0)
        {
            return null;
        }

        int num = 0;
        foreach (int key in blood.Keys)
        {
            fight1.hurtID[num] = key;
            fight1.enemyBlood[num] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight1.hurtID[num]).GetComponent<Hero>().HP;
            num++;
        }

        num = 0;
        foreach (int key in heal.Keys)
        {
            if (fightCopy.First(hero => hero.GetComponent<Hero>().Activity == key).GetComponent<Hero>().HP > 0)
            {
                fight1.healthID[num] = key;
                fight1.healthBlood[num] = fightCopy.First(hero => hero.GetComponent<Hero>().Activity == fight1.healthID[num]).GetComponent<Hero>().HP;
            }
            num++;
        }

        return fight1;
    }

    /// <summary>
    /// 初始化英雄怪物出场
    /// </summary>
    void InitHero(List<HeroFight> hero, List<HeroFight> monter)
    {
        // Camp id per slot from the unit data, with 0 for empty slots; Saver.buffJudge turns each
        // side's camps into its BuffId.
        int[] curr = new int[hero.Count];
        int[] currr = new int[monter.Count];
        for (int i = 0; i < curr.Length; i++)
        {
            if (hero[i] == null)
            {
                curr[i] = 0;
            }
            else
            {
                curr[i] = DataTools.GetAboutHeroDes(hero[i].id).m_camp;
            }
        }

        for (int i = 0; i < currr.Length; i++)
        {
            if (monter[i] == null)
            {
                currr[i] = 0;
            }
            else
            {
                currr[i] = DataTools.GetAboutHeroDes(monter[i].id).m_camp;
            }
        }

        BuffId = new int[2];
        BuffId[0] = Saver.buffJudge(curr);
        BuffId[1] = Saver.buffJudge(currr);
        campMy.sprite = Resources.Load("Atlas/Doubtful/icon_" + BuffId[0], typeof(Sprite)) as Sprite;
        campEnemy.sprite = Resources.Load("Atlas/Doubtful/icon_" + BuffId[1], typeof(Sprite)) as Sprite;

        // A buff of 0 removes the tooltip component. Otherwise a tooltip is added if missing and
        // given the buff id.
        if (BuffId[0] == 0)
        {
            Destroy(campMy.gameObject.GetComponent<tipTouchBtn>());
        }
        else
        {
            if (campMy.gameObject.GetComponent<tipTouchBtn>() == null)
            {
                campMy.gameObject.AddComponent<tipTouchBtn>();
            }
            campMy.gameObject.GetComponent<tipTouchBtn>().camp = BuffId[0];
        }
        if (BuffId[1] == 0)
        {
            Destroy(campEnemy.gameObject.GetComponent<tipTouchBtn>());
        }
        else
        {
            if (campEnemy.gameObject.GetComponent<tipTouchBtn>() == null)
            {
                campEnemy.gameObject.AddComponent<tipTouchBtn>();
            }
            campEnemy.gameObject.GetComponent<tipTouchBtn>().camp = BuffId[1];
        }

        // Index 0 is the player side and 1 the monsters throughout; HeroPos, HeroPos1, heroLine
        // and HeroNum all use the same index.
        var HeroCount = new List<List<HeroFight>> { hero, monter };

        var HeroPos = new GameObject[2];
        HeroPos[0] = GameObject.FindGameObjectWithTag("fightUI").transform.Find("HeroY1").gameObject;
        HeroPos[1] = GameObject.FindGameObjectWithTag("fightUI").transform.Find("EnemyY1").gameObject;

        var HeroPos1 = new GameObject[2];
        HeroPos1[0] = GameObject.FindGameObjectWithTag("fightUI").transform.Find("HeroY2").gameObject;
        HeroPos1[1] = GameObject.FindGameObjectWithTag("fightUI").transform.Find("EnemyY2").gameObject;

        heroLine = new Transform[2];
        heroLine[0] = GameObject.FindGameObjectWithTag("fightUI").transform.Find("MyHero").transform;
        heroLine[1] = GameObject.FindGameObjectWithTag("fightUI").transform.Find("Enemy").transform;

        stateTrans = GameObject.FindGameObjectWithTag("UIHeroDes").transform;

        HeroNum = new int[2];

        // Activity here is the 1-based slot within a side. Null slots are skipped but keep their
        // number, so gaps stay in place.
        for (int l = 0; l < HeroCount.Count; l++)
        {
            for (int i = 1; i <= HeroCount[l].Count; i++)
            {
                if (HeroCount[l][i - 1] == null)
                {
                    continue;
                }

                HeroNum[l]++;
                Vector2 curra;

                // Slots 1 and 2 form the front row at HeroPos's height, placed in thirds of the
                // width; slots 3 to 6 share the HeroPos1 row in fifths. Positions are centred on 0
                // and divided by 100. For example, with a reference width of 1280, slots 1 and 2
                // get x of about −2.13 and 2.13, and slots 3 to 6 get −3.84, −1.28, 1.28 and 3.84.
                if (HeroCount[l][i - 1].Activity <= 2)
                {
                    curra.x = viewSize.x / 3 * HeroCount[l][i - 1].Activity / 100 - viewSize.x / 2 / 100;
                    curra.y = HeroPos[l].transform.localPosition.y;
                }
                else
                {
                    curra.x = viewSize.x / 5 * (HeroCount[l][i - 1].Activity - 2) / 100 - viewSize.x / 2 / 100;
                    curra.y = HeroPos1[l].transform.localPosition.y;
                }

                var hero1 = Instantiate(HeroLocal);
                
                // The last argument adds 6 for the monster side, so monster slots 1 to 6 become 7
                // to 12, matching the 7-and-up monster numbering used by the side tests.
                hero1.GetComponent<Hero>().Init(l == 0 ? true : false, heroImg, heroState, stateTrans, heroLine[l], curra, HeroCount[l][i - 1], (HeroCount[l][i - 1].Activity) + (l * 6));
                FightFirst.Add(hero1);

            }
        }
    }

    /// <summary>
    /// Builds and simulates the first wave when the view starts; playback waits for E_StartFight.
    /// </summary>
    public void Start()
    {
        StartFightInit();
    }

    /// <summary>
    /// Ends the simulation but does not start playback. For map fights, each unit whose sqlId is in
    /// the saved mapAllHero table has its simulated end HP written to element 0 of its entry. Every
    /// other unit goes to a fresh DataTools.monsterHP keyed by Activity − 7, so Activity 7 becomes
    /// key 0. Every unit is then Reset before playback.
    /// </summary>
    void startFight()
    {
        if (DataTools.custom2 == Consts.fight_mapPlot
            || DataTools.custom2 == Consts.fight_mapMonster
            || DataTools.custom2 == Consts.fight_mapBuilding
            || DataTools.custom2 == Consts.fight_mapAbattoir || DataTools.custom2 == Consts.fight_mapBox)
        {
            DataTools.monsterHP = new Dictionary<int, int>();

            var witch = Saver.LoadWitch("mapAllHero");
            for (int i = 0; i < FightFirst.Count; i++)
            {
                if (witch.ContainsKey(FightFirst[i].GetComponent<Hero>().sqlId))
                    witch[FightFirst[i].GetComponent<Hero>().sqlId][0] = FightFirst[i].GetComponent<Hero>().HP;
                else
                    DataTools.monsterHP.Add(FightFirst[i].GetComponent<Hero>().Activity - 7, FightFirst[i].GetComponent<Hero>().HP);
                FightFirst[i].GetComponent<Hero>().Reset();
            }

            Saver.SaveWitch("mapAllHero", witch);
        }
        else
        {
            for (int i = 0; i < FightFirst.Count; i++)
            {
                FightFirst[i].GetComponent<Hero>().Reset();
            }
        }
    }

    /// <summary>
    /// Prepares a fight for the first wave in DataTools.monster and simulates it at once. The wave
    /// is removed at the end, so the next call, from E_NextFight, reads the following wave at index
    /// 0.
    /// </summary>
    public void StartFightInit()
    {
        //加速战斗
        Time.timeScale = Saver.GetFightSpeed();
        FightSpeedText.text = "速度 " + Time.timeScale + "x";

        List<HeroFight> monsterData = new List<HeroFight>();
        // Each wave entry is an int array: [0] unit id (0 marks an empty slot and is skipped), [1]
        // level, [2] advance, and an optional [3] saved HP.
        for (int i = 0; i < DataTools.monster[0].Count; i++)
        {
            if (DataTools.monster[0][i][0] == 0)
            {
                continue;
            }
            AboutHeroArgs heroData = DataTools.GetAboutHeroDes(DataTools.monster[0][i][0]);

            HeroFight monster = new HeroFight();
            // Level gains for the four m_heroProperty stats, in the order MaxHp, Attract, Def,
            // Speed.
            int[] numplus = new int[4];
            int alreadyLv = 1;

            // heroData.lv holds level breakpoints. Each bracket fully passed adds its per-level
            // gains plus its m_heroAdcance bonus, and the bracket containing the level adds gains
            // only for the levels into it, then stops. For example, breakpoints {10, 20} at level
            // 15 give 9 × m_heroLvUp[0] + m_heroAdcance[0] + 5 × m_heroLvUp[1]. A level past every
            // breakpoint gets all brackets in full and nothing beyond the last one.
            for (int j = 0; j < heroData.lv.Length; j++)
            {
                if (DataTools.monster[0][i][1] <= heroData.lv[j])
                {
                    for (int k = 0; k < numplus.Length; k++)
                    {
                        numplus[k] += (DataTools.monster[0][i][1] - alreadyLv) * heroData.m_heroLvUp[j][k];
                    }
                    break;
                }
                else
                {
                    for (int k = 0; k < numplus.Length; k++)
                    {
                        numplus[k] += (heroData.lv[j] - alreadyLv) * heroData.m_heroLvUp[j][k] + heroData.m_heroAdcance[j][k];
                    }
                    alreadyLv = heroData.lv[j];
                }
            }

            // Activity is the slot index plus 1, counted over empty slots too, so positions follow
            // the wave layout.
            monster.Activity = i + 1;
            monster.MaxHp = heroData.m_heroProperty[0] + numplus[0];
            // A stored HP above 0 continues a damaged monster; 0, a negative value or a missing
            // element means full MaxHp.
            if (DataTools.monster[0][i].Length >= 4)
            {
                if (DataTools.monster[0][i][3] <= 0)
                {
                    monster.HP = monster.MaxHp;
                }
                else
                {
                    monster.HP = DataTools.monster[0][i][3];
                }
            }
            else
            {
                monster.HP = monster.MaxHp;
            }

            monster.Attract = heroData.m_heroProperty[1] + numplus[1];
            monster.Def = heroData.m_heroProperty[2] + numplus[2];
            monster.Speed = heroData.m_heroProperty[3] + numplus[3];
            monster.Skill = heroData.m_heroActiveSkill;
            monster.HeroLv = DataTools.monster[0][i][1];
            monster.id = DataTools.monster[0][i][0];
            monster.advance = DataTools.monster[0][i][2];
            monster.normalId = heroData.NormalId;
            monster.normalTuro = heroData.NormalTuro;
            monster.skillId = heroData.SkillId;
            monster.skillTuro = heroData.SkillTuro;

            // Passive skills are keyed by state plus "_" plus index, so the same state can appear
            // more than once without a duplicate key; null or empty states are skipped.
            Dictionary<string, string> remember = new Dictionary<string, string>();
            for (int j = 0; j < heroData.m_heroPassiveSkill.Length; j++)
            {
                if (heroData.m_heroPassiveState[j] == string.Empty || heroData.m_heroPassiveState[j] == null)
                {
                    continue;
                }
                remember.Add(heroData.m_heroPassiveState[j] + "_" + j, heroData.m_heroPassiveSkill[j]);
            }

            monster.PassiveSkill = remember;

            monsterData.Add(monster);
        }
        // Spawning and the full simulation both finish here, before the intro tweens start.
        Init(DataTools.hero, monsterData);

        isSkip = false;

        // The buttons stay disabled while they scale in from 0 over 0.5 s; btnSet enables both
        // when the skip button's tween completes.
        doubleBtn.GetComponent<Button>().enabled = false;
        doubleBtn.DOScale(0, 0.5f).From();
        skipBtn.GetComponent<Button>().enabled = false;
        skipBtn.DOScale(0, 0.5f).From().OnComplete(() => {
            btnSet();
        });

        DataTools.monster.Remove(DataTools.monster[0]);
    }

    /// <summary>
    /// Replays FightDes round by round. An attack entry (attractID not 0) starts playAtt and waits
    /// for a hit reaction to begin. It then closes the isStartLoop gate, waits until isSkillDestroy
    /// is back to 0, shows status effects and plays heals, and the next entry waits until
    /// E_DeleteSkill reopens the gate. An entry with attractID 0 sends E_HeroHited for each id
    /// after 0.3 s, then pauses 0.8 s. After the last round, ClickSkip reports the result.
    /// </summary>
    IEnumerator startFight2()
    {
        isStartLoop = true;
        int LoopNum = FightDes.Count;
        for (int i = 0; i < LoopNum; i++)
        {
            //当前回合
            LoopText.text = (i + 1) + "";

            // Rounds are read by index from 0 up to Count − 1, which matches the order in which
            // Init added them.
            int LoopNum2 = FightDes[i].Count;
            for (int x = 0; x < LoopNum2; x++)
            {
                // A skip is checked only here, at the start of an entry, so the current animation
                // finishes first.
                if (isSkip)
                {
                    i = LoopNum;
                    x = LoopNum2;
                    yield break;
                }
                while (!isStartLoop)
                {
                    yield return new WaitForSeconds(0.1f);
                }
                if (FightDes[i][x].attractID != 0)
                {
                    // Attacks with no targets skip the attack animation but still close the gate
                    // below.
                    if (FightDes[i][x].hurtID != null && FightDes[i][x].hurtID.Length != 0)
                    {
                        FightFirst.First(hero => hero.GetComponent<Hero>().Activity == FightDes[i][x].attractID).GetComponent<Hero>().playAtt(FightDes[i][x], FightFirst);
                        // Waits until the first E_HeroHited or E_DeleteHero raises the counter.
                        while (isSkillDestroy == 0)
                        {
                            yield return new WaitForEndOfFrame();
                        }
                    }
                    // Closed here and reopened by E_DeleteSkill; the waits at the next entry and
                    // at round end depend on it.
                    isStartLoop = false;
                    while (isSkillDestroy != 0)
                    {
                        yield return new WaitForEndOfFrame();
                    }

                    if (FightDes[i][x].stateEffect != null)
                    {
                        for (int k = 0; k < FightDes[i][x].stateEffect.Count; k++)
                        {
                            FightFirst.First(hero => hero.GetComponent<Hero>().Activity == FightDes[i][x].stateEffect[k].activity).GetComponent<Hero>().showState(FightDes[i][x].stateEffect[k].whichControl, FightDes[i][x].stateEffect[k].loop);
                        }
                    }
                    while (isSkillDestroy != 0)
                    {
                        yield return new WaitForEndOfFrame();
                    }

                    if (FightDes[i][x].healthID != null && FightDes[i][x].healthID.Length != 0)
                    {
                        FightFirst.First(hero => hero.GetComponent<Hero>().Activity == FightDes[i][x].attractID).GetComponent<Hero>().playHeal(FightDes[i][x], FightFirst);

                        while (isSkillDestroy == 0)
                        {
                            yield return new WaitForEndOfFrame();
                        }
                    }
                }
                else
                {
                    
                    yield return new WaitForSeconds(0.3f);
                    for (int y = 0; y < FightDes[i][x].hurtID.Length; y++)
                    {
                        RemoveHeroArgs remove = new RemoveHeroArgs { Id = FightDes[i][x].hurtID[y], Blood = FightDes[i][x].enemyBlood[y], icCrit = false };
                        MVC.SendEvent("E_HeroHited", remove);
                    }
                    for (int y = 0; y < FightDes[i][x].healthID.Length; y++)
                    {
                        // An id of 0 marks a heal slot left for a unit that was dead when the
                        // entry was built.
                        if (FightDes[i][x].healthID[y] == 0)
                            continue;
                        RemoveHeroArgs remove = new RemoveHeroArgs { Id = FightDes[i][x].healthID[y], Blood = FightDes[i][x].healthBlood[y], icCrit = false };
                        MVC.SendEvent("E_HeroHited", remove);
                    }
                    // Waits only if something was sent, since only E_HeroHited raises the counter
                    // on this path.
                    if ((FightDes[i][x].healthID != null && FightDes[i][x].healthID.Any(id => id != 0)) || (FightDes[i][x].hurtID != null && FightDes[i][x].hurtID.Length != 0))
                    {
                        while (isSkillDestroy == 0)
                        {
                            yield return new WaitForEndOfFrame();
                        }
                    }
                    yield return new WaitForSeconds(0.8f);
                }
            }
            // The round's status updates run only after the last action's gate has reopened.
            while (!isStartLoop)
            {
                yield return new WaitForSeconds(0.1f);
            }
            for (int l = 0; l < FightFirst.Count; l++)
            {
                FightFirst[l].GetComponent<Hero>().updateState();
            }

        }
        // The normal end of playback goes through the same path as the skip button, without the
        // VIP check.
        ClickSkip();

    }

    /// <summary>
    /// Shows one unit's HP change as floating digit sprites, with result = CurrHp − NowHp. A result
    /// of 0 or more uses the num_dps sheet with sprite 11 as a prefix; a negative result uses
    /// num_heal with sprite 10. Each digit d uses sprite d, so 120 → 85 gives 35 and sprites 11, 3,
    /// 5 from num_dps.
    /// </summary>
    void numFly(GameObject obj,int CurrHp,int NowHp,bool isCrit) //数据飞出
    {
        // Releases one isSkillDestroy count as soon as the number is spawned, not when its tween
        // ends.
        SendEvent("E_AddBlood");
        int result = CurrHp - NowHp;

        var Hurt = Instantiate(hurtNum);

        int num = 0;
        string add;
        if (result >= 0) {num = 11;add = "num_dps";}
        else {num = 10;add = "num_heal";}

        // Needs at least 12 sprites in the damage sheet and 11 in the heal sheet, indexed in the
        // order LoadAll returns them.
        var arr = Resources.LoadAll<Sprite>("Atlas/Fight/" + add);
        string c = Math.Abs(result).ToString();

        for(int i = 0;i<c.Length;i++)
        {
            // The prefix sprite is added once, before the first digit.
            if(i == 0)
            {
                var done = new GameObject();
                done.AddComponent<Image>();
                var img = done.GetComponent<Image>();
                img.sprite = arr[num];
                img.SetNativeSize();
                done.transform.SetParent(Hurt.transform);
            }

            var curr = new GameObject();
            curr.AddComponent<Image>();
            var img1 = curr.GetComponent<Image>();
            img1.sprite = arr[int.Parse(c.Substring(i, 1))];
            img1.SetNativeSize();
            curr.transform.SetParent(Hurt.transform);
        }

        Hurt.transform.SetParent(stateTrans);
        Hurt.transform.localScale = Vector3.one;
        // Placed at the unit's world position under stateTrans.
        Hurt.transform.position = obj.transform.position;

        Sequence sequence = DOTween.Sequence();

        Image[] arrs = Hurt.GetComponentsInChildren<Image>();

        // In both cases the number moves along Y by twice the first image's flexibleHeight over
        // 0.6 s and is destroyed when the move completes. Every image fades in over the first 0.3
        // s and out over the next 0.3 s; crits also scale the number up to 2 and back to 1.
        if (isCrit == false)
        {
            sequence.Append(
                        Hurt.transform.DOMoveY(Hurt.transform.position.y - arrs[0].flexibleHeight * 2, 0.6f).OnComplete(() =>
                        {
                            UnityEngine.Object.DestroyObject(Hurt);
                        })
                    );

            for (int i = 0; i < arrs.Length; i++)
            {
                // From() tweens from alpha 1 to the image's current colour.
                sequence.Insert(0, arrs[i].DOColor(new Color(arrs[i].color.r, arrs[i].color.g, arrs[i].color.b, 1), 0.3f).From());
                sequence.Insert(0.3f, arrs[i].DOColor(new Color(arrs[i].color.r, arrs[i].color.g, arrs[i].color.b, 0.0f), 0.3f));
            }
        }
        else
        {
            sequence.Append(
                        Hurt.transform.DOMoveY(Hurt.transform.position.y - arrs[0].flexibleHeight * 2, 0.6f).OnComplete(() =>
                        {
                            UnityEngine.Object.DestroyObject(Hurt);
                        })
                    );
            sequence.Insert(0, Hurt.transform.DOScale(2, 0.3f));
            for (int i = 0; i < arrs.Length; i++)
            {
                sequence.Insert(0, arrs[i].DOColor(new Color(arrs[i].color.r, arrs[i].color.g, arrs[i].color.b, 1), 0.3f).From());
                sequence.Insert(0.3f, arrs[i].DOColor(new Color(arrs[i].color.r, arrs[i].color.g, arrs[i].color.b, 0.0f), 0.3f));
            }
            sequence.Insert(0.3f, Hurt.transform.DOScale(1, 0.3f));
        }
    }

    /// <summary>
    /// Several cases here maintain the isSkillDestroy counter and the isStartLoop gate that
    /// startFight2 waits on.
    /// </summary>
    public override void HandleEvent(string eventName, object data) //经过对应数据进行对应方法
    {
        switch (eventName)
        {
            // E_NextFight sends this after rebuilding the fight; it is passed on as E_ComBatStart.
            case "E_StartFightInit":
                SendEvent("E_ComBatStart");
                break;
            case "E_StartFight":
                // Enables skipping and starts playback of the simulated fight.
                skipEnable = true;
                StartCoroutine(startFight2());
                break;
            case "E_NextFight":
                // Clears the previous fight's units, skill objects and floating numbers before
                // simulating the next wave. Destroy takes effect after the current frame's update,
                // so the old objects still exist while StartFightInit spawns the new ones.
                var AlleFight = GameObject.FindGameObjectWithTag("fightUI").transform.Find("MyHero").transform;
                for (int i = AlleFight.childCount - 1; i >= 0; i--)
                {
                    Destroy(AlleFight.GetChild(i).gameObject);
                }

                AlleFight = GameObject.FindGameObjectWithTag("fightUI").transform.Find("Enemy").transform;
                for (int i = AlleFight.childCount - 1; i >= 0; i--)
                {
                    Destroy(AlleFight.GetChild(i).gameObject);
                }

                AlleFight = GameObject.FindGameObjectWithTag("skillController").transform;
                for (int i = AlleFight.childCount - 1; i >= 0; i--)
                {
                    Destroy(AlleFight.GetChild(i).gameObject);
                }

                AlleFight = GameObject.FindGameObjectWithTag("UIHeroDes").transform;
                for (int i = AlleFight.childCount - 1; i >= 0; i--)
                {
                    Destroy(AlleFight.GetChild(i).gameObject);
                }

                StartFightInit();
                SendEvent("E_StartFightInit");
                break;
            case "E_ReList":
                // fightCopy is null until Init has run.
                if (fightCopy != null)
                    fightCopy = fightCopy.OrderByDescending(hero => hero.GetComponent<Hero>().Speed[1]).ThenBy(hero => hero.GetComponent<Hero>().Activity).ToList();
                break;
            case "E_DeleteHero":
                // Deaths and hits raise the counter, and E_AddBlood from numFly lowers it.
                isSkillDestroy++;
                RemoveHeroArgs remove = (RemoveHeroArgs)data;
                var Hero = FightFirst.First(hero => hero.GetComponent<Hero>().Activity == remove.Id);
                Hero.GetComponent<Hero>().playDead();
                break;
            case "E_AddEnergy":
                SkillBarArgs energy = (SkillBarArgs)data;
                Hero = FightFirst.First(hero => hero.GetComponent<Hero>().Activity == energy.Id);
                Hero.GetComponent<Hero>().addEnergy(energy.Energy);
                break;
            case "E_AddBlood":
                isSkillDestroy--;
                break;
            case "E_HeroHited":
                isSkillDestroy++;
                RemoveHeroArgs heroHitre = (RemoveHeroArgs)data;
                var heroes = FightFirst.First(hero => hero.GetComponent<Hero>().Activity == heroHitre.Id);
                heroes.GetComponent<Hero>().HeroHited(heroHitre);
                break;
            case "E_ReduceBlood":
                RemoveHeroArgs heroHitr = (RemoveHeroArgs)data;
                var herror = FightFirst.First(hero => hero.GetComponent<Hero>().Activity == heroHitr.Id);
                // Shows the change from the unit's current HP to the reported Blood value.
                numFly(herror, herror.GetComponent<Hero>().HP, heroHitr.Blood, heroHitr.icCrit);
                break;
            case "E_DeleteSkill":
                // Reopens the playback gate that startFight2 closed after the action.
                isStartLoop = true;
                break;
            case "EB_SkipFight":
                // Resets the speed to 1 and records the outcome in DataTools.custom, 1 for a win
                // and 2 for a loss, before asking for the results screen.
                Time.timeScale = 1;
                SpawnItemArgs Item = (SpawnItemArgs)data;
                if (Item.isSkill)
                {
                    DataTools.custom = 1;
                    SendEvent("EB_CombatResults", DataTools.oldMusicName);
                }
                else
                {
                    DataTools.custom = 2;
                    SendEvent("EB_CombatResults", DataTools.oldMusicName);
                }
                break;
        }
    }

    /// <summary>
    /// Enables both buttons, then greys each one out when the player's VIP row (VipLv + 1 in
    /// VipInfo) does not grant it and OfficeLv is below its threshold: 15 for double speed, 20 for
    /// skip. Greying does not disable a button; ClickSkip and ClickDouble repeat the same tests.
    /// </summary>
    void btnSet()
    {
        doubleBtn.gameObject.GetComponent<Button>().enabled = true;
        skipBtn.GetComponent<Button>().enabled = true;

        if (Game.Instance.StaticData.VipInfo[PlayerPrefs.GetInt("VipLv", 0) + 1].DoubleSpeed != 1
            && PlayerPrefs.GetInt("OfficeLv", 1) < 15)
        {
            doubleBtn.gameObject.GetComponent<Image>().material = Saver.grepMat;
        }
        if (Game.Instance.StaticData.VipInfo[PlayerPrefs.GetInt("VipLv", 0) + 1].SkipTheBattle != 1
            && PlayerPrefs.GetInt("OfficeLv", 1) < 20)
        {
            skipBtn.GetComponent<Image>().material = Saver.grepMat;
        }
    }

    /// <summary>
    /// Ends the fight by sending EB_SkipFight with isWin. The VIP and OfficeLv test applies only to
    /// taps (isTouch true), which get a tip instead, while the automatic call at playback end
    /// bypasses it. isSkip and skipEnable let the event go out at most once per fight, and only
    /// after E_StartFight.
    /// </summary>
    public void ClickSkip(bool isTouch = false)
    {
        if (Game.Instance.StaticData.VipInfo[PlayerPrefs.GetInt("VipLv", 0) + 1].SkipTheBattle != 1
            && PlayerPrefs.GetInt("OfficeLv", 1) < 20 && isTouch)
        {
            var t = new TipsArgs { describe = new string[] { "跳过战斗需要城堡等级达到20或者VIP4才能使用" } };
            SendEvent("EB_Tips", t);
            return;
        }

        if (isSkip)
        {
            return;
        }

        if (!skipEnable)
        {
            return;
        }
        skipEnable = false;

        isSkip = true;
        SpawnItemArgs dataArg = new SpawnItemArgs { isSkill = isWin };
        SendEvent("EB_SkipFight", dataArg);
    }

    /// <summary>
    /// Toggles the speed between 1 and 2 and saves it through Saver.SetFightSpeed. Any time scale
    /// other than 1, such as a restored saved speed, switches to 1.
    /// </summary>
    public void ClickDouble(bool isTouch = false)
    {
        if (Game.Instance.StaticData.VipInfo[PlayerPrefs.GetInt("VipLv", 0) + 1].DoubleSpeed != 1
            && PlayerPrefs.GetInt("OfficeLv", 1) < 15 && isTouch)
        {
            var t = new TipsArgs { describe = new string[] { "加速战斗需要城堡等级达到15或者VIP2才能使用" } };
            SendEvent("EB_Tips", t);
            return;
        }

        if (Time.timeScale == 1)
        {
            Time.timeScale = 2;
            FightSpeedText.text = "速度 2x";
            Saver.SetFightSpeed();
        }
        else
        {
            Time.timeScale = 1;
            FightSpeedText.text = "速度 1x";
            Saver.SetFightSpeed();
        }
    }
}
