/*
 * Plain data record: id, name, workerSceiling and production integer lists, productionTime, two
 * picture strings and resourcesID.
 */
using System.Collections.Generic;

public class TerritoryInfo
{
    public int id;
    public string name;
    public List<int> workerSceiling;
    public int productionTime;
    public List<int> production;
    public string picture;
    public string resourcesPicture;
    public int resourcesID;
}
