/// <summary>
/// Plain data record of id plus describe, award, point and map strings.
/// </summary>
public class TaskLineInfo
{
    public int id;
    public string describe;
    public string award;
    public string point;
    public string map;
}
