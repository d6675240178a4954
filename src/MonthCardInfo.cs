/// <summary>
/// Ten public fields; rmb, diamNum, vipExp and both presents are integers, beside string name,
/// type, info and picture.
/// </summary>
public class MonthCardInfo 
{
	public int id;   
	public string name;   
	public int rmb;   
	public string type;   
	public int diamNum;   
	public int vipExp;   
	public int FirstPresent;   
	public int DailyPresent;   
	public string info;   
	public string picture;  
}
