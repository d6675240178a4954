using UnityEngine;
using DG.Tweening;

/// <summary>
/// 循环滚动列表的元素,如果数据成员有更改需要overrideConfigureCellData
/// </summary>
public class ScrollCell : MonoBehaviour
{
    /// <summary>
    /// 循环滚动列表管理
    /// </summary>
    private ScrollLoopController controller;

    /// <summary>
    /// 当前元素绑定的数据
    /// </summary>
    private object dataObject;

    /// <summary>
    /// 数据对应的游标
    /// </summary>
    private int dataIndex;

    /// <summary>
    /// 绑定的数据
    /// </summary>
    public object DataObject
    {
        get { return dataObject; }
        // Assigning the data refreshes the cell through configureCellData, which subclasses
        // override.
        set
        {
            dataObject = value;
            configureCellData();
        }
    }

    /// <summary>
    /// 数据对应的游标
    /// </summary>
    public int DataIndex
    {
        // DataIndex is read-only and only init changes it, so assigning DataObject leaves the
        // index as it was.
        get { return dataIndex; }
    }

    /// <summary>
    /// 循环滚动列表管理
    /// </summary>
    public ScrollLoopController Controller
    {
        get { return controller; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="controller">循环滚动列表管理</param>
    /// <param name="data">绑定的数据</param>
    /// <param name="index">数据游标</param>
    public void init(ScrollLoopController controller, object data, int index)
    {
        // init sets the fields directly without calling configureCellData, so the view is not
        // refreshed until DataObject is assigned.
        this.controller = controller;
        this.dataObject = data;
        this.dataIndex = index;
    }

    /// <summary>
    /// 用绑定的数据设置界面
    /// </summary>
    public virtual void configureCellData()
    {
    }
}
