/*
 * Shows the heroes of one camp as a grid of icons in a ScrollUtil. Each camp has its own tab
 * toggle. Heroes whose visible value is 0 or less get a disabled icon. The list handed to the
 * scroll is kept in step with heroArgs, so the index the scroll passes back finds the matching
 * hero. Tapping an icon opens the hero description panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIHeroMap : MonoBehaviour
{
	public Transform tabViewPoint;

	public Image[] img;

	public Image[] T_img;

	public Toggle[] tabs;

	public ScrollUtil scroll;

	private List<AboutHeroArgs> heroArgs = new List<AboutHeroArgs>();

	private void Start()
	{
		scroll.PrefabsName = PrefabsKey.UIComItem;
		scroll.CallBack = OnclickHero;
		// Camp 3 is shown first.
		ShowHeroMap(3);
	}

	public void ShowHeroMap(int camp)
	{
		// A toggle change fires for both on and off, so only the tab that turned on rebuilds the
		// list.
		if (tabs[camp - 1].isOn)
		{
			Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
			// Both image arrays are indexed together, so T_img must be at least as long as img.
			// Only the selected camp shows its T_img, and its img is hidden.
			for (int i = 0; i < img.Length; i++)
			{
				img[i].enabled = true;
				T_img[i].enabled = false;
			}
			img[camp - 1].enabled = false;
			T_img[camp - 1].enabled = true;
			ClearChild();
			List<BaseItemArgs> list = new List<BaseItemArgs>();
			heroArgs.Clear();
			for (int j = 0; j < Singleton<Game>.Instance.Create.SQLheroMap.Count; j++)
			{
				AboutHeroArgs aboutHeroDes = DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLheroMap[j].id);
				SQLHeroMapArgs sQLHeroMapArgs = Singleton<Game>.Instance.Create.SQLheroMap[j];
				if (camp == aboutHeroDes.m_camp)
				{
					UIComItemArgs uIComItemArgs = new UIComItemArgs();
					uIComItemArgs.icon = (Sprite)Resources.Load("Atals_new/Icon/HeroIcon/" + aboutHeroDes.imagePic, typeof(Sprite));
					uIComItemArgs.star = aboutHeroDes.m_star;
					uIComItemArgs.camp = aboutHeroDes.m_camp;
					if (sQLHeroMapArgs.visible >= 1)
					{
						uIComItemArgs.iconDisabled = false;
					}
					else
					{
						uIComItemArgs.iconDisabled = true;
					}
					list.Add(uIComItemArgs);
					// The hero is added at the same position as its icon args, so the scroll's
					// index addresses heroArgs directly.
					heroArgs.Add(aboutHeroDes);
				}
			}
			scroll.Refresh(list);
		}
	}

	public void OnclickHero(GameObject item, int index)
	{
		item.GetComponent<Button>().onClick.AddListener(delegate
		{
			Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
			BackpackArgs backpackArgs = new BackpackArgs();
			backpackArgs.table = 2;
			backpackArgs.ID = heroArgs[index].m_id;
			GameObject gameObject = PrefabsKey.Load(PrefabsKey.UIHeroDes);
			gameObject.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
			gameObject.transform.localScale = new Vector2(1f, 1f);
			gameObject.transform.localPosition = Vector3.zero;
			int num = Util.Adapt();
			// The description panel is inset by the Util.Adapt amount on both the left and the
			// right.
			gameObject.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0f);
			gameObject.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0f);
			MVC.SendEvent("EB_HeroDes", backpackArgs);
			if (!gameObject.activeSelf)
			{
				gameObject.SetActive(true);
			}
		});
	}

	public void ClearChild()
	{
		if (tabViewPoint.childCount <= 0)
		{
			return;
		}
		// Child 0 is taken on each pass, with the count read first, so this relies on
		// DelGameObject moving each object out of tabViewPoint.
		int count = tabViewPoint.childCount;
		for (int i = 0; i < count; i++)
		{
			Singleton<Game>.Instance.cacheUtil.DelGameObject(PrefabsKey.UIComItem, tabViewPoint.GetChild(0).gameObject);
		}
	}
}
