/*
 * Shows an owned hero as a choice for star raising. On click it sends EB_selectUpStarHero with the
 * cell's GameObject, hero id and currSelect.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 从背包显示的英雄选择框cell
/// </summary>
public class UIshowBagHeroDesCellData : ScrollCell
{

	private cellDataArgs cellArgs;


	public override void configureCellData ()
	{

		cellArgs = (cellDataArgs)DataObject;
		int ID = cellArgs.id;
		GetComponent<Button> ().onClick.RemoveAllListeners ();
		GetComponent<Button> ().onClick.AddListener (() => {
			selectedHero (ID,cellArgs.currSelect);
		});
		// Material and colour are reset first, so a cell reconfigured after being selected starts
		// plain.
		GetComponent<ImageBox>().img.material=null;

		GetComponent<ImageBox> ().sqlId = cellArgs.id;
		GetComponent<ImageBox>().img.color=Color.white;
		ImageBoxArgs data = new ImageBoxArgs ();
		// The star comes from the hero's description, not from the SQLhero record.
		data.star =DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLhero [cellArgs.id].tableID).m_star.ToString();
		data.lv =  Singleton<Game>.Instance.Create.SQLhero [cellArgs.id].lv + "";
		data.img = Resources.Load ("Atals_new/Icon/HeroIcon/" + 
		                           DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLhero [cellArgs.id].tableID).imagePic, typeof(Sprite)) as Sprite;


		if (cellArgs.isSelect) {
			data.empty = Resources.Load ("Atlas/College/OK",typeof(Sprite)) as Sprite;
		}

		GetComponent<ImageBox>().Init (data);
		
		if (cellArgs.isSelect) {
			GetComponent<ImageBox>().img.material=Saver.grepMat;
		}




	}
	
	/// <summary>
	/// 选中英雄进行升星
	/// </summary>
	public void selectedHero (int num,int currSelect)
	{
		// The payload is built from the cellArgs field, not from the two arguments.
		selectUpStarHero bpa = new  selectUpStarHero();
		bpa.obj = this.gameObject;

		bpa.id=cellArgs.id;
		bpa.type=cellArgs.currSelect;

		MVC.SendEvent ("EB_selectUpStarHero", bpa);
		

	}
	
	
	
	



}
