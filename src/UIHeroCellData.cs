/*
 * Fills a hero slot in a scroll list from the cell's cellDataArgs and wires its click to send an
 * EB_Hero_hero event. typeId 1 reads an owned hero from SQLhero, and typeId 2 reads a map hero
 * from SQLheroMap. Any other typeId leaves the cell and its click handlers untouched.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 英雄cell的数据处理
/// </summary>
public class UIHeroCellData : ScrollCell
{
	private cellDataArgs cellArgs;

	public override void configureCellData ()
	{
		cellArgs = (cellDataArgs)DataObject;
		ImageBoxArgs data = new ImageBoxArgs ();
		//自己拥有的英雄;
		if (cellArgs.typeId == 1) {
			AboutHeroArgs ahaBack = DataTools.GetAboutHeroDes (Singleton<Game>.Instance.Create.SQLhero [cellArgs.id].tableID);


			data.img = Resources.Load ("Atals_new/Icon/HeroIcon/" + ahaBack.imagePic, typeof(Sprite)) as Sprite;
			data.lv = Singleton<Game>.Instance.Create.SQLhero [cellArgs.id].lv.ToString ();
			data.star = Singleton<Game>.Instance.Create.SQLhero [cellArgs.id].star.ToString ();
			data.maxBlood=-1;
			data.campImg = Resources.Load ("Atlas/Pub/jiuguan_hero_" + ahaBack.m_camp, typeof(Sprite)) as Sprite;
			GetComponent<ImageBox> ().Init (data);
			int temp = cellArgs.id;
			GetComponent<Button> ().onClick.RemoveAllListeners ();
			// The lambda reads the cellArgs field at click time, so it sees whatever data the cell
			// was last configured with.
			GetComponent<Button> ().onClick.AddListener (() => {
				OnClickHeroHero (cellArgs.typeId,temp);
			});
		} else if (cellArgs.typeId == 2) {
			AboutHeroArgs ahaMap = DataTools.GetAboutHeroDes (Singleton<Game>.Instance.Create.SQLheroMap [cellArgs.id].id);
			data.img = Resources.Load ("Atals_new/Icon/HeroIcon/" + ahaMap.imagePic, typeof(Sprite)) as Sprite;
			// The level comes from the description's lv array indexed by its star, so m_star 2
			// picks lv[2].
			data.lv = ahaMap.lv [ahaMap.m_star].ToString ();
			if (Singleton<Game>.Instance.Create.SQLheroMap [cellArgs.id].visible == 0) {
				data.mask = "true";
			}
			data.star = ahaMap.m_star.ToString ();
			data.maxBlood=-1;
			data.campImg = Resources.Load ("Atlas/Pub/jiuguan_hero_" + ahaMap.m_camp, typeof(Sprite)) as Sprite;
			GetComponent<ImageBox> ().Init (data);
			// For map heroes the event ID is the description's m_id, not the cell id that owned
			// heroes send.
			int temp = ahaMap.m_id;
			GetComponent<Button> ().onClick.RemoveAllListeners ();
			GetComponent<Button> ().onClick.AddListener (() => {

				OnClickHeroHero (cellArgs.typeId,temp);
			});
		}
	}

	public void OnClickHeroHero (int type,int ID)
	{
		if (PlayerPrefs.GetString ("BeginnerGuide") == "true") {
			MVC.SendEvent("E_NextGuide");
		}

		BackpackArgs bpa = new BackpackArgs ();
		bpa.table = type;
		bpa.ID = ID;

		// A camp of -1 is sent as 0; every other camp is passed through unchanged.
		if (cellArgs.camp == -1) {
			bpa.num = 0;

		} else {
			bpa.num = cellArgs.camp;
		}

		MVC.SendEvent ("EB_Hero_hero", bpa);
	}
}
