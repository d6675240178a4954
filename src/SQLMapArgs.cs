/// <summary>
/// One map the player has opened, a row of the map table (column name).
/// </summary>
public class SQLMapArgs
{
	public string mapName;
	public int nextAnimaPlay;
}
