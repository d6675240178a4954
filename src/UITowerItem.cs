/*
 * Holds inspector-assigned UI references for one tower row and has no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITowerItem : MonoBehaviour {

	public Sprite Icon;//头像
	public Text TitleName;//名称
	public Text TitleLevel;//等级
	public Text Output;//产出
	public Text Time; //时间
	public Button BtnAdd;
	public Text Num;
	public Button BtnSub;

}
