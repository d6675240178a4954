/// <summary>
/// Only two fields, an integer id and a string monster, with no behavior.
/// </summary>
public class MonsterInfo 
{
	public int id;   
	public string monster;  
}
