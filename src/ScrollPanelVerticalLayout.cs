/*
 * Sizes a child named "Content" to fit the items added to it, so a vertical scroll view covers
 * exactly those items. Awake finds Content and its VerticalLayoutGroup and sets its height to
 * zero. AddItem and RemoveItem then recompute the height from padding, item count, one stored item
 * height and spacing.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using System;

public class ScrollPanelVerticalLayout : MonoBehaviour
{
    private RectTransform contentRectTra;

    private VerticalLayoutGroup group;

    private List<Transform> items = new List<Transform>();

    private float itemHeight;

    void Awake()
    {
        contentRectTra = this.transform.Find("Content").GetComponent<RectTransform>();
        contentRectTra.sizeDelta = new Vector2(contentRectTra.sizeDelta.x, 0f);
        group = contentRectTra.GetComponent<VerticalLayoutGroup>();
    }

    public void AddItem(Transform t)
    {
        // The first item added sets the height used for every item, so later items of other
        // heights are still counted at this height.
        if (itemHeight == 0f)
        {
            itemHeight = t.GetComponent<RectTransform>().rect.height;
        }

        t.SetParent(contentRectTra.transform);

        t.localScale = Vector3.one;

        items.Add(t);

        // For example, padding 10 + 10, three items 100 high and spacing 5 give 20 + 300 + 10 =
        // 330.
        contentRectTra.sizeDelta = new Vector2(contentRectTra.sizeDelta.x, group.padding.top + group.padding.bottom + items.Count * itemHeight + (items.Count - 1) * group.spacing);
    }

    public void RemoveItem(Transform t)
    {
        int index = items.IndexOf(t);

        items.Remove(t);
        Destroy(t.gameObject);

        // Once the list is empty, the (count - 1) spacing term goes negative. Padding 20 with
        // spacing 5 gives a height of 15.
        contentRectTra.sizeDelta = new Vector2(contentRectTra.sizeDelta.x, group.padding.top + group.padding.bottom + items.Count * itemHeight + (items.Count - 1) * group.spacing);
    }
}
