/// <summary>
/// Plain record of five public fields, all integers except the string picture.
/// </summary>
public class HeroInfo 
{
	public int id;   
	public int camp;   
	public string picture;   
	public int rareDegree;   
	public int star;  
}
