/*
 * Compares saved resource amounts from Saver against a cost table and, in the first method, also
 * deducts the cost when every entry is covered.
 */
using System.Collections.Generic;
using UnityEngine;
public class GameModel : Model
{
    public override string Name
    {
        get { return "M_GameModel"; }
    }

    /// <summary>
    /// Counts the cost entries Saver can cover, and only if all are covered does it write each
    /// reduced amount back and record it. A partial shortfall changes nothing and returns an empty
    /// dictionary. Example: holding 10 against a cost of 4 stores and returns 6.
    /// </summary>
    public Dictionary<string, int > HaveEnoughResourece(ReduceResourceArgs e)
    {
        Dictionary<string, int > ha = new Dictionary<string, int>();
        int get = 0;
        foreach (var n in e.resNum.Keys)
        {
            if (Saver.GetRes(n) >= e.resNum[n])
            {
                get += 1;
            }
        }
        if (get == e.resNum.Count)
        {
            foreach (var m in e.resNum.Keys)
            {
                int ni = Saver.GetRes(m) - e.resNum[m];
                Saver.SetRes(m, ni);
                ha.Add(m,ni);
            }
        }
        return ha;
    }

    public bool HaveEnoughResourece2(ReduceResourceArgs e)
    {
        int get = 0;
        foreach (var n in e.resNum.Keys)
        {
            if (Saver.GetRes(n) >= e.resNum[n])
            {
                get += 1;
            }
        }
        if (get == e.resNum.Count)
        {
            return true;
        }
        else {
            return false;
        }
    }
    // 初始化
    public void Init()
    {
    }
}
