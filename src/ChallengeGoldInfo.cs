/// <summary>
/// One gold challenge row: the enemy hero group and its level.
/// </summary>
public class ChallengeGoldInfo
{
	public int ID;
	public string HeroGroup;
	public int HeroLv;
}
