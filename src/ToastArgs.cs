using System.Collections.Generic;

/// <summary>
/// toast传参
/// </summary>
public class ToastArgs
{
    public string text;//内容
    /// <summary>
    /// Items shown with the toast text.
    /// </summary>
    public List<UIComItemArgs> args;//显示道具
}
