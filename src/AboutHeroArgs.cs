/*
 * Plain data record for one hero: number, name, star, camp, kind, a stat array, advance and
 * level-up tables, skill names and texts, sound names, picture index and recruit chances, plus
 * three fixed level tables.
 */
using UnityEngine;

public class AboutHeroArgs
{
    /// <summary>
    /// lv, starRes and maxLv each hold ten entries that line up by index; maxLv matches lv except
    /// that its first entry is 0.
    /// </summary>
    public int[] lv = { 30, 40, 50, 60, 80, 100, 140, 160, 180, 200 };
    public int[] starRes = { 0, 0, 0, 0, 0, 0, 2000, 3000, 4000, 10000 };
    public int[] maxLv = { 0, 40, 50, 60, 80, 100, 140, 160, 180, 200 };
    public int m_id;//第几号英雄 这个用得多--------------------------- 
    public string m_heroName;//英雄的名字
    public int m_star;//英雄的星数
    public int m_camp;//英雄的阵营
    public int m_kind;//英雄的种类//---1包打听，2职业；0854;0855 
    public int[] m_heroProperty;//HP ATK MAG ATK DEF SPD STR WIL PSY AGI TEC
    public int m_skillNum;
    public int[][] m_heroAdcance;
    public int[][] m_heroLvUp;
    public string m_heroActiveSkill;
    public string[] m_heroPassiveSkill;
    public string[][] m_heroStarUp;
    public string[] m_heroPassiveState;
    public int probability;
    public int substitution;//需要招募的英雄的概率
    public string[] SkillsFigure;
    public string[] SkillName;
    public string[] SkillDescribe;
    public int SkillTuro;
    public int SkillId;
    public int NormalTuro;
    public int NormalId;
    public string MusicSkill;
    public string MusicNormal;
    public int imagePic;
    public int ChangeHero;
}
