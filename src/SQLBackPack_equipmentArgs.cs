/// <summary>
/// One kind of equipment in the bag, a row of the equipment table: num held, MapNum and MapDNum
/// picked up on the map and not yet brought home.
/// </summary>
public class SQLBackPack_equipmentArgs
{
	public int ID;
	public int num;
	public int MapNum;
	public int MapDNum;
}
