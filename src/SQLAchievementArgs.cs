/// <summary>
/// One achievement's progress, a row of the achievement table: num counts toward it, complete is
/// how many of its steps are claimed; btn_state is the screen's sort key.
/// </summary>
public class SQLAchievementArgs
{
	public int ID;
	public int num;
	public int complete;
	public int btn_state;
}
