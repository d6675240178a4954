/// <summary>
/// One altar shop row from the AltarBazaarInfo table.
/// </summary>
public class AltarBazaarInfo
{
	public int ID;
	public int resCount;
	public int resId;
	public int price;
}
