using System.Collections.Generic;

/// <summary>
/// A resource pickup of a map: its picture name and amount, its animation (from resMapAnimInfo),
/// its exploration points and its awards.
/// </summary>
public class mapResourcesArgs
{
	public string name;
	public int resourcesNum;
	public string AnimalName;
	public string eventName;
	public string prefabName;
	public int point;
	public List<List<fAward>> fightAward;
}
