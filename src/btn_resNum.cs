using UnityEngine;

/// <summary>
/// One price button of a window: the resource's icon, the price text and the resource key it spends.
/// </summary>
public class btn_resNum
{
	public Sprite img_gold;
	public string Text_priceNum;
	public string teyp;
}
