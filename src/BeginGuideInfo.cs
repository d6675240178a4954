/*
 * Plain record for one beginner-guide step, with click and highlight coordinates kept as strings
 * and a float time.
 */
using UnityEngine;

public class BeginGuideInfo
{
    public int id;
    public string title;
    public int type;
    public string dialogue;
    public string cilckCoord;
    public string brightCoord;
    public int handOrientation;
    public string showUI;
    public string skip;
    public int goOn;
    public float time;
}
