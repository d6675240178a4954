/// <summary>
/// Pairs an achievement ID with a count and holds no logic.
/// </summary>
public class AchievementArgs
{
    public int ID; 
    public int num;  
}
