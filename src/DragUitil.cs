/*
 * Lets a UI item be dragged as a copy and reports the drop target. With Enabled set, OnBeginDrag
 * clones this object, OnDrag moves the clone to the pointer's world position, and OnEndDrag passes
 * this Index and the target index to Func, then destroys the clone. TouchChecker finds targets by
 * 2D collider overlap, so drop targets need a Collider2D and a DragUitil.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class DragUitil : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
{
    private Delegate.Function _Func;

    private bool _Enabled = false;

    private GameObject obj;

    private int _Index;

    private Transform _Parent;

    public Delegate.Function Func
    {
        set
        {
            _Func = value;
        }
        get
        {
            return _Func;
        }
    }

    public bool Enabled
    {
        set
        {
            _Enabled = value;
        }
        get
        {
            return _Enabled;
        }
    }

    public int Index
    {
        set
        {
            _Index = value;
        }
        get
        {
            return _Index;
        }
    }

    public Transform Parent
    {
        set
        {
            _Parent = value;
        }
        get
        {
            return _Parent;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if(!_Enabled)
        {
            return;
        }
        obj = Instantiate(gameObject);
        // The clone carries the same Index, so TouchChecker skips it even though it lies under the
        // pointer.
        obj.GetComponent<DragUitil>().Index = Index;
        // With no Parent set, the clone goes beside the original.
        if (Parent)
        {
            obj.transform.SetParent(Parent);
        }
        else
        {
            obj.transform.SetParent(transform.parent);
        }
        obj.transform.localScale = Vector3.one;
        obj.transform.position = gameObject.transform.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // obj is null when OnBeginDrag returned early or the clone is already destroyed, so
        // nothing moves then.
        if (!enabled || obj == null)
        {
            return;
        }
        obj.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);  //根据鼠标位置更新位置信息
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!enabled || obj == null)
        {
            return;
        }
        Func(Index,TouchChecker(eventData));
        Destroy(obj);
    }

    /// <summary>
    /// 检测落点
    /// </summary>
    /// <param name="eventData"></param>
    public int TouchChecker(PointerEventData eventData)
    {
        //主摄像机把一个屏幕点转换到世界坐标，因为碰撞器的设置在世界坐标里，只能根据世界坐标检测碰撞，转换了是为了更精确的检测
        Vector3 vec = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 ww = new Vector2(vec.x, vec.y);  //将笛卡尔坐标转换为向量
        Collider2D[] colliders2D = Physics2D.OverlapPointAll(ww);  //得到碰撞体

        foreach (Collider2D collider2D in colliders2D)
        {
            GameObject go = collider2D.gameObject;
            if (go.GetComponent<DragUitil>() != null)
            {
                // The first collider whose DragUitil has a different Index wins; colliders without
                // DragUitil are ignored.
                int t = go.GetComponent<DragUitil>().Index;
                if (t != Index)
                {
                    return t;
                }
            }
        }
        // -1 when no other item is under the pointer, such as a drop on empty space or on the item
        // itself.
        return -1;
    }
}
