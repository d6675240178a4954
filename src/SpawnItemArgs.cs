using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a battle spawns: a skill (its id, name, start and end positions, and what the hit leaves:
/// dead ids, blood, energy, crits) or an effect (its name, position and where it is kept).
/// </summary>
public class SpawnItemArgs
{
	public string BlockName;
	public int BlockID;
	public int isTuro;
	public bool isSkill;
	public bool[] isCrit;
	public Vector2[] endPos;
	public Vector2 startPos;
	public int[] isDead;
	public int[] residueBlood;
	public int attractId;
	public Dictionary<int, int> residueEnermyEnergy;
	public Dictionary<string, GameObject> effectObj;
	public List<GameObject> effect;
}
