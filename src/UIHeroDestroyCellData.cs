/*
 * Shows one hero in the altar list and reports selection through the EB_HeroDesChoose event. Cells
 * whose color is not white are greyed and announce themselves as chosen while being configured.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 英雄祭坛装饰的cell
/// </summary>
public class UIHeroDestroyCellData : ScrollCell
{

	private cellDataArgs cellArgs;
	

	public override void configureCellData ()
	{

		cellArgs = (cellDataArgs)DataObject;


			UIComItemArgs uicArgs = new UIComItemArgs ();
			// A hero id missing from SQLhero ends configuration early, leaving the cell's previous
			// visuals and click handler in place.
			if (!Singleton<Game>.Instance.Create.SQLhero.ContainsKey (cellArgs.id)) {
				return;
			}
			AboutHeroArgs aba = DataTools.GetAboutHeroDes (Singleton<Game>.Instance.Create.SQLhero [cellArgs.id].tableID);
			uicArgs.icon = Resources.Load ("Atals_new/Icon/HeroIcon/" + aba.imagePic, typeof(Sprite)) as Sprite;
			uicArgs.lv = Singleton<Game>.Instance.Create.SQLhero [cellArgs.id].lv.ToString ();
			uicArgs.star = Singleton<Game>.Instance.Create.SQLhero [cellArgs.id].star;
			uicArgs.camp=aba.m_camp;
		GetComponent<UIComItem> ().Init (uicArgs);

		if (cellArgs.color!=Color.white)
		{
			// The grey material is loaded by its PrefabsKey path on each configure.
			GetComponent<UIComItem>().icon.material=Resources.Load(PrefabsKey.GreyMaterial,typeof(Material)) as Material;
		}else{
			GetComponent<UIComItem>().icon.material=null;
		}

			GetComponent<Button> ().onClick.RemoveAllListeners ();
			GetComponent<UIComItem> ().sqlId = cellArgs.id;
			GetComponent<Button> ().onClick.AddListener (() => {
				Choose (GetComponent<Button>(),cellArgs);
			});

		// Calling Choose here, and not only on click, lets preselected cells register without user
		// input.
		if (cellArgs.color!=Color.white)
		{
			Choose (GetComponent<Button>(),cellArgs);
		}
	}

	public void Choose (Button btn,cellDataArgs cellArgs)
	{
		HeroDestroySelectArgs hdsa = new HeroDestroySelectArgs ();
		hdsa.btn = btn;
		hdsa.cellArgs = cellArgs;
		MVC.SendEvent("EB_HeroDesChoose", hdsa);
	}
}
