/// <summary>
/// Event names of the map, blacksmith and guide; the map's object event names (E_food, life...).
/// </summary>
public static class EventKey
{
	public const string EB_BackByBring = "EB_BackByBring";
	public const string EB_Blacksmith = "EB_Blacksmith";
	public const string EB_Blacksmith_Synthetic = "EB_Blacksmith_Synthetic";
	public const string EB_Blacksmith_add = "EB_Blacksmith_add";
	public const string EB_Blacksmith_subtract = "EB_Blacksmith_subtract";
	public const string EB_Doubtful = "EB_Doubtful";
	public const string EB_MapBazaarRefresh = "EB_MapBazaarRefresh";
	/// <summary>
	/// EB_MapPlayerMove, EB_NEWTips, EB_ResAndMoneyUpd, E_NextGuide, E_OpenLeader and
	/// E_ReduceResource have the same values in EventString, so a constant from either class
	/// reaches the same listeners.
	/// </summary>
	public const string EB_MapPlayerMove = "EB_MapPlayerMove";
	public const string EB_MapTips = "EB_MapTips";
	public const string EB_NEWTips = "EB_NEWTips";
	public const string EB_OpenTiejiangpu = "EB_OpenTiejiangpu";
	/// <summary>
	/// EB_Plot differs from E_plot in both prefix and case, so the two are separate keys.
	/// </summary>
	public const string EB_Plot = "EB_Plot";
	public const string EB_ResAndMoneyUpd = "EB_ResAndMoneyUpd";
	/// <summary>
	/// The same value as EB_Tips in EventEnum and EventString.
	/// </summary>
	public const string EB_Tips = "EB_Tips";
	public const string E_BeginnerGuide = "E_BeginnerGuide";
	public const string E_BlackSmithSyn = "E_BlackSmithSyn";
	public const string E_BuildingBack = "E_BuildingBack";
	public const string E_CDComplete = "E_CDComplete";
	public const string E_CloseGoldPointAnima = "E_CloseGoldPointAnima";
	public const string E_GameLine = "E_GameLine";
	public const string E_GameLineClear = "E_GameLineClear";
	public const string E_NextGuide = "E_NextGuide";
	public const string E_OpenLeader = "E_OpenLeader";
	public const string E_ReduceResource = "E_ReduceResource";
	public const string E_Refresh = "E_Refresh";
	public const string E_UISeerTemple = "E_UISeerTemple";
	/// <summary>
	/// E_abattoirBack and E_plotBack are distinct from E_abattoir and E_plot, so a listener on one
	/// never hears the other.
	/// </summary>
	public const string E_abattoir = "E_abattoir";
	public const string E_abattoirBack = "E_abattoirBack";
	public const string E_box = "E_box";
	public const string E_equip = "E_equip";
	/// <summary>
	/// Each resource key has a matching key ending in build (food, gold, iron, mine1, mine2); the
	/// two strings differ, so the pairs are separate events.
	/// </summary>
	public const string E_food = "E_food";
	public const string E_foodbuild = "E_foodbuild";
	public const string E_gem = "E_gem";
	public const string E_gold = "E_gold";
	public const string E_goldbuild = "E_goldbuild";
	public const string E_iron = "E_iron";
	public const string E_ironbuild = "E_ironbuild";
	/// <summary>
	/// Program.Scene0 places MapSetting on the AutoTileMap panel prefab because UILoading sends
	/// this key as soon as it is made.
	/// </summary>
	public const string E_mapSetting = "E_mapSetting";
	public const string E_mine1 = "E_mine1";
	public const string E_mine1build = "E_mine1build";
	public const string E_mine2 = "E_mine2";
	public const string E_mine2build = "E_mine2build";
	public const string E_plot = "E_plot";
	public const string E_plotBack = "E_plotBack";
	public const string E_portal = "E_portal";
	public const string E_prophet = "E_prophet";
	public const string E_reSetBoss = "E_reSetBoss";
	public const string E_reduceMonster = "E_reduceMonster";
	public const string E_reduceMp = "E_reduceMp";
	public const string E_reducePlot = "E_reducePlot";
	public const string E_updateLocal = "E_updateLocal";
	public const string TreanSureTextClose = "TreanSureTextClose";
	/// <summary>
	/// These three carry no prefix, and prophet is a different string from E_prophet.
	/// </summary>
	public const string life = "life";
	public const string magic = "magic";
	public const string prophet = "prophet";
}
