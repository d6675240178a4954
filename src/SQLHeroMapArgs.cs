/// <summary>
/// One entry of the hero codex, a row of the heroMap table.
/// </summary>
public class SQLHeroMapArgs
{
	public int id;
	public int visible;
}
