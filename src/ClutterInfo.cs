/// <summary>
/// One clutter (sundry item) row from the ClutterInfo table.
/// </summary>
public class ClutterInfo
{
	public int id;
	public string name;
	public string introduce;
	public int type;
	public int sell;
	public string picture;
}
