/// <summary>
/// One online reward row: the reward and the seconds online it waits for.
/// </summary>
public class OnlineRewardInfo
{
	public int id;
	public string resType;
	public int time;
}
