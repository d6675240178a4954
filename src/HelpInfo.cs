/// <summary>
/// Holds an integer id with name and info strings, and has no methods.
/// </summary>
public class HelpInfo 
{
	public int id;   
	public string name;   
	public string info;  
}
