/*
 * Carries the button labels, the scroll cell prefab and the cell data that showBag.Init uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class showBagArgs
{
    public String[] btnFont;                //按钮文本
    public GameObject initObj;              //预设
    public List<cellDataArgs> imgeBoxArr;   //列表数据
}
