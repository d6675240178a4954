/// <summary>
/// Eight public fields; monsterCom, reward and picture are strings, while Plot and Conditions are
/// integers.
/// </summary>
public class MonsterComInfo 
{
	public int id;   
	public string name;   
	public int type;   
	public string monsterCom;   
	public string reward;   
	public string picture;   
	public int Plot;   
	public int Conditions;  
}
