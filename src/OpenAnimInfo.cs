/// <summary>
/// One page of the opening animation text.
/// </summary>
public class OpenAnimInfo
{
	public int id;
	public string info1;
	public string info2;
	public string info3;
}
