/// <summary>
/// One academy research, a row of the College table: its level and research state.
/// </summary>
public class SQLCollegeArgs
{
	public int ID;
	public int lv;
	public int research;
}
