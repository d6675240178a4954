/*
 * Shows a buff description panel only while the pointer is held on this object. Pressing activates
 * BuffDescribe and fills txt_Buff with placeholder text chosen by taye. Releasing the pointer or
 * moving it off the object hides the panel again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// buff图标点击展示描述界面
/// </summary>
public class OnButtonPressed : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,IPointerExitHandler {

	//按钮的序号
	public int taye;
	//属性描述的界面
	public GameObject BuffDescribe;
	//描述
	public Text txt_Buff;

	//点击按钮
	public void OnPointerDown(PointerEventData eventData)
	{
		describe();
	}

	//松开按钮
	public void OnPointerUp(PointerEventData eventData)
	{
		closeDescribe ();
	}

	//离开按钮范围
	public void OnPointerExit(PointerEventData eventData)
	{
		closeDescribe ();
	}

	//显示具体描述
	public void describe()
	{
		BuffDescribe.SetActive (true);

		// A taye outside 1 to 12 matches no case, so the panel opens still showing whatever text
		// it last held.
		switch (taye) {
		case 1:
			txt_Buff.text = "buff1的描述";
			break;
		case 2:
			txt_Buff.text = "buff2的描述";
			break;
		case 3:
			txt_Buff.text = "buff3的描述";
			break;
		case 4:
			txt_Buff.text = "buff4的描述";
			break;
		case 5:
			txt_Buff.text = "buff5的描述";
			break;
		case 6:
			txt_Buff.text = "buff6的描述";
			break;
		case 7:
			txt_Buff.text = "buff7的描述";
			break;
		case 8:
			txt_Buff.text = "buff8的描述";
			break;
		case 9:
			txt_Buff.text = "buff9的描述";
			break;
		case 10:
			txt_Buff.text = "buff10的描述";
			break;
		case 11:
			txt_Buff.text = "buff11的描述";
			break;
		case 12:
			txt_Buff.text = "buff12的描述";
			break;
		}
	}
	//关闭描述界面
	public void closeDescribe()
	{
		BuffDescribe.SetActive (false);
	}



}
