/// <summary>
/// HelpInfo rows that screens open by name.
/// </summary>
public enum EnumHelpType
{
	商城 = 15,
	礼包 = 16
}
