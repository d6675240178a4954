/// <summary>
/// One brave challenge row: the enemy hero group and its level.
/// </summary>
public class ChallengeBraveInfo
{
	public int ID;
	public string HeroGroup;
	public int HeroLv;
}
