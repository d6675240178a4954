/// <summary>
/// Energy for a fighter's skill bar: the fighter (by Activity) and the energy it has.
/// </summary>
public class SkillBarArgs
{
	public int Id;
	public int Energy;
}
