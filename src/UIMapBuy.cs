/*
 * Shows a detail popup for one backpack entry and turns its button clicks into named events. Show
 * passes the entry's table and ID to AccordingDet, which picks a data source by table: 1 and 4
 * read SQLequipment, 2 SQLclutter, 3 SQLHeroesPieces and 5 ResourcesInfo. AccordingDet fills the
 * icon, rich-text labels, price and quantity, then sizes the two backgrounds from a running height
 * total. RegisterEvents lists the same five names the click handlers send, and HandleEvent opens
 * or closes the popup on "EB_Buy".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class UIMapBuy : View
{
	/// <summary>
	/// Set on every AccordingDet call, even when the table number matches no branch.
	/// </summary>
	int _table;
	int _ID;
	int buyunm;
	bool focus;

	public Camera cam;
	public RectTransform img_det_bg;
	public Text text_det_name; 
	public Image img_det_head; 
	public Text text_det_type; 
	public Text text_det_det; 
	public GameObject btn_det_buy1; 
	public GameObject btn_det_buy2; 
	public GameObject btn_det_det; 
    public GameObject but_buy;
	public Text text_buy_name;
	public Image img_buy_head;
	public Text btn_buy_buy;
	public InputField inp;
	public Text text_buy_goldnum;
    public GameObject _items;
	public RectTransform img_itembg;
    public GameObject Panel_input;
	public GameObject price;
	public Text text_priceNum;

	/// <summary>
	/// Identifier of this view, separate from the GameObject's own name.
	/// </summary>
	public override string Name{ get{ return "V_UIMapBuy";}}

	//确认购买
	public void OnClickBuy() 
	{
        SendEvent("EB_Buy", null);
	}

	//确定购买
	public void OnClickBuy_det_buy() 
	{
        SendEvent("EB_Buy_det_buy", null);
	}

	public void OnClickBuyDetailed() 
	{
        SendEvent("EB_Buy_detailed", null);
	}

	public void OnClickBuyBuyDetailed() 
	{
        SendEvent("EB_Buy_buy_detailed", null);
	}

	public void OnClickBuyBuyAdd(int num) 
	{
        SendEvent("EB_Buy_buy_add", num);
	}

	public void Start() 
    {
	}

	/// <summary>
	/// AccordingDet runs first, and the fixed header text is written after it, so it replaces the
	/// name that table 2 sets.
	/// </summary>
	public void Show (BackpackArgs e) 
    {
		AccordingDet (e.table,e.ID);
        this.gameObject.SetActive(true);
		text_det_name.text = "背包";
	}

	public void Hide ()
    {
        this.gameObject.SetActive(false);
	}

	void OnDestroy () 
    {
		MVC.UnRegisterView(this);
	}

	/// <summary>
	/// num is a running height: each branch adds the icon height and the description's preferred
	/// height, then the extra parts it shows, and uses the total to place controls and size
	/// img_itembg and img_det_bg. A table value outside 1 to 5 changes no UI.
	/// </summary>
	public void AccordingDet (int table,int ID)
	{
		_table = table;
		_ID = ID;
		float num = 0;
		if (table == 1||table == 4) 
        {
			// The input shows the record's stored MapNum, and the price is MapNum times the unit
			// price. For example, MapNum 3 and price 50 give "150".
			inp.text = Convert.ToString(Game.Instance.Create.SQLequipment [_ID].MapNum);
			text_priceNum.text = Convert.ToString(Game.Instance.Create.SQLequipment [_ID].MapNum*Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [_ID].ID].price);
			Panel_input.SetActive (true);
			price.SetActive (true);
			ImageBoxArgs argss = new ImageBoxArgs ();
			// Resources.Load with "as Sprite" yields null when nothing of that type exists at the
			// path.
			argss.img = Resources.Load ("Atlas/"+Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [ID].ID].picture, typeof(Sprite)) as Sprite;
			argss.star = Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [ID].ID].star + "";
            _items.GetComponent<ImageBox>().Init(argss);
			text_det_type.text = "";
			text_det_type.text += "<color=#32FF32FF><size=25>"+Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [ID].ID].name+"</size></color>\n";
			int type = Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [ID].ID].type;
			// Types 1, 2 and 3 get their own labels, and any other value falls through to the
			// fourth label.
			text_det_type.text += "<color=#323232FF><size=20>"+(type == 1?"武器":type == 2?"衣服":type == 3?"鞋子":"戒指")+"</size></color>\n";
			// Only stats with a nonzero value get a line.
			if (Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [ID].ID].hp != 0) 
			{
				text_det_type.text += "<color=#FFFFFFFF><size=20>生命+"+Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [ID].ID].hp+"</size></color>\n";
			}
			if (Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [ID].ID].attack != 0) 
			{
				text_det_type.text += "<color=#FFFFFFFF><size=20>攻击+"+Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [ID].ID].attack+"</size></color>\n";
			}
			text_det_det.text = "";
			if (Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [ID].ID].suitID != 0) 
			{
				int suitID = Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [ID].ID].suitID;
				text_det_det.text += Game.Instance.StaticData.SuitInfo[suitID].name;
				// Runs for the 2-, 3- and 4-piece bonuses. The default case is reached only at j
				// == 4.
				for(int j = 2;j <= 4;j ++)
				{
					string des = string.Empty;
					switch (j) 
					{
					case 2:
						des = Game.Instance.StaticData.SuitInfo [suitID].pieces2;
						break;
					case 3:
						des = Game.Instance.StaticData.SuitInfo [suitID].pieces3;
						break;
					default:
						des = Game.Instance.StaticData.SuitInfo [suitID].pieces4;
						break;
					}
					text_det_det.text += "\n"+j+"件:";
					List<long> SuitAdd = new List<long>();
					// Collects every run of digits in the description: the first is read as a life
					// percentage and the second as an attack percentage. The description must
					// contain at least two digit runs, or SuitAdd[1] throws. For example, "10 0"
					// gives [10, 0], so only the life bonus is appended.
					foreach(Match n in Regex.Matches(des,"[0-9]+"))
						SuitAdd.Add(Convert.ToInt32(n.Value));
					if (Convert.ToInt32(SuitAdd[0]) > 0) 
					{
						text_det_det.text += "+"+SuitAdd[0]+"%生命";
					}
					if (Convert.ToInt32(SuitAdd[1]) > 0) 
					{
						text_det_det.text += "+"+SuitAdd[1]+"%攻击";
					}
				}
			}
			num += _items.GetComponent<ImageBox> ().img.GetComponent<RectTransform> ().rect.height;
			num += text_det_det.GetComponent<Text> ().preferredHeight;
			// Puts the price block at the left edge of the description, half its width to the left
			// of its centre, just below the description's rendered text.
			price.GetComponent<RectTransform>().localPosition = new Vector3 (text_det_det.GetComponent<RectTransform>().rect.width/2*-1, text_det_det.GetComponent<RectTransform>().localPosition.y - text_det_det.GetComponent<Text>().preferredHeight, 0);
			text_priceNum.text = Convert.ToString (Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [ID].ID].price * Game.Instance.Create.SQLequipment [ID].MapNum);
			num += text_priceNum.GetComponent<Text> ().preferredWidth;
			// Table 4 shows the same details without the quantity input or buy button. Other
			// equipment gets the input just below the content and the button below that.
			if (table == 4) 
			{
				btn_det_buy1.SetActive (false);
				Panel_input.SetActive (false);
			}else
			{
				Panel_input.SetActive (true);
				// Y is the negated running height, shifted by the item box's top edge (half its
				// height plus its y), the background's y and a 10-unit gap.
				Panel_input.GetComponent<RectTransform> ().localPosition = new Vector3 (0, num*-1 + (_items.GetComponent<RectTransform> ().rect.height / 2 + _items.GetComponent<RectTransform> ().localPosition.y) + img_itembg.localPosition.y - 10, 0); 
				num += Panel_input.GetComponent<RectTransform> ().rect.height; 
				btn_det_buy1.SetActive (true);
				// The button sits its own height plus 20 below the height accumulated so far,
				// including the input panel.
				btn_det_buy1.GetComponent<RectTransform> ().localPosition = new Vector3 (0, (num + btn_det_buy1.GetComponent<RectTransform> ().rect.height + 20) * -1, 0); 
				num += btn_det_buy1.GetComponent<RectTransform> ().rect.height;
			}
			// The inner background gets 50 units of padding and the outer one 100 more. For
			// example, an icon of 100 and text of 60 give 210 and 310.
			num += 50;
			img_itembg.sizeDelta = new Vector2 (img_itembg.rect.width, num);
			num += 100;
			img_det_bg.sizeDelta = new Vector2 (img_det_bg.rect.width, num);
			btn_det_buy2.SetActive (false);
			btn_det_det.SetActive (false);
		} 
		else if(table == 2)
		{
			inp.text = Convert.ToString(Game.Instance.Create.SQLclutter [_ID].MapNum);
			// Written even though the price block is hidden for this table.
			text_priceNum.text = Convert.ToString(Game.Instance.Create.SQLclutter [_ID].num*100);
			num = 0;
			price.SetActive (false);
			Panel_input.SetActive (false);
			ImageBoxArgs argss = new ImageBoxArgs ();
			// Default args are passed, so no icon sprite is assigned for this table.
			_items.GetComponent<ImageBox>().Init(argss);
			text_det_name.text = Game.Instance.StaticData.ClutterInfo [Game.Instance.Create.SQLclutter[ID].ID].name;
            text_det_type.text = string.Empty;
			text_det_type.text += "<color=#32FF32FF><size=25> "+Game.Instance.StaticData.ClutterInfo [Game.Instance.Create.SQLclutter[ID].ID].name+"</size></color>\n";
			int type = Game.Instance.StaticData.ClutterInfo [Game.Instance.Create.SQLclutter[ID].ID].type;
			text_det_type.text += "<color=#323232FF><size=20> "+(type == 1?"门票":"还是门票")+"</size></color>\n";
            text_det_type.text += "<size=30><color=#FF0000FF>不可出售</color></size>";
			text_det_det.text = "<color=#323232FF><size=20> "+Game.Instance.StaticData.ClutterInfo [Game.Instance.Create.SQLclutter[ID].ID].introduce+"</size></color>";
			// img's height starts the total, followed by the introduction text's preferred height.
			num += _items.GetComponent<ImageBox> ().img.GetComponent<RectTransform> ().GetComponent<RectTransform> ().rect.height;
			num += text_det_det.GetComponent<Text> ().preferredHeight;
			num += 50;
			img_itembg.sizeDelta = new Vector2 (img_itembg.rect.width, num);
			num += 100;
			img_det_bg.sizeDelta = new Vector2 (img_det_bg.rect.width, num);
			btn_det_buy1.SetActive (false);
			btn_det_buy2.SetActive (false);
			btn_det_det.SetActive (false);
		}
		else if(table == 3)
		{
			inp.text = Convert.ToString(Game.Instance.Create.SQLHeroesPieces [_ID].MapNum);
			text_priceNum.text = Convert.ToString(Game.Instance.Create.SQLHeroesPieces [_ID].MapNum*100);
			num = 0;
			ImageBoxArgs argss = new ImageBoxArgs ();
			// The camp sprite path ends with the camp value as an integer, and the portrait is
			// loaded from a different folder root.
			argss.campImg = Resources.Load ("Atlas/Pub/jiuguan_hero_"+Convert.ToInt32(Game.Instance.StaticData.HeroesPiecesInfo[Game.Instance.Create.SQLHeroesPieces[ID].ID].camp), typeof(Sprite)) as Sprite;
            argss.img = Resources.Load ("Atals_new/"+Game.Instance.StaticData.HeroesPiecesInfo [Game.Instance.Create.SQLHeroesPieces [ID].ID].picture, typeof(Sprite)) as Sprite;
            _items.GetComponent<ImageBox>().Init(argss);
			text_det_type.text = string.Empty;
			text_det_type.text += "<color=#32FF32FF><size=25> "+Game.Instance.StaticData.HeroesPiecesInfo [Game.Instance.Create.SQLHeroesPieces[ID].ID].name+"</size></color>\n";
			int type = Game.Instance.StaticData.HeroesPiecesInfo [Game.Instance.Create.SQLHeroesPieces[ID].ID].type;
			text_det_type.text += "<color=#323232FF><size=20> "+(type == 1?"召唤英雄":"还是召唤英雄")+"</size></color>";
			text_det_det.text = "<color=#323232FF><size=20> "+Game.Instance.StaticData.HeroesPiecesInfo [Game.Instance.Create.SQLHeroesPieces[ID].ID].introduce+"</size></color>";
			num += _items.GetComponent<ImageBox> ().img.GetComponent<RectTransform> ().GetComponent<RectTransform> ().rect.height;
			num += text_det_det.GetComponent<Text> ().preferredHeight;
			// Only entries with a nonzero heroID show a price, the input and the two buttons.
			// Otherwise the layout shrinks to the content with 150 units of padding.
			if (Game.Instance.StaticData.HeroesPiecesInfo [Game.Instance.Create.SQLHeroesPieces [ID].ID].heroID != 0) 
			{
				price.SetActive (true);
				price.GetComponent<RectTransform> ().localPosition = new Vector3 ((text_det_type.GetComponent<RectTransform> ().rect.width/2 - text_det_type.GetComponent<RectTransform> ().localPosition.x)* -1, text_det_type.GetComponent<RectTransform> ().localPosition.y - text_det_type.GetComponent<Text> ().preferredHeight, 0);
				// The price shown is star times 10, so 3 stars give "30". This replaces the
				// MapNum-based value set above.
				text_priceNum.text = Convert.ToString(Game.Instance.StaticData.HeroesPiecesInfo[Game.Instance.Create.SQLHeroesPieces [ID].ID].star*10);
				num += text_priceNum.GetComponent<Text> ().preferredWidth;
				num += 30;
				// The inner background is sized before the input and buttons are added, so it
				// covers only the content, while the outer background takes the full total.
				img_itembg.sizeDelta = new Vector2 (img_itembg.rect.width, num);
				Panel_input.GetComponent<RectTransform> ().localPosition = new Vector3 (0, num*-1 + (_items.GetComponent<RectTransform> ().rect.height / 2 + _items.GetComponent<RectTransform> ().localPosition.y) + img_itembg.localPosition.y, 0); 
				num += Panel_input.GetComponent<RectTransform> ().rect.height; 
				btn_det_buy2.SetActive (true);
				btn_det_det.SetActive (true);
				// Both buttons share one y, computed from btn_det_buy1's height even though that
				// button is hidden for this table.
				btn_det_buy2.GetComponent<RectTransform> ().localPosition = new Vector3 (btn_det_buy2.GetComponent<RectTransform> ().localPosition.x, (num + btn_det_buy1.GetComponent<RectTransform> ().rect.height + 20) * -1, 0); 
				btn_det_det.GetComponent<RectTransform> ().localPosition = new Vector3 (btn_det_det.GetComponent<RectTransform> ().localPosition.x, (num + btn_det_buy1.GetComponent<RectTransform> ().rect.height + 20) * -1, 0); 
				num += btn_det_buy2.GetComponent<RectTransform> ().rect.height;
				num += 100;
				Panel_input.SetActive (true);
			} 
			else 
			{
                price.SetActive(false);
				num += 50;
				img_itembg.sizeDelta = new Vector2 (img_itembg.rect.width, num);
				num += 100;
				btn_det_buy2.SetActive (false);
				btn_det_det.SetActive (false);
				Panel_input.SetActive (false);
			}
			// Applied once for both heroID paths, each of which has already added its padding.
			img_det_bg.sizeDelta = new Vector2 (img_det_bg.rect.width, num);
			btn_det_buy1.SetActive (false);
		}else if (table == 5)
		{
			num = 0;
			ImageBoxArgs argss = new ImageBoxArgs ();
			// Indexes ResourcesInfo directly by ID, with no per-player record in between.
			argss.img = Resources.Load ("Atlas/"+Game.Instance.StaticData.ResourcesInfo [ID].picture, typeof(Sprite)) as Sprite;
			_items.GetComponent<ImageBox>().Init(argss);
            price.SetActive(false);
            Panel_input.SetActive(false);
			text_det_type.text = string.Empty;
			text_det_type.text += "<color=#32FF32FF><size=25> "+Game.Instance.StaticData.ResourcesInfo [ID].name+"</size></color>\n";
			int type = Game.Instance.StaticData.ResourcesInfo [ID].type;
			text_det_type.text += "<color=#323232FF><size=20> "+(type == 1?"资源":"还是资源")+"</size></color>\n";
            text_det_type.text += "<size=30><color=#FF0000FF>不可出售</color></size>";
			text_det_det.text = "<color=#323232FF><size=20> "+Game.Instance.StaticData.ResourcesInfo [ID].introduce+"</size></color>";
			num += _items.GetComponent<ImageBox> ().img.GetComponent<RectTransform> ().GetComponent<RectTransform> ().rect.height;
			num += text_det_det.GetComponent<Text> ().preferredHeight;
			num += 50;
			img_itembg.sizeDelta = new Vector2 (img_itembg.rect.width, num);
			num += 100;
			img_det_bg.sizeDelta = new Vector2 (img_det_bg.rect.width, num);
			btn_det_buy1.SetActive (false);
			btn_det_buy2.SetActive (false);
			btn_det_det.SetActive (false);
		}
	}

    /// <summary>
    /// These names must match the strings sent by the click handlers and listed in RegisterEvents.
    /// </summary>
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EB_Buy");
        AttentionEvents.Remove("EB_Buy_det_buy");
        AttentionEvents.Remove("EB_Buy_detailed");
        AttentionEvents.Remove("EB_Buy_buy_detailed");
        AttentionEvents.Remove("EB_Buy_buy_add");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("EB_Buy");
        AttentionEvents.Add("EB_Buy_det_buy");
        AttentionEvents.Add("EB_Buy_detailed");
        AttentionEvents.Add("EB_Buy_buy_detailed");
        AttentionEvents.Add("EB_Buy_buy_add");
    }
	
	/// <summary>
	/// "EB_Buy" toggles visibility. When the popup is hidden, data must be a BackpackArgs: any
	/// other type makes the cast throw, and null makes Show throw. "EB_Buy_detailed" and the other
	/// registered names fall through without any action.
	/// </summary>
	public override void HandleEvent(string eventName, object data)
	{
		switch (eventName) 
		{
		case "EB_Buy":
            if (this.gameObject.activeSelf)
				Hide ();
			else
				Show ((BackpackArgs)data);
			break;
		case "EB_Buy_detailed": 
			break;
		}
	}
}
