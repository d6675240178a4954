/// <summary>
/// A change in coins for E_UpdateCoin: addNum is added to the current amount.
/// </summary>
public class ResourceArgs
{
	public int addNum;
}
