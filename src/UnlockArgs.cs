/// <summary>
/// Data holder for an unlock entry: id, random and unlock flags, fill value and text.
/// </summary>
public class UnlockArgs
{
    public bool isRandom;
    public int id;
    public bool isUnlock;
    public float fill;
    public string text;
}
