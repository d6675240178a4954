/*
 * Shows one shop item in a detail window and carries out its purchase. Each Init method fills the
 * texts and icon, stores a currency code in the shared field gold, and attaches a click handler to
 * Btn. The P_ methods read the grid shop through the "BazaarGrid" key, the S_ methods read the map
 * shop through "MapBazaarGrid", and J_HeroInit reads the altar table. The click handler calls
 * OnClickBuy, which closes the window, checks and deducts the currency and, on success, calls
 * BuyOK. BuyOK credits the item by the type code (1 to 4) and shows a reward toast.
 */
using System.Collections.Generic;
using static Delegate;
using UnityEngine;
using UnityEngine.UI;

public class UIBazaarWidow : MonoBehaviour {
	public UIComItem item;
	public Text TxtName;
	public Text TxtType;
	public Text TxtIsSell;
	public Text ClothName;
	public Text[] introduce;
	public Text Txt;
	public Image ImgCoin;
	public Text CoinNum;
	public Button Btn;
	public FuncClose Close;
	/// <summary>
	/// Currency code shared by the Init methods and the buy handlers: 1 coins, 2 diamonds, 3 soul
	/// and 31 the S_Brave resource, matching the cases of OnClickBuy. The click delegates read this
	/// field when clicked, not when attached, so a later Init call on the same window changes the
	/// currency used by handlers already attached.
	/// </summary>
	int gold=1;
	int GetOR_Num;

	/// <summary>
	/// Runs when Btn is clicked; gol picks the balance that is compared with price. For example,
	/// with gol 1, price 100 and 80 coins saved, only the "not enough" toast is sent and nothing is
	/// deducted; with 120 coins, 100 is deducted before BuyOK runs. A gol with no case (anything
	/// but 1, 2, 3 or 31) buys nothing and shows no toast.
	/// </summary>
	public void OnClickBuy(int res_Id,int id,int num,int type,int gol,int price,int switchOne,int BazaarType) {

		// The guide step advances on any click while the flag is the string "true", whether or not
		// the purchase later succeeds.
		if(PlayerPrefs.GetString ("BeginnerGuide") == "true"){
			MVC.SendEvent ("E_NextGuide");
		}
		// The window is closed before the balance check, so a failed purchase also leaves it
		// closed, with only the toast shown.
		Close();
		switch(gol){
		case 1:   //金币不足提示
			if (Saver.GetRes ("S_Coins") < price) {
				ToastArgs args = new ToastArgs ();
				args.text = "金币不足！";
				MVC.SendEvent ("EB_NEWTips", args);
			} else {
				// Deduct first, then credit through BuyOK, then broadcast so money displays
				// refresh; every currency case keeps this same order.
				Saver.DeductRes ("S_Coins", price);
				BuyOK(res_Id.ToString(),id,type,num,switchOne,BazaarType);
				MVC.SendEvent ("EB_ResAndMoneyUpd");
			}
			break;
		case 2:   //钻石不足
			if (Saver.GetRes ("S_Diamond") < price) {
				ToastArgs args = new ToastArgs ();
				args.text = "钻石不足！";
				MVC.SendEvent ("EB_NEWTips", args);
			} else {
				Saver.DeductRes ("S_Diamond", price);
				BuyOK(res_Id.ToString(),id,type,num,switchOne,BazaarType);
				MVC.SendEvent ("EB_ResAndMoneyUpd");
			}
			break;
		case 3:  //灵魂不足提示
			if (Saver.GetRes ("S_Soul") < price) {
				ToastArgs args = new ToastArgs ();
				args.text = "灵魂石不足！";
				MVC.SendEvent ("EB_NEWTips", args);
			} else {
				Saver.DeductRes ("S_Soul", price);
				BuyOK(res_Id.ToString(),id,type,num,switchOne,BazaarType);
				MVC.SendEvent ("EB_ResAndMoneyUpd");
			}
			break;
        case 31:  //资源不足提示
            if (Saver.GetRes("S_Brave") < price)
            {
                ToastArgs args = new ToastArgs();
                args.text = "资源不足！";
                MVC.SendEvent("EB_NEWTips", args);
            }
            else
            {
                Saver.DeductRes("S_Brave", price);
                BuyOK(res_Id.ToString(), id, type, num, switchOne, BazaarType);
                MVC.SendEvent("EB_ResAndMoneyUpd");
            }
            break;
        }
	}
	 
