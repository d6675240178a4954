/// <summary>
/// One bazaar goods row from the BazaarInfo table.
/// </summary>
public class BazaarInfo
{
	public int ID;
	public int resType;
	public int resCount;
	public string resId;
	public int resGolds;
	public int resDiams;
	public string needOffLv;
	public int resRandom;
}
