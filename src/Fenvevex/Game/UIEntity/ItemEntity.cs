/*
 * Extends BaseEntity with the fields that one list item displays. As a BaseEntity it can go into
 * UIScrollView.Data, whose LoadItem orders items by the inherited Index.
 */
using Fenvevex.Game.Entity;

namespace Fenvevex.Game.UIEntity
{
    /// <summary>
    /// 物品项
    /// </summary>
    public class ItemEntity : BaseEntity
    {
        private int color;

        private int camp;

        private int star;

        private string icon;

        /// <summary>
        /// The three bool flags are plain stored values; nothing in this class links them.
        /// </summary>
        private bool isAdd;

        private bool isSelect;

        private bool isDisable;

        private int lv;

        public int Color { get => color; set => color = value; }
        public int Camp { get => camp; set => camp = value; }
        public int Star { get => star; set => star = value; }
        public string Icon { get => icon; set => icon = value; }
        public bool IsAdd { get => isAdd; set => isAdd = value; }
        public bool IsSelect { get => isSelect; set => isSelect = value; }
        public bool IsDisable { get => isDisable; set => isDisable = value; }
        public int Lv { get => lv; set => lv = value; }
    }
}
