/// <summary>
/// 计算公式用tips
/// </summary>
public class TipsInfo
{
    public int id;
    /// <summary>
    /// Formula text shown for the tip with this id.
    /// </summary>
    public string tipsInfo;
}
