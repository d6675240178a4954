/*
 * Shows a long list by creating pooled items only for the rows in view. Setting Data sizes content
 * for all rows. Refresh then turns the scroll offset into a visible index range and shifts the
 * grid down with top padding, and LoadItem adds and removes items at both ends to match that
 * range. Items come from BaseGame<LoadPrefabs>.Instance and receive their entity through
 * BaseItem.Entity.
 */
using Fenvevex.Game.Entity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fenvevex.Game.UI
{
    /// <summary>
    /// 滚动列表(只加载可见项)
    /// </summary>
    public class UIScrollView : MonoBehaviour
    {
        [HideInInspector]
        public RectTransform rectTransform;
        public RectTransform content;
        public GridLayoutGroup layout;
        public RectOffset pading;
        public Vector2 CellSize;
        public Vector2 Spacing;
        public string PrefabsPath;
        [HideInInspector]
        public float contentH;
        private List<BaseEntity> data;
        private int oldStartIndex;
        private int oldEndIndex;
        /// <summary>
        /// Grid column count, copied into layout in Awake. The Data setter, Refresh and the padding
        /// math all depend on it.
        /// </summary>
        public int ColumnNum = 1;
        private List<BaseEntity> showEntitys = new List<BaseEntity>();
        private List<BaseItem> showItems = new List<BaseItem>();

        public List<BaseEntity> Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
                ClearContent();
                oldStartIndex = 0;
                oldEndIndex = 0;
                content.offsetMax = Vector2.zero;
                // Dividing by 1f forces float division so that a partial row rounds up. Example:
                // 10 items, 2 columns, CellSize.y 100, Spacing.y 10 and padding of 20 top and 20
                // bottom give 40 + 5 rows * 110 - 10 = 580.
                contentH = pading.bottom + pading.top;
                contentH += Mathf.CeilToInt(data.Count / 1f / ColumnNum) * (CellSize.y + Spacing.y) - Spacing.y;
                content.sizeDelta = new Vector2(0f, contentH);
                // Refresh reads rectTransform, which Start assigns, so Data must be set after
                // Start has run.
                Refresh(Vector2.zero);
            }
        }

        void Awake()
        {
            layout.spacing = Spacing;
            layout.cellSize = CellSize;
            layout.padding = pading;
            layout.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            layout.constraintCount = ColumnNum;
        }

        void Start()
        {
            rectTransform = GetComponent<RectTransform>();
        }

        public void ClearContent()
        {
            showEntitys.Clear();
            showItems.Clear();
            while (content.childCount > 0)
            {
                // DestoryGameObject reparents the child out of content, which lowers childCount
                // and moves the loop forward.
                BaseGame<LoadPrefabs>.Instance.DestoryGameObject(content.GetChild(0).gameObject);
            }
        }

        public void ScrollEvent(Vector2 vector)
        {
            // The argument is replaced by zero, so the y < 0 guard in Refresh never skips a scroll
            // event.
            Refresh(Vector2.zero);
        }

        public void Refresh(Vector2 vector)
        {
            if (vector.y < 0f)
            {
                return;
            }
            float rowH = CellSize.y + Spacing.y;
            // content.offsetMax.y is taken as the scrolled distance. Example: offset 250, rowH
            // 110, view height 400 and 2 columns give start floor(2.27)*2 = 4 and end ceil(5.9)*2
            // = 12, so entities 4 to 11 are shown.
            int startIndex = Mathf.FloorToInt((content.offsetMax.y > 0f ? content.offsetMax.y : 0f) / rowH) * ColumnNum;
            int endIndex = Mathf.CeilToInt((content.offsetMax.y + rectTransform.rect.height) / rowH) * ColumnNum;
            // An unchanged range does no further work on this scroll event.
            if (startIndex == oldStartIndex && endIndex == oldEndIndex)
            {
                return;
            }
            oldStartIndex = startIndex;
            oldEndIndex = endIndex;
            showEntitys.Clear();
            for (int i = startIndex; i < endIndex; i++)
            {
                if (i < Data.Count)
                {
                    showEntitys.Add(Data[i]);
                }
                else
                {
                    break;
                }
            }
            // Top padding pushes the first shown item below the hidden rows. Row 2 gives 2*110 -
            // 10 = 210 plus the top padding, while rows 0 and 1 skip the spacing subtraction.
            int row = startIndex / ColumnNum;
            float top = row * rowH + (row > 1 ? -Spacing.y : 0f);
            int padTop = (int)(top + pading.top);
            layout.padding = new RectOffset(pading.left, pading.right, padTop > 0 ? padTop : 0, pading.bottom);
            LoadItem();
        }

        public void UpdData(BaseEntity entity)
        {
        }

        /// <summary>
        /// Compares the Index of the first and last shown items with the new range. Index must
        /// follow Data order with consecutive values for the removal counts to line up. Both values
        /// stay 0 when nothing is shown, and the branches below test them against 0.
        /// </summary>
        public void LoadItem()
        {
            int oldFirst = 0;
            int oldLast = 0;
            if (showItems.Count > 0)
            {
                oldFirst = showItems[0].Entity.Index;
                oldLast = showItems[showItems.Count - 1].Entity.Index;
            }
            int newFirst = 0;
            int newLast = 0;
            if (showEntitys.Count > 0)
            {
                newFirst = showEntitys[0].Index;
                newLast = showEntitys[showEntitys.Count - 1].Index;
            }
            // Scrolled down: drop newFirst - oldFirst items from the front. For example, moving
            // from 4..11 to 6..13 drops two.
            if (oldFirst > 0 && oldFirst < newFirst)
            {
                for (int i = 0; i < newFirst - oldFirst && showItems.Count > 0; i++)
                {
                    BaseItem item = showItems[0];
                    showItems.RemoveAt(0);
                    BaseGame<LoadPrefabs>.Instance.DestoryGameObject(item.gameObject);
                }
            }
            // Scrolled up: drop oldLast - newLast items from the end.
            if (oldLast > 0 && oldLast > newLast)
            {
                for (int i = 0; i < oldLast - newLast && showItems.Count > 0; i++)
                {
                    BaseItem item = showItems[showItems.Count - 1];
                    showItems.Remove(item);
                    BaseGame<LoadPrefabs>.Instance.DestoryGameObject(item.gameObject);
                }
            }
            int insertIndex = 0;
            int itemCount = showItems.Count;
            foreach (BaseEntity entity in showEntitys)
            {
                // After scrolling up, entities before the old first are inserted at the front in
                // order, with insertIndex keeping the list and the sibling order aligned.
                if ((oldLast > 0 && oldLast > newLast) || (newLast == oldLast && oldFirst > newFirst))
                {
                    if (entity.Index < oldFirst)
                    {
                        GameObject obj = BaseGame<LoadPrefabs>.Instance.LoadGameObject(PrefabsPath);
                        obj.transform.SetParent(content);
                        obj.transform.localScale = Vector3.one;
                        BaseItem item = obj.GetComponent<BaseItem>();
                        item.Entity = entity;
                        obj.transform.SetSiblingIndex(insertIndex);
                        showItems.Insert(insertIndex, item);
                        insertIndex++;
                    }
                }
                else if ((oldFirst > 0 && oldFirst < newFirst) || (oldFirst == newFirst && newLast > oldLast))
                {
                    // After scrolling down, entities after the old last are appended, such as 12
                    // and 13 in the example above.
                    if (entity.Index > oldLast)
                    {
                        GameObject obj = BaseGame<LoadPrefabs>.Instance.LoadGameObject(PrefabsPath);
                        obj.transform.SetParent(content);
                        obj.transform.localScale = Vector3.one;
                        BaseItem item = obj.GetComponent<BaseItem>();
                        item.Entity = entity;
                        showItems.Add(item);
                    }
                }
                else if (itemCount == 0)
                {
                    // When no items were shown before this call, as after Data clears the content,
                    // every visible entity gets a new item.
                    GameObject obj = BaseGame<LoadPrefabs>.Instance.LoadGameObject(PrefabsPath);
                    obj.transform.SetParent(content);
                    obj.transform.localScale = Vector3.one;
                    BaseItem item = obj.GetComponent<BaseItem>();
                    item.Entity = entity;
                    showItems.Add(item);
                }
            }
        }
    }
}
