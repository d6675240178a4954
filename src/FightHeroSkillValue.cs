/*
 * Holds one set of skill values as plain int and bool fields, each behind a read/write property
 * that stores whatever it is given, negative values included. The empty constructor sets nothing,
 * so a new instance starts with every int at 0 and every bool false. Clone returns a memberwise
 * copy. Every field is an int or bool, so the copy shares no state with the original and either
 * can be changed without affecting the other.
 */
using System;

public class FightHeroSkillValue : ICloneable
{
    private int _RevenueSide;//收益方阵营
    /// <summary>
    /// This field has no bounds and nothing here counts it down, so any change to it must come from
    /// callers.
    /// </summary>
    private int _Round;        
    private int _Attack;    //技能：对敌方武将单体攻击力
    /// <summary>
    /// The existing comment matches the one on _Attack, but the two are separate fields, and
    /// nothing in this class derives one from the other.
    /// </summary>
    private int _AttackRatio;//技能：对敌方武将单体攻击力
    private int _SkllAttackRation;//技能：对敌方武将范围攻击力
    private int _SkllAttackRationWX;//技能：类别型：武系武将范围攻击
    private int _CritRate;//技能：暴击伤害的概率
    private int _CritAttack;//技能：暴击伤害的百分比
    private int _AttackHpRation;//按血量百分比扣除血量
    private int _HPRation;//技能：奶
    private int _ArmRation;//技能：穿透标记
    private int _Speed;//技能：速度标记
    private int _Hit;//技能：命中率
    private int _Dodge;//技能：闪避率
    /// <summary>
    /// Any int is accepted here; nothing checks the value against the listed job codes, so
    /// out-of-range codes pass through unchanged.
    /// </summary>
    private int _Job;//技能：职业：0.不限职业，1 攻击型 、2 输出型、3 辅助型、 4  控制型
    private int _Camp;//技能：阵营：0.不限阵营  1 魏、2 蜀、3 吴、4 其他、5 吕布
    private int _FreecontrolRate;//免控概率
    private int _ReductionRate;//免伤概率
    private int _SunderRation;//技能：分担概率
    private int _Energy;//技能：怒气值
    /// <summary>
    /// The status flags are independent bools, so several can be true at once; nothing in this
    /// class makes them exclusive.
    /// </summary>
    private bool _Silent;//技能：沉默
    private bool _Vertigo;//技能：眩晕
    private bool _Frozen;//技能：冰冻
    private bool _Petrifaction;//技能：石化
    private bool _Poisoning;//技能：中毒
    private bool _Combustion;//技能：灼烧
    private bool _Bleed;//技能：破血
    private bool _AttackFont;//技能：前期攻
    private bool _AttackBack;//技能：后期攻
    private bool _AttackHpLast;//技能：保命
    private int _AttackNum;//技能：攻击多次
    private bool _Must;//技能：必中
    private int _Hurt;//技能：伤害值
    private bool _Skill;//技能失败回怒

    /// <summary>
    /// This field is kept apart from HPRation; the class never combines a flat amount with a ratio.
    /// </summary>
    private int _HPNum;       //技能：加血
    public FightHeroSkillValue()
    {
    }

    /// <summary>
    /// This property starts at 0, while a new FightSkillValue starts its RevenueSide at -1, so the
    /// two types disagree on the unset value.
    /// </summary>
    public int RevenueSide
    {
        get { return _RevenueSide; }
        set { _RevenueSide = value; }
    }
    /// <summary>
    /// A new instance has Round 0, while a new FightSkill has Round 1; values copied between them
    /// need Round set explicitly to keep that default.
    /// </summary>
    public int Round
    {
        get { return _Round; }
        set { _Round = value; }
    }
    public int Attack
    {
        get { return _Attack; }
        set { _Attack = value; }
    }
    public int AttackRatio
    {
        get { return _AttackRatio; }
        set { _AttackRatio = value; }
    }
    public int SkllAttackRation
    {
        get { return _SkllAttackRation; }
        set { _SkllAttackRation = value; }
    }
    public int SkllAttackRationWX
    {
        get { return _SkllAttackRationWX; }
        set { _SkllAttackRationWX = value; }
    }
    public int CritRate
    {
        get { return _CritRate; }
        set { _CritRate = value; }
    }
    public int CritAttack
    {
        get { return _CritAttack; }
        set { _CritAttack = value; }
    }
    public int AttackHpRation
    {
        get { return _AttackHpRation; }
        set { _AttackHpRation = value; }
    }
    public int HPRation
    {
        get { return _HPRation; }
        set { _HPRation = value; }
    }
    public int ArmRation
    {
        get { return _ArmRation; }
        set { _ArmRation = value; }
    }
    public int Speed
    {
        get { return _Speed; }
        set { _Speed = value; }
    }
    public int Hit
    {
        get { return _Hit; }
        set { _Hit = value; }
    }
    public int Dodge
    {
        get { return _Dodge; }
        set { _Dodge = value; }
    }
    public int Job
    {
        get { return _Job; }
        set { _Job = value; }
    }
    public int Camp
    {
        get { return _Camp; }
        set { _Camp = value; }
    }
    public int FreecontrolRate
    {
        get { return _FreecontrolRate; }
        set { _FreecontrolRate = value; }
    }
    public int ReductionRate
    {
        get { return _ReductionRate; }
        set { _ReductionRate = value; }
    }
    public int SunderRation
    {
        get { return _SunderRation; }
        set { _SunderRation = value; }
    }
    public int Energy
    {
        get { return _Energy; }
        set { _Energy = value; }
    }
    public bool Silent
    {
        get { return _Silent; }
        set { _Silent = value; }
    }
    public bool Vertigo
    {
        get { return _Vertigo; }
        set { _Vertigo = value; }
    }
    public bool Frozen
    {
        get { return _Frozen; }
        set { _Frozen = value; }
    }
    public bool Petrifaction
    {
        get { return _Petrifaction; }
        set { _Petrifaction = value; }
    }
    public bool Poisoning
    {
        get { return _Poisoning; }
        set { _Poisoning = value; }
    }
    public bool Combustion
    {
        get { return _Combustion; }
        set { _Combustion = value; }
    }
    public bool Bleed
    {
        get { return _Bleed; }
        set { _Bleed = value; }
    }
    public bool AttackFont
    {
        get { return _AttackFont; }
        set { _AttackFont = value; }
    }
    public bool AttackBack
    {
        get { return _AttackBack; }
        set { _AttackBack = value; }
    }
    public bool AttackHpLast
    {
        get { return _AttackHpLast; }
        set { _AttackHpLast = value; }
    }
    public int AttackNum
    {
        get { return _AttackNum; }
        set { _AttackNum = value; }
    }
    public bool Must
    {
        get { return _Must; }
        set { _Must = value; }
    }
    public int Hurt
    {
        get { return _Hurt; }
        set { _Hurt = value; }
    }
    public bool Skill
    {
        get { return _Skill; }
        set { _Skill = value; }
    }

    public int HPNum
    {
        get { return _HPNum; }
        set { _HPNum = value; }
    }
    /// <summary>
    /// The result is typed as object, so callers cast it back to FightHeroSkillValue. For example,
    /// if a clone's Hurt is changed from 50 to 0, the original's Hurt stays 50.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }
}
