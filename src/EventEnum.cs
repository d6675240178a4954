/// <summary>
/// Event names of the academy, help and shop screens.
/// </summary>
public static class EventEnum
{
	public const string EB_Articlekey = "EB_Articlekey";
	public const string EB_Colleget = "EB_Colleget";
	/// <summary>
	/// The _hide and _return keys are separate strings from EB_Colleget and from each other.
	/// </summary>
	public const string EB_Colleget_hide = "EB_Colleget_hide";
	public const string EB_Colleget_return = "EB_Colleget_return";
	public const string EB_DiamondResearch = "EB_DiamondResearch";
	public const string EB_GoldResearch = "EB_GoldResearch";
	public const string EB_Research = "EB_Research";
	public const string EB_Research_return = "EB_Research_return";
	/// <summary>
	/// EB_Tips has the same value in EventKey and EventString, so all three constants reach the
	/// same listeners.
	/// </summary>
	public const string EB_Tips = "EB_Tips";
	/// <summary>
	/// E_CloseLeader, E_Help, E_OpenLeader, E_UIGoldPointing and E_UIShopVip have identical values
	/// in EventString.
	/// </summary>
	public const string E_CloseLeader = "E_CloseLeader";
	public const string E_CollegeGo = "E_CollegeGo";
	public const string E_CollegeSear = "E_CollegeSear";
	public const string E_Help = "E_Help";
	public const string E_OpenLeader = "E_OpenLeader";
	public const string E_UIGoldPointing = "E_UIGoldPointing";
	public const string E_UIShopVip = "E_UIShopVip";
	public const string S_UpdateRes = "S_UpdateRes";
}
