/*
 * Keeps live item objects only for the rows of a GridLayoutGroup list that fall inside the visible
 * mask, so a long item list is shown with a small set of children. Refresh sizes the content for
 * every item and loads the first window. ScrollEvent then calls LoadPoint, which works out the
 * visible row range from the content offset. LoadPoint returns rows that left the view to the
 * cache through ClearAll, loads the newly visible ones, and pushes the top padding down by the
 * skipped rows so the remaining children keep their true positions. oldStartRow, oldEndRow and
 * scrollY carry the previous window and scroll value from one call to the next.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 滚动池
/// </summary>
public class ScrollUtil : MonoBehaviour {
    public RectTransform content;
    public List<BaseItemArgs> items = new List<BaseItemArgs>();
    public Vector2 maskSize;
    public int poolSize = 10;//保留大小
    /// <summary>
    /// Item index to the object showing it; an index that is loaded again replaces its old entry.
    /// </summary>
    public Dictionary<int, GameObject> ShowItems = new Dictionary<int, GameObject>();

    string _PrefabsName;
    RectOffset pading;
    Vector2 cellSize;
    int column;//列数
    Vector2 spacing;//间距
    /// <summary>
    /// -1 means no window is loaded yet, so the first LoadPoint after Refresh never returns early.
    /// </summary>
    private int oldStartRow = -1;
    public string PrefabsName
    {
        get
        {
            return _PrefabsName;
        }

        set
        {
            _PrefabsName = value;
        }
    }
    Delegate.ScrollUtilCallBack _CallBack;

    public Delegate.ScrollUtilCallBack CallBack
    {
        get
        {
            return _CallBack;
        }

        set
        {
            _CallBack = value;
        }
    }

    /// <summary>
    /// Last scroll value given to LoadPoint; a larger new value takes the shorter end row, and a
    /// smaller or equal one adds an extra row.
    /// </summary>
    private float scrollY = 1;
    /// <summary>
    /// While this is set, ScrollEvent does nothing; Refresh sets it and LoadPoint clears it when it
    /// finishes.
    /// </summary>
    bool reflash = false;
    private int oldEndRow;
    //初始化数值
    void Awake()
    {
        if (content)
        {
            pading = content.GetComponent<GridLayoutGroup>().padding;
            cellSize = content.GetComponent<GridLayoutGroup>().cellSize;
            // Any constraint other than a fixed column count falls back to two columns.
            if (content.GetComponent<GridLayoutGroup>().constraint == GridLayoutGroup.Constraint.FixedColumnCount)
                column = content.GetComponent<GridLayoutGroup>().constraintCount;
            else
                column = 2;//预防错误
            spacing = content.GetComponent<GridLayoutGroup>().spacing;
        }

    }
    public void ScrollEvent(Vector2 vector)
    {
        if (!reflash)
            LoadPoint(vector.y);
    }
    public void Refresh(List<BaseItemArgs> items = null)
    {
        if (items != null)
        {
            ScrollTop();
            ClearAll();
            oldStartRow = -1;
            oldEndRow = 0;
            scrollY = 1;
            reflash = true;
            this.items = items;
            // Row count rounds up: 7 items in 2 columns give 4 rows, and with cell height 100 and
            // spacing 10 the content becomes 440 tall, with no padding added.
            int row = (int)Mathf.Ceil(this.items.Count / 1.0f / column);
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, row * (cellSize.y + spacing.y));
            // Passing 1, equal to the reset scrollY, makes LoadPoint take the extra-row branch.
            LoadPoint(1);
        }

    }
    //加载点
    void LoadPoint(float y)
    {
        float max = content.GetComponent<RectTransform>().sizeDelta.y;//最大高度
        float now = max - Mathf.Abs(content.GetComponent<RectTransform>().offsetMin.y);//当前高度
        // now is clamped to 0 when it is not positive, and to max minus the mask height when the
        // mask would run past the content.
        now = now > 0 ? (now + maskSize.y) > max ? (max - maskSize.y) : now : 0;//防止边缘区域
        // With a row step of 110 (cell 100 plus spacing 10), top padding 0 and now 250, the first
        // row is floor(250 / 110) = 2.
        int startCol = Mathf.FloorToInt((now - pading.top) / (cellSize.y + spacing.y));//起始列
        startCol = startCol > 0 ? startCol : 0;
        // The same first row as last time means there is nothing to clear or load.
        if (oldStartRow == startCol)
            return;
        int endCol = 0;
        if (y > scrollY)
        //下滑增加，应该把最上面的删除掉,重点相差比较明显
        {
            // With mask height 300 and now 0 this gives ceil(300 / 110) = 3 rows; the other branch
            // gives 4.
            endCol = Mathf.CeilToInt(((now + maskSize.y + pading.top) / (cellSize.y + spacing.y)));
        }
        else//上滑
        {
            //删除下面，
            endCol = Mathf.CeilToInt(((now + maskSize.y + pading.top) / (cellSize.y + spacing.y))) + 1;//可显示的行
        }
        int s = startCol * column;//开始
        int e = endCol * column;//结束       

        // On a forward scroll, the rows that left the top are dropped from the front of content,
        // and loading starts after the old end row so rows already shown are not created twice.
        if (oldStartRow >= 0 && startCol > oldStartRow)//局部移动*起始行
        {
            ClearAll((startCol - oldStartRow) * column, 0);//清理
            s = Mathf.Max(oldEndRow, startCol) * column;
        }
        else if (oldEndRow >= endCol)
        {
            // On a backward scroll, children are trimmed from the end down to the count kept, and
            // only the rows above the old first row are loaded.
            ClearAll((endCol - oldStartRow) * column, 1);//清理
            e = oldStartRow * column;
        }

        // Top padding grows by the height of the skipped rows so the first live child sits where
        // its row belongs; a row step of 110, first row 2 and top 5 give 225.
        content.GetComponent<GridLayoutGroup>().padding = new RectOffset(
            pading.left,
            pading.right,
            startCol > 0 ? Mathf.FloorToInt(startCol * (cellSize.y + spacing.y)) + pading.top : pading.top,
            pading.bottom);//控制初始高度

        // The loop stops at the end of items, so the last row may be partial.
        for (int i = s; i < e; i++)
        {
            if (i < items.Count)
            {
                GameObject go = PrefabsKey.Load(PrefabsName);
                go.transform.SetParent(content);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.GetComponent<BaseItem>().Init(items[i]);
                if (CallBack != null) CallBack(go,i);
                //下滑部分，需要修正下滑之后上滑显示的问题
                if(oldEndRow >= endCol)
                {
                    // Rows loaded while scrolling back are placed in front of the existing
                    // children, in index order.
                    go.transform.SetSiblingIndex(i - s);
                }
                if (!ShowItems.ContainsKey(i))
                {
                    ShowItems.Add(i, go);
                }
                else
                {
                    ShowItems.Remove(i);
                    ShowItems.Add(i, go);
                }               
            }
            else
                break;
        }
        reflash = false;
        oldStartRow = startCol;
        oldEndRow = endCol;
        scrollY = y;
    }
    /// <summary>
    /// 复位
    /// </summary>
    public void ScrollTop()
    {
        ShowItems.Clear();
        if (content != null)
            content.GetComponent<RectTransform>().offsetMax = Vector2.zero;
    }
    /// <summary>
    /// 清理所有
    /// </summary>
    void ClearAll()
    {
        ShowItems.Clear();
        // This loop ends only if each DelGameObject call takes the first child out of content.
        while (content.childCount > 0)
        {
            Singleton<Game>.Instance.cacheUtil.DelGameObject(PrefabsName, content.GetChild(0).gameObject);
        }
    }
    /// <summary>
    /// 清理一定数量item
    /// </summary>
    void ClearAll(int size, int type = 0/*从头部开始向上删除（下滑时），从尾部开始删除（上滑）*/)
    {
        if (type > 0)
        {
            // A type above zero trims from the last child until only size children remain;
            // otherwise size children are removed from the front.
            while (content.childCount > size)
            {
                GameObject obj = content.GetChild(content.childCount-1).gameObject;
                foreach(int key in ShowItems.Keys)
                {
                    if(ShowItems[key] == obj)
                    {
                        ShowItems.Remove(key);
                        // Breaking right after Remove stops the enumeration from resuming over a
                        // dictionary that has changed.
                        break;
                    }
                }
                Singleton<Game>.Instance.cacheUtil.DelGameObject(PrefabsName, obj);
            }
        }else
        {
            while (size > 0)
            {
                if (content.childCount > 0)
                {
                    GameObject obj = content.GetChild(0).gameObject;                   
                    foreach (int key in ShowItems.Keys)
                    {
                        if (ShowItems[key] == obj)
                        {
                            ShowItems.Remove(key);
                            break;
                        }
                    }
                    Singleton<Game>.Instance.cacheUtil.DelGameObject(PrefabsName, obj);
                    size--;
                }
                else
                    break;
            }
        }
        
    }
}
