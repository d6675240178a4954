/*
 * Shows coin and diamond counts formatted by Saver.scienceNum, and sends MVC events when either
 * one is tapped.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class resBar : MonoBehaviour
{
	[SerializeField]
	private Text coin;
	[SerializeField]
	private Text diamond;
	public void Init(int coins, int diamonds)
	{
		coin.text = Saver.scienceNum(coins);
		diamond.text = Saver.scienceNum(diamonds);
	}

	public void OpenCoin()
	{
		MVC.SendEvent("E_UIGoldPointing");
		// During the beginner guide, the tap also advances the guide step.
		if (PlayerPrefs.GetString("BeginnerGuide") == "true")
		{
			MVC.SendEvent("E_NextGuide");
		}
	}
	public void OpenDiamond()
	{
		MVC.SendEvent("E_UIShopVip");
	}
}
