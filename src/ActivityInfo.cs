/// <summary>
/// One activity row from the ActivityInfo table; each reward is an id and an amount.
/// </summary>
public class ActivityInfo
{
	public int id;
	public string name;
	public int day;
	public int type;
	public int requirement;
	public int requirement1;
	public string desc;
	public int[] reward_1;
	public int[] reward_2;
	public int[] reward_3;
	public int[] reward_4;
}
