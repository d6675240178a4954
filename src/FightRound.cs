using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One recorded step of a battle replay; which fields are filled depends on type.
/// </summary>
public class FightRound {
	// 1 攻击  2 载入武将 3 状态
	public int type;
	/// <summary>
	/// Filled for type 2 (load heroes); otherwise it may stay null.
	/// </summary>
	public List<FightHero> loadHero;
	public FightHero hero;
	public int AttackPos;
	// 攻击第几位
	public int InjuredPos;
	// 受伤第几位
	public int Hp;
	// 共掉血多少量
	public bool Crit;
	//  0 获取信息便 1 新的回合攻击 2 新的一次攻击 3 新的背景音乐
	public int CurHp;
	public int CurEnergy;
	public int Attack;
	// 单体攻击力
	public int SkillId;

    public int SkillTuro;
	
	public int Job;

	public int Pos;

	public int Round;

	public string MusicId;

	public int AttPos;

	public int LoadHeoNum;

	public int MaxRound;
	// 正常武将总数据值
	public int BuffState;

	/// <summary>
	/// Starts false, so a step does not mark a round change unless it is set.
	/// </summary>
	public bool UpdRound = false;
	// 判断当前单位是否动作
	
}
