/// <summary>
/// Save keys of the map.
/// </summary>
public static class Constant
{
	/// <summary> The heroes on the map and their health (Saver.LoadWitch / SaveWitch). </summary>
	public const string MapAllHero = "mapAllHero";
}
