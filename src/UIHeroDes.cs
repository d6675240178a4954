/*
 * Drives a hero detail panel that shows either an owned hero (mode 1, keyed into SQLhero) or a
 * catalog hero (mode 2, keyed by table id). Opening comes through the EB_HeroDes event, which
 * stores the camp filter and browse mode and then calls Show. Show resolves the AboutHeroArgs
 * descriptor into the shared about field and fills the equipment, level, property, skill and
 * rising-star sub-panels on staggered main-thread delays. Next and back browsing use getDicId to
 * walk the owned dictionary or the SQLheroMap list under the same camp filter. A level-up result
 * is computed in RiseOrdeOk through Loom.RunAsync, saved through Util.UpdHeroProperty, and then
 * shown again on the main thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stays registered with MVC from Awake to OnDestroy, so HandleEvent receives the events listed in
/// RegisterEvents.
/// </summary>
public class UIHeroDes : View
{
    public HeroDesEq heroEq;

    public HeroLv heroLv;

    public HeroProperty heroProperty;

    public HeroSkill heroSkill;

    public HeroRisingStars heroRisingStars;

    public Toggle[] tabs;

    public GameObject[] tabviews;

    /// <summary>
    /// Descriptor of the hero on screen; only Show sets it, and only when index &gt; 0. Every Load*
    /// method reads it, so none of them can run before a first successful Show.
    /// </summary>
    private AboutHeroArgs about;

    /// <summary>
    /// Copied from BackpackArgs.table. A value of 1 makes getDicId browse owned heroes in SQLhero;
    /// any other value browses SQLheroMap. NextHero and BackHero also pass it to Show as the mode.
    /// </summary>
    private int isTrueHero;

    /// <summary>
    /// Camp filter for browsing, taken from BackpackArgs.num; 0 turns filtering off.
    /// </summary>
    private int onlyCamp;

    /// <summary>
    /// Key of the shown hero: an SQLhero key in mode 1, a table id in mode 2.
    /// </summary>
    private int ID;

    private int suitHp;

    private int suitAtt;

    /// <summary>
    /// Copied to heroLv once in Start and set back to 1 when the panel is hidden.
    /// </summary>
    public int ComeIn = 1;

    /// <summary>
    /// Mode of the last Show call, read later by LoadProperty, LoadRisingStar and the level-up
    /// callback.
    /// </summary>
    private int type;

    private int AddStart;

    private static Dictionary<string, int> pf;

    private void Awake()
    {
        MVC.RegisterView(this);
    }

    private void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }

    public override string Name
    {
        get
        {
            return "V_UIHeroDes";
        }
    }

    /// <summary>
    /// Every name added here is removed again in UnRegisterEvents; the two lists must stay in step.
    /// </summary>
    public override void RegisterEvents()
    {
        AttentionEvents.Add("EB_HeroDes");
        AttentionEvents.Add("EB_ShowHerroBack");
        AttentionEvents.Add("EB_ShowHeroNext");
        AttentionEvents.Add("EB_HeroUpdMsg");
        AttentionEvents.Add("E_HeroUPLvEffect");
        AttentionEvents.Add("E_UpdateHeroLv");
        AttentionEvents.Add("E_UpdateHeroDescLv");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EB_HeroDes");
        AttentionEvents.Remove("EB_ShowHeroNext");
        AttentionEvents.Remove("EB_ShowHerroBack");
        AttentionEvents.Remove("EB_HeroUpdMsg");
        AttentionEvents.Remove("E_HeroUPLvEffect");
        AttentionEvents.Remove("E_UpdateHeroLv");
        AttentionEvents.Remove("E_UpdateHeroDescLv");
    }

    private void Start()
    {
        heroLv.ComeIn = ComeIn;
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "EB_HeroDes":
            {
                SendEvent("EB_ResAndMoneyUpd", null);
                Singleton<Game>.Instance.Create.Sorting_Equipment();
                BackpackArgs backpackArgs = (BackpackArgs)data;
                onlyCamp = backpackArgs.num;
                isTrueHero = backpackArgs.table;
                // The AddStart preference is cleared every time the panel is opened through this
                // event.
                PlayerPrefs.SetInt("AddStart", 0);
                // Tab 1 is selected before the hero loads, so the panel opens on that tab;
                // NextHero and BackHero do the same.
                tabs[1].isOn = true;
                // Show is deferred 0.05 s on the main thread instead of being called directly from
                // the handler.
                Loom.QueueOnMainThread(delegate
                {
                    Show(backpackArgs.table, backpackArgs.ID, true);
                }, 0.05f);
                break;
            }
            case "EB_ShowHeroNext":
                NextHero();
                break;
            case "EB_ShowHerroBack":
                BackHero();
                break;
            case "EB_HeroUpdMsg":
            {
                // The payload is {mode, hero id}; UpdMsg applies it one frame later.
                int[] value = (int[])data;
                StartCoroutine(UpdMsg(value));
                break;
            }
            case "E_UpdateHeroLv":
                // The int payload is either the Consts.ReduceFail sentinel, which plays a sound
                // and shows a shortage tip, or the id of the hero whose level-up should be
                // applied.
                if ((int)data == Consts.ReduceFail)
                {
                    Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
                    TipsArgs data2 = new TipsArgs
                    {
                        describe = new string[1] { "进阶石资源不足!" }
                    };
                    SendEvent("EB_Tips", data2);
                }
                else
                {
                    int id = (int)data;
                    RiseOrdeOk(id);
                }
                break;
            case "E_HeroUPLvEffect":
                heroEq.ShowLvEffect((int[])data);
                break;
            case "E_UpdateHeroDescLv":
                heroEq.PlayLeveAnmi(1);
                break;
        }
    }

    public void OnClickNext()
    {
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            SendEvent("E_NextGuide");
        }
    }

    public void OnClickPlaySound(GameObject Tog)
    {
        if (Tog.GetComponent<Toggle>().isOn)
        {
            Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        }
    }

    /// <summary>
    /// Turns the stored exp of hero id into as many levels as it pays for, adds up stat bonuses,
    /// saves them with Util.UpdHeroProperty, then refreshes the panel on the main thread.
    /// </summary>
    private void RiseOrdeOk(int id)
    {
        // Captured before the async work and used only for the advance-tier bonus. The loop below
        // uses advance + 1 as the tier for its level cap and per-level bonuses.
        int currAdvance = Singleton<Game>.Instance.Create.SQLhero[id].advance;
        int[] m_heroLvUpProp = null;
        Singleton<Game>.Instance.Sound.PlayEffect("hero_levelup");
        Loom.RunAsync(delegate
        {
            int num = Singleton<Game>.Instance.Create.SQLhero[id].exp;
            int num2 = Singleton<Game>.Instance.Create.SQLhero[id].lv;
            int num3 = Singleton<Game>.Instance.Create.SQLhero[id].advance + 1;
            // Four stat slots. Per-level bonuses and the advance bonus both add into them by
            // position.
            m_heroLvUpProp = new int[4];
            // Each pass spends the cost of the next level while that cost is strictly below the
            // remaining exp. Example: lv 5, exp 250, costs 100, 120 and 200 for levels 6 to 8. The
            // loop ends at lv 7 with exp 30. Exp exactly equal to a cost does not level up.
            while (DataTools.getHeroUpResGhost(string.Concat(num2 + 1, string.Empty)) < num)
            {
                // Leveling stops at the tier cap. This happens when GetHeroUpRes has an entry for
                // the level key with "!" appended, or the level is 200 or more, and about.lv at
                // tier num3 equals the current level.
                if (DataTools.GetHeroUpRes(num2 + "!") != null || num2 >= 200)
                {
                    if (about.lv.Length > num3 && about.lv[num3] == num2)
                    {
                        break;
                    }
                }
                num2++;
                num -= DataTools.getHeroUpResGhost(string.Concat(num2, string.Empty));
                // Each level gained adds that tier's m_heroLvUp row into the bonus slots once.
                if (about.m_heroLvUp.Length > num3 && about.m_heroLvUp[num3] != null)
                {
                    for (int j = 0; j < about.m_heroLvUp[num3].Length; j++)
                    {
                        m_heroLvUpProp[j] += about.m_heroLvUp[num3][j];
                    }
                }
            }
            // The row for currAdvance is added only once, however many levels were gained; entries
            // past the fourth are ignored.
            if (about.m_heroAdcance.Length > currAdvance && about.m_heroAdcance[currAdvance] != null)
            {
                for (int k = 0; k < about.m_heroAdcance[currAdvance].Length; k++)
                {
                    if (k < m_heroLvUpProp.Length)
                    {
                        m_heroLvUpProp[k] += about.m_heroAdcance[currAdvance][k];
                    }
                }
            }
            // The new level, the leftover exp and the bonuses are persisted here. Everything in
            // the callback is queued back to the main thread because it touches UI and sound.
            Util.UpdHeroProperty(id, num2, num, m_heroLvUpProp, 1, delegate
            {
                Loom.QueueOnMainThread(delegate
                {
                    // The stat-gain effect only plays when at least one slot changed.
                    if (m_heroLvUpProp[0] != 0 || m_heroLvUpProp[1] != 0 || m_heroLvUpProp[2] != 0 || m_heroLvUpProp[3] != 0)
                    {
                        MVC.SendEvent("E_HeroUPLvEffect", m_heroLvUpProp);
                    }
                    // This view also listens for EB_HeroUpdMsg, so besides the direct Show below,
                    // the panel is shown again one frame later through UpdMsg.
                    MVC.SendEvent("EB_HeroUpdMsg", new int[2] { type, id });
                    Singleton<Game>.Instance.Sound.PlayEffect("hero_levelup");
                    Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.hero_advance);
                    Show(type, id);
                    heroEq.PlayLeveAnmi(2);
                });
            });
        });
    }

    /// <summary>
    /// Loads the hero at index in the given mode and refreshes every sub-panel. An index of 0 or
    /// less only records the mode, which is what happens when getDicId finds no neighbour.
    /// </summary>
    public void Show(int type, int index, bool upd = true)
    {
        this.type = type;
        if (index > 0)
        {
            ID = index;
            Singleton<Game>.Instance.Create.Hero_sorting(0);
            // Mode 1 looks up the owned record's tableID, and mode 2 uses index as the table id.
            // Any other mode keeps the previous about and does not activate the object.
            switch (type)
            {
                case 1:
                    base.gameObject.SetActive(true);
                    about = DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLhero[index].tableID);
                    break;
                case 2:
                    base.gameObject.SetActive(true);
                    about = DataTools.GetAboutHeroDes(index);
                    break;
            }
            SendEvent("S_UpdateRes");
            heroEq.ShowEq(type, index, about);
            heroEq.HeroUpd(type, about);
            // The sub-panels load in a fixed order at 0.05, 0.1, 0.15 and 0.25 s, each reading the
            // about and ID set above.
            Loom.QueueOnMainThread(delegate
            {
                LoadLv(type);
            }, 0.05f);
            Loom.QueueOnMainThread(delegate
            {
                LoadProperty();
            }, 0.1f);
            Loom.QueueOnMainThread(delegate
            {
                LoadSkill();
            }, 0.15f);
            Loom.QueueOnMainThread(delegate
            {
                LoadRisingStar();
            }, 0.25f);
        }
    }

    /// <summary>
    /// Only owned heroes pass their SQLhero key; catalog heroes pass 0.
    /// </summary>
    public void LoadRisingStar()
    {
        if (type == 1)
        {
            heroRisingStars.Init(about, type, ID);
        }
        else
        {
            heroRisingStars.Init(about, type, 0);
        }
    }

    /// <summary>
    /// Without an owned record for ID, the panel shows advance 0, level 1, exp 0.
    /// </summary>
    public void LoadLv(int type)
    {
        int num = 0;
        int num2 = 1;
        int num3 = 0;
        if (Singleton<Game>.Instance.Create.SQLhero.ContainsKey(ID))
        {
            num = Singleton<Game>.Instance.Create.SQLhero[ID].advance;
            num2 = Singleton<Game>.Instance.Create.SQLhero[ID].lv;
            num3 = Singleton<Game>.Instance.Create.SQLhero[ID].exp;
        }
        heroLv.ShowExp(type, ID, about);
        // The class cap shown is the larger of the current advance and the descriptor's m_star.
        if (num > about.m_star)
        {
            heroLv.MaxHeroClass = num;
        }
        else
        {
            heroLv.MaxHeroClass = about.m_star;
        }
        heroLv.HeroClass = num;
        heroLv.Exp = num3;
        heroLv.Lv = num2;
    }

    /// <summary>
    /// Works out the displayed stats and job and camp labels, then passes a weighted power score to
    /// heroEq.
    /// </summary>
    public void LoadProperty()
    {
        // Kinds 1 to 5 map to job labels; any other value leaves the previous Job text.
        switch (about.m_kind)
        {
            case 1:
                heroProperty.Job = "战士";
                break;
            case 2:
                heroProperty.Job = "法师";
                break;
            case 3:
                heroProperty.Job = "刺客";
                break;
            case 4:
                heroProperty.Job = "游侠";
                break;
            case 5:
                heroProperty.Job = "牧师";
                break;
        }
        // The catalog baseline is each of the four base properties times the about.lv entry at
        // index m_star.
        int num = about.m_heroProperty[0] * about.lv[about.m_star];
        int num2 = about.m_heroProperty[1] * about.lv[about.m_star];
        int num3 = about.m_heroProperty[2] * about.lv[about.m_star];
        int num4 = about.m_heroProperty[3] * about.lv[about.m_star];
        int num5 = 0;
        int num6 = 0;
        int num7 = 0;
        int num8 = 0;
        int num9 = 0;
        int num10 = 0;
        int num11 = 0;
        int num12 = 0;
        // Owned heroes replace the baseline with their real HP, attack, defence and speed, then
        // add passive-skill bonuses.
        if (type == 1 && Singleton<Game>.Instance.Create.SQLhero.ContainsKey(ID))
        {
            num = Util.GetHeroHp(ID);
            num2 = Util.GetHeroAttack(ID);
            num3 = Singleton<Game>.Instance.Create.SQLhero[ID].def;
            num4 = Singleton<Game>.Instance.Create.SQLhero[ID].speed;
            SQLHero sQLHero = Singleton<Game>.Instance.Create.SQLhero[ID];
            // Checks passive slots 0 to 2. Each slot contributes at most one skill, because the
            // inner scan breaks on its first tier match.
            for (int i = 0; i < 3; i++)
            {
                if (about.m_heroPassiveState[i] != string.Empty && about.m_heroPassiveState[i] != null)
                {
                    // Skill level comes from the advance while it is below 6, and from the star
                    // count after that.
                    int num13 = Util.SkillLv(i + 1, about, (sQLHero.advance < 6) ? sQLHero.advance : sQLHero.star);
                    // Example: skill level 2 in slot 1 needs advance > 3. It looks for an advance
                    // row whose fifth entry equals 1 + 2 + 3 = 6, and uses passive entry 1 + 3 =
                    // 4.
                    if (num13 != 0 && sQLHero.advance > (num13 - 1) * 3)
                    {
                        for (int j = 0; j < sQLHero.advance; j++)
                        {
                            if (about.m_heroAdcance[j][4] != i + 2 + (num13 - 1) * 3)
                            {
                                continue;
                            }
                            if (about.m_heroPassiveState[i + (num13 - 1) * 3].Equals("F"))
                            {
                                string str = about.m_heroPassiveSkill[i + (num13 - 1) * 3];
                                List<FightSkill> list = FightUtil.AnalyzeSkill("F", str);
                                // The four ratio and flat totals here start fresh for each skill,
                                // while the crit, dodge and other totals declared above add up
                                // across all slots.
                                int num14 = 0;
                                int num15 = 0;
                                int num16 = 0;
                                int num17 = 0;
                                foreach (FightSkill item in list)
                                {
                                    num14 += item.AttackRatio;
                                    num15 += item.Attack;
                                    num5 += item.CritRate;
                                    num16 += item.HPRation;
                                    num7 += item.CritAttack;
                                    num8 += item.SkllAttackRationWX;
                                    num9 += item.SunderRation;
                                    num6 += item.Dodge;
                                    num10 += item.FreecontrolRate;
                                    num11 += item.Hit;
                                    num12 += item.ReductionRate;
                                    num17 += item.ArmRation;
                                }
                                // Ratios are percentages of the current value. Example: HP 1000
                                // with HPRation 15 becomes 1000 + 150 = 1150. Attack gets its
                                // percentage before the flat Attack bonus is added.
                                num += (int)((float)(num * num16) / 100f);
                                num2 += (int)((float)(num2 * num14) / 100f);
                                num2 += num15;
                                num3 += (int)((float)(num3 * num17) / 100f);
                            }
                            break;
                        }
                    }
                }
            }
        }
        // College bonuses for the hero's kind apply in both modes and come after the passive
        // percentages, so those percentages do not scale them.
        num += Util.GetCollegeInfo(12, about.m_kind);
        num2 += Util.GetCollegeInfo(11, about.m_kind);
        num5 += Util.GetCollegeInfo(13, about.m_kind);
        num7 += Util.GetCollegeInfo(14, about.m_kind);
        num6 += Util.GetCollegeInfo(15, about.m_kind);
        num9 += Util.GetCollegeInfo(16, about.m_kind);
        heroProperty.HP = num;
        heroProperty.Att = num2;
        heroProperty.Arm = num3;
        heroProperty.Speed = num4;
        heroProperty.Crit = num5;
        heroProperty.Dodge = num6;
        heroProperty.CritDamage = num7;
        heroProperty.SkillDamage = num8;
        heroProperty.Sunder = num9;
        heroProperty.ControlFreeRate = num10;
        heroProperty.Hit = num11;
        heroProperty.ReducingInjuries = num12;
        // Camps 1 to 6 map to labels; any other value leaves the previous Camp text.
        switch (about.m_camp)
        {
            case 1:
                heroProperty.Camp = "亡灵";
                break;
            case 2:
                heroProperty.Camp = "堡垒";
                break;
            case 3:
                heroProperty.Camp = "地狱";
                break;
            case 4:
                heroProperty.Camp = "森林";
                break;
            case 5:
                heroProperty.Camp = "暗影";
                break;
            case 6:
                heroProperty.Camp = "光明";
                break;
        }
        // Power score = Att*0.5 + HP*0.3 + Arm*0.2 + Speed*0.05, truncated and read back from
        // heroProperty. Example: 200, 1000, 50 and 100 give 100 + 300 + 10 + 5 = 415.
        int finalValue = (int)((float)heroProperty.Att * 0.5f + (float)heroProperty.HP * 0.3f + (float)heroProperty.Arm * 0.2f + (double)heroProperty.Speed * 0.05);
        heroEq.ShowUpd(finalValue);
    }

    /// <summary>
    /// Same defaults and class-cap rule as LoadLv, applied to the skill panel.
    /// </summary>
    public void LoadSkill()
    {
        int num = 0;
        int num2 = 1;
        int num3 = 0;
        if (Singleton<Game>.Instance.Create.SQLhero.ContainsKey(ID))
        {
            num = Singleton<Game>.Instance.Create.SQLhero[ID].advance;
            num2 = Singleton<Game>.Instance.Create.SQLhero[ID].lv;
            num3 = Singleton<Game>.Instance.Create.SQLhero[ID].exp;
        }
        heroSkill.ShowSkill(about, ID, type);
        if (num > about.m_star)
        {
            heroSkill.MaxHeroClass = num;
        }
        else
        {
            heroSkill.MaxHeroClass = about.m_star;
        }
        heroSkill.HeroClass = num;
        heroSkill.Exp = num3;
        heroSkill.Lv = num2;
    }

    /// <summary>
    /// Moves to the entry after ID in the current filtered order; at the last entry getDicId
    /// returns 0 and Show changes nothing.
    /// </summary>
    public void NextHero()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        tabs[1].isOn = true;
        Show(isTrueHero, getDicId(3, ID));
    }

    /// <summary>
    /// Moves to the entry before ID; at the first entry getDicId returns 0 and Show changes
    /// nothing.
    /// </summary>
    public void BackHero()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        tabs[1].isOn = true;
        Show(isTrueHero, getDicId(2, ID));
    }

    /// <summary>
    /// Looks up ids in the filtered hero order and returns 0 when nothing matches. Type 1 picks by
    /// position, type 2 finds the predecessor of index, and type 3 finds its successor. Owned mode
    /// follows SQLhero key enumeration order and filters on the record's camp. The other mode
    /// follows SQLheroMap list order and filters on the descriptor's m_camp.
    /// </summary>
    public int getDicId(int type, int index)
    {
        int result = 0;
        switch (type)
        {
            // Here index is a 0-based position. If it is past the end, the last filtered id is
            // returned.
            case 1:
            {
                int num2 = 0;
                if (isTrueHero == 1)
                {
                    using (Dictionary<int, SQLHero>.KeyCollection.Enumerator enumerator = Singleton<Game>.Instance.Create.SQLhero.Keys.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            int current2 = enumerator.Current;
                            if (onlyCamp != 0 && Singleton<Game>.Instance.Create.SQLhero[current2].camp != onlyCamp)
                            {
                                continue;
                            }
                            result = current2;
                            if (num2 == index)
                            {
                                break;
                            }
                            num2++;
                        }
                        return result;
                    }
                }
                for (int i = 0; i < Singleton<Game>.Instance.Create.SQLheroMap.Count; i++)
                {
                    if (onlyCamp != 0 && DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLheroMap[i].id).m_camp != onlyCamp)
                    {
                        continue;
                    }
                    result = Singleton<Game>.Instance.Create.SQLheroMap[i].id;
                    if (num2 == index)
                    {
                        break;
                    }
                    num2++;
                }
                break;
            }
            // Returns the id just before index. Example: filtered [4, 7, 9] with index 9 gives 7,
            // and index 4 gives 0. If index is absent, the last filtered id comes back.
            case 2:
            {
                if (isTrueHero == 1)
                {
                    using (Dictionary<int, SQLHero>.KeyCollection.Enumerator enumerator2 = Singleton<Game>.Instance.Create.SQLhero.Keys.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            int current3 = enumerator2.Current;
                            if (onlyCamp != 0 && Singleton<Game>.Instance.Create.SQLhero[current3].camp != onlyCamp)
                            {
                                continue;
                            }
                            if (current3 == index)
                            {
                                break;
                            }
                            result = current3;
                        }
                        return result;
                    }
                }
                for (int j = 0; j < Singleton<Game>.Instance.Create.SQLheroMap.Count; j++)
                {
                    if (onlyCamp != 0 && DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLheroMap[j].id).m_camp != onlyCamp)
                    {
                        continue;
                    }
                    if (Singleton<Game>.Instance.Create.SQLheroMap[j].id == index)
                    {
                        break;
                    }
                    result = Singleton<Game>.Instance.Create.SQLheroMap[j].id;
                }
                break;
            }
            // Returns the id just after index. Example: filtered [4, 7, 9] with index 7 gives 9;
            // index 9 or an absent index gives 0.
            case 3:
            {
                bool flag = false;
                if (isTrueHero == 1)
                {
                    using (Dictionary<int, SQLHero>.KeyCollection.Enumerator enumerator3 = Singleton<Game>.Instance.Create.SQLhero.Keys.GetEnumerator())
                    {
                        while (enumerator3.MoveNext())
                        {
                            int current = enumerator3.Current;
                            if (onlyCamp != 0 && Singleton<Game>.Instance.Create.SQLhero[current].camp != onlyCamp)
                            {
                                continue;
                            }
                            if (flag)
                            {
                                result = current;
                                break;
                            }
                            if (current == index)
                            {
                                flag = true;
                            }
                        }
                        return result;
                    }
                }
                for (int k = 0; k < Singleton<Game>.Instance.Create.SQLheroMap.Count; k++)
                {
                    if (onlyCamp != 0 && DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLheroMap[k].id).m_camp != onlyCamp)
                    {
                        continue;
                    }
                    if (flag)
                    {
                        result = Singleton<Game>.Instance.Create.SQLheroMap[k].id;
                        break;
                    }
                    if (Singleton<Game>.Instance.Create.SQLheroMap[k].id == index)
                    {
                        flag = true;
                    }
                }
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Hands this object to cacheUtil.DelGameObject under PrefabsKey.UIHeroDes, then tells the hero
    /// list to refresh and drop its mask. ComeIn goes back to 1 for the next opening.
    /// </summary>
    public void OnClickHide()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent("E_NextGuide");
        }
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_close");
        Singleton<Game>.Instance.cacheUtil.DelGameObject(PrefabsKey.UIHeroDes, base.gameObject);
        SendEvent("EB_UIHeroReflash");
        ComeIn = 1;
        SendEvent("EB_UIHeroCloseMask");
    }

    public void OnClickEq()
    {
    }

    /// <summary>
    /// Waits for the end of the frame, then shows {mode, id}; payloads with fewer than two entries
    /// are ignored.
    /// </summary>
    private IEnumerator UpdMsg(int[] value)
    {
        yield return new WaitForEndOfFrame();
        if (value != null && value.Length > 1)
        {
            Show(value[0], value[1]);
        }
    }
}
