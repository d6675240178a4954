/// <summary>
/// Event names the views and controllers send and attend.
/// </summary>
public static class EventString
{
	public const string EB_Buy = "EB_Buy";
	public const string EB_LuckyFixedRefresh = "EB_LuckyFixedRefresh";
	public const string EB_LuckyRefresh = "EB_LuckyRefresh";
	public const string EB_MapHero = "EB_MapHero";
	/// <summary>
	/// EB_MapPlayerMove, EB_NEWTips, EB_ResAndMoneyUpd, EB_Tips, E_NextGuide, E_OpenLeader and
	/// E_ReduceResource have the same values in EventKey.
	/// </summary>
	public const string EB_MapPlayerMove = "EB_MapPlayerMove";
	public const string EB_NEWTips = "EB_NEWTips";
	public const string EB_PlayerAutoMove = "EB_PlayerAutoMove";
	public const string EB_ResAndMoneyUpd = "EB_ResAndMoneyUpd";
	public const string EB_Tips = "EB_Tips";
	public const string EB_WishingBuyOk = "EB_WishingBuyOk";
	public const string EVENT_UPdActivityState = "EVENT_UPdActivityState";
	/// <summary>
	/// E_CloseLeader, E_Help, E_UIGoldPointing, E_UIShopVip and EB_Tips match EventEnum by value,
	/// so a sender and a listener using different classes still connect.
	/// </summary>
	public const string E_CloseLeader = "E_CloseLeader";
	public const string E_Help = "E_Help";
	public const string E_NextGuide = "E_NextGuide";
	public const string E_OpenLeader = "E_OpenLeader";
	public const string E_RedTips = "E_RedTips";
	public const string E_ReduceResource = "E_ReduceResource";
	public const string E_RenWuRefresh = "E_RenWuRefresh";
	public const string E_UIGoldPointing = "E_UIGoldPointing";
	public const string E_UILuckyRoll = "E_UILuckyRoll";
	public const string E_UIShopVip = "E_UIShopVip";
	public const string E_UpdateDay = "E_UpdateDay";
}
