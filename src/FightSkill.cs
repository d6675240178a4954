/// <summary>
/// Holds one skill's parameters as int and bool fields behind read/write properties that check
/// nothing, so negative or over-100 values are stored as given. It overlaps FightHeroSkillValue but
/// adds fields such as RandomTarget, SkllAttackRationT, Probability, the death and buff flags,
/// HpLastRation and Counterattack. It does not implement ICloneable, so copies have to be made
/// field by field. Two defaults differ from zero: Probability starts at 100 and Round at 1. All
/// other ints start at 0 and all bools at false.
/// </summary>
public class FightSkill
{
    private int _RevenueSide;//收益方阵营
    private int _RandomTarget;//随机目标
    private int _Attack;    //技能：对敌方武将单体攻击力
    private int _AttackRatio;//技能：对敌方武将单体攻击力
    private int _SkllAttackRation;//技能：对敌方武将范围攻击力
    private int _SkllAttackRationT;//技能：对敌方武将范围攻击力减少自身血量
    private int _SkllAttackRationWX;//技能：类别型：武系武将范围攻击
    private int _CritRate;//技能：暴击伤害的概率
    private int _CritAttack;//技能：暴击伤害的百分比
    private int _AttackHpRation;//按血量百分比扣除血量
    private int _HPRation;//技能：奶
    private int _ArmRation;//技能：穿透标记
    private int _Speed;//技能：速度标记
    private int _Probability=100;//技能：概率
    private bool _Must;//技能：必中
    private int _Hit;//技能：命中率
    private int _Dodge;//技能：闪避率
    private int _Job;//技能：职业：0.不限职业，1 攻击型 、2 输出型、3 辅助型、 4  控制型
    private int _Camp;//技能：阵营：0.不限阵营  1 魏、2 蜀、3 吴、4 其他、5 吕布
    private int _FreecontrolRate;//免控概率
    private int _ReductionRate;//免伤概率
    private int _SunderRation;//技能：分担概率
    private int _Energy;//技能：怒气值
    private int _Round=1;//技能回合
    private bool _Vertigo;//技能：眩晕
    private bool _Frozen;//技能：冰冻
    private bool _Petrifaction;//技能：石化
    private bool _Silent;//技能：沉默
    private bool _Poisoning;//技能：中毒
    private bool _Combustion;//技能：灼烧
    private bool _Bleed;//技能：破血
    private bool _Crit;//技能：暴击
    private bool _Front;//技能：前期增益
    private bool _Back;//技能：后期增益
    private bool _MyFront;//技能：我方前期增益
    private bool _MyBack;//技能：我方后期增益
    private bool _SkillAttack;//技能: 技能伤害


    private bool _Death;//技能：对方武将死亡
    private bool _MyDeath;//技能：我方武将死亡
    private bool _EnemyDeath;//技能：敌方武将死亡
    private bool _OurSideDeath;//技能：我方武将存活

    private bool _HpLeast;//技能：保命
    private int _HpLastRation;//技能：按比例回血

    private bool _Counterattack;//反击
    public FightSkill()
    {
    }

    public int RevenueSide
    {
        get { return _RevenueSide; }
        set { _RevenueSide = value; }
    }
    public int RandomTarget
    {
        get { return _RandomTarget; }
        set { _RandomTarget = value; }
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
    public int SkllAttackRationT
    {
        get { return _SkllAttackRationT; }
        set { _SkllAttackRationT = value; }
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
    public int Probability
    {
        get { return _Probability; }
        set { _Probability = value; }
    }
    public bool Must
    {
        get { return _Must; }
        set { _Must = value; }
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
    public int Round
    {
        get { return _Round; }
        set { _Round = value; }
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
    public bool Silent
    {
        get { return _Silent; }
        set { _Silent = value; }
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
    public bool Crit
    {
        get { return _Crit; }
        set { _Crit = value; }
    }
    public bool Front
    {
        get { return _Front; }
        set { _Front = value; }
    }
    public bool Back
    {
        get { return _Back; }
        set { _Back = value; }
    }
    public bool MyFront
    {
        get { return _MyFront; }
        set { _MyFront = value; }
    }
    public bool MyBack
    {
        get { return _MyBack; }
        set { _MyBack = value; }
    }
    public bool SkillAttack
    {
        get { return _SkillAttack; }
        set { _SkillAttack = value; }
    }


    public bool Death
    {
        get { return _Death; }
        set { _Death = value; }
    }
    public bool MyDeath
    {
        get { return _MyDeath; }
        set { _MyDeath = value; }
    }
    public bool EnemyDeath
    {
        get { return _EnemyDeath; }
        set { _EnemyDeath = value; }
    }
    public bool OurSideDeath
    {
        get { return _OurSideDeath; }
        set { _OurSideDeath = value; }
    }

    public bool HpLeast
    {
        get { return _HpLeast; }
        set { _HpLeast = value; }
    }
    public int HpLastRation
    {
        get { return _HpLastRation; }
        set { _HpLastRation = value; }
    }
    public bool Counterattack
    {
        get { return _Counterattack; }
        set { _Counterattack = value; }
    }


}
