/// <summary>
/// Six public fields; wheel is a string here, unlike the integer wheel in GeneralActivitiesInfo.
/// </summary>
public class SignInInfo 
{
	public int id;   
	public string name;   
	public int num;   
	public string wheel;   
	public int type;   
	public int tableID;  
}
