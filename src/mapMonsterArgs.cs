using System.Collections.Generic;

/// <summary>
/// The wandering monsters of a map: their picture, how many, their exploration points, and per
/// monster its mode, fight, levels and awards.
/// </summary>
public class mapMonsterArgs
{
	public string name;
	public string mapName;
	public int monsterNum;
	public int monsterPoint;
	public List<int> monsterMode;
	public List<int> mosterFightId;
	public List<List<int>> monsterLv;
	public List<List<fAward>> fightAward;
}
