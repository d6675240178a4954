/// <summary>
/// Eight public fields, all integers except the strings resId and mapNum, and no behavior.
/// </summary>
public class MapBazaarInfo 
{
	public int id;   
	public int resType;   
	public string resId;   
	public int resCount;   
	public int coinsType;   
	public int price;   
	public int random;   
	public string mapNum;  
}
