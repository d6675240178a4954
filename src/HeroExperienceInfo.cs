/// <summary>
/// The experience a hero needs at one level; LvDesc keeps the table's level range ("1_10").
/// </summary>
public class HeroExperienceInfo
{
	public int id;
	public int exp;
	public string LvDesc;
	public int Lv;
}
