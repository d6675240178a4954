/*
 * Draws one hero of the map hero bag with level, star, camp and an optional blood bar. On click it
 * sends EBMapHero_Select with the cell's data and then plays a button sound.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地图英雄背包的cellData
/// </summary>
public class UIMapHeroCellData : ScrollCell
{

	private cellDataArgs cellArgs;

	public override void configureCellData ()
	{
		cellArgs = (cellDataArgs)DataObject;

		AboutHeroArgs aha = DataTools.GetAboutHeroDes (Singleton<Game>.Instance.Create.SQLhero [cellArgs.id].tableID);

		ImageBoxArgs data = new ImageBoxArgs ();
		data.img = Resources.Load ("Atals_new/Icon/HeroIcon/" + aha.imagePic, typeof(Sprite)) as Sprite;
		data.lv = Singleton<Game>.Instance.Create.SQLhero [cellArgs.id].lv.ToString ();
		data.star = Singleton<Game>.Instance.Create.SQLhero [cellArgs.id].star.ToString ();
		// A non-null fightDes marks the hero with the OK sprite.
		if (cellArgs.fightDes != null) {
			data.empty = Resources.Load ("Atlas/College/OK",typeof(Sprite)) as Sprite;
		}
		// A maxBlood of -1 skips the blood bar; any other value shows the equipment-based maximum
		// from Saver against the hero's current HP.
		if (cellArgs.maxBlood!=-1) {
			//在后面补上装备的血量;
			data.maxBlood = Saver.equipmentHP(cellArgs.id);
			data.blood=Singleton<Game>.Instance.Create.SQLhero [cellArgs.id].currHp;
		}
		data.campImg = Resources.Load ("Atlas/Pub/jiuguan_hero_" + aha.m_camp, typeof(Sprite)) as Sprite;

		GetComponent<ImageBox> ().Init (data);

		GetComponent<ImageBox> ().sqlId = cellArgs.id;

		// Only exact gray greys the icon; every other color clears the material, so reconfiguring
		// drops an earlier grey.
		if (cellArgs.color==Color.gray)
		{
			GetComponent<ImageBox>().img.GetComponent<Image>().material=Saver.grepMat;
		}else{
			GetComponent<ImageBox>().img.GetComponent<Image>().material=null;
	    }
		int id = cellArgs.id;
		GetComponent<Button> ().onClick.RemoveAllListeners ();
		GetComponent<Button> ().onClick.AddListener (() => {
			Choose(cellArgs);
			Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
		});

	}

	public void Choose (cellDataArgs cell)
	{
		doubtfulSelectArgs dsa = new doubtfulSelectArgs ();
		dsa.cellArgs = cell;
		MVC.SendEvent ("EBMapHero_Select", dsa);
	}
}
