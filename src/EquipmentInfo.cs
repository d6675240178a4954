/// <summary>
/// Plain data holder of fifteen public fields, twelve integers and three strings, with no methods,
/// so callers set and read each field directly.
/// </summary>
public class EquipmentInfo 
{
	public int id;   
	public int hp;   
	public int attack;   
	public int suitID;   
	public int hp_ID;   
	public int attack_ID;   
	public int star;   
	public int color;   
	public string picture;   
	public string name;   
	public string introduce;   
	public int type;   
	public int SynthesisDemand;   
	public int SynthesisPrice;   
	public int price;  
}
