using System.Collections.Generic;

/// <summary>
/// One fighter as a battle starts: its place (Activity), its numbers, its skills, and the save row
/// it came from (sqlId). PassiveSkill maps "state_index" to the passive skill.
/// </summary>
public class HeroFight
{
	public int Activity;
	public int HP;
	public int MaxHp;
	public int Attract;
	public int Def;
	public int Speed;
	public string Skill;
	public Dictionary<string, string> PassiveSkill;
	public int HeroLv;
	public int id;
	public int sqlId;
	public int advance;
	public int skillId;
	public int skillTuro;
	public int normalId;
	public int normalTuro;
}
