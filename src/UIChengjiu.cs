/*
 * Shows the achievement list. Each entry in the achievement rows that Game's Create holds becomes
 * one row item under tabViewPoint. Each build first recomputes every entry's button state from its
 * progress. The row then shows stars, the reward and a claim button from that state. Claiming a
 * reward sends a resource event, raises the entry's stored complete level by one and rebuilds the
 * list. OnEnable and Start share index so that the list is built only once on first show: index is
 * 2 when OnEnable rebuilt it and 1 once Start's delayed build ran.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIChengjiu : View
{
	/// <summary>
	/// Set to 2 when OnEnable rebuilt the list, which makes Start skip its delayed build, and to 1
	/// after that delayed build.
	/// </summary>
	private int index;

	public Transform tabViewPoint;

	public override string Name
	{
		get
		{
			return "E_Chengjiu";
		}
	}

	private void Awake()
	{
		MVC.RegisterView(this);
	}

	private void OnDestroy()
	{
		MVC.UnRegisterView(this);
	}

	private void OnEnable()
	{
		// OnEnable runs before Start on the first activation, so a rebuild here sets index to 2 in
		// time for Start to see it.
		if (PlayerPrefs.GetInt("UpdateChenjiu") == 1)
		{
			ClearChild();
			ShowItem();
			this.index = 2;
		}
	}

	private void Start()
	{
		MVC.SendEvent("EB_ResAndMoneyUpd", null);
		if (this.index != 2)
		{
			// The first build is deferred 0.05 seconds through Loom, unless OnEnable already built
			// the list.
			Loom.QueueOnMainThread(delegate
			{
				ShowItem();
				this.index = 1;
			}, 0.05f);
		}
	}

	public void ShowItem()
	{
		// States are recomputed before any row is built, because the rows read btn_state to pick
		// their sibling order and their button setup.
		btnState();
		List<SQLAchievementArgs> sQLAchi = Singleton<Game>.Instance.Create.SQLAchi;
		for (int i = 0; i < sQLAchi.Count; i++)
		{
			Transform transform = PrefabsKey.Load(PrefabsKey.UIChengjiuItem).transform;
			transform.SetParent(tabViewPoint);
			if (Singleton<Game>.Instance.Create.SQLAchi[i].btn_state == 1)
			{
				// Rows with btn_state 1 (target reached, reward not yet claimed) are moved to the
				// top, so claimable achievements show first.
				transform.SetSiblingIndex(0);
			}
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
			AchievementInfo achievementInfo = Singleton<Game>.Instance.StaticData.AchievementInfo[sQLAchi[i].ID];
			Sprite sprite = (Sprite)Resources.Load(achievementInfo.Picture, typeof(Sprite));
			transform.GetComponent<UIChengjiuItem>().icon.sprite = sprite;
			transform.GetComponent<UIChengjiuItem>().TitalName.text = achievementInfo.name;
			transform.GetComponent<UIChengjiuItem>().Jieshao.text = achievementInfo.introduce;
			ShowXingxing(transform, i);
			if (!transform.gameObject.activeSelf)
			{
				transform.gameObject.SetActive(true);
			}
		}
	}

	public void ShowXingxing(Transform Item, int id)
	{
		for (int i = 0; i < 5; i++)
		{
			// Stars below the complete level are filled: with complete 2, stars 0 and 1 get star_1
			// and stars 2 to 4 get star_4.
			if (Singleton<Game>.Instance.Create.SQLAchi[id].complete <= i)
			{
				Item.GetComponent<UIChengjiuItem>().Xingxing[i].sprite = (Sprite)Resources.Load("Atlas/Pub/star_4", typeof(Sprite));
			}
			else
			{
				Item.GetComponent<UIChengjiuItem>().Xingxing[i].sprite = (Sprite)Resources.Load("Atlas/Pub/star_1", typeof(Sprite));
			}
		}
		// State 3 means all five levels are done: the button is disabled and no reward is shown.
		// State 2 shows the reward with the button disabled, and any other state enables it.
		if (Singleton<Game>.Instance.Create.SQLAchi[id].btn_state == 3)
		{
			Item.GetComponent<UIChengjiuItem>().Finish.text = "已完成";
			Item.GetComponent<UIChengjiuItem>().Btn.GetComponent<Button>().interactable = false;
			Item.GetComponent<UIChengjiuItem>().Zuanshi.enabled = false;
			Item.GetComponent<UIChengjiuItem>().Num.text = string.Empty;
		}
		else if (Singleton<Game>.Instance.Create.SQLAchi[id].btn_state == 2)
		{
			Item.GetComponent<UIChengjiuItem>().Num.text = Convert.ToString(obtainReward(Singleton<Game>.Instance.Create.SQLAchi[id].ID));
			Item.GetComponent<UIChengjiuItem>().Btn.GetComponent<Button>().interactable = false;
			Item.GetComponent<UIChengjiuItem>().Zuanshi.enabled = true;
			Item.GetComponent<UIChengjiuItem>().Num.text = Convert.ToString(obtainReward(Singleton<Game>.Instance.Create.SQLAchi[id].ID));
		}
		else
		{
			Item.GetComponent<UIChengjiuItem>().Zuanshi.enabled = true;
			Item.GetComponent<UIChengjiuItem>().Num.text = Convert.ToString(obtainReward(Singleton<Game>.Instance.Create.SQLAchi[id].ID));
			Item.GetComponent<UIChengjiuItem>().Btn.GetComponent<Button>().interactable = true;
		}
		// The introduce text is a format string: the entry's current num goes in as {0} and the
		// target of its current level as {1}.
		Item.GetComponent<UIChengjiuItem>().Jieshao.text = string.Format(Singleton<Game>.Instance.StaticData.AchievementInfo[Singleton<Game>.Instance.Create.SQLAchi[id].ID].introduce, Singleton<Game>.Instance.Create.SQLAchi[id].num, obtainComplete(Singleton<Game>.Instance.Create.SQLAchi[id].ID));
		// A new listener is added every time a row is filled, so the rows are expected to be fresh
		// instances from ShowItem.
		Item.GetComponent<UIChengjiuItem>().Btn.GetComponent<Button>().onClick.AddListener(delegate
		{
			OnClick(id);
		});
	}

	/// <summary>
	/// Reads the stored complete level for achievement i and returns the matching target. Level 0
	/// gives achievement1, 1 gives achievement2, 2 gives achievement3, 3 gives achievement4, and
	/// any other value gives achievement5. The query must return at least one row, or list[0]
	/// throws.
	/// </summary>
	public int obtainComplete(int i)
	{
		List<int> list = new List<int>();
		foreach (int value in Singleton<Game>.Instance.Create.query2("achievement", new string[1] { "complete" }, new string[1] { "ID" }, new string[1] { "=" }, new string[1] { string.Empty + i }))
		{
			list.Add(value);
		}
		return (list[0] != 0) ? ((list[0] == 1) ? Singleton<Game>.Instance.StaticData.AchievementInfo[i].achievement2 : ((list[0] == 2) ? Singleton<Game>.Instance.StaticData.AchievementInfo[i].achievement3 : ((list[0] != 3) ? Singleton<Game>.Instance.StaticData.AchievementInfo[i].achievement5 : Singleton<Game>.Instance.StaticData.AchievementInfo[i].achievement4))) : Singleton<Game>.Instance.StaticData.AchievementInfo[i].achievement1;
	}

	/// <summary>
	/// Same level lookup as obtainComplete, but it returns reward1 to reward5; level 1, for
	/// example, gives reward2.
	/// </summary>
	public int obtainReward(int i)
	{
		List<int> list = new List<int>();
		foreach (int value in Singleton<Game>.Instance.Create.query2("achievement", new string[1] { "complete" }, new string[1] { "ID" }, new string[1] { "=" }, new string[1] { string.Empty + i }))
		{
			list.Add(value);
		}
		return (list[0] != 0) ? ((list[0] == 1) ? Singleton<Game>.Instance.StaticData.AchievementInfo[i].reward2 : ((list[0] == 2) ? Singleton<Game>.Instance.StaticData.AchievementInfo[i].reward3 : ((list[0] != 3) ? Singleton<Game>.Instance.StaticData.AchievementInfo[i].reward5 : Singleton<Game>.Instance.StaticData.AchievementInfo[i].reward4))) : Singleton<Game>.Instance.StaticData.AchievementInfo[i].reward1;
	}

	public void btnState()
	{
		for (int i = 0; i < Singleton<Game>.Instance.Create.SQLAchi.Count; i++)
		{
			SQLAchievementArgs sQLAchievementArgs = Singleton<Game>.Instance.Create.SQLAchi[i];
			int btn_state;
			// Five or more completed levels fix the state at 3. Otherwise the state is 1 when num
			// has reached the current target and 2 when it has not: num 40 against a target of 50
			// gives 2.
			if (Singleton<Game>.Instance.Create.SQLAchi[i].complete >= 5)
			{
				btn_state = (Singleton<Game>.Instance.Create.SQLAchi[i].btn_state = 3);
			}
			else
			{
				btn_state = ((Singleton<Game>.Instance.Create.SQLAchi[i].num >= obtainComplete(Singleton<Game>.Instance.Create.SQLAchi[i].ID)) ? (Singleton<Game>.Instance.Create.SQLAchi[i].btn_state = 1) : (Singleton<Game>.Instance.Create.SQLAchi[i].btn_state = 2));
			}
			sQLAchievementArgs.btn_state = btn_state;
		}
	}

	public void OnClick(int index)
	{
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_getAward);
		MVC.SendEvent("EB_ResAndMoneyUpd", null);
		ReduceResourceArgs reduceResourceArgs = new ReduceResourceArgs
		{
			id = -1,
			eventName = string.Empty,
			resNum = new Dictionary<string, int>()
		};
		// The reward amount is negated before it goes into the reduce-resource event.
		reduceResourceArgs.resNum.Add("S_Diamond", -1 * obtainReward(Singleton<Game>.Instance.Create.SQLAchi[index].ID));
		MVC.SendEvent("E_ReduceResource", reduceResourceArgs);
		UIComItemArgs uIComItemArgs = new UIComItemArgs();
		uIComItemArgs.icon = (Sprite)Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[2].picture, typeof(Sprite));
		uIComItemArgs.btnNum = Saver.scienceNum(obtainReward(Singleton<Game>.Instance.Create.SQLAchi[index].ID));
		ToastArgs toastArgs = new ToastArgs();
		toastArgs.text = "领取成功";
		toastArgs.args = new List<UIComItemArgs>();
		toastArgs.args.Add(uIComItemArgs);
		MVC.SendEvent("EB_NEWTips", toastArgs);
		List<int> list = new List<int>();
		// Both num and complete are queried, so list[1] holds the complete column, which is raised
		// by one in the table below.
		List<int> values = Singleton<Game>.Instance.Create.query2("achievement", new string[2] { "num", "complete" }, new string[1] { "ID" }, new string[1] { "=" }, new string[1] { string.Empty + Singleton<Game>.Instance.Create.SQLAchi[index].ID });
		foreach (int value in values)
		{
			list.Add(value);
		}
		Singleton<Game>.Instance.Create.ModifySQL("achievement", new string[1] { "complete" }, new string[1] { Convert.ToString(list[1] + 1) }, "ID", "=", string.Empty + Singleton<Game>.Instance.Create.SQLAchi[index].ID);
		Singleton<Game>.Instance.Create.SQLAchi[index].btn_state = 3;
		// ShowItem runs btnState again, which recomputes each state from the entry's in-memory
		// complete and num.
		ClearChild();
		ShowItem();
	}

	public void OnClickHelpInfo()
	{
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		GameObject gameObject = PrefabsKey.Load(PrefabsKey.UIHelp);
		gameObject.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
		gameObject.transform.localScale = new Vector2(1f, 1f);
		gameObject.transform.localPosition = new Vector2(0f, 0f);
		// 18 is passed as the event data for the help panel.
		MVC.SendEvent("E_Help", 18);
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}

	public void ClearChild()
	{
		if (tabViewPoint.childCount > 0)
		{
			// Destroy only takes effect at the end of the frame, so childCount stays the same
			// during the loop and indexing by i reaches every child.
			for (int i = 0; i < tabViewPoint.childCount; i++)
			{
				UnityEngine.Object.Destroy(tabViewPoint.GetChild(i).gameObject);
			}
		}
	}

	public void OnclickBack()
	{
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);
		// The panel is deactivated and then handed to cacheUtil, and the leader view is asked to
		// open.
		base.gameObject.SetActive(false);
		Singleton<Game>.Instance.cacheUtil.DelGameObject(PrefabsKey.UIChengjiu, base.gameObject);
		MVC.SendEvent("E_OpenLeader", null);
	}

	public override void RegisterEvents()
	{
	}

	public override void UnRegisterEvents()
	{
	}

	public override void HandleEvent(string eventName, object data)
	{
	}
}
