/*
 * A bag popup View registered as V_UIShowBag. The EB_Bag event toggles it; on opening, a
 * showBagArgs feeds cell data into a looping scroll and a set of text buttons built in code.
 * EB_BagSelect copies a cell's selection flag into the stored list and pushes that list back to
 * the scroll, so Init must run before any selection event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class showBag : View
{
    [SerializeField]
    private RectTransform BoxHead;
    [SerializeField]
    private GameObject boxDes;
    [SerializeField]
    private GameObject btnLyaout;
    [SerializeField]
    private GameObject btnText;
    [SerializeField]
    private ScrollLoopController scroll;
    /// <summary>
    /// The list last passed to Init; selection updates are written into it by id.
    /// </summary>
    private List<cellDataArgs> timeData;
    public override string Name
    {
        get { return "V_UIShowBag"; }
    }


    public void Init(showBagArgs e)
    {
        // Clears the previous list object itself, not just the reference, before taking the new
        // one.
        if (timeData != null)
        {
            timeData.Clear();
        }

        timeData = e.imgeBoxArr;

        scroll.initScroll();
        //删除按钮
        for (int i = 0; i < btnLyaout.transform.childCount; i++)
        {
            Destroy(btnLyaout.transform.GetChild(i).gameObject);
        }
        // Header width follows the description panel's current width.
        BoxHead.sizeDelta = new Vector2(boxDes.GetComponent<RectTransform>().sizeDelta.x, BoxHead.sizeDelta.y);
        if (e.imgeBoxArr != null)
        {
            // The cell prefab comes from initObj only when there is data.
            scroll.cellPrefab = e.initObj.GetComponent<ScrollCell>();
        }

        scroll.initWithData(e.imgeBoxArr, false);
        //初始化按钮
        if (e.btnFont != null)
        {
            btnLyaout.SetActive(true);
            for (int i = 0; i < e.btnFont.Length; i++)
            {
                // Each button is a new bare GameObject given Button and Image components, with a
                // copy of btnText as its label.
                GameObject btn = new GameObject();
                GameObject txt = GameObject.Instantiate(btnText.gameObject);
                txt.transform.position = new Vector3(0, 0, 0);

                btn.AddComponent<Button>();
                btn.AddComponent<Image>();
                btn.GetComponent<Image>().sprite = Resources.Load("Atlas/HeroDetail/yxxq_btn_3_1", typeof(Sprite)) as Sprite;
                txt.GetComponent<Text>().text = e.btnFont[i];
                txt.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                txt.GetComponent<Text>().color = new Color(209, 252, 171);
                txt.GetComponent<Text>().fontSize = 30;

                txt.transform.SetParent(btn.transform);
                txt.transform.localScale = Vector2.one;

                btn.GetComponent<Button>().transition = Selectable.Transition.SpriteSwap;
                SpriteState state = new SpriteState();
                state.highlightedSprite = Resources.Load("Atlas/HeroDetail/yxxq_btn_3_1", typeof(Sprite)) as Sprite;
                state.pressedSprite = Resources.Load("Atlas/HeroDetail/yxxq_btn_3_2", typeof(Sprite)) as Sprite;
                btn.GetComponent<Button>().spriteState = state;
                // Only the two known labels get a listener: the first just hides the bag, and the
                // second sends EB_SureHero and then hides. Any other label makes a button that
                // does nothing.
                switch (e.btnFont[i])
                {
                    case "出售":
                        btn.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            Hide();
                        });
                        break;
                    case "选中":
                        btn.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            sureBtn();
                            Hide();
                        });
                        break;
                }


                btn.transform.SetParent(btnLyaout.transform);
                btn.transform.localScale = Vector2.one;
            }
        }
        else
        {
            btnLyaout.SetActive(false);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击确定按钮
    /// </summary>
    private void sureBtn()
    {
        SendEvent("EB_SureHero");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EB_Bag");
        AttentionEvents.Remove("EB_BagSelect");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("EB_Bag");
        AttentionEvents.Add("EB_BagSelect");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "EB_Bag":
                // The same event both opens and closes the bag; data is cast to showBagArgs only
                // when opening.
                if (gameObject.activeSelf)
                {
                    Game.Instance.Sound.PlayEffect("sfx_button_close");
                    Hide();
                }
                else
                {
                    Game.Instance.Sound.PlayEffect("sfx_button_down");
                    gameObject.SetActive(true);
                    Init((showBagArgs)data);
                }
                break;
            case "EB_BagSelect":
                cellDataArgs e = (cellDataArgs)data;
                // Updates the first entry with a matching id and stops; an unknown id changes
                // nothing.
                for (int i = 0; i < timeData.Count; i++)
                {
                    if (timeData[i].id == e.id)
                    {
                        timeData[i].isSelect = e.isSelect;
                        scroll.getData = timeData;
                        break;
                    }
                }
                break;
        }
    }

    void OnDestroy()
    {
        // Unregistering keeps MVC from sending events to a destroyed view.
        MVC.UnRegisterView(this);
    }
}
