/// <summary>
/// Resource keys of the save.
/// </summary>
public static class ResKey
{
	public const string S_Coins = "S_Coins";
}
