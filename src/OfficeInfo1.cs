/// <summary>
/// Six public fields: id, type, unlock and maxlv as integers, and name and picture as strings.
/// </summary>
public class OfficeInfo1 
{
	public int id;   
	public int type;   
	public string name;   
	public int unlock;   
	public int maxlv;   
	public string picture;  
}
