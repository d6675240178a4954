/*
 * Keeps resource and currency labels in step with the saved totals and opens the gold and gem
 * top-up panels. The view registers itself with MVC in Awake and unregisters in OnDestroy. While
 * registered it listens for EB_ResAndMoneyUpd, and on each one it rereads six totals from Saver,
 * formats each with scienceNum and writes that string into every Text of the matching array. The
 * two click handlers load a panel prefab, place it under the MidUI-tagged object with side insets
 * from Util.Adapt, and fire the events that panel uses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIResAndMoney : View {

	public GameObject showAll;
	public Text[] foods;
	public Text[] stones;
	public Text[] hun1s;
	public Text[] hun2s;
	public Text[] golds;
	public Text[] gems;
	public GameObject goldRed, gemRed;
	public void Awake () {
		// Name returns SetName, so the name is set before RegisterView is called.
		SetName = "V_UIResAndMoney";
		MVC.RegisterView(this);
	}

	public override string Name {
		get { return SetName; }
	}

	void OnDestroy() {
		MVC.UnRegisterView(this);
	}
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
	}
	public override void RegisterEvents() {
		AttentionEvents.Add("EB_ResAndMoneyUpd");
	}

	public override void UnRegisterEvents() {
		AttentionEvents.Remove("EB_ResAndMoneyUpd");
	}

	public override void HandleEvent(string eventName, object data) {
		switch (eventName) {
			case "EB_ResAndMoneyUpd":
			// The event payload is ignored and every total is reread from Saver. An array left
			// null is skipped, and every label in an array gets the same formatted string.
			string food = Saver.scienceNum( Saver.GetRes("S_Food"));
			if(foods != null) {
				foreach (Text t in foods) {
					t.text = food;
				}
			}

			// stones shows S_Iron, and hun1s and hun2s below show S_War1 and S_War2.
			string stone = Saver.scienceNum( Saver.GetRes("S_Iron"));
			if(stones != null) {
				foreach (Text t in stones) {
					t.text = stone;
				}
			}

			string gold = Saver.scienceNum( Saver.GetRes("S_Coins"));
			if(golds != null) {
				foreach (Text t in golds) {
					t.text = gold;
				}
			}

                string gem = Saver.scienceNum( Saver.GetRes("S_Diamond"));
				if(gems != null) {
				foreach (Text t in gems) {
					t.text = gem;
				}
			}

			string hun1 = Saver.scienceNum( Saver.GetRes("S_War1"));
			if(hun1s != null) {
				foreach (Text t in hun1s) {
					t.text = hun1;
				}
			}

			string hun2 = Saver.scienceNum( Saver.GetRes("S_War2"));
			if(hun2s != null) {
				foreach (Text t in hun2s) {
					t.text = hun2;
				}
			}
			break;
		}
	}

	public void OnclickGlodAdd() {
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		GameObject g = PrefabsKey.Load(PrefabsKey.UIGoldPointing);
		g.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
		g.transform.localScale = Vector2.one;
		g.transform.localPosition = Vector3.zero;

		//HUAPING Static=======================================================
		int padding = Util.Adapt();
		// Util.Adapt gives a horizontal inset. With padding 40, offsetMax (-40,0) and offsetMin
		// (40,0) pull the right and left edges in by 40 each and leave the vertical edges as they
		// are.
		g.GetComponent<RectTransform>().offsetMax = new Vector2(-padding, 0);
		g.GetComponent<RectTransform>().offsetMin = new Vector2( padding, 0);

		SendEvent("E_UIGoldPointing", null);
		g.GetComponent<UIGoldPointing>().IsCloseLeader = false;
		MVC.SendEvent("E_OpenGoldPointAnima", null);
		if(!g.activeSelf) {
			g.SetActive(true);
		}
	}

	public void OnclickGemAdd() {
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		GameObject g = PrefabsKey.Load(PrefabsKey.UIShop);
		g.GetComponent<UIShop>().comIn = 1;
		g.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
		g.transform.localScale = Vector2.one;
		g.transform.localPosition = Vector3.zero;

		//HUAPING Static=======================================================
		int padding = Util.Adapt();
		g.GetComponent<RectTransform>().offsetMax = new Vector2(-padding, 0);
		g.GetComponent<RectTransform>().offsetMin = new Vector2( padding, 0);

		g.GetComponent<UIShop>().IsCloseLeader = false;
		// Opening the shop sends E_CloseGoldPointAnima, the counterpart of the
		// E_OpenGoldPointAnima sent when the gold panel opens.
		SendEvent("E_CloseGoldPointAnima", null);
		if(!g.activeSelf) {
			g.SetActive(true);
		}

		SendEvent("E_Refresh", null);
	}
}
