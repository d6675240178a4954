/// <summary>
/// Holds integers id, wide and high, plus the map itself as a string.
/// </summary>
public class MapInfo 
{
	public int id;   
	public int wide;   
	public int high;   
	public string map;  
}
