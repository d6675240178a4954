/*
 * Holds one combatant's battle stats as a plain data object: ids, team position, health, attack
 * and armour values with their bonuses, speed, skill and music strings, level, rank and several
 * rates. Every property reads or writes its backing field directly, with no validation, derived
 * values or change notification. Any arithmetic, such as damage, crits or health limits, must
 * therefore happen in the caller. No constructor is declared, so a new instance starts with every
 * number at zero and every string and PassiveSkill at null.
 */
using System.Collections.Generic;

public class PlayHero
{
    /// <summary>
    /// ID and DataId are kept separate. The first identifies this unit within one battle and the
    /// second identifies the character it was built from, so two units of the same character can
    /// share a DataId while ID tells them apart.
    /// </summary>
    int _ID;//在战斗中的id
    int _DataId;//角色id
    int _Pos;//在队伍中的站位
    /// <summary>
    /// BaseHp keeps the starting value while HP changes during battle. Nothing ties the two
    /// together, so HP can exceed BaseHp or drop below zero unless the caller clamps it.
    /// </summary>
    int _BaseHp;//本次战斗初始血量
    int _HP;//战斗中血量
    int _Attack;//攻击
    int _AttackRation;//攻击加成
    int _Arm;//护甲
    int _ArmRation;//护甲加成
    int _SunderRation;//破甲率
    int _Speed;//速度
    string _Skill;//技能
    /// <summary>
    /// Stays null until a dictionary is assigned through PassiveSkill.
    /// </summary>
    Dictionary<string, string> _PassiveSkill;//被动技能
    int _LV;//等级
    int _Advance;//阶
    int _SkillId;//技能图片
    int _SkillTuro;
    int _NormalId;
    int _NormalTuro;
    string _MusicSkill;
    string _MusicNormal;
    int _JOb;//类型
    int _Camp;//敌我
    int _Dodge;//回避率
    int _CritRate;//暴击率
    int _FreecontrolRate;//免控率
    int _CritAttack;//暴击伤害

    public int ID
    {
        get
        {
            return _ID;
        }

        set
        {
            _ID = value;
        }
    }
    public int DataId
    {
        get
        {
            return _DataId;
        }

        set
        {
            _DataId = value;
        }
    }
    public int Pos
    {
        get
        {
            return _Pos;
        }

        set
        {
            _Pos = value;
        }
    }
    public int BaseHp
    {
        get
        {
            return _BaseHp;
        }

        set
        {
            _BaseHp = value;
        }
    }

    /// <summary>
    /// The setter accepts any int, including negatives, with no check against BaseHp.
    /// </summary>
    public int HP
    {
        get
        {
            
            return _HP;
        }

        set
        {
            _HP = value;
        }
    }

    public int Attack
    {
        get
        {
            return _Attack;
        }

        set
        {
            _Attack = value;
        }
    }

    public int AttackRation
    {
        get
        {
            return _AttackRation;
        }

        set
        {
            _AttackRation = value;
        }
    }

    public int Arm
    {
        get
        {
            return _Arm;
        }

        set
        {
            _Arm = value;
        }
    }

    public int ArmRation
    {
        get
        {
            return _ArmRation;
        }

        set
        {
            _ArmRation = value;
        }
    }

    public int SunderRation
    {
        get
        {
            return _SunderRation;
        }

        set
        {
            _SunderRation = value;
        }
    }

    public int Speed
    {
        get
        {
            return _Speed;
        }

        set
        {
            _Speed = value;
        }
    }

    public string Skill
    {
        get
        {
            return _Skill;
        }

        set
        {
            _Skill = value;
        }
    }

    /// <summary>
    /// Returns the stored dictionary itself, so entries a caller adds or removes change this hero's
    /// passive skills directly.
    /// </summary>
    public Dictionary<string,string> PassiveSkill
    {
        get
        {
            return _PassiveSkill;
        }

        set
        {
            _PassiveSkill = value;
        }
    }

    public int LV
    {
        get
        {
            return _LV;
        }

        set
        {
            _LV = value;
        }
    }

    public int Advance
    {
        get
        {
            return _Advance;
        }

        set
        {
            _Advance = value;
        }
    }

    public int SkillId
    {
        get
        {
            return _SkillId;
        }

        set
        {
            _SkillId = value;
        }
    }

    public int NormalId
    {
        get
        {
            return _NormalId;
        }

        set
        {
            _NormalId = value;
        }
    }

    public int JOb
    {
        get
        {
            return _JOb;
        }

        set
        {
            _JOb = value;
        }
    }

    public int Camp
    {
        get
        {
            return _Camp;
        }

        set
        {
            _Camp = value;
        }
    }

    public string MusicSkill
    {
        get
        {
            return _MusicSkill;
        }

        set
        {
            _MusicSkill = value;
        }
    }

    public string MusicNormal
    {
        get
        {
            return _MusicNormal;
        }

        set
        {
            _MusicNormal = value;
        }
    }

    public int Dodge
    {
        get
        {
            return _Dodge;
        }

        set
        {
            _Dodge = value;
        }
    }

    public int CritRate
    {
        get
        {
            return _CritRate;
        }

        set
        {
            _CritRate = value;
        }
    }

    public int FreecontrolRate
    {
        get
        {
            return _FreecontrolRate;
        }

        set
        {
            _FreecontrolRate = value;
        }
    }

    public int CritAttack
    {
        get
        {
            return _CritAttack;
        }

        set
        {
            _CritAttack = value;
        }
    }

    public int SkillTuro
    {
        get
        {
            return _SkillTuro;
        }

        set
        {
            _SkillTuro = value;
        }
    }

    public int NormalTuro
    {
        get
        {
            return _NormalTuro;
        }

        set
        {
            _NormalTuro = value;
        }
    }
}
