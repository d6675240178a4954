/// <summary>
/// Resource and timer keys of the lucky roll.
/// </summary>
public static class MyKeyString
{
	public const string E_FixedUpdateLucky = "E_FixedUpdateLucky";
	public const string E_UpdatLucky = "E_UpdatLucky";
	public const string S_Diamond = "S_Diamond";
	public const string S_Wishing = "S_Wishing";
}
