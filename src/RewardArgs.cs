using UnityEngine.UI;

/// <summary>
/// An achievement reward to claim: its id and the row's reward image.
/// </summary>
public class RewardArgs
{
	public int ID;
	public Image img_achievement;
}
