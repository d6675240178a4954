using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Result data for one fight action; the arrays describe the affected targets.
/// </summary>
public class FightContent
{
	/// <summary>
	/// attract.
	/// </summary>
	public int attractID;

	/// <summary>
	/// hurt.
	/// </summary>
	public int[] hurtID;

	/// <summary>
	/// health.
	/// </summary>
	public int[] healthID;

	/// <summary>
	/// The effect identifier.
	/// </summary>
	public int[] effectID;

	/// <summary>
	/// health.
	/// </summary>
	public int[] healthBlood;

	/// <summary>
	/// hurt.
	/// </summary>
	public bool[] isCrit;

	/// <summary>
	/// 敌人的血量.
	/// </summary>
	public int[] enemyBlood;

	public bool isSkillAtt;

	public int AnimalId;

    /// <summary>
    /// 回合闪避
    /// </summary>
    public int isTuro;

	public Dictionary<int, int> allEnergy;

    public List<stateBuff> stateEffect;//玩法集装箱
}
