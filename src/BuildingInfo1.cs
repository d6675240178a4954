/// <summary>
/// One building level row from the BuildingInfo1 table: its upgrade cost and unlock level.
/// </summary>
public class BuildingInfo1
{
	public int id;
	public string num;
	public int type;
	public int lv;
	public int golds;
	public int stone;
	public int iron;
	public int food;
	public int exp;
	public int unlock;
	public string currentLvIntro;
}
