/*
 * Static helpers for a Unity game that read static tables from
 * Singleton<Game>.Instance.StaticData, player rows from Singleton<Game>.Instance.Create, and flags
 * from PlayerPrefs. Most methods are boolean checks that compare a stored progress counter or item
 * count with a configured requirement and return on the first match. The others adjust a screen
 * offset, parse strings, convert times to seconds, look up skill levels and hero stats, and write
 * hero upgrades back through ModifySQL. ActivityEnd writes the "ActiveEnd" + type flag that
 * GetActivity later reads, so for a given type it should run first. GetCangKuResRedImg refills the
 * static list on every call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Util

{
    /// <summary>
    /// Shared by every call of GetCangKuResRedImg. It is cleared at the start of each call and then
    /// holds the ids of resources with a positive count until the next call. GetActivity declares a
    /// local of the same name that hides this field.
    /// </summary>
    private static List<int> infos = new List<int>();

    public Util()
    {
    }

    /// <summary>
    /// Returns 0 unless the screen's width-to-height ratio exceeds the constant. Above it, the
    /// excess ratio is scaled by 750 and reduced by 10.
    /// </summary>
    public static int Adapt()
    {
        int result = 0;
        // Both sizes are stored as floats so that sw / sh is a fractional ratio and not an integer
        // division.
        float sh = Screen.height;
        float sw = Screen.width;
        if (sw / sh > 0.5622189f)
        {
            // Example: a ratio of 0.75 gives (0.75 - 0.5622189) * 750 = 140.84. The cast truncates
            // this to 140, and subtracting 10 leaves 130. A ratio only slightly above the constant
            // can give a negative result.
            result = (int)((sw / sh - 0.5622189f) * 750f) - 10;
        }
        return result;
    }

    /// <summary>
    /// 将 0_0_0_ 转化为 int[000]
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static int[] StrToInt(string str)
    {
        // Splitting "1_2_3_" gives four parts, the last of them empty. The array therefore has one
        // slot per part, including the trailing one, and parts that are never parsed stay 0, so
        // the result is [1,2,3,0].
        string[] strSplit = str.Split('_');
        int[] fegs = new int[strSplit.Length];
        for (int i = 0; i < strSplit.Length; i++)
        {
            // An empty part ends parsing at once, so nothing after it is read. "1__2" gives
            // [1,0,0], and an empty input gives [0].
            if (strSplit[i] == string.Empty)
            {
                return fegs;
            }
            // Throws FormatException for any non-empty part that is not an integer, and
            // OverflowException for a value outside the int range.
            fegs[i] = int.Parse(strSplit[i]);
        }
        return fegs;
    }

    /// <summary>
    /// 技能id是否相匹配
    /// </summary>
    /// <param name="i"></param>
    /// <param name="e"></param>
    /// <returns></returns>
    public static int SkillLv(int i, AboutHeroArgs e, int m_star)
    {
        int result = 1;
        // Whenever i exceeds e.m_skillNum, the switch is skipped and the default of 1 is returned
        // whatever the star.
        if (e.m_skillNum >= i)
        {
            switch (m_star)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    // Reads rows 0 to m_star - 1 of e.m_heroAdcance, so each of those rows must
                    // exist and hold at least five entries, or indexing throws.
                    for (int j = 0; j < m_star; j++)
                    {
                        if (e.m_heroAdcance[j][4] == i)
                        {
                            result = 1;
                            break;
                        }
                    }
                    break;

                // Example: star 8 with m_skillNum 3 gives 2 for i = 2 and 1 for i = 3.
                case 7:
                    if (i == 1 && i != 0)
                    {
                        result = 2;
                    }
                    else
                    {
                        result = 1;
                    }
                    break;

                case 8:
                    if (i <= 2 && i != 0)
                    {
                        result = 2;
                    }
                    else
                    {
                        result = 1;
                    }
                    break;

                case 9:
                    if (i <= 3 && i != 0)
                    {
                        result = 2;
                    }
                    else
                    {
                        result = 1;
                    }
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// Works like SkillLv with an extra step. Stars 1 to 5 return 1 and star 6 returns 2. Stars 7
    /// to 9 return 3 for their low i values (i = 1; i = 1 or 2; i from 1 to 3) and 2 for any other
    /// i. Star 10 and unlisted stars keep 1.
    /// </summary>
    public static int SkillLv_S(int i, AboutHeroArgs e, int m_star)
    {
        int result = 1;
        if (e.m_skillNum >= i)
        {
            switch (m_star)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    for (int j = 0; j < m_star; j++)
                    {
                        if (e.m_heroAdcance[j][4] == i)
                        {
                            result = 1;
                            break;
                        }
                    }
                    break;

                // Example: star 9, i = 2 and m_skillNum 4 return 3; i = 4 returns 2. With star 6,
                // both branches here give 2.
                case 6:
                    if (i <= 3)
                    {
                        result = 2;
                    }
                    else
                    {
                        result = 2;
                    }
                    break;

                case 7:
                    if (i == 1)
                    {
                        result = 3;
                    }
                    else
                    {
                        result = 2;
                    }
                    break;

                case 8:
                    if (i == 2 || i == 1)
                    {
                        result = 3;
                    }
                    else
                    {
                        result = 2;
                    }
                    break;

                case 9:
                    if (i <= 3 && i != 0)
                    {
                        result = 3;
                    }
                    else
                    {
                        result = 2;
                    }
                    break;

                // Star 10 leaves the default, so it returns 1, the same as an unlisted star.
                case 10:
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// 更新英雄数据
    /// </summary>
    /// <param name="id"></param>
    /// <param name="lv"></param>
    /// <param name="exp"></param>
    /// <param name="lvup"></param>
    public static void UpdHeroProperty(int id, int lv, int exp, int[] lvup, int advance = 0, System.Action action = null)
    {
        // Both branches write the same Hero row and SevenActivity update; the only difference is
        // that the first then calls action. The row updated is the one whose ID column equals
        // SQLhero[id].ID, and lvup must hold at least four values.
        if (action != null)
        {
            // advance is added to the stored advance, and lv and exp replace the stored values.
            // hp, att, def and speed are increased by lvup[0] to lvup[3]; att is written to the
            // column named "attract". The three cost columns are written back unchanged. Example:
            // stored hp 100 with lvup[0] = 15 writes "115".
            Singleton<Game>.Instance.Create.ModifySQL("Hero", new string[]
            {
                "advance",
                "lv",
                "exp",
                "hp",
                "attract",
                "def",
                "speed",
                "costCoin",
                "costWar1",
                "costWar2"
            }, new string[]
            {
                Singleton<Game>.Instance.Create.SQLhero[id].advance + advance+string.Empty,
                string.Concat (lv),
                string.Concat (exp),
                Singleton<Game>.Instance.Create.SQLhero[id].hp + lvup[0]+string.Empty,
                Singleton<Game>.Instance.Create.SQLhero[id].att + lvup[1]+string.Empty,
                 Singleton<Game>.Instance.Create.SQLhero[id].def + lvup[2]+string.Empty,
                 Singleton<Game>.Instance.Create.SQLhero[id].speed + lvup[3]+string.Empty,
                 Singleton<Game>.Instance.Create.SQLhero[id].costCoin+string.Empty,
                 Singleton<Game>.Instance.Create.SQLhero[id].costWar1+string.Empty,
                 Singleton<Game>.Instance.Create.SQLhero[id].costWar2+string.Empty
            }, "ID", "=", string.Empty + Singleton<Game>.Instance.Create.SQLhero[id].ID);
            // Row 1 of SevenActivity keeps the highest hero level reached. It is rewritten only
            // when the new lv is greater, so lowering a level never lowers the recorded value.
            SQLSevenActivity args = Singleton<Game>.Instance.Create.SQLSevenActivity[1];
            if (args.upgradeHero < lv)
            {
                Singleton<Game>.Instance.Create.ModifySQL("SevenActivity", new string[]
                {
                    "UpgradeHero"
                }, new string[]
                {
                    string.Empty + lv

                }, "ID", "=", string.Empty + 1);
            }
            // Runs only after both writes have been issued, so a callback that reads the tables
            // sees the new values if ModifySQL updates them at once.
            action();
        }
        else
        {
            // Same writes as the branch above, without a callback.
            Singleton<Game>.Instance.Create.ModifySQL("Hero", new string[]
            {
                "advance",
                "lv",
                "exp",
                "hp",
                "attract",
                "def",
                "speed",
                "costCoin",
                "costWar1",
                "costWar2"
            }, new string[]
            {
                Singleton<Game>.Instance.Create.SQLhero[id].advance + advance+string.Empty,
                string.Concat (lv),
                string.Concat (exp),
                Singleton<Game>.Instance.Create.SQLhero[id].hp + lvup[0]+string.Empty,
                Singleton<Game>.Instance.Create.SQLhero[id].att + lvup[1]+string.Empty,
                 Singleton<Game>.Instance.Create.SQLhero[id].def + lvup[2]+string.Empty,
                 Singleton<Game>.Instance.Create.SQLhero[id].speed + lvup[3]+string.Empty,
                 Singleton<Game>.Instance.Create.SQLhero[id].costCoin+string.Empty,
                 Singleton<Game>.Instance.Create.SQLhero[id].costWar1+string.Empty,
                 Singleton<Game>.Instance.Create.SQLhero[id].costWar2+string.Empty
            }, "ID", "=", string.Empty + Singleton<Game>.Instance.Create.SQLhero[id].ID);
            SQLSevenActivity args = Singleton<Game>.Instance.Create.SQLSevenActivity[1];
            if (args.upgradeHero < lv)
            {
                Singleton<Game>.Instance.Create.ModifySQL("SevenActivity", new string[]
                {
                    "UpgradeHero"
                }, new string[]
                {
                    string.Empty + lv

                }, "ID", "=", string.Empty + 1);
            }
        }

    }

    /// <summary>
    /// Maps star 3 to 20, star 4 to 30 and star 5 to 50. Any other value is returned as it was, so
    /// 2 gives 2. GetCangKuRedImg uses the same three prices but treats other stars as 0.
    /// </summary>
    public static int CountHeroPieNum(int start)
    {
        switch (start)
        {
            case 3:
                return 20;

            case 4:
                return 30;

            case 5:
                return 50;
        }
        return start;
    }

    /// <summary>
    /// Adds the hp of every equipped item to the hero's stored hp and then applies a percentage
    /// suit bonus. Slots are read in the order shoes, ring, clothes, arms, and 0 marks an empty
    /// slot. Each equipped item appends its suitID to es in that order.
    /// </summary>
    public static int GetHeroHp(int id)
    {
        int value = 0;
        List<int> es = new List<int>();
        if (Singleton<Game>.Instance.Create.SQLhero[id].shoes != 0)
        {
            es.Add(Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].shoes].suitID);
            value += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].shoes].hp;
        }
        if (Singleton<Game>.Instance.Create.SQLhero[id].ring != 0)
        {
            es.Add(Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].ring].suitID);
            value += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].ring].hp;
        }
        if (Singleton<Game>.Instance.Create.SQLhero[id].clothes != 0)
        {
            es.Add(Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].clothes].suitID);
            value += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].clothes].hp;
        }
        if (Singleton<Game>.Instance.Create.SQLhero[id].arms != 0)
        {
            es.Add(Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].arms].suitID);
            value += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].arms].hp;
        }
        int value2 = 0;
        // Position 0 of es never adds a bonus. Positions 1, 2 and 3 read pieces2, pieces3 and
        // pieces4 of the SuitInfo belonging to the suit id at that position, and only when that id
        // is positive.
        for (int i = 0; i < es.Count; i++)
        {
            if (es[i] > 0 && i > 0)
            {
                string[] str = null;
                switch (i)
                {
                    case 1:
                        str = Singleton<Game>.Instance.StaticData.SuitInfo[es[i]].pieces2.Split('|');
                        break;

                    case 2:
                        str = Singleton<Game>.Instance.StaticData.SuitInfo[es[i]].pieces3.Split('|');
                        break;

                    case 3:
                        str = Singleton<Game>.Instance.StaticData.SuitInfo[es[i]].pieces4.Split('|');
                        break;
                }
                if (str != null)
                {
                    // The first '|' field of the pieces string is the hp percentage. It must parse
                    // as an integer.
                    value2 += int.Parse(str[0]);
                }
            }
        }
        // Example: stored hp 200 and equipment hp 50 with two items whose es[1] suit has pieces2
        // "10|..." gives value2 = 10 and (250 * 110) / 100 = 275. Integer division truncates. When
        // value2 is 0 or negative, the plain sum 250 is returned.
        return (value2 > 0) ? (((Singleton<Game>.Instance.Create.SQLhero[id].hp + value) * (100 + value2)) / 100) : (Singleton<Game>.Instance.Create.SQLhero[id].hp + value);
    }

    /// <summary>
    /// Same procedure as GetHeroHp, but it sums attack values, uses the stored att as the base and
    /// reads the second '|' field for the percentage.
    /// </summary>
    public static int GetHeroAttack(int id)
    {
        int value = 0;
        List<int> es = new List<int>();
        if (Singleton<Game>.Instance.Create.SQLhero[id].shoes != 0)
        {
            es.Add(Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].shoes].suitID);
            value += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].shoes].attack;
        }
        if (Singleton<Game>.Instance.Create.SQLhero[id].ring != 0)
        {
            es.Add(Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].ring].suitID);
            value += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].ring].attack;
        }
        if (Singleton<Game>.Instance.Create.SQLhero[id].clothes != 0)
        {
            es.Add(Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].clothes].suitID);
            value += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].clothes].attack;
        }
        if (Singleton<Game>.Instance.Create.SQLhero[id].arms != 0)
        {
            es.Add(Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].arms].suitID);
            value += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].arms].attack;
        }
        int value2 = 0;
        for (int i = 0; i < es.Count; i++)
        {
            if (es[i] > 0 && i > 0)
            {
                string[] str = null;
                switch (i)
                {
                    case 1:
                        str = Singleton<Game>.Instance.StaticData.SuitInfo[es[i]].pieces2.Split('|');
                        break;

                    case 2:
                        str = Singleton<Game>.Instance.StaticData.SuitInfo[es[i]].pieces3.Split('|');
                        break;

                    case 3:
                        str = Singleton<Game>.Instance.StaticData.SuitInfo[es[i]].pieces4.Split('|');
                        break;
                }
                if (str != null)
                {
                    // Needs at least two '|' fields in the pieces string, or the index throws.
                    value2 += int.Parse(str[1]);
                }
            }
        }
        return (value2 > 0) ? (((Singleton<Game>.Instance.Create.SQLhero[id].att + value) * (100 + value2)) / 100) : (Singleton<Game>.Instance.Create.SQLhero[id].att + value);
    }

    /// <summary>
    ///  获取时间搓（秒）
    /// </summary>
    /// <param name="datetime"></param>
    /// <returns></returns>
    public static long TimeToDateTime(string datetime)
    {
        // The string is parsed with the current culture and reformatted to whole seconds, which
        // drops any fraction before the second parse.
        datetime = Convert.ToDateTime(datetime).ToString("yyyy-MM-dd HH:mm:ss");
        DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        // Convert.ToDateTime returns an unspecified kind, which ToUniversalTime treats as local
        // time. The stamp therefore depends on the device's time zone. Example: on a UTC+8 device,
        // "1970-01-01 08:00:10" gives 10.
        TimeSpan toNow = Convert.ToDateTime(datetime).ToUniversalTime() - dtStart;
        // TotalSeconds is already a whole number here, so the conversion to Int64 does not round
        // anything.
        Int64 timeStamp = Convert.ToInt64(toNow.TotalSeconds);
        return timeStamp;
    }

    /// <summary>
    /// 学院加成
    /// </summary>
    /// <param name="type">加成类型（初始：1：金币生产 2：食物生产 4：初始带兵数  5：士兵攻击  6：带兵数  7：英雄经验  8：英雄金币）</param>
    /// <returns></returns>
    public static int GetCollegeInfo(int type, int job = 0)
    {
        // Sums earnings across every college entry that matches both type and job. An entry is
        // skipped when the player has no row for it, when that row's lv is 0 or less, or when lv
        // exceeds the length of the earnings array.
        int result = 0;
        foreach (int key in Singleton<Game>.Instance.StaticData.CollegeInfo.Keys)
        {
            CollegeInfo data2 = Singleton<Game>.Instance.StaticData.CollegeInfo[key];
            if (Singleton<Game>.Instance.Create.SQLCollege.ContainsKey(data2.id))
            {
                SQLCollegeArgs args2 = Singleton<Game>.Instance.Create.SQLCollege[data2.id];
                if (args2.lv > 0)
                {
                    if (data2.addType == type && data2.job == job && args2.lv <= data2.earnings.Length)
                    {
                        // Levels are 1-based, so lv 3 with earnings [5,10,15,20] adds 15.
                        result += data2.earnings[args2.lv - 1];
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 活动类型
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetActivityType(int type)
    {
        // Types 1 to 19 each have a fixed label. Every other value, including 0 and negatives,
        // gets the default label.
        switch (type)
        {
            case 1:
                return "登陆有礼";

            case 2:
                return "科技研究";

            case 3:
                return "英雄升级";

            case 4:
                return "英雄招募";

            case 5:
                return "炼金术";

            case 6:
                return "地图探索";

            case 7:
                return "寻宝船";

            case 8:
                return "建设城堡";

            case 9:
                return "装备打造";

            case 10:
                return "矿场占领";

            case 11:
                return "英雄回收";

            case 12:
                return "英雄升阶";

            case 13:
                return "地图解锁";

            case 14:
                return "建造民营";

            case 15:
                return "地图扎营";

            case 16:
                return "幸运轮盘";

            case 17:
                return "钻石消耗";

            case 18:
                return "试炼塔";

            case 19:
                return "藏宝图";

            default:
                return "特惠礼包";
        }
    }

    /// <summary>
    /// 增加VIP经验
    /// </summary>
    /// <param name="exp"></param>
    public static void AddVipExp(int exp)
    {
        // Both keys default to 0 when unset, so the first call starts from level 0 with exp equal
        // to the amount passed in.
        int tempExp = PlayerPrefs.GetInt("CurrentVipExp", 0) + exp;
        int tempVipLv = PlayerPrefs.GetInt("VipLv", 0);
        // At level 13 or above, neither key is written, so the exp passed in is not stored.
        if (tempVipLv < 13)
        {
            // Each step needs the threshold of the next level. The loop raises the level and then
            // subtracts the threshold of the level just reached, which is the one that was
            // compared. Example: level 0, 150 exp, with level 1 needing 100 and level 2 needing
            // 200, ends at level 1 with 50 exp. The cap is tested first, so VipInfo is read only
            // up to key 13.
            for (; tempVipLv < 13
                && tempExp >= Singleton<Game>.Instance.StaticData.VipInfo[tempVipLv + 1].vipExp; tempVipLv++, tempExp -= Singleton<Game>.Instance.StaticData.VipInfo[tempVipLv].vipExp) ;
            // Both the new level and the leftover exp are saved after the loop. The leftover is
            // always smaller than the next level's threshold unless the cap of 13 was reached.
            PlayerPrefs.SetInt("VipLv", tempVipLv);
            PlayerPrefs.SetInt("CurrentVipExp", tempExp);
        }
    }

    /// <summary>
    /// 月卡只是否有红点
    /// </summary>
    /// <returns></returns>
    public static bool ShopRedImg()
    {
        // The four card checks run in a fixed order, and the first one whose key equals 3 while
        // its matching claim key is not 1 returns true. An unset claim key reads as 0 and so
        // counts as unclaimed.
        if (PlayerPrefs.GetInt("MonthCard", 0) == 3 && PlayerPrefs.GetInt("B_GetOk") != 1)
        {
            return true;
        }
        if (PlayerPrefs.GetInt("SmallMonthCard", 0) == 3 && PlayerPrefs.GetInt("S_GetOk") != 1)
        {
            return true;
        }
        if (PlayerPrefs.GetInt("ZhaoHuanMonth", 0) == 3 && PlayerPrefs.GetInt("Z_GetOk") != 1)
        {
            return true;
        }
        if (PlayerPrefs.GetInt("YingHunMonth", 0) == 3 && PlayerPrefs.GetInt("Y_GetOk") != 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 活动时间到改变
    /// </summary>
    /// <param name="type"></param>
    public static void ActivityEnd(int type)
    {
        long now;
        // The current game time is compared below with start and end stamps computed as in
        // TimeToDateTime, so it is treated as seconds since 1970.
        now = Singleton<Game>.Instance.ResourcesTime.GameResourcesTime;
        int wheel = 0;
        string openTime = PlayerPrefs.GetString("endTime");
        // The saved "endTime" string holds the current wheel in its second '|' field. When the
        // string is empty, wheel defaults to 1; a non-empty string without a '|' makes str[1]
        // throw.
        if (!openTime.Equals(string.Empty) && openTime != null)
        {
            string[] str = openTime.Split('|');
            wheel = int.Parse(str[1]);
        }
        else
        {
            wheel = 1;
        }
        List<GeneralActivitiesInfo> ginfos = Singleton<Game>.Instance.StaticData.GeneralActivitiesInfo[type];
        // Entries are handled in list order, and each one can overwrite the per-type "ActiveEnd"
        // and "ActiveEnable" values. The last entry to write a key decides it. Example: an
        // in-window entry sets "true", then a later out-of-window entry on the current wheel sets
        // "ActiveEnable" to "false".
        foreach (GeneralActivitiesInfo ginfo in ginfos)
        {
            // An entry with no end time is always marked as started, and it leaves both per-type
            // flags untouched.
            if (ginfo.endTime.Equals(string.Empty) || ginfo.endTime == null)
            {
                PlayerPrefs.SetInt("IsStar" + ginfo.id, 1);
            }
            else
            {
                string startTime = ginfo.startTime;
                startTime = Convert.ToDateTime(startTime).ToString("yyyy-MM-dd HH:mm:ss");
                DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                TimeSpan toNow = Convert.ToDateTime(startTime).ToUniversalTime() - dt;
                Int64 startTimeStamp = Convert.ToInt64(toNow.TotalSeconds);
                string endTime = ginfo.endTime;
                endTime = Convert.ToDateTime(endTime).ToString("yyyy-MM-dd HH:mm:ss");
                DateTime dtt = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                TimeSpan tToNow = Convert.ToDateTime(endTime).ToUniversalTime() - dtt;
                Int64 endTimeStamp = Convert.ToInt64(tToNow.TotalSeconds);
                // The window is inclusive at both ends. Being inside it marks the entry as started
                // and clears the per-type end flag.
                if (now >= startTimeStamp && now <= endTimeStamp)
                {
                    PlayerPrefs.SetInt("IsStar" + ginfo.id, 1);
                    PlayerPrefs.SetString("ActiveEnd" + type, "false");
                }
                else
                {
                    PlayerPrefs.SetInt("IsStar" + ginfo.id, 0);
                }
                // The per-type end flag is set only by an expired entry whose wheel is 4. Expired
                // entries on other wheels leave it as it was.
                if (now > endTimeStamp && ginfo.wheel == 4)
                {
                    PlayerPrefs.SetString("ActiveEnd" + type, "true");
                }
                // Enabling depends only on the window. Disabling happens only for an out-of-window
                // entry on the saved wheel, so out-of-window entries on other wheels change
                // nothing here.
                if (now >= startTimeStamp && now <= endTimeStamp)
                {
                    PlayerPrefs.SetString("ActiveEnable" + type, "true");
                }
                else if (wheel != 0 && ginfo.wheel == wheel)
                {
                    PlayerPrefs.SetString("ActiveEnable" + type, "false");
                }
            }
        }

    }

    #region 活动红点

    /// <summary>
    /// 是否有红点
    /// </summary>
    /// <param name="type">1：美味不停   2：如日中天    3:金玉满堂 </param>
    /// <returns></returns>
    public static bool GetActivity(int type)
    {
        // Unlike ActivityEnd, wheel is 0 when the saved "endTime" string has 2 or fewer
        // characters. In that case only entries whose wheel is 0 can match.
        List<GeneralActivitiesInfo> infos = Singleton<Game>.Instance.StaticData.GeneralActivitiesInfo[type];
        string openTime = PlayerPrefs.GetString("endTime");
        int wheel = 0;
        if (openTime.Length > 2)
        {
            string[] str = openTime.Split('|');
            wheel = int.Parse(str[1]);
        }
        else
        {
            wheel = 0;
        }
        foreach (GeneralActivitiesInfo info in infos)
        {
            // Creates a state row with state 0 for any entry that lacks one. The next line indexes
            // SQLAtivittyState directly, so it relies on this insert making the key present.
            if (!Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(info.id))
            {
                Singleton<Game>.Instance.Create.InsertIntoSQL("AtivittyState", new string[] { "ID", "state" },
                                             new string[] { string.Empty + info.id, "0" });
            }
            // Only unclaimed entries (state 0 or less) on the current wheel are checked. The first
            // one that satisfies any condition returns true.
            if (Singleton<Game>.Instance.Create.SQLAtivittyState[info.id].state <= 0 && info.wheel == wheel)
            {
                // "ActiveEnd" + type is written by ActivityEnd. Once it is "true", every entry of
                // this type is skipped and the method returns false.
                if (PlayerPrefs.GetString("ActiveEnd" + type).Equals("true"))
                {
                    continue;
                }
                // For type 2, any unclaimed entry on the current wheel returns true as long as
                // comeIn3 is not 1, without looking at progress.
                if (type == 2 && Singleton<Game>.Instance.comeIn3 != 1 && wheel == info.wheel)
                {
                    return true;
                }
                // Entries of kind 3 compare a general four- or five-star counter with requirement.
                // Entries of kind 4 use requirement to choose which hero counter to check and
                // compare that counter with requirement1.
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fourHero >= info.requirement && info.type == 3 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroFenHuo >= info.requirement1 && info.type == 4 && info.requirement == 48 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroSiShi >= info.requirement1 && info.type == 4 && info.requirement == 35 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroHuanYing >= info.requirement1 && info.type == 4 && info.requirement == 86 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroHeiAn >= info.requirement1 && info.type == 4 && info.requirement == 112 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fiveHero >= info.requirement && info.type == 3 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroChongShengMo >= info.requirement1 && info.type == 4 && info.requirement == 50 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroNvWuShen >= info.requirement1 && info.type == 4 && info.requirement == 45 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroAnHuo >= info.requirement1 && info.type == 4 && info.requirement == 94 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroYuZhi >= info.requirement1 && info.type == 4 && info.requirement == 83 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroLongGu >= info.requirement1 && info.type == 4 && info.requirement == 51 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroJiBing >= info.requirement1 && info.type == 4 && info.requirement == 46 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroGuiShu >= info.requirement1 && info.type == 4 && info.requirement == 107 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroAnZhi >= info.requirement1 && info.type == 4 && info.requirement == 110 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroKuangBao >= info.requirement1 && info.type == 4 && info.requirement == 37 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroJiHun >= info.requirement1 && info.type == 4 && info.requirement == 49 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroBingShuang >= info.requirement1 && info.type == 4 && info.requirement == 82 && wheel == info.wheel)
                {
                    return true;
                }
                if (Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroHeiAn >= info.requirement1 && info.type == 4 && info.requirement == 112 && wheel == info.wheel)
                {
                    return true;
                }
            }

        }
        return false;
    }



    /// <summary>
    /// 活动红点
    /// type(0：全部活动 1：英雄升级     2:科技研究  3：收集材料  4：招募英雄  5:炼金术 6：地图探索  7：跳过伏击 
    /// 8：寻宝 9：2级城堡 10:生产打造装备  11：建设3级矿场  12：招募2个武器英雄 13：英雄分解  14：完成新手任务  
    /// 15：成功伏击兽人  16：收集10紫卡
    /// ）
    /// </summary>
    /// <param name="type"></param>
    /// <param name="day"></param>
    public static bool GetDayActivity(int day, int type = 0)
    {
        // Only days 1 to 7 are checked; any other day returns false without reading the tables.
        if (day > 0 && day < 8)
        {
            Dictionary<int, List<ActivityInfo>> infos = Singleton<Game>.Instance.StaticData.ActivityInfo[day];
            foreach (int i in infos.Keys)
            {
                // With type 0 every group of the day is checked; a positive type restricts the
                // check to the group whose key equals it.
                if (type > 0 && type != i)
                {
                    continue;
                }
                List<ActivityInfo> KVs = infos[i];
                foreach (ActivityInfo kv in KVs)
                {
                    // Entries already handled are skipped: a state above 0 in most groups, or
                    // above 1 in group 20. Group 20 entries with state 1 therefore stay eligible
                    // for the check at the end of this loop.
                    if (Singleton<Game>.Instance.Create.SQLSevenActivityState[kv.id].state > 0 && i != 20 || (i == 20 && Singleton<Game>.Instance.Create.SQLSevenActivityState[kv.id].state > 1))
                    {
                        continue;
                    }
                    // Each check compares one counter in SevenActivity row 1 with requirement, or
                    // with requirement1 for kinds 4, 9 and 12, and returns true on the first
                    // match. Example: a kind-5 entry with requirement 1000 returns true once
                    // getGold reaches 1000.
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].studySkill >= kv.requirement && kv.type == 2)
                    {
                        return true;
                    }
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].upgradeHero >= kv.requirement && kv.type == 3)
                    {
                        return true;
                    }
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].comeHero >= kv.requirement1 && kv.type == 4)
                    {
                        return true;
                    }
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].getGold >= kv.requirement && kv.type == 5)
                    {
                        return true;
                    }
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].tanSuoBox >= kv.requirement && kv.type == 6)
                    {
                        return true;
                    }
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].xunBaoChallengs >= kv.requirement && kv.type == 7)
                    {
                        return true;
                    }
                    // Kind 8 reads the level from PlayerPrefs instead of the table, defaulting to
                    // 1 when unset.
                    if (PlayerPrefs.GetInt("OfficeLv", 1) >= kv.requirement && kv.type == 8)
                    {
                        return true;
                    }
                    // Kinds 9 and 12 appear on more than one day, so the entry's day chooses the
                    // counter. Kind 9 uses makeEq on day 3 and blacksmithShop on day 7; kind 12
                    // uses haveHero on day 4 and haveFourLvHero on day 6.
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].makeEq >= kv.requirement1 && kv.type == 9 && kv.day == 3)
                    {
                        return true;
                    }
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].mapOccupyMine >= kv.requirement && kv.type == 10)
                    {
                        return true;
                    }
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].altarHero >= kv.requirement && kv.type == 11)
                    {
                        return true;
                    }
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].haveHero >= kv.requirement1 && kv.type == 12 && kv.day == 4)
                    {
                        return true;
                    }
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].deblockingMap >= kv.requirement && kv.type == 13)
                    {
                        return true;
                    }
                    // The key built here is "BuildLV3", which defaults to 0 when unset.
                    if (PlayerPrefs.GetInt("BuildLV" + 3, 0) >= kv.requirement && kv.type == 14)
                    {
                        return true;
                    }
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].mapEncamp >= kv.requirement && kv.type == 15)
                    {
                        return true;
                    }
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].luckyRoulette >= kv.requirement && kv.type == 16)
                    {
                        return true;
                    }
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].consumeDiamond >= kv.requirement && kv.type == 17)
                    {
                        return true;
                    }
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].haveFourLvHero >= kv.requirement1 && kv.type == 12 && kv.day == 6)
                    {
                        return true;
                    }
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].siLianLayer >= kv.requirement && kv.type == 18)
                    {
                        return true;
                    }
                    if (Singleton<Game>.Instance.Create.SQLSevenActivity[1].blacksmithShop >= kv.requirement1 && kv.type == 9 && kv.day == 7)
                    {
                        return true;
                    }
                    if(Singleton<Game>.Instance.Create.SQLSevenActivity[1].treasureMap>= kv.requirement && kv.type == 19)
                    {
                        return true;
                    }
                    // A kind-20 entry below state 2 returns true when the "ComeIn" + day key is
                    // unset or 0, or when its state is 1.
                    if (kv.type == 20 && Singleton<Game>.Instance.Create.SQLSevenActivityState[kv.id].state < 2)
                    {
                        if (PlayerPrefs.GetInt("ComeIn" + day) == 0 || Singleton<Game>.Instance.Create.SQLSevenActivityState[kv.id].state == 1)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Returns true when the progress counter tied to the line entry's id (1 to 32) is at least 1.
    /// Any id outside that range returns false. Every check reads row 1 of SQLTaskLine.
    /// </summary>
    public static bool isGet(int index)
    {
        TaskLineInfo lineInfo = Singleton<Game>.Instance.StaticData.TaskLineInfo[index];
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].oneMowu >= 1 && lineInfo.id == 1)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].oneMaiGu >= 1 && lineInfo.id == 2)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].oneCangNi >= 1 && lineInfo.id == 3)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].twoYiJi >= 1 && lineInfo.id == 4)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].twoTuShuGuan >= 1 && lineInfo.id == 5)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].TwoFaShi >= 1 && lineInfo.id == 6)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].threeWaiWei >= 1 && lineInfo.id == 7)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].threeJiGuanFang1 >= 1 && lineInfo.id == 8)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].threeJiGuanFang2 >= 1 && lineInfo.id == 9)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].threeHeXin >= 1 && lineInfo.id == 10)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].fourXiaDao >= 1 && lineInfo.id == 11)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].fourQiangDao >= 1 && lineInfo.id == 12)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].fourJuShou >= 1 && lineInfo.id == 13)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].fiveMoWu >= 1 && lineInfo.id == 14)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].fiveYeWai >= 1 && lineInfo.id == 15)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].fiveYouAn >= 1 && lineInfo.id == 16)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].sixShenYuan >= 1 && lineInfo.id == 17)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].sixShenYuanGuDi >= 1 && lineInfo.id == 18)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].sixAnZe >= 1 && lineInfo.id == 19)
        {
            return true;
        }
        // Ids 20, 24 and 28 have a second way to pass: the counter checked for the id just before
        // them is above 1. Example: id 20 with sixDaoZei 0 and sixAnZe 2 returns true.
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].sixDaoZei >= 1 || Singleton<Game>.Instance.Create.SQLTaskLine[1].sixAnZe > 1)
        {
            if (lineInfo.id == 20)
            {
                return true;
            }
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].sevenShaMo >= 1 && lineInfo.id == 21)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].sevenYouHuo >= 1 && lineInfo.id == 22)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].sevenShaXi >= 1 && lineInfo.id == 23)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].sevenShangRen >= 1 || Singleton<Game>.Instance.Create.SQLTaskLine[1].sevenShaXi > 1)
        {
            if (lineInfo.id == 24)
            {
                return true;
            }
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].eightLuanShi >= 1 && lineInfo.id == 25)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].eightFeiQi >= 1 && lineInfo.id == 26)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].eightCangShen >= 1 && lineInfo.id == 27)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].eightShangRen >= 1 || Singleton<Game>.Instance.Create.SQLTaskLine[1].eightCangShen > 1)
        {
            if (lineInfo.id == 28)
            {
                return true;
            }
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].nineBaoLei >= 1 && lineInfo.id == 29)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].nineYouAn >= 1 && lineInfo.id == 30)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].nineShenYuan >= 1 && lineInfo.id == 31)
        {
            return true;
        }
        if (Singleton<Game>.Instance.Create.SQLTaskLine[1].nineAnYing >= 1 && lineInfo.id == 32)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 	仓库红点
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static bool GetCangKuRedImg(int id)
    {
        // price stays 0 for stars other than 3, 4 and 5. Since the test is num >= price, such
        // items return true for any count that is not negative.
        int star = 0;
        int price = 0;
        int num = 0;
        AboutHeroArgs about = null;
        // Ids at or above the count of HeroesPiecesInfo are read from the other pieces table, with
        // the star taken from DataTools.GetAboutHeroDes. Both tables are indexed with id - 1, so
        // ids are 1-based here.
        if (id >= Singleton<Game>.Instance.StaticData.HeroesPiecesInfo.Count)
        {
            about = DataTools.GetAboutHeroDes(id);
            star = about.m_star;
            num = Singleton<Game>.Instance.Create.SQLSureHeroesPieces[id - 1].num;
        }
        else
        {
            num = Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].num;
            star = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].ID].star;
        }

        // The same star-to-price values as CountHeroPieNum. Example: star 4 with 25 pieces returns
        // false, and with 30 pieces returns true.
        switch (star)
        {
            case 3:
                price = 20;
                break;
            case 4:
                price = 30;
                break;
            case 5:
                price = 50;
                break;
        }
        if (num >= price)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 	材料红点
    /// </summary>
    /// <returns></returns>
    public static bool GetCangKuResRedImg()
    {
        // Rebuilds the shared list from scratch on each call so that counts from an earlier call
        // do not carry over.
        infos.Clear();
        foreach (int ki in Singleton<Game>.Instance.StaticData.ResourcesInfo.Keys)
        {
            ResourcesInfo resourcesinfo = Singleton<Game>.Instance.StaticData.ResourcesInfo[ki];
            // Only resources with a count above 0 are listed. An id appears once for each
            // resource-table entry that has it.
            int num = Saver.GetRes(resourcesinfo.englishName);
            if (num > 0)
            {
                infos.Add(resourcesinfo.id);
            }
        }
        foreach (int info in infos)
        {
            // Returns true when all four ids of any one group (17 to 20, 21 to 24, or 25 to 28)
            // are held. When no resource is held, the loop body never runs and the result is
            // false.
            if (infos.Contains(17) && infos.Contains(18) && infos.Contains(19) && infos.Contains(20))
            {
                return true;
            }
            if (infos.Contains(21) && infos.Contains(22) && infos.Contains(23) && infos.Contains(24))
            {
                return true;
            }
            if (infos.Contains(25) && infos.Contains(26) && infos.Contains(27) && infos.Contains(28))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 铁匠铺制作红点
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool GetBlacksmithRedImg(int type)
    {
        // Returns true as soon as any equipment of the given type has a count of 3 or more.
        // SQLequipment is indexed directly, so every equipment id in the static table needs a
        // player row.
        foreach (EquipmentInfo info in Singleton<Game>.Instance.StaticData.EquipmentInfo.Values)
        {
            if (Singleton<Game>.Instance.Create.SQLequipment[info.id].num >= 3 && type == info.type)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 当前等级属性
    /// </summary>
    /// <param name="lv"></param>
    /// <param name="about"></param>
    /// <returns></returns>
    public static int[] HeroLvUp(int lv, AboutHeroArgs about)
    {
        // A zero array of five values is returned when the selected row is null.
        int[] q = new int[5];
        int num = 0;
        // num counts the thresholds strictly below lv. Example: thresholds [10,20,30] give num 2
        // for lv 25 and num 1 for lv 20, because 20 is not greater than 20.
        foreach (int i in about.lv)
        {
            if (lv > i)
            {
                num++;
            }
        }
        // When num is past the end of m_heroLvUp, the last row is used, so levels beyond the table
        // keep the final growth values.
        if (about.m_heroLvUp.Length > num)
        {
            if (about.m_heroLvUp[num] == null)
            {
                return q;
            }
            return about.m_heroLvUp[num];
        }
        // The row from about is returned itself, not a copy, so a caller that writes into it
        // changes the data held by about.
        return about.m_heroLvUp[about.m_heroLvUp.Length - 1];
    }

    /// <summary>
    /// 学院解锁红点是否显示
    /// </summary>
    /// <returns></returns>
    public static bool CheckSchoolRed()
    {
        // The outer test lets the scan run only while at least one of the three lock keys is 0 or
        // less. Unset keys read as 0.
        if (PlayerPrefs.GetInt("SchStudyLock1") <= 0 ||
              PlayerPrefs.GetInt("SchStudyLock2") <= 0 ||
              PlayerPrefs.GetInt("SchStudyLock3") <= 0)
        {
            foreach (CollegeInfo info in Singleton<Game>.Instance.StaticData.CollegeInfo.Values)
            {
                // Each college entry is gated by the lock key for its own type, so entries whose
                // type is already unlocked are skipped.
                if (PlayerPrefs.GetInt("SchStudyLock" + info.type) <= 0)
                {
                    SQLCollegeArgs college = Singleton<Game>.Instance.Create.SQLCollege[info.id];
                    // The college's row is indexed directly, so every CollegeInfo id needs a
                    // player row. The college must be below its maxLv and must unlock at or below
                    // the level stored under "BuildLV14".
                    if (college.lv < info.maxLv && info.Unlock <= PlayerPrefs.GetInt("BuildLV14", 0))
                    {
                        bool isUnlock = true;
                        // Every prerequisite in column that has a row must be above level 0.
                        // Prerequisites with no row are ignored and do not block.
                        foreach (int i in info.column)
                        {
                            if (Singleton<Game>.Instance.Create.SQLCollege.ContainsKey(i))
                            {
                                SQLCollegeArgs col = Singleton<Game>.Instance.Create.SQLCollege[i];
                                if (col.lv <= 0)
                                {
                                    isUnlock = false;
                                }
                            }
                        }
                        // price is indexed by the current level, so level 0 costs price[0] and
                        // level 2 costs price[2]. The first college that passes returns true.
                        if (isUnlock && info.price[college.lv] <= Saver.GetRes("S_Coins") && info.fateStone <= Saver.GetRes("S_Hun"))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

}
