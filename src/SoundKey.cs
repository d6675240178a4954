/// <summary>
/// Sound effect and music names that Sound plays.
/// </summary>
public static class SoundKey
{
	/// <summary>
	/// Each value equals its constant's name; the value is the name handed to Sound, so editing one
	/// changes what plays while callers still compile.
	/// </summary>
	public const string am_anyingchaoxue = "am_anyingchaoxue";
	public const string am_gankuxiaojing = "am_gankuxiaojing";
	public const string am_guchengyiji = "am_guchengyiji";
	public const string am_huangwupingyuan = "am_huangwupingyuan";
	public const string am_maigushamo = "am_maigushamo";
	public const string am_shenyuanliexi = "am_shenyuanliexi";
	public const string am_wujinmigong = "am_wujinmigong";
	public const string am_xibuhuangmo = "am_xibuhuangmo";
	public const string am_youyingzhidi = "am_youyingzhidi";
	public const string am_zhigaobilei = "am_zhigaobilei";
	/// <summary>
	/// Music keys, as the bg_music prefix groups them.
	/// </summary>
	public const string bg_music_battle = "bg_music_battle";
	public const string bg_music_battle2 = "bg_music_battle2";
	public const string bg_music_city = "bg_music_city";
	/// <summary>
	/// Unprefixed keys for forging, hero advance, level-up and the no-move cue.
	/// </summary>
	public const string equip_forge = "equip_forge";
	public const string hero_advance = "hero_advance";
	public const string hero_levelup = "hero_levelup";
	public const string hero_no_move = "hero_no_move";
	/// <summary>
	/// The sfx_ keys cover battle results, buttons, rewards, purchases and footsteps.
	/// </summary>
	public const string sfx_Alchemy = "sfx_Alchemy";
	public const string sfx_Charge = "sfx_Charge";
	public const string sfx_battle_lose = "sfx_battle_lose";
	public const string sfx_battle_win = "sfx_battle_win";
	public const string sfx_button_close = "sfx_button_close";
	public const string sfx_button_down = "sfx_button_down";
	public const string sfx_buy_coin = "sfx_buy_coin";
	public const string sfx_diamond_reset = "sfx_diamond_reset";
	public const string sfx_getAward = "sfx_getAward";
	public const string sfx_item_collect = "sfx_item_collect";
	public const string sfx_role_footstep = "sfx_role_footstep";
	/// <summary>
	/// One town_entry_ key per town building, named after it.
	/// </summary>
	public const string town_entry_Institute = "town_entry_Institute";
	public const string town_entry_altar = "town_entry_altar";
	public const string town_entry_castle = "town_entry_castle";
	public const string town_entry_market = "town_entry_market";
	public const string town_entry_smith = "town_entry_smith";
	public const string town_entry_tavern = "town_entry_tavern";
	public const string town_entry_territory = "town_entry_territory";
	public const string town_entry_treasure = "town_entry_treasure";
	public const string town_entry_trial = "town_entry_trial";
	public const string town_entry_wish = "town_entry_wish";
	/// <summary>
	/// Two keys for the wheel spin, one per spin kind.
	/// </summary>
	public const string wheel_rot_1 = "wheel_rot_1";
	public const string wheel_rot_10_front = "wheel_rot_10_front";
}
