/// <summary>
/// Five public fields, three integers plus the floats getWar1 and getWar2, with no behavior.
/// </summary>
public class HeroDestroyInfo 
{
	public int war1;   
	public int war2;   
	public int ghost;   
	public float getWar1;   
	public float getWar2;  
}
