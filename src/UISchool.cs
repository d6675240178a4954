/*
 * Shows the school screen, whose three tabs lay out college buttons, one UISchComItem per college
 * of the chosen type, inside prefab panels under TabViewPoint. Each tab load clears schComItems
 * and refills it in creation order, so a button's place in that list equals the index given to its
 * Init and later sent back with EB_SchoolAccelerate or EB_SchoolStudyUpd. A coroutine started in
 * Start ticks every listed button's timer once a second. The view registers with MVC in Awake and
 * unregisters in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISchool : View {

	public Transform TabViewPoint;
	/// <summary>
	/// While nonzero, showing tab 1 skips the click sound; showing any other tab resets it to 0, so
	/// later clicks play the sound.
	/// </summary>
	public int ComeIn;
	/// <summary>
	/// Shown only on the combat tab; the occupation and production loads hide it.
	/// </summary>
	public GameObject Boss;
	public Toggle[] Toggles;
	public Image mask;

	/// <summary>
	/// Buttons of the current tab in creation order; each list index equals the index passed to
	/// that button's Init.
	/// </summary>
	public List<UISchComItem>  schComItems=new List<UISchComItem>();

	void Awake () {
		MVC.RegisterView (this);
	}

	void Start ()
	{
		// Asks for a resource refresh, starts the one-second timer loop, then shows tab 1, which
		// loads only if its toggle is on.
		MVC.SendEvent ("EB_ResAndMoneyUpd");
		StartCoroutine (SchoolUpd ());
		TabShow (1);
	}
	private void OnDestroy() {
		MVC.UnRegisterView (this);
	}
	/// <summary>
	/// Tabs the show.
	/// </summary>
	/// <param name="Tab">Tab.</param>
	public void TabShow (int Tab)
	{
		// Toggle callbacks fire on switching off as well, so only the toggle that is on loads its
		// tab. Tab is a 1-based index into Toggles.
		if (!Toggles [Tab - 1].isOn) {
			return;
		}
		if (Tab != 1) {
			ComeIn = 0;
		}
		if (ComeIn == 0) {
			Singleton<Game>.Instance.Sound.PlayMusic (SoundKey.sfx_button_down);
		}
		// Each case clears the old panel before loading the new one; values outside 1 to 3 change
		// nothing.
		switch (Tab) {
		case 1:
			ClearChild ();
			this.LoadOccupation ();
			break;
		case 2:
			ClearChild ();
			this.LoadProduction ();
			break;
		case 3:
			ClearChild ();
			this.LoadCambat ();
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Clears the child gameobject
	/// </summary>
	public void ClearChild ()
	{
		// Destroy takes effect only at the end of the frame, so childCount does not shrink during
		// the loop and every child is visited; the old panel stays in the hierarchy until then.
		if (TabViewPoint.childCount > 0) {
			for (int i = 0; i < TabViewPoint.childCount; i++) {
				Destroy (TabViewPoint.GetChild (i).gameObject);
			}
		}	
	}

	public override string Name {
		get {
			return "EVENT_School";
		}
	}
	/// <summary>
	/// Loads the cambat.
	/// </summary>
	public void LoadCambat ()
	{
		// Combat colleges are spread over six panels by their Unlock value 1 to 6, each panel with
		// its own slot counter; a college whose Unlock is outside 1 to 6 is still created and
		// listed but put into no panel.
		schComItems.Clear ();
		Boss.SetActive (true);
		PlayerPrefs.SetInt ("IsAddSpeed",0);
		if (PlayerPrefs.GetString ("BeginnerGuide") == "true") {
			MVC.SendEvent ("E_NextGuide");
		}
		GameObject UISchCombaItems_1 = PrefabsKey.Load (PrefabsKey.UISchCombaItem);
		UISchCombaItems_1.transform.SetParent (TabViewPoint);
		UISchCombaItems_1.transform.localPosition = Vector3.zero;
		UISchCombaItems_1.transform.localScale = Vector3.one;
		UICombatItem UISchCombaItem_1 = UISchCombaItems_1.GetComponent<UICombatItem> ();

		GameObject UISchCombaItems_2 = PrefabsKey.Load (PrefabsKey.UISchCombaItem);
		UISchCombaItems_2.transform.SetParent (TabViewPoint);
		UISchCombaItems_2.transform.localPosition = Vector3.zero;
		UISchCombaItems_2.transform.localScale = Vector3.one;
		UICombatItem UISchCombaItem_2 = UISchCombaItems_2.GetComponent<UICombatItem> ();

		GameObject UISchCombaItems_3 = PrefabsKey.Load (PrefabsKey.UISchCombaItem);
		UISchCombaItems_3.transform.SetParent (TabViewPoint);
		UISchCombaItems_3.transform.localPosition = Vector3.zero;
		UISchCombaItems_3.transform.localScale = Vector3.one;
		UICombatItem UISchCombaItem_3 = UISchCombaItems_3.GetComponent<UICombatItem> ();

		GameObject UISchCombaItems_4 = PrefabsKey.Load (PrefabsKey.UISchCombaItem);
		UISchCombaItems_4.transform.SetParent (TabViewPoint);
		UISchCombaItems_4.transform.localPosition = Vector3.zero;
		UISchCombaItems_4.transform.localScale = Vector3.one;
		UICombatItem UISchCombaItem_4 = UISchCombaItems_4.GetComponent<UICombatItem> ();

		GameObject UISchCombaItems_5 = PrefabsKey.Load (PrefabsKey.UISchCombaItem);
		UISchCombaItems_5.transform.SetParent (TabViewPoint);
		UISchCombaItems_5.transform.localPosition = Vector3.zero;
		UISchCombaItems_5.transform.localScale = Vector3.one;
		UICombatItem UISchCombaItem_5 = UISchCombaItems_5.GetComponent<UICombatItem> ();

		GameObject UISchCombaItems_6 = PrefabsKey.Load (PrefabsKey.UISchCombaItem);
		UISchCombaItems_6.transform.SetParent (TabViewPoint);
		UISchCombaItems_6.transform.localPosition = Vector3.zero;
		UISchCombaItems_6.transform.localScale = Vector3.one;
		// Only the sixth panel hides its Img; the other five keep theirs.
		UISchCombaItems_6.GetComponent<UICombatItem> ().Img.gameObject.SetActive (false);
		UICombatItem UISchCombaItem_6 = UISchCombaItems_6.GetComponent<UICombatItem> ();

		// index counts every combat college across all panels, so it matches the button's place in
		// schComItems; each Itemindex counter counts the slots used in its own panel.
		int index = 0;
		int Itemindex_1 = 0;
		int Itemindex_2 = 0;
		int Itemindex_3 = 0;
		int Itemindex_4 = 0;
		int Itemindex_5 = 0;
		int Itemindex_6 = 0;
		foreach (int value in Singleton<Game>.Instance.StaticData.CollegeInfo.Keys) {
			//类型 1:职业学院 2:产业学院 3:战斗学院
			CollegeInfo info = Singleton<Game>.Instance.StaticData.CollegeInfo [value];
			if (info.type == 3) {
				GameObject Btn_SchoolItem = PrefabsKey.Load (PrefabsKey.Btn_SchoolItem);
				Btn_SchoolItem.GetComponent<UISchComItem> ().Init (info, index);
				// The first two colleges with Unlock 2 take Point[0] and Point[1] of the second
				// panel; a panel given more colleges than it has slots throws on the array index.
				if (info.Unlock == 1) {
					Btn_SchoolItem.transform.SetParent (UISchCombaItem_1.Point [Itemindex_1], false);
					Itemindex_1++;
				} else if (info.Unlock == 2) {
					Btn_SchoolItem.transform.SetParent (UISchCombaItem_2.Point [Itemindex_2], false);
					Itemindex_2++;
				} else if (info.Unlock == 3) {
					Btn_SchoolItem.transform.SetParent (UISchCombaItem_3.Point [Itemindex_3], false);
					Itemindex_3++;
				} else if (info.Unlock == 4) {
					Btn_SchoolItem.transform.SetParent (UISchCombaItem_4.Point [Itemindex_4], false);
					Itemindex_4++;
				} else if (info.Unlock == 5) {
					Btn_SchoolItem.transform.SetParent (UISchCombaItem_5.Point [Itemindex_5], false);
					Itemindex_5++;
				} else if (info.Unlock == 6) {
					Btn_SchoolItem.transform.SetParent (UISchCombaItem_6.Point [Itemindex_6], false);
					Itemindex_6++;
				}
				schComItems.Add (Btn_SchoolItem.GetComponent<UISchComItem> ());
				index++;
			}
		}
	}
	/// <summary>
	/// Loads the occupation.
	/// </summary>
	public void LoadOccupation ()
	{
		// Type 1 colleges fill the occupation panel's slots in key order, and the loop stops once
		// every slot is used, so any further colleges get no button.
		schComItems.Clear ();
		Boss.SetActive (false);
		PlayerPrefs.SetInt ("IsAddSpeed",0);
		GameObject UISchOccupationItems = PrefabsKey.Load (PrefabsKey.UISchOccupationItem);
		UISchOccupationItems.transform.SetParent (TabViewPoint);
		UISchOccupationItems.transform.localPosition = Vector3.zero;
		UISchOccupationItems.transform.localScale = Vector3.one;
		SchOccupationItem UISchOccupationItem = UISchOccupationItems.GetComponent<SchOccupationItem> ();
		int index = 0;
		foreach (int value in Singleton<Game>.Instance.StaticData.CollegeInfo.Keys) {
			//类型 1:职业学院 2:产业学院 3:战斗学院
			CollegeInfo info = Singleton<Game>.Instance.StaticData.CollegeInfo [value];
			if (info.type ==1) {
				GameObject Btn_SchoolItem = PrefabsKey.Load (PrefabsKey.Btn_SchoolItem);
				Btn_SchoolItem.GetComponent<UISchComItem> ().Init (info,index);
				Btn_SchoolItem.transform.SetParent (UISchOccupationItem.Point[index], false);
				schComItems.Add (Btn_SchoolItem.GetComponent<UISchComItem> ());
				index++;
				// Checked after the increment, so the last slot is filled before the loop stops.
				if (index >= UISchOccupationItem.Point.Length) {
					break;
				}
			}
		}
	}
	/// <summary>
	/// Loads the production.
	/// </summary>
	public void LoadProduction ()
	{
		// Same pattern as the occupation tab for type 2 colleges, with a guide step first while
		// the beginner guide is active.
		schComItems.Clear ();
		if (PlayerPrefs.GetString ("BeginnerGuide") == "true") {
			MVC.SendEvent ("E_NextGuide");
		}
		Boss.SetActive (false);
		PlayerPrefs.SetInt ("IsAddSpeed",0);
		GameObject UISchProductionItems = PrefabsKey.Load (PrefabsKey.UISchProductionItem);
		UISchProductionItems.transform.SetParent (TabViewPoint);
		UISchProductionItems.transform.localPosition = Vector3.zero;
		UISchProductionItems.transform.localScale = Vector3.one;
		SchProductionItem UISchProductionItem = UISchProductionItems.GetComponent<SchProductionItem> ();
		int index = 0;
		foreach (int value in Singleton<Game>.Instance.StaticData.CollegeInfo.Keys) {
			//类型 1:职业学院 2:产业学院 3:战斗学院
			CollegeInfo info = Singleton<Game>.Instance.StaticData.CollegeInfo [value];
			if (info.type ==2) {
				GameObject Btn_SchoolItem = PrefabsKey.Load (PrefabsKey.Btn_SchoolItem);
				Btn_SchoolItem.GetComponent<UISchComItem> ().Init (info, index);
				Btn_SchoolItem.transform.SetParent (UISchProductionItem.Point[index], false);
				schComItems.Add (Btn_SchoolItem.GetComponent<UISchComItem> ());
				index++;
				if (index >= UISchProductionItem.Point.Length) {
					break;
				}
			}
		} 
	}

	/// <summary>
	/// 被点信息按键
	/// </summary>
	public void OnClickHelpInfo()
	{
		Singleton<Game>.Instance.Sound.PlayMusic (SoundKey.sfx_button_down);

		GameObject HelpInfoPrefab = PrefabsKey.Load (PrefabsKey.UIHelp);

		// Needs an object tagged UITop in the scene; FindGameObjectWithTag returns null otherwise
		// and the transform access throws.
		HelpInfoPrefab.transform.SetParent (GameObject.FindGameObjectWithTag ("UITop").transform);
		HelpInfoPrefab.transform.localScale =Vector2.one;
		HelpInfoPrefab.transform.localPosition = Vector2.zero;
		// Sends E_Help with 8, then makes sure the panel is active.
		SendEvent ("E_Help",8);
		if (HelpInfoPrefab.activeSelf == false) 
		{
			HelpInfoPrefab.SetActive (true);
		} 
	}

	public void OnclickBack ()
	{
		if (PlayerPrefs.GetString ("BeginnerGuide") == "true") {
			MVC.SendEvent ("E_NextGuide");
		}
		Singleton<Game>.Instance.Sound.PlayMusic (SoundKey.sfx_button_close);
		// Destroying the screen also stops the timer coroutine and, through OnDestroy, unregisters
		// the view; the open-school flag is cleared before E_OpenLeader is sent.
		gameObject.SetActive (false);
		Destroy (gameObject);
		Singleton<Game>.Instance.IsOpenSchool = false;
		MVC.SendEvent ("E_OpenLeader");
	}

	public override void HandleEvent (string eventName, object data)
	{
		switch (eventName) {
		// Sent by UISchHintWidow after diamonds are spent: the given button finishes its study at
		// once, then every button refreshes, since a raised level can unlock buttons that list
		// that college in their column.
		case "EB_SchoolAccelerate":
			if (data != null) {
				int Index = (int)data;
				// data must be a boxed int or the cast throws; the index is checked because a tab
				// change may have rebuilt the list with fewer buttons.
				if (Index < schComItems.Count) {
					schComItems [Index].StopStudy ();
				}
				foreach(UISchComItem schComItem in schComItems){
					schComItem.Refresh();
				}
			}
			break;
		// Updates one button's timer at once instead of waiting for the next tick.
		case "EB_SchoolStudyUpd":
			if (data != null) {
				int Index = (int)data;
				if (Index < schComItems.Count) {
					schComItems [Index].UpdTime ();
				}
			}
			break;
		}
	}

	public override void RegisterEvents ()
	{
		// These names must match the cases in HandleEvent for the events to reach it.
		AttentionEvents.Add ("EB_SchoolAccelerate");
		AttentionEvents.Add ("EB_SchoolStudyUpd");
	}
	public override void UnRegisterEvents ()
	{
		AttentionEvents.Remove ("EB_SchoolAccelerate");
		AttentionEvents.Remove ("EB_SchoolStudyUpd");
	}

	/// <summary>
	/// Ticks each listed button's timer once a second, and UpdTime finishes any study whose time is
	/// up. The loop ends only when the school object is destroyed.
	/// </summary>
	private IEnumerator SchoolUpd()
	{
		while (true) {
			foreach (UISchComItem schComItem in schComItems) {
				schComItem.UpdTime ();
			}
			yield return new WaitForSeconds (1f);
		}
	}
}
