using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 精彩活动: the town's activity screen. It lists the general activities that are on now, each
/// through the item its kind calls for (kind 1, the first top-up bag, as UIActiviBagItem; the
/// gift, summon and hero tasks as UIWActiviItem), and the days of the activity sign-in. A claim's
/// EVENT_UPdActivityState refreshes them; the back button returns to the town.
/// </summary>
public class UIWoderfulActivi : View
{
	public Transform TabViewPoint;	//活动列表
	public Transform SignInPoint;	//签到

	public override string Name {
		get {
			return Consts.V_UIWonderfulActivi;
		}
	}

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
		LoadItem ();
	}

	/// <summary>
	/// Rebuilds the list: every activity that Util.ActivityEnd marked as started (IsStar), then the
	/// current month's sign-in days.
	/// </summary>
	public void LoadItem ()
	{
		ClearChild (TabViewPoint);
		ClearChild (SignInPoint);
		foreach (int type in Singleton<Game>.Instance.StaticData.GeneralActivitiesInfo.Keys) {
			foreach (GeneralActivitiesInfo info in Singleton<Game>.Instance.StaticData.GeneralActivitiesInfo[type]) {
				if (PlayerPrefs.GetInt ("IsStar" + info.id) != 1) {
					continue;
				}
				GameObject go = Place (type == 1 ? PrefabsKey.UIActiviBagItem : PrefabsKey.UIWActiviItem, TabViewPoint);
				if (type == 1) {
					go.GetComponent<UIActiviBagItem> ().Init (info);
				} else {
					go.GetComponent<UIWActiviItem> ().Init (info);
				}
			}
		}
		LoadSignIn ();
	}

	/// <summary>
	/// One item a day of the month (the SignInInfo rows whose "from_to" round covers the current
	/// one): claimed days are marked, and the next day can be claimed while the claimed days are
	/// fewer than the unlocked ones (dayNum_CanGet), as in the sign-in screen.
	/// </summary>
	void LoadSignIn ()
	{
		int wheel = PlayerPrefs.GetInt ("wheel", 1);
		int day = 0;
		int signDay = PlayerPrefs.GetInt ("SignInGetDay");
		foreach (SignInInfo info in Singleton<Game>.Instance.StaticData.SignInInfo.Values) {
			string[] round = info.wheel.Split ('_');
			if (wheel < int.Parse (round[0]) || wheel > int.Parse (round[1])) {
				continue;
			}
			GameObject go = Place (PrefabsKey.UIActiviSignInItem, SignInPoint);
			UIActiviSignInItem item = go.GetComponent<UIActiviSignInItem> ();
			UIComItemArgs args = new UIComItemArgs ();
			switch (info.type) {
			case 1:
				args.icon = Resources.Load ("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[info.tableID].picture, typeof(Sprite)) as Sprite;
				break;
			case 2:
				args.icon = Resources.Load ("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[info.tableID].picture, typeof(Sprite)) as Sprite;
				break;
			case 3:
				args.icon = Resources.Load ("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes (info.tableID).imagePic, typeof(Sprite)) as Sprite;
				break;
			}
			args.btnNum = info.num.ToString ();
			item.Item.Init (args);
			item.ImgFinish.gameObject.SetActive (day < signDay);
			bool canSign = day == signDay && signDay < PlayerPrefs.GetInt ("dayNum_CanGet", 1);
			item.FX_date.SetActive (canSign);
			Button btn = go.GetComponent<Button> ();
			btn.onClick.RemoveAllListeners ();
			btn.interactable = canSign;
			if (canSign) {
				btn.onClick.AddListener (() => {
					item.OnClickSign (info.type, info.tableID, info.num);
					LoadItem ();
				});
			}
			day++;
		}
	}

	/// <summary>An item of the list, made from its prefab and shown under its parent.</summary>
	GameObject Place (string key, Transform parent)
	{
		GameObject go = PrefabsKey.Load (key);
		go.transform.SetParent (parent);
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		if (!go.activeSelf) {
			go.SetActive (true);
		}
		return go;
	}

	void ClearChild (Transform parent)
	{
		for (int i = 0; i < parent.childCount; i++) {
			GameObject.Destroy (parent.GetChild (i).gameObject);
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
			// A claim sends this once a reward; the list is rebuilt after the claim has finished.
			Loom.QueueOnMainThread (() => {
				if (this) {
					LoadItem ();
				}
			}, 0.05f);
			break;
		}
	}

	public override void RegisterEvents ()
	{
		AttentionEvents.Add (EventString.EVENT_UPdActivityState);
	}

	public override void UnRegisterEvents ()
	{
		AttentionEvents.Remove (EventString.EVENT_UPdActivityState);
	}
}
