using System.Collections.Generic;

/// <summary>
/// A resource spend for E_ReduceResource: the amounts by resource key (a negative amount adds),
/// the event that gets the answer with id, and joinScene sent along with it when set. isTurReduce
/// is true unless a caller only asks whether the amounts are there.
/// </summary>
public class ReduceResourceArgs
{
	public int id;
	public string eventName;
	public Dictionary<string, int> resNum;
	public string joinScene;
	public bool isTurReduce = true;
}
