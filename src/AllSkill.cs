using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain data record describing one skill and the conditions that trigger it.
/// </summary>
public class AllSkill
{
    public string type;
    public string algorithm; //*
    public bool isBaseAdd; //*
    public int loop; //*

    public int percent; //百分比 *
    /// <summary>
    /// Values are keyed by name; a key may be absent.
    /// </summary>
    public Dictionary<string, int> num; //*
    public int kill; //杀死某个阵营的敌人时有概率触发 *
    public bool myself; //自己触发时有概率接着触发 *
    public bool front; //前一个格子的人时有概率触发 *
    public bool back; //后一个格子的人时有概率触发 *
    public bool nomiss; //技能无法被miss *
    public string whichControl; //控制技能概率 *
    public bool enemyDeadAdd; //*,击杀敌人增加概率
    public bool myDeadAdd; //击杀队友增加概率
    public bool selfDeadAdd; //*，死亡加成
    public bool selfDeadBomb; //死亡爆炸
    public int appointHp; //血量低于百分之？
    public bool underAttack; //被攻击时
    public bool cirtHurted; //被暴击时
    public bool attmiss; //攻击未造成伤害时
    public bool hpHighEnergy; //血量高时额外增加能量 *
    public int appointRound; //指定回合
    public bool delaySign; //此技能是延迟技能
    public int reLifeHp; //复活时触发
    public int firstCamp; //先手概率
    public int appointKind; //给指定职业增益 *
    public bool firstHp; //进入战斗时触发
    public bool frontadd; //增加前一个目标的概率
    public bool backadd;  //增加后一个目标的概率
    public bool critAdd; //触发技能概率额外增加暴击概率
    public int createNum; //生产X个（只支持召唤单位X个，不支持一类单位X份数）
}
