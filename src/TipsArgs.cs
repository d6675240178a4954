/*
 * Carries parameters for tips popups, with fields grouped for territory output tips, detective
 * tips and generic game tips.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipsArgs
{
    public string closeEvent;

    #region 领地产量tips
    public string[] describe;
    public List<ImageBoxArgs> resList;
    public List<ImageBoxArgs> boxList;
    #endregion

    #region 侦探提示tips
    public Sprite[] headImg;
    public string[] headTxt;
    public string[] desTxt;
    public string[] desDTxt;
    #endregion

    #region 通用gametips
    public Vector2 position;//tips需要弹出的位置
    /// <summary>
    /// Generic tips default to the common style with a 0.8 wait unless a caller sets otherwise.
    /// </summary>
    public bool isCommontip = true;
    public float waitTime = .8f;
    #endregion
}
