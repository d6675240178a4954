/// <summary>
/// Eight public fields; color is stored as a string and isShowMap as an integer, with no methods.
/// </summary>
public class ResourcesInfo 
{
	public int id;   
	public string englishName;   
	public string name;   
	public string introduce;   
	public int type;   
	public string picture;   
	public int isShowMap;   
	public string color;  
}
