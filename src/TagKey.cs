/// <summary>
/// Object tags.
/// </summary>
public static class TagKey
{
	public const string UITop = "UITop";
}
