/*
 * Plain data bag that Init reads field by field. Null or empty strings, zero numbers and short
 * arrays all mean the matching widget is hidden.
 */
using UnityEngine;
/// <summary>
/// 通用物品参数
/// </summary>
public class UIComItemArgs : BaseItemArgs
{
    public int Id;
    public Sprite icon;//图片
    public bool iconDisabled;//图片是否是灰色的
    public int color;// 边框的品质
    public int star;//星的数量
    public bool red;//是否显示红点
    public bool add;//是否显示加号
    public int camp;  //阵营
    public string lv;
    public string btnNum;
    public string bnum;
    /// <summary>
    /// Holds [current, max], and needs at least two entries to show the slider.
    /// </summary>
    public int[] sliderValue;
    public string midelDesc;
    public int[] expMax;
    public string expDesc;
    public string txtHint;
    public bool select;
    public bool fragment;
}
