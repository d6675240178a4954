/// <summary>
/// Eight public fields; resId, resCounts and OfficeReachLv are held as strings, unlike the integer
/// fields beside them.
/// </summary>
public class LuckyInfo 
{
	public int id;   
	public int resType;   
	public string resId;   
	public string resCounts;   
	public int resMultiple;   
	public string OfficeReachLv;   
	public int resRandom;   
	public int getNum;  
}
