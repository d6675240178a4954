/// <summary>
/// Holds an integer id and lv plus a string attribute, and has no behavior of its own.
/// </summary>
public class GemInfo 
{
	public int id;   
	public int lv;   
	public string attribute;  
}
