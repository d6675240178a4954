/*
 * Fills a detail popup for an equipment piece or a resource: Init reads static data by id, hands
 * icon, count, star and color to the shared UIComItem, and writes name, type, stat and hint texts.
 * The close button and OnClickClose both call the Close delegate, which the opener must set before
 * any click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIResParticulars : MonoBehaviour {

	private string type;

	public UIComItem item;
	public Text TypeName;
	public Text Type;
	public Text Sell;
	public Text SendHint;
	public Delegate.FuncClose Close;
	public Image line;
	public Button btn;

	void Start ()
	{
		btn.onClick.AddListener (()=>{
			Close ();
		});
	}

	/// <summary>
	/// Init the specified id and num.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="num">Number.</param>
	public void Init (int id,int num=0,int line=0)
	{
		// A line value of -1 selects equipment mode; every other value shows a resource.
		if (line == -1) 
		{
			EquipmentInfo SqlEquip = Singleton<Game>.Instance.StaticData.EquipmentInfo [id];
			UIComItemArgs args = new UIComItemArgs ();
			args.icon = Resources.Load ("Atlas/" + SqlEquip.picture, typeof(Sprite)) as Sprite;
			args.btnNum = Saver.scienceNum (num);
			args.star = SqlEquip.star;
			args.color = SqlEquip.color;
			item.Init (args);
			EquipmentInfo dynamicList = Singleton<Game>.Instance.StaticData.EquipmentInfo [Singleton<Game>.Instance.Create.SQLequipment [id].ID];
			// Types 1, 2 and 3 map to their own labels; any other type value gets the last label.
			type = SqlEquip.type == 1 ? "武器" : SqlEquip.type == 2 ? "衣服" : SqlEquip.type == 3 ? "鞋子" : "戒指" ;
			TypeName.text = SqlEquip.name;
			Type.text = type;
			// If hp and attack are both nonzero, the attack text is what stays; if both are zero,
			// Sell keeps whatever text it had.
			if (SqlEquip.hp != 0) {
				Sell.text = "生命+"+SqlEquip.hp;
			} 
			if (SqlEquip.attack != 0) {
				Sell.text ="攻击+"+SqlEquip.attack;
			}
			SendHint.text = string.Empty;
		} else {
		ResourcesInfo resourcesInfo = Singleton<Game>.Instance.StaticData.ResourcesInfo [id];

		UIComItemArgs args = new UIComItemArgs ();
		args.icon = Resources.Load ("Atlas/" + resourcesInfo.picture, typeof(Sprite)) as Sprite;	

		// The color is parsed only when it is non-empty; int.Parse throws on non-numeric text.
		if (resourcesInfo.color != null && !resourcesInfo.color.Equals(string.Empty))
		{
			args.color = int.Parse (resourcesInfo.color);
		}

		// A num of 0 shows the player's stored amount of this resource, read by its englishName;
		// any other num is shown as given.
		if (num == 0) {
			int resNum=Saver.GetRes (resourcesInfo.englishName);
			args.btnNum = Saver.scienceNum (resNum);
		} else {
			if(line==1)
				args.btnNum = Saver.scienceNum (num);
			else args.btnNum = Saver.scienceNum (num);
		}

		item.Init (args);

		TypeName.text = resourcesInfo.name;
		// Ids 14 to 16 show which map holds the treasure, from the saved treasure index, in place
		// of the static introduction.
		if(id>13&&id<17){
			SendHint.text = "<color=#FFFFFFFF>宝藏位于地图</color>"+"<color=#00FF37FF>"+DataTools.mapName(Saver.getTreasureIndex())+"</color>"+"<color=#FFFFFFFF>中</color>，前往地图可以探查到详细坐标！";
		}else{
		SendHint.text = resourcesInfo.introduce;
		}
		}
	}

	/// <summary>
	/// 关闭界面复用Item
	/// </summary>
	public void OnClickClose()
	{
		Close ();
	}
}
