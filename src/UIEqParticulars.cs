/*
 * Shows one equipment item's details and lets the player sell some of it. Init fills the item
 * display and calls ShowSecondPanal, which sets the labels, the suit bonus text and the button
 * listeners. The add and subtract buttons move a sell count that is kept in a static field.
 * Selling writes the reduced count to the equipment table, sends a coin resource event and closes
 * through the close delegate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIEqParticulars : MonoBehaviour
{
	public Transform CenterTra;

	public Transform CenterPri;

	private string type;

	public Text ColothNum;

	public Text EqName;

	public Text TypeName;

	public Text Life;

	public Sprite CoinSprit;

	public Text CoinNum;

	public Text Num;

	/// <summary>
	/// Static, so every instance of this panel shares the same sell count.
	/// </summary>
	private static int SellNum;

	public Button Btn_Sub;

	public Button Btn_Add;

	public Button Btn_Sell;

	public UIComItem item;

	public Delegate.FuncClose close;

	public Delegate.FuncClose Refresh;

	public Delegate.FuncClose Clean;

	private EquipmentInfo equInfo;

	public void Init(int id, int i = 0, int j = 0, int type = 0, int num = 0)
	{
		// With j equal to 1 the panel shows details only: the centre sections and the sell button
		// are hidden.
		if (j == 1)
		{
			CenterTra.gameObject.SetActive(false);
			CenterPri.gameObject.SetActive(false);
			Btn_Sell.gameObject.SetActive(false);
		}
		EquipmentInfo equipmentInfo = Singleton<Game>.Instance.StaticData.EquipmentInfo[id];
		UIComItemArgs uIComItemArgs = new UIComItemArgs();
		if (i == 0)
		{
			uIComItemArgs.icon = (Sprite)Resources.Load("Atlas/" + equipmentInfo.picture, typeof(Sprite));
			uIComItemArgs.star = equipmentInfo.star;
			uIComItemArgs.color = equipmentInfo.color;
			// A non-zero type means the caller supplies the displayed count in num instead of the
			// stored equipment count.
			if (type != 0)
			{
				uIComItemArgs.btnNum = Saver.scienceNum(num);
			}
			else
			{
				uIComItemArgs.btnNum = Saver.scienceNum(Singleton<Game>.Instance.Create.SQLequipment[id].num);
			}
			item.Init(uIComItemArgs);
			// i is 0 on this path, so ShowSecondPanal always takes its sell-setup branch from
			// here.
			ShowSecondPanal(id, i);
		}
	}

	public void ShowSecondPanal(int id, int num = 0)
	{
		equInfo = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID];
		// Type 1, 2 and 3 each map to a label, and every other type value gets the fourth label.
		type = ((equInfo.type == 1) ? "武器" : ((equInfo.type == 2) ? "衣服" : ((equInfo.type != 3) ? "戒指" : "鞋子")));
		TypeName.text = type;
		EqName.text = equInfo.name;
		if (equInfo.hp != 0)
		{
			Life.text = "生命+" + equInfo.hp;
		}
		if (equInfo.attack != 0)
		{
			// When an item has both hp and attack, the attack line replaces the hp line in Life.
			Life.text = "攻击+" + equInfo.attack;
		}
		if (num == 0)
		{
			CoinSprit = (Sprite)Resources.Load("Atlas/Icon/Resources/icon_gold", typeof(Sprite));
			// The sell count starts at the full owned count, so the coin total first shows the
			// price of selling everything.
			SellNum = Singleton<Game>.Instance.Create.SQLequipment[id].num;
			Num.text = SellNum.ToString();
			CoinNum.text = Saver.scienceNum(SellNum * equInfo.price);
			Btn_Add.GetComponent<Button>().onClick.AddListener(delegate
			{
				OnClick_Add(id);
			});
			Btn_Sub.GetComponent<Button>().onClick.AddListener(delegate
			{
				OnClick_Sub(id);
			});
			int suitID = equInfo.suitID;
			if (suitID != 0)
			{
				for (int i = 1; i <= 4; i++)
				{
					if (i == 1)
					{
						ColothNum.text = $"{Singleton<Game>.Instance.StaticData.SuitInfo[suitID].name}(1/4)\n";
						continue;
					}
					string pieces = ((i == 2) ? Singleton<Game>.Instance.StaticData.SuitInfo[suitID].pieces2 : ((i != 3) ? Singleton<Game>.Instance.StaticData.SuitInfo[suitID].pieces4 : Singleton<Game>.Instance.StaticData.SuitInfo[suitID].pieces3));
					string text = string.Empty;
					// The numbers inside the suit's pieces string are pulled out in order. The
					// 2-piece line uses the first number, and the 3- and 4-piece lines use the
					// first two.
					System.Text.RegularExpressions.MatchCollection matchCollection = System.Text.RegularExpressions.Regex.Matches(pieces, "[0-9]+");
					System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
					foreach (System.Text.RegularExpressions.Match item in matchCollection)
					{
						list.Add(Convert.ToInt32(item.Value));
					}
					switch (i)
					{
					case 2:
						if (Convert.ToInt32(list[0]) > 0)
						{
							text = text + "+" + list[0] + "%生命\n";
						}
						break;
					case 3:
						// The 3-piece line is shown only when its second number is positive, while
						// the 4-piece line checks the first.
						if (Convert.ToInt32(list[1]) > 0)
						{
							text = text + "+" + list[0] + "%生命；+" + list[1] + "%攻击\n";
						}
						break;
					case 4:
						if (Convert.ToInt32(list[0]) > 0)
						{
							text = text + "+" + list[0] + "%生命；+" + list[1] + "%攻击\n";
						}
						break;
					}
					ColothNum.text += $"{i}件：{text}";
				}
			}
		}
		Btn_Sell.onClick.AddListener(delegate
		{
			OnClick(id);
		});
	}

	public void OnClick_Add(int id)
	{
		// The owned count caps the sell count, which is checked against the number currently shown
		// in Num.
		if (int.Parse(Num.text) < Singleton<Game>.Instance.Create.SQLequipment[id].num)
		{
			Text text = Num;
			int sellNum = ++SellNum;
			text.text = sellNum.ToString();
			CoinNum.text = Convert.ToString(SellNum * Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID].price);
		}
	}

	public void OnClick_Sub(int id)
	{
		SellNum--;
		// The sell count never drops below 1: going down from 1 gives 0, which is set back to 1.
		if (SellNum <= 1)
		{
			SellNum = 1;
		}
		Num.text = SellNum.ToString();
		CoinNum.text = Convert.ToString(SellNum * Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID].price);
	}

	public void OnClick(int id)
	{
		if (Singleton<Game>.Instance.Create.SQLequipment[id].num > 0)
		{
			// The new stored count is the owned count minus the sell count: owning 5 and selling 2
			// writes 3.
			Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[1] { "num" }, new string[1] { string.Empty + (Singleton<Game>.Instance.Create.SQLequipment[id].num - SellNum) }, "ID", "=", string.Empty + Singleton<Game>.Instance.Create.SQLequipment[id].ID);
			ReduceResourceArgs reduceResourceArgs = new ReduceResourceArgs
			{
				id = -1,
				eventName = string.Empty,
				resNum = new System.Collections.Generic.Dictionary<string, int>()
			};
			reduceResourceArgs.resNum.Add("S_Coins", -1 * SellNum * Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID].price);
			MVC.SendEvent("E_ReduceResource", reduceResourceArgs);
			MVC.SendEvent("EB_BackPack_type", 1);
			Singleton<Game>.Instance.Sound.PlayEffect("sfx_buy_coin");
			ToastArgs toastArgs = new ToastArgs();
			toastArgs.text = "出售成功";
			toastArgs.args = new System.Collections.Generic.List<UIComItemArgs>();
			MVC.SendEvent("EB_NEWTips", toastArgs);
		}
		else
		{
			ToastArgs toastArgs2 = new ToastArgs();
			toastArgs2.text = "出售数量不能为0";
			MVC.SendEvent("EB_NEWTips", toastArgs2);
		}
		// Both branches end by calling close and asking the storage view to refresh, so close must
		// be assigned before a sell click.
		close();
		MVC.SendEvent("E_RefreshCangKu", null);
	}
}
