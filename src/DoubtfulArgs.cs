using System.Collections.Generic;

/// <summary>
/// A fight to prepare on the hero choice screen: the enemy groups (MonsterComb), their rewards,
/// the level rates, which fight it is (fightIndex) and where it comes from (custom2).
/// </summary>
public class DoubtfulArgs
{
	public List<List<int[]>> MonsterComb;
	public List<List<fAward>> reward;
	public List<float> lvRate;
	public int fightIndex;
	public int custom2;
}
