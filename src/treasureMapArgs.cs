/*
 * Holds the nested lists mosterFightId, fightAward and lvRate, with no behavior.
 */
using System.Collections.Generic;

public class treasureMapArgs {

    public List<List<int>> mosterFightId;
    public List<List<fAward>> fightAward;
    public List<List<float>> lvRate;

}
