/// <summary>
/// A hit in a battle: the fighter (by Activity) that takes it, its blood after it, and whether it was critical.
/// </summary>
public class RemoveHeroArgs
{
	public int Id;
	public int Blood;
	public bool icCrit;
}
