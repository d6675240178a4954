using System.Collections.Generic;

/// <summary>
/// Result of one skill use. attDescribe.skillr can hold another SkillReturn, so results may nest.
/// </summary>
public class SkillReturn
{

    public Dictionary<int, int> hurtActivity;
    public Dictionary<int, int> healthActivity;
    public Dictionary<int, int> enegyActivity;
    public List<stateBuff> state;
    public Dictionary<int, attDescribe> isReturnAtt;

}

public class attDescribe
{
    public bool isAcco;
    public bool isCrit;
    public int accoDamage;
    public bool accoCrit;
    public SkillReturn skillr;
}

/// <summary>
/// loop defaults to -1 unless the creator sets it.
/// </summary>
public class stateBuff
{
/// <summary>
/// 持续回合
/// </summary>
    public int activity;
/// <summary>
/// 持续回合增减修改
/// </summary>
    public int loop = -1;
/// <summary>
/// 属性修改
/// </summary>
    public string type;
    /// <summary>
    /// 属性修改量
    /// </summary>
    public int damage;
  /// <summary>
  /// 状态影响行为类型
  /// </summary>
    public string whichControl;
}
