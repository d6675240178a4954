/// <summary>
/// Plain record of five public fields, with integers id and HeroLv and three strings, and no
/// methods.
/// </summary>
public class DreamlandtowerInfo 
{
	public int id;   
	public string HeroGroup;   
	public int HeroLv;   
	public string RewardType;   
	public string RewardNnm;  
}
