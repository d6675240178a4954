/*
 * Holds the references that UIChengjiu fills in for one achievement row: the text fields, the
 * reward icon, the claim button and the five star images.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChengjiuItem : MonoBehaviour
{
	public Image icon;

	public Text TitalName;

	public Text Jieshao;

	public Image Zuanshi;

	public Text Num;

	public Text Finish;

	public Button Btn;

	public Image[] Xingxing;
}
