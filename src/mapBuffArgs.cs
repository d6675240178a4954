/// <summary>
/// One map buff from the mapBuffInfo table: its kind, amounts (a '%' amount as a fraction), text and chance.
/// </summary>
public class mapBuffArgs
{
	public int buffKind;
	public float[] buffNum;
	public string buffDes;
	public int percent;
}
