/// <summary>
/// Plain data record: id, name and the pieces2, pieces3 and pieces4 strings.
/// </summary>
public class SuitInfo
{
    public int id;
    public string name;
    public string pieces2;
    public string pieces3;
    public string pieces4;
}
