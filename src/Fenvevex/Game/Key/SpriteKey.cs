/*
 * Holds resource path prefixes for sprites, which callers complete by appending a number or a
 * name, plus two full star sprite paths.
 */
namespace Fenvevex.Game.Key
{
    public class SpriteKey
    {
        /// <summary>
        /// Callers append the camp number, so camp 2 gives "Atlas/Icon/camp/jiuguan_hero_2".
        /// </summary>
        public const string CAMP_PATH = "Atlas/Icon/camp/jiuguan_hero_";
        public const string COLOR_PATH = "Atals_new/UITiejiangpu/item_q_";
        public const string HERO_ICON_PATH = "Atals_new/Icon/HeroIcon/";
        public const string STAR_SMALL_1_PATH = "Atlas/Pub/star_small_1";
        public const string STAR_SMALL_2_PATH = "Atlas/Pub/star_small_2";
        
    }
}
