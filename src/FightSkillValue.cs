/*
 * Holds one keyed record made of a string Key, an int Type and Num, two bool flags and a
 * RevenueSide. RevenueSide starts at -1 rather than 0, Key starts null, and no property validates
 * its input.
 */
using UnityEngine;

public class FightSkillValue {
    private string key;
    private int type;
    private bool _Algorithm;//算法处理数
    private bool _Ratio;//算法处理比率
    private int num;
    private int _RevenueSide=-1;//收益方阵营
	public string Key {
		get {
			return key;
		}
		set {
			key = value;
		}
	}

	public int Type {
		get {
			return type;
		}
		set {
			type = value;
		}
	}
    public bool Algorithm
    {
        get { return _Algorithm; }
        set { _Algorithm = value; }
    }
    public bool Ratio
    {
        get { return _Ratio; }
        set { _Ratio = value; }
    }
    public int RevenueSide
    {
        get { return _RevenueSide; }
        set { _RevenueSide = value; }
    }

	public int Num {
		get {
			return num;
		}
		set {
			num = value;
		}
	}
}
