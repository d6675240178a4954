/*
 * A vertical wheel of six recycled boxes that loops through the roles numbered 1 to m_totalRoles.
 * Reset or Reset2 measures gap from the role prefab, places the content and the centre index, and
 * calls Init to instantiate the boxes. While the mouse is held, each half-gap of content movement
 * makes Arrange move the box at one end to the other end, shift CurBoxIndex and CurRoleIndex, and
 * hand the moved box to changeDesc. After release, Update eases the content to CurBoxIndex's
 * position until IsStop is set. Show and Hide fade the mask.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class scrollBarInit : View
{
    public bool isRandom;

    public GameObject m_role;
    public RectTransform transContent;
    public RectTransform transCenter;
    public Image mask;
    public Color m_colMask;

    [HideInInspector]
    public List<GameObject> m_listBtn;

    /// <summary>
    /// Normal box scale; Arrange enlarges the centre box to this value plus a fixed 0.3.
    /// </summary>
    [Range(0, 1)]
    public float scale = 1.0f;
    [Range(0, 1)]
    public float scaleUp = 0.3f;
    [Range(0, 1)]
    public float scaleTime = 0.3f;
    public Ease scaleEase = Ease.OutBack;

    private int m_centerIndex;
    private int m_curBoxIndex;

    private int m_curRoleIndex;
    /// <summary>
    /// Reset forces this to 11, while Reset2 keeps whatever was set before.
    /// </summary>
    private int m_totalRoles;//这是最大人物数

    private int m_initRoleIndex;//这是初始显示的人物

    private bool m_dragging;
    private int btnDistance;

    private float gap;

    //--用于当任意层人物的位置设置不居中时，进行偏移--.
    private float offsetY;

    /// <summary>
    /// Init reads the first two boxes to measure btnDistance, so it needs at least two.
    /// </summary>
    private int m_totalBoxes = 6;
    private float prePosY;

    private bool m_isStop = true;//位置计算结束

    private bool m_isCal;//是否位置计算中

    private float curPosY = 600;

    public override string Name
    {
        get { return "UIScrollBarInit"; }
    }

    public int TotalRoles
    {
        get { return m_totalRoles; }
        set
        {
            m_totalRoles = value;
        }
    }

    public bool Dragging
    {
        get { return m_dragging; }
        set
        {
            m_dragging = value;
        }
    }

    public bool IsStop
    {
        get { return m_isStop; }
        set
        {
            m_isStop = value;
        }
    }

    public bool IsCal
    {
        get { return m_isCal; }
        set
        {
            m_isCal = value;
        }
    }

    public int CurBoxIndex
    {
        get { return m_curBoxIndex; }
        set
        {
            m_curBoxIndex = value;
        }
    }

    public int CurRoleIndex
    {
        get { return m_curRoleIndex; }
        set
        {
            m_curRoleIndex = value;
            // The role index wraps around the loop. With 11 roles, any value below 1 becomes 11
            // and any value above 11 becomes 1.
            if (m_curRoleIndex < 1)
            {
                m_curRoleIndex = m_totalRoles;
            }
            else if (m_curRoleIndex > m_totalRoles)
            {
                m_curRoleIndex = 1;
            }
        }
    }

    public int InitRoleIndex
    {
        get { return m_initRoleIndex; }
        set
        {
            m_initRoleIndex = value;
        }
    }

    public bool IsRandom
    {
        get { return isRandom; }
    }

    public void Reset()
    {
        // The centre index is 1 whenever there are boxes, and the starting role comes from
        // Saver.GetRole.
        gap = m_role.GetComponent<RectTransform>().sizeDelta.y;
        transContent.anchoredPosition = Vector2.zero;
        m_totalRoles = 11;

        if (m_totalBoxes > 0)
        {
            m_centerIndex = 1;
        }
        else
        {
            m_centerIndex = 0;
        }

        CurBoxIndex = m_centerIndex;

        InitRoleIndex = Saver.GetRole();

        mask.color = m_colMask;

        Init();
    }

    public void Reset2()
    {
        // Same as Reset, but m_totalRoles and InitRoleIndex are kept, so the caller sets them
        // before calling it.
        gap = m_role.GetComponent<RectTransform>().sizeDelta.y;
        transContent.anchoredPosition = Vector2.zero;

        if (m_totalBoxes > 0)
        {
            m_centerIndex = 1;
        }
        else
        {
            m_centerIndex = 0;
        }

        CurBoxIndex = m_centerIndex;

        mask.color = m_colMask;

        Init();
    }

    public void Init()
    {
        //--为内容界面生成指定数目的框，没有数据可用--.
        m_listBtn = new List<GameObject>();

        // For example, InitRoleIndex 1 and centre 1 give 0, which the CurRoleIndex setter wraps to
        // m_totalRoles. After the loop, CurRoleIndex is set back to InitRoleIndex.
        int m_preNum = InitRoleIndex - m_centerIndex;
        if (m_preNum < 0)
        {
            m_preNum = m_totalRoles + m_preNum;
        }
        CurRoleIndex = m_preNum;

        for (int i = 0; i < m_totalBoxes; i++)
        {
            GameObject tmpBtn = GameObject.Instantiate(m_role, Vector3.zero, Quaternion.identity) as GameObject;
            tmpBtn.transform.SetParent(transContent);
            m_listBtn.Add(tmpBtn);

            //--居中偏移量--.
            offsetY = -gap * m_centerIndex;
            // Box i sits at y = gap * (centre - i). With gap 100 and centre 1, box 0 is at 100,
            // box 1 at 0 and box 2 at -100, so the centre box starts at 0.
            tmpBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -i * gap - offsetY);

            tmpBtn.transform.GetComponent<RectTransform>().localScale = new Vector2(scale, scale);

            CurRoleIndex++;
        }

        CurRoleIndex = InitRoleIndex;

        //--转轮按钮的实际距离--.
        btnDistance = (int)Mathf.Abs(m_listBtn[1].GetComponent<RectTransform>().anchoredPosition.y - m_listBtn[0].GetComponent<RectTransform>().anchoredPosition.y);
    }

    /// <summary>
    /// Empty hook a subclass can use to fill box s for the given role. Its offset argument receives
    /// m_centerIndex or -m_centerIndex.
    /// </summary>
    public virtual void changeDesc(GameObject s, int CurRoleIndex, int offset)
    {


    }

    //--排序界面转轮时，交互输入数据--.
    private void Arrange(bool isLeft)
    {
        // The old centre box shrinks back before the list rotates, and the new centre box is
        // enlarged afterwards.
        m_listBtn[m_centerIndex].transform.DOScale(new Vector2(scale, scale), scaleTime).SetEase(scaleEase);

        if (!isLeft)
        {
            // The content moved up by more than half a gap, so the top box moves below the last
            // one and goes to the end of the list. prePosY moves up by a gap so that the next
            // rotation needs another full gap.
            CurBoxIndex--;
            CurRoleIndex--;

            Vector2 tmpPos = new Vector2(0, m_listBtn[m_listBtn.Count - 1].GetComponent<RectTransform>().anchoredPosition.y - gap);
            m_listBtn[0].GetComponent<RectTransform>().anchoredPosition = tmpPos;
            m_listBtn.Add(m_listBtn[0]);
            m_listBtn.RemoveAt(0);

            prePosY += gap;
            changeDesc(m_listBtn[m_listBtn.Count - 1], CurRoleIndex, m_centerIndex);
        }
        else
        {
            // Mirror case: the bottom box moves above the first one and becomes index 0.
            CurBoxIndex++;
            CurRoleIndex++;

            Vector2 tmpPos = new Vector2(0, m_listBtn[0].GetComponent<RectTransform>().anchoredPosition.y + gap);
            m_listBtn[m_listBtn.Count - 1].GetComponent<RectTransform>().anchoredPosition = tmpPos;

            m_listBtn.Insert(0, m_listBtn[m_listBtn.Count - 1]);
            m_listBtn.RemoveAt(m_listBtn.Count - 1);

            prePosY -= gap;
            changeDesc(m_listBtn[0], CurRoleIndex, -m_centerIndex);
        }
        m_listBtn[m_centerIndex].transform.DOScale(new Vector2(scale + 0.3f, scale + 0.3f), scaleTime).SetEase(scaleEase);
    }

    //--判断 传入参数 是否越界--.
    private int GetNewImgIndex(int offset)
    {
        // This wraps only once. With 11 roles, current 10 and offset 3, the result 13 becomes 2.
        int newImgIndex = CurRoleIndex + offset;
        if (newImgIndex < 1)
        {
            newImgIndex += m_totalRoles;
        }
        else if (newImgIndex > m_totalRoles)
        {
            newImgIndex -= m_totalRoles;
        }

        return newImgIndex;
    }

    //--根据当前点击的按钮索引值 自动宣读 移动至 居中位置--.
    void LerpToBtn(float positionY)
    {
        // Each frame closes a share of the remaining distance equal to deltaTime * 12, about 20%
        // at 60 fps. IsStop is set once the pre-step distance is under 5, but easing continues on
        // later frames.
        float newY = Mathf.Lerp(transContent.anchoredPosition.y, positionY, Time.deltaTime * 12);
        Vector2 newPos = new Vector2(transContent.anchoredPosition.x, newY);

        if (!IsStop)
        {
            if (Mathf.Abs(transContent.anchoredPosition.y - positionY) < 5)
            {
                IsStop = true;
            }
        }

        transContent.anchoredPosition = newPos;
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // From() fades the mask in from alpha 0 to its current colour.
        mask.DOFade(0, 0.3f).From();
    }

    public void Hide()
    {
        // When the fade completes, EndHide deactivates the object.
        mask.DOFade(0, 0.3f).OnComplete(EndHide);

        // The list is dropped at once while the fade still runs; Init must run before the next
        // Arrange. The boxes themselves are destroyed once the fade has finished.
        if (m_listBtn != null)
        {
            foreach (GameObject btn in m_listBtn)
            {
                GameObject.Destroy(btn, 0.3f);
            }
        }
        m_listBtn = null;
    }

    private void EndHide()
    {
        gameObject.SetActive(false);
    }

    public void StartDrag()
    {
        Dragging = true;
    }

    public void EndDrag()
    {
        Dragging = false;
    }

    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }

    void Update()
    {
        //--检测当人物图标超出时机后 进行工位调整（只需要判断一个方向上的值即可）--.
        if (Input.GetMouseButtonDown(0))
        {
            // A press is ignored while the wheel is still settling, so a new drag cannot start
            // mid-ease.
            if (!IsStop)
            {
                return;
            }
            Dragging = true;
            prePosY = transContent.anchoredPosition.y;
            IsCal = true;
        }

        if (Input.GetMouseButtonUp(0))//EndDrag会有问题时才用该方法
        { 
            // Release starts settling: LerpToBtn runs again once Dragging is false, until IsStop
            // is set.
            Dragging = false;
            IsStop = false;
        }

        if (IsCal)
        {
            curPosY = transContent.anchoredPosition.y;
            // Crossing half a gap in either direction triggers one rotation per frame.
            if (curPosY - prePosY > gap * 0.5f)
            {
                Arrange(false);
            }
            else if (curPosY - prePosY < -gap * 0.5f)
            {
                Arrange(true);
            }
        }

        if (!Dragging)
        {
            // For example, gap 100 and centre 1 give offsetY -100, so CurBoxIndex 1 targets 0 and
            // CurBoxIndex 2 targets -100. Clearing IsCal stops further rotations until the next
            // press.
            LerpToBtn(CurBoxIndex * -btnDistance - offsetY);

            IsCal = false;
        }
    }

    public override void UnRegisterEvents()
    {
    }

    public override void RegisterEvents()
    {
    }

    public override void HandleEvent(string eventName, object data)
    {
    }
}
