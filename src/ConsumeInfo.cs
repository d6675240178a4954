/// <summary>
/// One consume row from the ConsumeInfo table: what a purchase costs.
/// </summary>
public class ConsumeInfo
{
	public int id;
	public int count;
	public int price;
	public string otherId;
	public int type;
}
