/*
 * Shows one equipment entry in a pop-up list. On click it asks, through EB_ShowTakeOnEquip, for
 * the item to be put on the hero in cellArgs.heroId.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示装备弹出框
/// </summary>
public class UIshowWinEquipCellData : ScrollCell
{

	private cellDataArgs cellArgs;
	
	
	public override void configureCellData ()
	{
	
		cellArgs = (cellDataArgs)DataObject;
		int id = cellArgs.id;
		GetComponent<Button> ().onClick.RemoveAllListeners ();
		GetComponent<Button> ().onClick.AddListener (() => {
			sureEquip();
		});
		
		ImageBoxArgs data = new ImageBoxArgs ();
		// Star, picture and colour come from the static EquipmentInfo, looked up by the item's
		// table ID; the level slot shows the stored count num.
		data.star =Singleton<Game>.Instance.StaticData.EquipmentInfo [Singleton<Game>.Instance.Create.SQLequipment [cellArgs.id].ID].star+ "";
		data.img = Resources.Load ("Atlas/" + Singleton<Game>.Instance.StaticData.EquipmentInfo [Singleton<Game>.Instance.Create.SQLequipment [cellArgs.id].ID].picture, typeof(Sprite)) as Sprite;
		data.lv =  Singleton<Game>.Instance.Create.SQLequipment [cellArgs.id].num + "";
		// The frame sprite name is built from the colour value, so colour 3 gives
		// Atlas/Warehouse/color3.
		data.imgBox=Resources.Load ("Atlas/Warehouse/" + string.Format("color{0}",Singleton<Game>.Instance.StaticData.EquipmentInfo [Singleton<Game>.Instance.Create.SQLequipment [cellArgs.id].ID].color), typeof(Sprite)) as Sprite;





		GetComponent<ImageBox> ().sqlId = cellArgs.id;

		GetComponent<ImageBox>().Init (data);
	}



	/// <summary>
	/// 选择进行更换装备
	/// </summary>
	private void sureEquip ()
	{
		TakeOnEquipAgrs tce=new TakeOnEquipAgrs();
		tce.imgBox=this.gameObject;
		tce.heroid=cellArgs.heroId;
		tce.id=cellArgs.id;
		// This cell always sends hasEquip as false.
		tce.hasEquip=false;
		MVC.SendEvent ("EB_ShowTakeOnEquip", tce);
	}





}
