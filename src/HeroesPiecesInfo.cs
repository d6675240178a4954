/// <summary>
/// Eight public fields, integers plus the name, picture and introduce strings, with no methods.
/// </summary>
public class HeroesPiecesInfo 
{
	public int id;   
	public int type;   
	public string name;   
	public int heroID;   
	public string picture;   
	public int star;   
	public string introduce;   
	public int camp;  
}
