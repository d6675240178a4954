using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the item window (showWindows) shows and sells: a null part is hidden. The second column
/// (imageBox2, name2...) compares two items.
/// </summary>
public class showWindowsArgs
{
	public string scene;
	public int id;
	public string kind;
	public string reduceType;
	public int AddresNum;
	public string AddType;
	public string entrance;
	public List<btn_resNum> btn_res;
	public Sprite boxBG;
	public Sprite headBg;
	public string headText;
	public GameObject[] imgeBoxArr;
	public GameObject imageBox;
	public GameObject imageBox2;
	public string name;
	public string name2;
	public string type;
	public string type2;
	public string effect;
	public string effect2;
	public List<desContent[]> des;
	public List<desContent[]> des2;
	public desContent desText1;
	public Sprite resPic;
	public Sprite resPic2;
	public string resTotal;
	public string resTotal2;
	public string InputPanel;
	public string[] btn;
	/// <summary> The action of each button, when it is not the button's label. </summary>
	public string[] btnStr;
	/// <summary> Search progress from 0 to 1, shown in place of the item panels. </summary>
	public string searchNum;
	public string infroL1;
	public string infroR1;
	public string infroL2;
	public string infroR2;
	public string infroL3;
	public string infroR3;
	public string desText2;
}
