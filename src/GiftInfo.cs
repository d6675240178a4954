/// <summary>
/// Gift record of eight public fields; Num is an int array, and the rest are single integers or
/// strings.
/// </summary>
public class GiftInfo 
{
	public int id;   
	public string name;   
	public string type;   
	public int[] Num;   
	public int pice;   
	public string describe;   
	public int restrict;   
	public string buyDes;  
}
