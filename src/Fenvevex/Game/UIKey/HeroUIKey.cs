/*
 * Holds the prefab path of the hero backpack panel.
 */
namespace Fenvevex.Game.UIKey
{
    public class HeroUIKey
    {
        /// <summary>
		/// 英雄背包
		/// </summary>
		public const string UI_HERO_BACKPACK = "UI/HeroBackPack";

    }
}
