/// <summary>
/// One hero challenge row: the enemy hero group and its level.
/// </summary>
public class ChallengeHeroInfo
{
	public int ID;
	public string HeroGroup;
	public int HeroLv;
}
