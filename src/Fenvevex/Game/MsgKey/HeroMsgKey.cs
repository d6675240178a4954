/*
 * Holds the message keys used by the hero backpack: opening it, asking for hero data and its
 * reply, and item and tab clicks.
 */
namespace Fenvevex.Game.MsgKey
{
    public class HeroMsgKey
    {
        public const string HERO_OPEN_BACKPACK = "HERO_OPEN_BACKPACK";
        public const string LOAD_HERO_DATA_DESC = "LOAD_HERO_DATA_DESC";
        /// <summary>
        /// Reply key; HeroBackPack handles it by filling the list and the count text.
        /// </summary>
        public const string LOAD_HERO_DATA_DESC_RES = "LOAD_HERO_DATA_DESC_RES";
        /*
         * 英雄信息item点击
         */
        public const string HERO_ITEM_CLICK = "HERO_ITEM_CLICK";
        public const string HERO_TAB_CLICK = "";
    }
}
