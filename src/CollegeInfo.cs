/// <summary>
/// One academy research row from the CollegeInfo table; StudyTime, price and earnings hold one value a level.
/// </summary>
public class CollegeInfo
{
	public int id;
	public string name;
	public string introduce;
	public int maxLv;
	public int[] StudyTime;
	public int Unlock;
	public int type;
	public string picture;
	public int[] price;
	public int[] earnings;
	public int fateStone;
	public int[] column;
	public int addType;
	public int job;
}
