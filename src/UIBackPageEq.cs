/*
 * Fills a content container with UIComItem entries for one of two pickers: equipment of a single
 * type to put on, or heroes to multi-select. Init lists owned equipment, and a click runs the
 * puton callback, advances the beginner guide and then calls the Close delegate. InitHero filters
 * the player's heroes, highlights those already chosen, and toggles selection on click within a
 * limit taken from resData. ClearItem hands the entries back to cacheUtil.
 */
using static Delegate;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIBackPageEq : MonoBehaviour
{
	public GameObject content;

	/// <summary>
	/// Close is invoked both by the equipment item clicks in Init and by OnClickBtn.
	/// </summary>
	public FuncClose Close;

	private Function puton;

	public Button Btn;

	private int type;

	public void Init(int type, int eqId, Function puton)
	{
		this.type = type;
		this.puton = puton;
		// The ID of each equipment record looks up its static EquipmentInfo, and an item is made
		// only when that info's type matches and the record's num is above zero.
		foreach (int key in Singleton<Game>.Instance.Create.SQLequipment.Keys)
		{
			EquipmentInfo equipmentInfo = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[key].ID];
			if (type == equipmentInfo.type && Singleton<Game>.Instance.Create.SQLequipment[key].num > 0)
			{
				UIComItemArgs uIComItemArgs = new UIComItemArgs();
				GameObject gameObject = PrefabsKey.Load(PrefabsKey.UIComItem);
				UIComItem component = gameObject.GetComponent<UIComItem>();
				uIComItemArgs.icon = (Resources.Load("Atlas/" + equipmentInfo.picture, typeof(Sprite)) as Sprite);
				uIComItemArgs.star = equipmentInfo.star;
				uIComItemArgs.color = equipmentInfo.color;
				component.Init(uIComItemArgs);
				gameObject.transform.SetParent(content.transform);
				gameObject.transform.localScale = Vector2.one;
				gameObject.transform.localPosition = Vector3.zero;
				// The handler captures this iteration's key and the type, so each item equips its
				// own record. It calls puton, then takes the guide step, then closes.
				gameObject.GetComponent<Button>().onClick.AddListener(delegate
				{
					puton(type, key);
					if (PlayerPrefs.GetString("BeginnerGuide") == "true")
					{
						MVC.SendEvent("E_NextGuide");
					}
					Close();
				});
				if (!gameObject.activeSelf)
				{
					gameObject.SetActive(value: true);
				}
			}
		}
	}

	public void InitHero(int heroId, Function select, Dictionary<int, int> selectHero, Dictionary<int, int> otherHero, Dictionary<int, string[]> resData, int index = 0, int id = 0, int camp = 0, int start = 0)
	{
		foreach (int key in Singleton<Game>.Instance.Create.SQLhero.Keys)
		{
			SQLHero sql = Singleton<Game>.Instance.Create.SQLhero[key];
			// Heroes already in otherHero are skipped. The id, camp and start filters apply only
			// when above zero, matching tableID, camp and star; for example, camp 2 keeps only
			// camp-2 heroes.
			if (otherHero.ContainsKey(sql.ID) || (id > 0 && id != sql.tableID) || (camp > 0 && camp != sql.camp) || (start > 0 && start != sql.star))
			{
				continue;
			}
			AboutHeroArgs aboutHeroDes = DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLhero[key].tableID);
			GameObject gameObject = PrefabsKey.Load(PrefabsKey.UIComItem);
			gameObject.transform.SetParent(content.transform);
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			if (!gameObject.activeSelf)
			{
				gameObject.SetActive(value: true);
			}
			UIComItemArgs uIComItemArgs = new UIComItemArgs();
			uIComItemArgs.icon = (Resources.Load("Atals_new/Icon/HeroIcon/" + aboutHeroDes.imagePic, typeof(Sprite)) as Sprite);
			uIComItemArgs.star = sql.star;
			uIComItemArgs.camp = sql.camp;
			uIComItemArgs.lv = Singleton<Game>.Instance.Create.SQLhero[key].lv.ToString();
			UIComItem uiitem = gameObject.GetComponent<UIComItem>();
			uiitem.Init(uIComItemArgs);
			// Heroes already in selectHero start highlighted, and the click handler below uses the
			// same SelectItem call for both adding and removing.
			if (selectHero.ContainsKey(sql.ID))
			{
				uiitem.SelectItem();
			}
			gameObject.GetComponent<Button>().onClick.AddListener(delegate
			{
				// A click on a selected hero removes it. Adding is refused once selectHero holds
				// as many entries as resData[index][1] parses to; with a limit of "3" and 3
				// chosen, the click returns without calling select. After either change,
				// select(index, id) is called.
				if (selectHero.ContainsKey(sql.ID))
				{
					selectHero.Remove(sql.ID);
					uiitem.SelectItem();
				}
				else
				{
					if (selectHero.Count >= int.Parse(resData[index][1]))
					{
						return;
					}
					selectHero.Add(sql.ID, sql.ID);
					uiitem.SelectItem();
				}
				select(index, sql.ID);
			});
		}
	}

	public void ClearItem()
	{
		// Child 0 is passed to cacheUtil.DelGameObject on each pass, so the loop ends only if that
		// call detaches the child from content.
		while (content.transform.childCount > 0)
		{
			Singleton<Game>.Instance.cacheUtil.DelGameObject(PrefabsKey.UIComItem, content.transform.GetChild(0).gameObject);
		}
	}

	public void OnClickBtn()
	{
		Close();
	}
}
