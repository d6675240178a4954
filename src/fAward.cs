using System.Collections.Generic;

/// <summary>
/// The awards of one fight: for each award its kind, the ids it may give, the chance and the amount.
/// </summary>
public class fAward
{
	public List<int> kind;
	public List<List<int>> kindId;
	public List<int> rand;
	public List<int[]> num;
	/// <summary> Amounts a level, turned into num by the fight level. </summary>
	public List<float[]> numRate;
}
