/// <summary>
/// One trial row from the ChallengeInfo table: the gold, resource and hero challenges of a level.
/// </summary>
public class ChallengeInfo
{
	public int id;
	public int gold1;
	public int gold2;
	public int g_power;
	public int g_unlock;
	public int resources1;
	public int resources2;
	public int b_power;
	public int b_unlock;
	public int hero1;
	public int hero2;
	public int h_power;
	public int h_unlock;
}
