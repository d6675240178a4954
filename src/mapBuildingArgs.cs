using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A building of a map: where it stands, its pictures and animation, the time and exploration it
/// gives when taken, the monster groups that guard it and their awards.
/// </summary>
public class mapBuildingArgs
{
	public int id;
	public string name;
	public string showName;
	public string AnimalName;
	public string eventName;
	public string prefabName;
	public int point;
	public int time;
	public int addNum;
	public int addType;
	public int order;
	public Vector2 pos;
	public List<List<int>> monsterMode;
	public List<List<int>> mosterFightId;
	public List<List<int>> monsterLv;
	public List<List<fAward>> fightAward;
}
