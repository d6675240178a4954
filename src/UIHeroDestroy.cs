using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 英雄祭坛: the altar where heroes are dismantled. EB_HeroDestroy lists the owned heroes,
/// EB_HeroDesChoose picks one, and OnClickDestroy dismantles the picked ones:
/// each gives what HeroDestroyInfo holds for its star (war1 as S_War1, war2 as S_War2, ghost as
/// S_Soul, and getWar1 / getWar2 of what was spent on it), its gear goes back to the bag, and
/// UIHeroDestroyPar shows the gain. ComeIn tells where the screen was opened from (1 the town).
/// </summary>
public class UIHeroDestroy : View
{
	public int ComeIn;
	public Text txt_war1;
	public Text txt_war2;
	public Text txt_ghost;
	[SerializeField]
	private ScrollLoopController scroll;
	/// <summary> The SQLhero keys picked. </summary>
	private readonly List<int> chosen = new List<int>();

	public override string Name
	{
		get { return Consts.V_UIHeroDestroy; }
	}

	public void Awake()
	{
		MVC.RegisterView(this);
	}

	private void OnDestroy()
	{
		MVC.UnRegisterView(this);
	}

	public void Show()
	{
		chosen.Clear();
		Singleton<Game>.Instance.Create.Hero_sorting(0);
		Singleton<Game>.Instance.Create.staticObj = PrefabsKey.Load(PrefabsKey.UIComItem);
		if (Singleton<Game>.Instance.Create.staticObj.GetComponent<UIHeroDestroyCellData>() == null)
		{
			Singleton<Game>.Instance.Create.staticObj.AddComponent<UIHeroDestroyCellData>();
		}
		scroll.cellPrefab = Singleton<Game>.Instance.Create.staticObj.GetComponent<UIHeroDestroyCellData>();
		List<cellDataArgs> dataList = new List<cellDataArgs>();
		foreach (int key in Singleton<Game>.Instance.Create.SQLhero.Keys)
		{
			dataList.Add(new cellDataArgs() { id = key });
		}
		scroll.initWithData(dataList, false);
		ShowGain();
		gameObject.SetActive(true);
	}

	public void OnClickClose()
	{
		gameObject.SetActive(false);
		SendEvent("E_OpenLeader");
	}

	public void OnClickDestroy()
	{
		if (chosen.Count == 0)
		{
			SendEvent("EB_Tips", new TipsArgs() { describe = new string[] { "请选择要分解的英雄" } });
			return;
		}
		int[] gain = Gain();
		List<SQLHero> heroes = chosen.ConvertAll(key => Singleton<Game>.Instance.Create.SQLhero[key]);
		foreach (SQLHero hero in heroes)
		{
			foreach (int equip in new int[] { hero.arms, hero.clothes, hero.shoes, hero.ring })
			{
				if (equip > 0)
				{
					Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { (Singleton<Game>.Instance.Create.SQLequipment[equip].num + 1) + string.Empty }, "ID", "=", equip + string.Empty);
				}
			}
			Singleton<Game>.Instance.Create.DeleteSQL("Hero", hero.ID + string.Empty);
		}
		ReduceResourceArgs args = new ReduceResourceArgs() { id = -1, eventName = string.Empty, resNum = new Dictionary<string, int>() };
		args.resNum.Add("S_War1", -gain[0]);
		args.resNum.Add("S_War2", -gain[1]);
		args.resNum.Add("S_Soul", -gain[2]);
		SendEvent("E_ReduceResource", args);

		List<UIComItemArgs> items = new List<UIComItemArgs>();
		string[] icons = { "icon_hun1", "icon_hun2", "icon_soul" };
		for (int i = 0; i < gain.Length; i++)
		{
			if (gain[i] > 0)
			{
				items.Add(new UIComItemArgs() { icon = Resources.Load("Atlas/Icon/Resources/" + icons[i], typeof(Sprite)) as Sprite, btnNum = Saver.scienceNum(gain[i]) });
			}
		}
		GameObject par = PrefabsKey.Load(PrefabsKey.UIHeroDestroyPar);
		par.transform.SetParent(transform, false);
		par.GetComponent<UIHeroDestroyPar>().Init(items);
		par.GetComponent<UIHeroDestroyPar>().Close = () => par.SetActive(false);
		par.SetActive(true);
		Show();
	}

	/// <summary> What the picked heroes give: S_War1, S_War2 and S_Soul. </summary>
	private int[] Gain()
	{
		int[] gain = new int[3];
		foreach (int key in chosen)
		{
			SQLHero hero = Singleton<Game>.Instance.Create.SQLhero[key];
			HeroDestroyInfo info = DataTools.GetHeroDestroy(hero.star);
			gain[0] += info.war1 + (int)(hero.costWar1 * info.getWar1);
			gain[1] += info.war2 + (int)(hero.costWar2 * info.getWar2);
			gain[2] += info.ghost;
		}
		return gain;
	}

	private void ShowGain()
	{
		int[] gain = Gain();
		txt_war1.text = gain[0] + string.Empty;
		txt_war2.text = gain[1] + string.Empty;
		txt_ghost.text = gain[2] + string.Empty;
	}

	public override void RegisterEvents()
	{
		AttentionEvents.Add(Consts.EB_HeroDestroy);
		AttentionEvents.Add(Consts.EB_HeroDesChoose);
	}

	public override void UnRegisterEvents()
	{
		AttentionEvents.Remove(Consts.EB_HeroDestroy);
		AttentionEvents.Remove(Consts.EB_HeroDesChoose);
	}

	public override void HandleEvent(string eventName, object data)
	{
		switch (eventName)
		{
			case Consts.EB_HeroDestroy:
				Show();
				break;
			case Consts.EB_HeroDesChoose:
				HeroDestroySelectArgs select = (HeroDestroySelectArgs)data;
				// A tinted cell is reported again when the list reuses it, so a report only adds.
				if (!chosen.Contains(select.cellArgs.id))
				{
					chosen.Add(select.cellArgs.id);
				}
				select.cellArgs.color = Color.gray;
				select.btn.GetComponent<Image>().color = Color.gray;
				ShowGain();
				break;
		}
	}
}
