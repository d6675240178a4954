/// <summary>
/// Names one backpack entry by table, ID and count, with no logic.
/// </summary>
public class BackpackArgs
{
    public int table;
    public int ID;
    public int num;
}
