/// <summary>
/// Six public fields, an id, a describe string and four more integers, with no methods.
/// </summary>
public class MissionInfo 
{
	public int id;   
	public string describe;   
	public int num;   
	public int resType;   
	public int resCount;   
	public int unlock;  
}
