/*
 * Seven-day activity window. Choosing a day loads that day's static activities grouped by type,
 * names the type tabs and shows the first tab. A later pass refreshes day locks and red dots. Tab
 * changes clear TabViewPoint and fill it with item prefabs for the chosen type. Start also records
 * how many heroes reach certain advance levels in the SevenActivity table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

/// <summary>
/// 七日奖励
/// </summary>
public class UISevenDBoon : View
{
	public override string Name {
		get {
			return "V_UISevenActivity";
		}
	}

	public Transform[] DayToggle;//每天toggle
	public Toggle[] toggles;//每个活动类型toggle

	public Button ImgAdv;
	public Transform TabViewPoint;
	public Image[] redDayImg;
	public Image[] redTypeImg;
	public Text[] TogName;

	public int[] types;
	/// <summary>
	/// Activity lists keyed by type for the selected day. SelectDay sets it, and the item loaders
	/// read it.
	/// </summary>
	Dictionary<int,List<ActivityInfo>> days;
	
	private static int indexDay = 1;

	/// <summary>
	/// When nonzero, the next Show skips its click sound; Show then resets it to 0.
	/// </summary>
	public int comeIn = 0;

	private long FixedUndateTime;
	/// <summary>
	/// Last tab shown. SelectDay sets it to -1, so the same tab reloads for a new day.
	/// </summary>
	private int oldIndex;
	private int curDay = 1;

	void Awake ()
	{
		MVC.RegisterView (this);
	}

	void OnDestroy ()
	{
		MVC.UnRegisterView (this);
	}

	void Start ()
	{
		// Requires "FixedUndateTime" to be stored as a number, or parsing fails.
		FixedUndateTime = long.Parse (PlayerPrefs.GetString ("FixedUndateTime"));
		SendEvent (EventString.EB_ResAndMoneyUpd);
		Loom.QueueOnMainThread (() => {
			HaveHero ();
		}, 0.01f);
		SelectDay (1);
	}

	public void UpdateToggleRedImg ()
	{
		Dictionary<int,List<ActivityInfo>> days = Singleton<Game>.Instance.StaticData.ActivityInfo [curDay];//获取静态表对应的那天的数据
		int tog = 0;
		// Tabs are counted in the dictionary's key order, the same order SelectDay uses for
		// TogName. For type 1, the dot stays on if any unclaimed entry (state ≤ 0) has a
		// requirement at or below EnterNum. For example, EnterNum 3 with an unclaimed requirement
		// of 2 lights it.
		foreach (var item in days.Keys) {
			if (item == 1) {//等级礼包
				List<ActivityInfo> info = days [item];
				foreach (var var in info) {
					if (Singleton<Game>.Instance.Create.SQLSevenActivityState [var.id].state > 0) {
						continue;
					}
					if (PlayerPrefs.GetInt ("EnterNum", 1) >= var.requirement) {
						redTypeImg [tog].gameObject.SetActive (true);
						SendEvent (EventString.E_RedTips, "sevenActivity");	
						break;
					} else {
						redTypeImg [tog].gameObject.SetActive (false);
					}
				}
			} else {
				if (Util.GetDayActivity (curDay, item)) {
					redTypeImg [tog].gameObject.SetActive (true);
				} else {
					redTypeImg [tog].gameObject.SetActive (false);
				}
			}
			
			tog++;
		}
	}

	//当前登录的天
	void Time(int type=0)
	{
		if(PlayerPrefs.GetInt ("SignInGetDay") == 0 )
		{
			DayToggle [0].GetComponent<Toggle>().enabled=true;
			DayToggle [0].GetComponent<Toggle>().targetGraphic.GetComponent<Image> ().material = null;

			if (Util.GetDayActivity (1, 0)) {
				redDayImg [0].gameObject.SetActive (true);
				SendEvent (EventString.E_RedTips, "sevenActivity");
			} else {
				redDayImg [0].gameObject.SetActive (false);
			}
		}
		
		// Days up to EnterNum (default 1) are enabled and get their red dots; later days are
		// disabled and greyed. Day 1 is never greyed. For example, EnterNum 3 leaves days 4–7
		// grey.
		for (int i = 1; i <= 7; i++) {
			if(PlayerPrefs.GetInt ("EnterNum", 1) >= i)
			{
				DayToggle [i-1].GetComponent<Toggle>().enabled=true;
				DayToggle [i-1].GetComponent<Toggle>().targetGraphic.GetComponent<Image> ().material = null;
				if (Util.GetDayActivity (i, 0)) {
					redDayImg [i-1].gameObject.SetActive (true);
				} else {
					redDayImg [i-1].gameObject.SetActive (false);
				}
			}
			else
			{
				if(i!=1)
				{
					DayToggle [i-1].GetComponent<Toggle>().enabled=false;
					DayToggle [i-1].GetComponent<Toggle>().targetGraphic.GetComponent<Image> ().material =
						Resources.Load (PrefabsKey.GreyMaterial, typeof(Material)) as Material;
				}
			}
		}

		UpdateToggleRedImg ();
	}

	public void HaveHero()
	{
		int four = 0;
		int five = 0;

		// four counts heroes at advance exactly 3, and five counts those at advance 4 or more.
		// They are written to HaveHero and HaveFourLvHero respectively.
		foreach (var item in Singleton<Game>.Instance.Create.SQLhero.Keys) {
			SQLHero hs = Singleton<Game>.Instance.Create.SQLhero[item];
			if(hs.advance == 3)
			{
				four++;
			}
			if(hs.advance>=4)
			{
				five++;
			}
		}

		Singleton<Game>.Instance.Create.ModifySQL("SevenActivity", new string[]{"HaveHero", "HaveFourLvHero"}, new string[]{four + "", five+""}, "ID", "=", 1 + "");
	}

	//显示当天活动的分类
	public void Show(int index)
	{
		// Tabs are 1-based. A tab loads only when it is on and differs from the last one shown.
		if (toggles [index - 1].isOn && oldIndex != index) {	
		
			oldIndex = index;

			if (comeIn == 0) {
				Singleton<Game>.Instance.Sound.PlayMusic (SoundKey.sfx_button_down);
			}
			comeIn = 0;

			// Tab 4 uses bag items built in one pass. Its red dot is hidden and ComeIn plus the
			// day number is stored as 1.
			if (index == 4) {
				PlayerPrefs.SetInt ("ComeIn" + curDay, 1);
				redTypeImg [3].gameObject.SetActive (false);

				Loom.QueueOnMainThread (() => {
					ClearChild ();
					LoadBagItem (index);
				}, 0.05f);
			} else {
				Loom.QueueOnMainThread (() => {
					ClearChild ();//清除上一次的Item
					StartCoroutine (LoadItem (index));//加载物品
				});
			}
		}
	}

	IEnumerator LoadItem(int index)
	{
		// Creates one item per frame, so long lists appear gradually.
		yield return new WaitForEndOfFrame();

		List<ActivityInfo> infos = days [types[index-1]];
		foreach (var item in infos) {
			GameObject go = PrefabsKey.Load (PrefabsKey.UISevenDItem);
			go.transform.SetParent (TabViewPoint);
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;

			go.GetComponent<SevenDItem> ().Init (item);
			yield return new WaitForEndOfFrame();
		}
	}

	public void LoadBagItem(int index)
	{
		List<ActivityInfo> infos = days [types[index-1]];
		foreach (var item in infos) {
			GameObject go = PrefabsKey.Load (PrefabsKey.UISevenDBagItem);
			go.transform.SetParent (TabViewPoint);
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			go.transform.GetComponent<SevenDBagItem> ().Init (item);
		}
	}

	public void ShowTab(int index)
	{
		if (index < toggles.Length) {
			if (!toggles [index].isOn) {
				toggles [index].isOn = true;
			} else {
				toggles [index].isOn = false;
			}
		}
	}

	//选择了某一天
	public void SelectDay(int day)
	{
		Loom.QueueOnMainThread (() => {
			curDay = day;
			oldIndex = -1;

			// curDay and oldIndex are updated even when the toggle is off and the setup is
			// skipped.
			if (!DayToggle [day-1].GetComponent<Toggle> ().isOn) {
				return;
			}
			
			days = Singleton<Game>.Instance.StaticData.ActivityInfo [day];
			types = new int[days.Keys.Count];
			int tog = 0;
			
			foreach (var item in days.Keys) {
				types [tog] = item;
				TogName [tog].text = Util.GetActivityType (item);
				tog++;
			}
			// If the first tab is already on, Show(1) is called directly; otherwise ShowTab(0)
			// switches it on.
			if (toggles [0].isOn) {
				Show (1);
			} else {
				ShowTab (0);
			}

		}, 0.05f);

		// Runs at 0.06 s, just after the 0.05 s setup above.
		Loom.QueueOnMainThread (() => {
			Time ();
		}, 0.06f);
	}

	//清空所有Item
	public void ClearChild ()
	{
		if (TabViewPoint.childCount > 0) {
			for (int i = 0; i < TabViewPoint.childCount; i++) {
				// Destroy takes effect at the end of the frame, so childCount stays fixed during
				// the loop and every child is removed.
				GameObject.Destroy (TabViewPoint.GetChild (i).gameObject);
			}
		}
	}

	public void OnclickBack ()
	{
		Singleton<Game>.Instance.Sound.PlayMusic (SoundKey.sfx_button_close);
		this.gameObject.SetActive (false);
		GameObject.Destroy (this.gameObject);
		MVC.SendEvent (EventString.E_OpenLeader);
	}

	public override void HandleEvent (string eventName, object data)
	{
		switch (eventName) {
		case EventString.EVENT_UPdActivityState:
			Loom.QueueOnMainThread (() => {
				Time ();
			}, 0.05f);
			break;
		case EventString.E_UpdateDay:
			// Keeps the sign-in day reported by E_UpdateDay in the static indexDay.
			indexDay = PlayerPrefs.GetInt ("SignInGetDay");
			break;
		}
	}



	public override void RegisterEvents ()
	{
		AttentionEvents.Add (EventString.EVENT_UPdActivityState);
		AttentionEvents.Add (EventString.E_UpdateDay);
	}

	public override void UnRegisterEvents ()
	{
		AttentionEvents.Remove (EventString.EVENT_UPdActivityState);
		AttentionEvents.Remove (EventString.E_UpdateDay);
	}

}