	/// <summary>
	/// Credits a paid purchase. BazaarType chooses the lorrofenUtil.buy report: 1 passes only
	/// res_Id, 2 also passes id as a string, and any other value, such as 6 from the S_ methods,
	/// reports nothing. type chooses which store receives num and which icon, star, camp or color
	/// fill the reward entry; a type outside 1 to 4 still toasts an entry with none of these set.
	/// </summary>
	private void BuyOK(string  res_Id,int id,int type,int num,int swichOne,int BazaarType){
		switch (BazaarType) {
		case 1:
			Game.Instance.lorrofenUtil.buy (res_Id,1);
			break;
		case 2:
			Game.Instance.lorrofenUtil.buy (res_Id,6,id.ToString ());
			break;
		}

		Game.Instance.Sound.PlayMusic (SoundKey.sfx_buy_coin);
		List<UIComItemArgs> argss=new List<UIComItemArgs>();
		UIComItemArgs args1 = new UIComItemArgs ();
		switch(type){
		case 1:  //英雄碎片
			args1.icon=Resources.Load ("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes (id).imagePic, typeof(Sprite)) as Sprite;
			args1.btnNum = Saver.scienceNum (num);
			args1.camp = DataTools.GetAboutHeroDes (id).m_camp;
			args1.star = DataTools.GetAboutHeroDes (id).m_star;
			// The piece list is read at position id - 1 while the update matches the row with ID
			// id; for id 5, entry [4] supplies the current count (say 3) and num 2 writes 5 to the
			// row with ID 5.
			Game.Instance.Create.ModifySQL ("SureHeroesPieces", new string[]{ "num" }, new string[]{ (Game.Instance.Create.SQLSureHeroesPieces [id - 1].num+num).ToString()},"ID","=",id.ToString());
			// Each successful branch stores switchOne, sends EV_BuyRes and adds one to the
			// PlayerPrefs counter "Mission1", the key built from "Mission" + 1.
			PlayerPrefs.SetInt ("switchOne", swichOne);
			MVC.SendEvent ("EV_BuyRes");
			PlayerPrefs.SetInt ("Mission"+1,PlayerPrefs.GetInt ("Mission"+1,0)+1);
			break;
		case 2:  //非指向英雄碎片
			// Unlike type 1, the icon comes from HeroesPiecesInfo under the "Atals_new/" folder,
			// and no star or camp is set.
			args1.icon=Resources.Load ("Atals_new/"+Game.Instance.StaticData.HeroesPiecesInfo [id].picture, typeof(Sprite)) as Sprite;
			args1.btnNum = Saver.scienceNum (num);
			Game.Instance.Create.ModifySQL ("HeroesPieces", new string[]{ "num" }, new string[]{ (Game.Instance.Create.SQLHeroesPieces [id - 1].num+num).ToString()},"ID","=",id.ToString());
			PlayerPrefs.SetInt ("switchOne", swichOne);
			MVC.SendEvent ("EV_BuyRes");
			PlayerPrefs.SetInt ("Mission"+1,PlayerPrefs.GetInt ("Mission"+1,0)+1);
			break;
		case 3:  //装备
			// Equipment static data is indexed by id directly, with no - 1 offset.
			args1.icon=Resources.Load ("Atlas/"+Game.Instance.StaticData.EquipmentInfo [id].picture, typeof(Sprite)) as Sprite;
			args1.color=Game.Instance.StaticData.EquipmentInfo [id].color;
			args1.star=Game.Instance.StaticData.EquipmentInfo [id].star;
			args1.btnNum = Saver.scienceNum (num);
			// id is replaced here by the saved row's ID. The Num update reads the row at the original
			// index, and its WHERE clause uses this new value.
			int newNum=Game.Instance.Create.SQLequipment [id].num+num;
			id=Game.Instance.Create.SQLequipment [id].ID;
			Game.Instance.Create.ModifySQL ("equipment", new string[]{ "Num" },
				new string[]{newNum.ToString()},"ID","=",id.ToString());

			PlayerPrefs.SetInt ("switchOne", swichOne);
			MVC.SendEvent ("EV_BuyRes");
			PlayerPrefs.SetInt ("Mission"+1,PlayerPrefs.GetInt ("Mission"+1,0)+1);
			break;
		case 4:  //资源
			args1.icon=Resources.Load ("Atlas/"+Game.Instance.StaticData.ResourcesInfo [id].picture, typeof(Sprite)) as Sprite;
			args1.btnNum = Saver.scienceNum (num);
			// The color text is parsed only when present and non-empty; otherwise args1.color
			// keeps its default.
			if (Game.Instance.StaticData.ResourcesInfo [id].color != null && !Game.Instance.StaticData.ResourcesInfo [id].color.Equals (string.Empty)) {
				args1.color = int.Parse(Game.Instance.StaticData.ResourcesInfo[id].color);
			}
			// Resources are not written to a table here. E_ReduceResource is sent with a negative
			// amount, -num under the resource's englishName (num 500 becomes -500), together with
			// id -1 and an empty eventName.
			ReduceResourceArgs s = new ReduceResourceArgs();
			s.id = -1;s.eventName = string.Empty;s.resNum = new Dictionary<string,int>();
			s.resNum.Add(Game.Instance.StaticData.ResourcesInfo[id].englishName,-num);
			MVC.SendEvent ("E_ReduceResource",s);
			PlayerPrefs.SetInt ("switchOne", swichOne);
			MVC.SendEvent ("EV_BuyRes");
			PlayerPrefs.SetInt ("Mission"+1,PlayerPrefs.GetInt ("Mission"+1,0)+1);
			break;
		}
		// One reward entry always goes into the toast, after whichever branch ran.
		argss.Add(args1);
		ToastArgs arg = new ToastArgs(){text = "获得物品！",args = argss};
		MVC.SendEvent ("EB_NEWTips", arg);
	}
		
	/// <summary>
	/// Grid shop resource entry. switchOne selects the saved PlayerPrefs key, so 3 reads
	/// "BazaarGrid3", and that value indexes BazaarInfo for the count and the gold and diamond
	/// prices.
	/// </summary>
	public void P_ResInit(int res_Id,int id,int switchOne){    //商栈
		int Gid=PlayerPrefs.GetInt("BazaarGrid"+switchOne);
		int resCount=Game.Instance.StaticData.BazaarInfo [Gid].resCount;
		int resGold=Game.Instance.StaticData.BazaarInfo [Gid].resGolds;
		int resDiams=Game.Instance.StaticData.BazaarInfo [Gid].resDiams;
		ResourcesInfo ResInfo = Game.Instance.StaticData.ResourcesInfo[id];
		UIComItemArgs args = new UIComItemArgs ();
		args.icon=Resources.Load ("Atlas/"+ResInfo.picture, typeof(Sprite)) as Sprite;
		if (ResInfo.color != null && !ResInfo.color.Equals(string.Empty)) {
			args.color=int.Parse(ResInfo.color);
		}
		item.Init (args);
		TxtType.text="资源";
		TxtName.text=ResInfo.name ;
		TxtIsSell.text="不可出售";
		introduce[0].text = "数量：" +Saver.scienceNum(resCount);
		introduce[1].text = ResInfo.introduce; 
		// The gold price wins when both prices are set; diamonds are used only when the gold price
		// is 0. If both are 0, gold keeps its current value (1 on a new window) and no icon or
		// price text is set.
		if (resGold>0) {
			ImgCoin.sprite=Resources.Load ("Atlas/Icon/Resources/icon_gold", typeof(Sprite)) as Sprite;
			CoinNum.text=Saver.scienceNum(resGold).ToString();
			gold=1;
		} else if(resDiams>0){
			ImgCoin.sprite=Resources.Load ("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
			CoinNum.text=Saver.scienceNum(resDiams).ToString();
			gold=2;
		}
		// The chosen case fixes which price is passed: resGold 0 and resDiams 50 give gold 2 and a
		// click that charges 50 diamonds. The item is credited as type 4 with BazaarType 1.
		switch(gold){
		case 1:
			Btn.GetComponent<Button>().onClick.AddListener(delegate() {
				OnClickBuy(res_Id,id,resCount,4,gold,resGold,switchOne,1);
			});
			break;
		case 2:
			Btn.GetComponent<Button>().onClick.AddListener(delegate() {
				OnClickBuy(res_Id,id,resCount,4,gold,resDiams,switchOne,1);
			});
			break;
		}
	}
	/// <summary>
	/// Grid shop equipment entry. Icon, star and color come from EquipmentInfo at the saved
	/// "BazaarResId" + switchOne index, while name, type and description use id. The stat line uses
	/// the ID of the owned equipment row at position id.
	/// </summary>
	public void P_EqInit(int res_Id,int id,int switchOne){
		int Gid=PlayerPrefs.GetInt("BazaarGrid"+switchOne);
		int resCount=Game.Instance.StaticData.BazaarInfo [Gid].resCount;
		int resGold=Game.Instance.StaticData.BazaarInfo [Gid].resGolds;
		int resDiams=Game.Instance.StaticData.BazaarInfo [Gid].resDiams;
		int resid = PlayerPrefs.GetInt("BazaarResId"+switchOne);
		//商栈表的数量
		introduce[0].text = "数量：" + resCount.ToString();
		EquipmentInfo eInfo = Game.Instance.StaticData.EquipmentInfo [id];
		UIComItemArgs args = new UIComItemArgs ();
		args.icon=Resources.Load ("Atlas/" +Game.Instance.StaticData.EquipmentInfo [resid].picture, typeof(Sprite)) as Sprite;
		args.star = Game.Instance.StaticData.EquipmentInfo [resid].star;
		args.color = Game.Instance.StaticData.EquipmentInfo [resid].color;
		item.Init (args);
		TxtName.text = eInfo.name;
		if (resGold > 0) {
			ImgCoin.sprite=Resources.Load ("Atlas/Icon/Resources/icon_gold", typeof(Sprite)) as Sprite;
			CoinNum.text=Saver.scienceNum(resGold);
			gold=1;
		} else if(resDiams>0){
			ImgCoin.sprite=Resources.Load ("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
			CoinNum.text=Saver.scienceNum(resDiams);
			gold=2;
		}
		// switchOne is saved as soon as the entry is shown, before any purchase.
		PlayerPrefs.SetInt("switchOne",switchOne);
		// Types 1, 2 and 3 map to weapon, clothes and shoes; every other value shows ring.
		TxtType.text = eInfo.type == 1 ? "武器" : eInfo.type == 2 ? "衣服" : eInfo .type== 3 ? "鞋子" :"戒指";
		// When both hp and attack are nonzero, the attack text is shown, since it is written
		// second. When both are 0, introduce[1] keeps its previous text.
		if (Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [id].ID].hp != 0) {
			introduce[1].text="生命 +"+Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [id].ID].hp;
		}
		if (Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [id].ID].attack != 0) {
			introduce[1].text="攻击 +"+Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [id].ID].attack;
		}
		introduce[2].text = eInfo.introduce;
		switch(gold){
		case 1:
			Btn.GetComponent<Button>().onClick.AddListener(delegate() {
				OnClickBuy(res_Id,id,resCount,3,gold,resGold,switchOne,1);
			});
			break;
		case 2:
			Btn.GetComponent<Button>().onClick.AddListener(delegate() {
				OnClickBuy(res_Id,id,resCount,3,gold,resDiams,switchOne,1);
			});
			break;
		}
	}
	/// <summary>
	/// Altar entry. AltarBazaarInfo is indexed by switchOne itself, not by a saved grid key, and
	/// switchOne is saved as "AltarSwitchOne". The name uses id; icon, star and camp use the
	/// table's resId.
	/// </summary>
	public void J_HeroInit(int res_Id,int id,int switchOne){
		// Altar items are always paid in soul (gold 3). BazaarType 0 means the purchase is not
		// reported through lorrofenUtil.
		gold = 3;
		int resCount=Game.Instance.StaticData.AltarBazaarInfo [switchOne].resCount;
		int resId = Game.Instance.StaticData.AltarBazaarInfo [switchOne].resId;  
		int price = Game.Instance.StaticData.AltarBazaarInfo [switchOne].price; 
		PlayerPrefs.SetInt ("AltarSwitchOne",switchOne);

		CoinNum.text = Saver.scienceNum(price).ToString();
		//商栈表的数量
		introduce[0].text = "数量：" + resCount.ToString();
		TxtName.text = DataTools.GetAboutHeroDes (id).m_heroName;
		TxtType.text = "可召唤英雄";
		TxtIsSell.text = "不可出售";
		UIComItemArgs args = new UIComItemArgs ();
		args.icon=Resources.Load ("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes (resId).imagePic, typeof(Sprite)) as Sprite;
		args.star = DataTools.GetAboutHeroDes (resId).m_star;
		args.camp = DataTools.GetAboutHeroDes (resId).m_camp ;
		ImgCoin.sprite = Resources.Load ("Atlas/Icon/Resources/icon_yingxsuipian", typeof(Sprite)) as Sprite;
		item.Init (args);
		CoinNum.text = Saver.scienceNum(price).ToString();

		Btn.GetComponent<Button>().onClick.AddListener(delegate() {
			OnClickBuy(res_Id,id,resCount,1,gold,price,switchOne,0);
		});
	}
	/// <summary>
	/// Grid shop hero entry, priced like P_ResInit but credited as type 1. The name comes from the
	/// hero at the saved "BazaarResId" + switchOne, while icon, star and camp come from id.
	/// </summary>
	public void P_HeroInit(int res_Id,int id,int switchOne){
		int Gid=PlayerPrefs.GetInt("BazaarGrid"+switchOne);
		int resCount=Game.Instance.StaticData.BazaarInfo [Gid].resCount;
		int resGold=Game.Instance.StaticData.BazaarInfo [Gid].resGolds;
		int resDiams=Game.Instance.StaticData.BazaarInfo [Gid].resDiams;
		int resId=PlayerPrefs.GetInt("BazaarResId"+switchOne);
		TxtName.text = DataTools.GetAboutHeroDes (resId).m_heroName;
		TxtType.text = "可召唤英雄";
		TxtIsSell.text = "不可出售";
		//商栈表的数量
		introduce[0].text = "数量：" + resCount.ToString();
		AboutHeroArgs aInfo = DataTools.GetAboutHeroDes (id);
		UIComItemArgs args = new UIComItemArgs ();
		args.icon=Resources.Load ("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes (id).imagePic, typeof(Sprite)) as Sprite;
		args.star = aInfo.m_star;
		args.camp = aInfo.m_camp;
		if (resGold > 0) {
			ImgCoin.sprite=Resources.Load ("Atlas/Icon/Resources/icon_gold", typeof(Sprite)) as Sprite;
			CoinNum.text=Saver.scienceNum(resGold);
			gold=1;
		} else if(resDiams>0){
			ImgCoin.sprite=Resources.Load ("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
			CoinNum.text=Saver.scienceNum(resDiams);
			gold=2;
		}
		item.Init (args);
		switch(gold){
		case 1:
			Btn.GetComponent<Button>().onClick.AddListener(delegate() {
				OnClickBuy(res_Id,id,resCount,1,gold,resGold,switchOne,1);
			});
			break;
		case 2:
			Btn.GetComponent<Button>().onClick.AddListener(delegate() {
				OnClickBuy(res_Id,id,resCount,1,gold,resDiams,switchOne,1);
			});
			break;
		}
	}

	/// <summary>
	/// Map shop equipment entry. The MapBazaarInfo row at the saved "MapBazaarGrid" + switchOne
	/// gives one price plus a coinsType. The icon index resId falls back to 0 when its key is
	/// missing.
	/// </summary>
	public void S_EqInit(int res_Id,int id,int switchOne){
		int Gid=PlayerPrefs.GetInt("MapBazaarGrid"+switchOne);
		int resCount=Game.Instance.StaticData.MapBazaarInfo [Gid].resCount;   //商栈表的数量
		int coinsType=Game.Instance.StaticData.MapBazaarInfo [Gid].coinsType;  
		int price = Game.Instance.StaticData.MapBazaarInfo [Gid].price;
		int resId = PlayerPrefs.GetInt ("MapBazaarResId"+switchOne, 0);
		EquipmentInfo eInfo = Game.Instance.StaticData.EquipmentInfo [id];
		TxtType.text = eInfo.type == 1 ? "武器" : eInfo.type == 2 ? "衣服" : eInfo .type== 3 ? "鞋子" :"戒指";
		TxtIsSell.text = "不可出售";
		introduce[0].text = "数量：" + resCount.ToString();
		if (Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [id].ID].hp != 0) {
		introduce[1].text="生命 +"+Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [id].ID].hp;
		}
		if (Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [id].ID].attack != 0) {
			introduce[1].text="攻击 +"+Game.Instance.StaticData.EquipmentInfo [Game.Instance.Create.SQLequipment [id].ID].attack;
		}
		CoinNum.text = Saver.scienceNum(price).ToString();
		UIComItemArgs args = new UIComItemArgs ();
		args.icon=Resources.Load ("Atlas/" + Game.Instance.StaticData.EquipmentInfo [resId].picture, typeof(Sprite)) as Sprite;
		args.star = Game.Instance.StaticData.EquipmentInfo [resId].star;
		args.color = Game.Instance.StaticData.EquipmentInfo [resId].color;
		item.Init (args);
		TxtName.text = eInfo.name;
		// coinsType maps to the codes OnClickBuy knows: 1 to coins, 2 to diamonds, 12 to soul (3),
		// and 31 stays 31. Any other coinsType leaves gold and the icon as they were.
		switch(coinsType){
		case 1:
			ImgCoin.sprite=Resources.Load ("Atlas/Icon/Resources/icon_gold", typeof(Sprite)) as Sprite;
			gold = 1;
			break;
		case 2:
			ImgCoin.sprite=Resources.Load ("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
			gold = 2;
			break;
		case 12:
			ImgCoin.sprite = Resources.Load ("Atlas/Icon/Resources/icon_yingxsuipian", typeof(Sprite)) as Sprite;
			gold = 3;
			break;
       case 31:
            ImgCoin.sprite = Resources.Load("Atlas/Icon/Resources/icon_jingjichang", typeof(Sprite)) as Sprite;
            gold = 31;
            break;
        }
		// BazaarType 6 makes BuyOK send no lorrofenUtil report; the item is credited as equipment
		// (type 3).
		Btn.GetComponent<Button>().onClick.AddListener(delegate() {
			OnClickBuy(res_Id,id,resCount,3,gold,price,switchOne,6);
		});
	}
	/// <summary>
	/// Map shop hero piece entry, credited as type 2; switchOne is saved as "MapSwitchOne". The
	/// name comes from HeroesPiecesInfo[id], while icon, camp and description come from the saved
	/// resId.
	/// </summary>
	public void S_FHeoInit(int res_Id,int id,int switchOne){
		int Gid=PlayerPrefs.GetInt("MapBazaarGrid"+switchOne);
		int resCount=Game.Instance.StaticData.MapBazaarInfo [Gid].resCount;   //商栈表的数量
		int coinsType=Game.Instance.StaticData.MapBazaarInfo [Gid].coinsType; 
		int price = Game.Instance.StaticData.MapBazaarInfo [Gid].price;
		int resId = PlayerPrefs.GetInt ("MapBazaarResId"+switchOne, 0);
		PlayerPrefs.SetInt ("MapSwitchOne",switchOne);
		TxtName.text =Game.Instance.StaticData.HeroesPiecesInfo [id].name;
		CoinNum.text = Saver.scienceNum(price).ToString();
		UIComItemArgs args = new UIComItemArgs ();
		args.icon=Resources.Load ("Atals_new/" + Game.Instance.StaticData.HeroesPiecesInfo [resId].picture, typeof(Sprite)) as Sprite;
		args.camp = Game.Instance.StaticData.HeroesPiecesInfo [resId].camp;
		item.Init (args);
		TxtType.text = "非指定英雄碎片";
		TxtIsSell.text = "不可出售";
		introduce[0].text = "数量：" + resCount.ToString();
		introduce[1].text = Game.Instance.StaticData.HeroesPiecesInfo[resId].introduce;
		switch(coinsType){
		case 1:
			ImgCoin.sprite=Resources.Load ("Atlas/Icon/Resources/icon_gold", typeof(Sprite)) as Sprite;
			gold = 1;
			break;
		case 2:
			ImgCoin.sprite=Resources.Load ("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
			gold = 2;
			break;
		case 12:
			ImgCoin.sprite = Resources.Load ("Atlas/Icon/Resources/icon_yingxsuipian", typeof(Sprite)) as Sprite;
			gold = 3;
			break;
            case 31:
                ImgCoin.sprite = Resources.Load("Atlas/Icon/Resources/icon_jingjichang", typeof(Sprite)) as Sprite;
                gold = 31;
                break;
        }
		Btn.GetComponent<Button>().onClick.AddListener(delegate() {
			OnClickBuy(res_Id,id,resCount,2,gold,price,switchOne,6);
		});
	}
	/// <summary>
	/// Map shop hero entry, credited as type 1. Name, star and camp come from id, and the icon
	/// comes from the saved resId.
	/// </summary>
	public void S_HeroInit(int res_Id,int id,int switchOne){
		int resId = PlayerPrefs.GetInt ("MapBazaarResId"+switchOne, 0);
		int Gid=PlayerPrefs.GetInt("MapBazaarGrid"+switchOne);
		int resCount=Game.Instance.StaticData.MapBazaarInfo [Gid].resCount;   //商栈表的数量
		int coinsType=Game.Instance.StaticData.MapBazaarInfo [Gid].coinsType; 
		int price = Game.Instance.StaticData.MapBazaarInfo [Gid].price;

		TxtType.text = "可召唤英雄";
		TxtIsSell.text = "不可出售";
		TxtName.text = DataTools.GetAboutHeroDes (id).m_heroName;
		CoinNum.text = Saver.scienceNum(price).ToString();
		introduce[0].text = "数量：" + resCount.ToString();
		AboutHeroArgs aInfo = DataTools.GetAboutHeroDes (id);
		UIComItemArgs args = new UIComItemArgs ();
		args.icon=Resources.Load ("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes (resId).imagePic, typeof(Sprite)) as Sprite;
		args.star = aInfo.m_star;
		args.camp = aInfo.m_camp;
		item.Init (args);
		switch(coinsType){
		case 1:
			ImgCoin.sprite=Resources.Load ("Atlas/Icon/Resources/icon_gold", typeof(Sprite)) as Sprite;
			gold = 1;
			break;
		case 2:
			ImgCoin.sprite=Resources.Load ("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
			gold = 2;
			break;
		case 12:
			ImgCoin.sprite = Resources.Load ("Atlas/Icon/Resources/icon_yingxsuipian", typeof(Sprite)) as Sprite;
			gold = 3;
			break;
            case 31:
                ImgCoin.sprite = Resources.Load("Atlas/Icon/Resources/icon_jingjichang", typeof(Sprite)) as Sprite;
                gold = 31;
                break;
        }
		Btn.GetComponent<Button>().onClick.AddListener(delegate() {
			OnClickBuy(res_Id,id,resCount,1,gold,price,switchOne,6);
		});
	}
	/// <summary>
	/// Map shop resource entry, credited as type 4; all texts and the icon use id.
	/// </summary>
	public void S_ResInit(int res_Id,int id,int switchOne){
		int Gid=PlayerPrefs.GetInt("MapBazaarGrid"+switchOne);
		int resCount=Game.Instance.StaticData.MapBazaarInfo [Gid].resCount;   //商栈表的数量
		int coinsType=Game.Instance.StaticData.MapBazaarInfo [Gid].coinsType;  
		int price = Game.Instance.StaticData.MapBazaarInfo [Gid].price;

		UIComItemArgs args = new UIComItemArgs ();
		args.icon=Resources.Load ("Atlas/" + Game.Instance.StaticData.ResourcesInfo [id].picture, typeof(Sprite)) as Sprite;
		if (Game.Instance.StaticData.ResourcesInfo [id].color != null && !Game.Instance.StaticData.ResourcesInfo [id].color.Equals(string.Empty)) {
			args.color = int.Parse(Game.Instance.StaticData.ResourcesInfo[id].color);
		}
		TxtName.text = Game.Instance.StaticData.ResourcesInfo [id].name ;
		item.Init (args);
		TxtType.text = "资源";
		TxtIsSell.text = "不可出售";
		CoinNum.text = Saver.scienceNum(price).ToString();
		Btn.GetComponent<Button>().onClick.AddListener(delegate() {
		});
		introduce[0].text = "数量：" +resCount.ToString();
		introduce[1].text = Game.Instance.StaticData.ResourcesInfo[id].introduce;
		switch(coinsType){
		case 1:
			ImgCoin.sprite=Resources.Load ("Atlas/Icon/Resources/icon_gold", typeof(Sprite)) as Sprite;
			gold = 1;
			break;
		case 2:
			ImgCoin.sprite=Resources.Load ("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
			gold = 2;
			break;
		case 12:
			ImgCoin.sprite = Resources.Load ("Atlas/Icon/Resources/icon_yingxsuipian", typeof(Sprite)) as Sprite;
			gold = 3;
			break;
            case 31:
                ImgCoin.sprite = Resources.Load("Atlas/Icon/Resources/icon_jingjichang", typeof(Sprite)) as Sprite;
                gold = 31;
                break;
        }
		// The handler reads gold at click time, so it uses the value set by the coinsType switch
		// above.
		Btn.GetComponent<Button>().onClick.AddListener(delegate() {
			OnClickBuy(res_Id,id,resCount,4,gold,price,switchOne,6);
		});
	}
}
