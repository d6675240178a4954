/// <summary>
/// Holds an integer id, a string name and a float moveSpeed, with no behavior.
/// </summary>
public class PlayerInfo 
{
	public int id;   
	public string name;   
	public float moveSpeed;  
}
