/// <summary>
/// One kind of material in the bag, a row of the clutter table.
/// </summary>
public class SQLBackPack_clutterArgs
{
	public int ID;
	public int num;
	public int MapNum;
	public int MapDNum;
}
