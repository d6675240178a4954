/*
 * Holds string keys for hero data: a static CSV name and a stored player value.
 */
namespace Fenvevex.Game.Key.Data{
	public class HeroDataKey
	{
	    public const string STATIC_HERO_NAME = "AboutHeroInfo";
	    /// <summary>
		/// 背包剩余空间
		/// </summary>
		public const string BUY_SPEACE_NUM = "BuySpeaceNum";

	}
}
