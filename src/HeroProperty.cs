/*
 * Shows a hero's stats on a set of Text labels. Each numeric property stores its value in a
 * private field and writes it straight to its label. The getter returns the stored int rather than
 * reading the label. Camp and Job have no field and read and write their label directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroProperty : MonoBehaviour 
{
	public Text hp_t;

	public Text att_t;

	public Text arm_t;

	public Text speed_t;

	public Text camp_t;

	public Text job_t;

	public Text crit_t;

	public Text dodge_t;
	
	public Text critDamage_t;

	public Text skillDamage_t;

	public Text sunder_t;

	public Text controlFreeRate_t;

	public Text hit_t;

	public Text reducingInjuries_t;

	/// <summary>
	/// Backing values for the numeric properties; each setter updates one of these together with
	/// its label.
	/// </summary>
	private int hp;

	private int att;

	private int arm;

	private int speed;

	private int crit;

	private int dodge;

	private int critDamage;

	private int skillDamage;

	private int sunder;

	private int controlFreeRate;

	private int hit;

	private int reducingInjuries;

	public int HP 
	{
		get 
		{
			return hp;
		}
		// Count stats such as HP, Att, Arm and Speed are written as the bare number, with no unit.
		set
		{
			hp = value; 
			hp_t.text = hp + string.Empty;
		}
	}

	public int Att 
	{
		get 
		{
			return att;
		}
		set
		{
			att = value; 
			att_t.text = att + string.Empty;
		}
	}

	public int Arm 
	{
		get 
		{
			return arm;
		}
		set
		{
			arm = value; 
			arm_t.text = arm + string.Empty;
		}
	}

	public int Speed 
	{
		get 
		{
			return speed;
		}
		set
		{
			speed = value; 
			speed_t.text = speed + string.Empty;
		}
	}

	/// <summary>
	/// Text stats: the label itself holds the value, so the getter returns whatever the label
	/// currently shows.
	/// </summary>
	public string Camp
	{
		get
		{
			return camp_t.text;
		}
		set
		{
			camp_t.text = value;
		}
	}

	public string Job
	{
		get
		{
			return job_t.text;
		}
		set
		{
			job_t.text = value;
		}
	}
    /// <summary>
    /// 暴击率
    /// </summary>
    public int Crit
    {
        get
        {
            return crit;
        }
        // Rate stats get a "%" suffix and the int is shown unscaled, so 15 reads "15%"; the same
        // applies to every setter below.
        set
        {
            crit = value;
            crit_t.text = crit + "%";
        }
    }
    /// <summary>
    /// 闪避率
    /// </summary>
    public int Dodge
    {
        get
        {
            return dodge;
        }
        set
        {
            dodge = value;
            dodge_t.text = dodge + "%";
        }
    }

    /// <summary>
    /// 爆伤率
    /// </summary>
    public int CritDamage
    {
        get
        {
            return critDamage;
        }
        set
        {
            critDamage = value;
            critDamage_t.text = critDamage + "%";
        }
    }
    /// <summary>
    /// 技能伤害增加率_新增
    /// </summary>
    public int SkillDamage
    {
        get
        {
            return skillDamage;
        }
        set
        {
            skillDamage = value;
            skillDamage_t.text = skillDamage + "%";
        }
    }
    /// <summary>
    /// 破甲率_新增
    /// </summary>
    public int Sunder
    {
        get
        {
            return sunder;
        }
        set
        {
            sunder = value;
            sunder_t.text = sunder + "%";
        }
    }
    /// <summary>
    /// 控制免疫率
    /// </summary>
    public int ControlFreeRate
    {
        get
        {
            return controlFreeRate;
        }
        set
        {
            controlFreeRate = value;
            controlFreeRate_t.text = controlFreeRate + "%";
        }
    }
    /// <summary>
    /// 命中率
    /// </summary>
    public int Hit
    {
        get
        {
            return hit;
        }
        set
        {
            hit = value;
            hit_t.text = hit + "%";
        }
    }
    /// <summary>
    /// 伤害减免率_新增
    /// </summary>
    public int ReducingInjuries
    {
        get
        {
            return reducingInjuries;
        }
        set
        {
            reducingInjuries = value;
            reducingInjuries_t.text = reducingInjuries + "%";
        }
    }

    /// <summary>
    /// Only checks activeSelf and does nothing else, so the values last set stay shown when the
    /// object is enabled again.
    /// </summary>
    void OnEnable()
    {
        if(this.gameObject.activeSelf){
        }
    }
}
