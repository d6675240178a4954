/// <summary>
/// Event names that open views.
/// </summary>
public static class ViewString
{
	public const string V_OpenHand = "V_OpenHand";
}
