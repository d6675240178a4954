/// <summary>
/// One achievement row: up to five goals, each with its reward.
/// </summary>
public class AchievementInfo
{
	public int id;
	public string name;
	public string introduce;
	public int achievement1;
	public int achievement2;
	public int achievement3;
	public int achievement4;
	public int achievement5;
	public int reward1;
	public int reward2;
	public int reward3;
	public int reward4;
	public int reward5;
	public string Picture;
}
