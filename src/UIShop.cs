/*
 * Shop window with four tabs (diamonds, gift bags, discount bags and month cards), driven by a
 * Toggle array. Selecting a tab clears TabViewPoint and, after a short Loom delay, fills it with
 * item prefabs. Each item gets its loader as Rerefsh so it can rebuild the list. The window
 * registers with MVC as a View to keep its red dot current and to refresh the gift tab on events.
 * Closing sends return events according to the entry flags, resets those flags and hands the
 * object back to the cache.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIShop : View {
	public Transform TabViewPoint;
	public Toggle[] toggles;
	public bool FristBag = false;
	[HideInInspector]
	public bool IsCloseLeader = true;
	public Transform BtnHintWidow;

	/// <summary>
	/// Entry mode: 3 disables GoldBtn on Start and sends V_UpdVIPMap on close, and selecting any
	/// tab other than 0 resets it to 0.
	/// </summary>
	public int comIn;

	/// <summary>
	/// Set by the opener so that closing returns to that screen; cleared shortly after closing.
	/// </summary>
	public bool isTiejiangpu;
	public bool isCangku;
	public GameObject redImg;

	public Button BtnAdd;
	public Button GoldBtn;
	public int showType;

	private void Awake ()
	{
		MVC.RegisterView (this);
	}

	void OnDestroy ()
	{
		MVC.UnRegisterView (this);
	}

	public override string Name {
		get { return "E_ShopRedImg"; }
	}

	/// <summary>
	/// Parents the help prefab under the object tagged UITop, resets its scale and position, and
	/// asks it to show entry 16.
	/// </summary>
	public void OnClickHelpInfo ()
	{
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		GameObject helpObj = PrefabsKey.Load (PrefabsKey.UIHelp);
		helpObj.transform.SetParent (GameObject.FindGameObjectWithTag ("UITop").transform);
		helpObj.transform.localScale = Vector2.one;
		helpObj.transform.localPosition = Vector2.zero;
		MVC.SendEvent ("E_Help", 16);
		if (!helpObj.activeSelf) {
			helpObj.SetActive (true);
		}
	}

	/// <summary>
	/// The red dot and the first tab are deferred 0.05 s through Loom, and showTab(0) only acts if
	/// toggle 0 starts off.
	/// </summary>
	void Start ()
	{
		if (comIn == 3) {
			GoldBtn.interactable = false;
		}
		Loom.QueueOnMainThread (()=>{
		if (Util.ShopRedImg ()) {
			redImg.SetActive (true);
		} else {
			redImg.SetActive (false);
		}
		},0.05f);

		BtnAdd.interactable = false;
		MVC.SendEvent ("E_CloseLeader", null);
		Loom.QueueOnMainThread (()=>{
		showTab (0);
		},0.05f);
		MVC.SendEvent ("EB_ResAndMoneyUpd", null);
	}
	/// <summary>
	/// Turns the toggle on and builds its tab; an out-of-range index or a toggle that is already on
	/// does nothing.
	/// </summary>
	public void showTab(int index)
	{
		if(index < toggles.Length )
		{
			if(toggles[index].isOn==false)
			{
				toggles[index].isOn = true;
				ShowTab(index);
			}
		}
	}
	/// <summary>
	/// Returns early while the toggle is off, since toggle changes arrive both when turning on and
	/// when turning off. The sound plays only when comIn is 0, so opening on tab 0 with another
	/// comIn is silent.
	/// </summary>
	public void ShowTab (int tab)
	{
		if (toggles [tab].isOn == false)
			return;
		
		if (tab != 0) {
			comIn = 0;
		}
		if (comIn == 0) {
			Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		}
		
		showType = tab;
		
		switch (tab) {
		case 0:
			
			Loom.QueueOnMainThread(()=>{
				LoadBuyDiaMond ();
			},0.05f);
			break;
		case 1:
			Loom.QueueOnMainThread(()=>{
				LoadGiftBag ();
			},0.05f);
			break;
		case 2:
			Loom.QueueOnMainThread(()=>{
				LoaDisContBag ();
			},0.05f);
			break;
		case 3:
			Loom.QueueOnMainThread(()=>{
			
				LoadMonthCard ();
			},0.05f);
			break;
		default:
			break;
		}
		
		
	}
	//钻石商城
	public void LoadBuyDiaMond ()
	{
		// Reads MonthCardInfo by keys 1 through Count and shows entries with an id above 4 as
		// diamond items; ids of 4 and below belong to the month card tab.
		ClearChild ();//首先清空显示

		int length = Singleton<Game>.Instance.StaticData.MonthCardInfo.Count;
		BtnHintWidow.GetComponent<Image> ().sprite = Resources.Load ("Atals_new/" + "UIShop/" + "shop_img_1", typeof(Sprite)) as Sprite;
		for (int i = 0; i <= length; i++) {
			if (i == 0) {
				continue;
			}
            if (Singleton<Game>.Instance.StaticData.MonthCardInfo[i].id>4)
            {
                GameObject item = PrefabsKey.Load(PrefabsKey.UIShopItem);
                item.transform.SetParent(TabViewPoint);
                item.transform.localScale = new Vector3(1, 1, 1);
                int tempi = i;
                item.GetComponent<UIShopItem>().Init(tempi, 2);
                item.GetComponent<UIShopItem>().Rerefsh = LoadBuyDiaMond;
                if (!item.activeSelf)
                {
                    item.SetActive(true);
                }
            }
		}
	}

	//月卡商城
	public void LoadMonthCard ()
	{
		ClearChild ();
		int length = Singleton<Game>.Instance.StaticData.MonthCardInfo.Count;
		BtnHintWidow.GetComponent<Image> ().sprite = Resources.Load ("Atals_new/" + "UIShop/" + "shop_img_2", typeof(Sprite)) as Sprite;
		for (int i = 0; i <= length; i++) {
			if (i == 0) {
				continue;
			}
			if (Singleton<Game>.Instance.StaticData.MonthCardInfo[i].id<=4)
			{

			GameObject item = PrefabsKey.Load (PrefabsKey.UIShopYueKa);
			item.transform.SetParent (TabViewPoint);
			item.transform.localScale = Vector3.one;
			int tempi = i;
			item.GetComponent<UIShopYueKa> ().Init (tempi);
			item.GetComponent<UIShopYueKa> ().Rerefsh = LoadMonthCard;
			if (!item.activeSelf) {
				item.SetActive (true);
			}
			}
		}
	}

	//礼包商城
	public void LoadGiftBag ()
	{
		ClearChild ();
		BtnHintWidow.GetComponent<Image> ().sprite = Resources.Load ("Atals_new/" + "UIShop/" + "shop_img_1", typeof(Sprite)) as Sprite;
			// Creates one item per StoreInfo key in mode 3, while diamond items use mode 2.
			foreach ( int key in Singleton<Game>.Instance.StaticData.StoreInfo.Keys)
			{
				StoreInfo info=Singleton<Game>.Instance.StaticData.StoreInfo[key];
				GameObject item = PrefabsKey.Load (PrefabsKey.UIShopItem);
				item.transform.SetParent (TabViewPoint);
				item.transform.localScale = Vector3.one;
				item.GetComponent<UIShopItem> ().Init (key, 3);
				item.GetComponent<UIShopItem> ().Rerefsh = LoadGiftBag;
				if (!item.activeSelf) {
					item.SetActive (true);
				}
		}
	}
	//折扣商城界面
	public void LoaDisContBag()
	{
		ClearChild ();
		BtnHintWidow.GetComponent<Image> ().sprite = Resources.Load ("Atals_new/" + "UIShop/" + "shop_img_3", typeof(Sprite)) as Sprite;
			foreach (int key in Singleton<Game>.Instance.StaticData.GiftInfo.Keys) {
				GiftInfo info = Singleton<Game>.Instance.StaticData.GiftInfo [key];
				GameObject item = PrefabsKey.Load (PrefabsKey.UIShopGiftItme);
				item.transform.SetParent (TabViewPoint);
				item.transform.localScale = Vector3.one;
			// A stored SCLB of 1 makes only the first created item call UpdaCount, because the
			// flag is cleared right after.
			if (PlayerPrefs.GetInt("SCLB")==1)
			{
				item.GetComponent<UIShopGiftItem>().UpdaCount();
				PlayerPrefs.SetInt("SCLB",0);
			}
				item.GetComponent<UIShopGiftItem> ().Init (info);
				item.GetComponent<UIShopGiftItem> ().Rerefsh = LoaDisContBag;
				if (!item.activeSelf) {
					item.SetActive (true);
				}
	}
		
	}
	//清除所有节点
	public void ClearChild ()
	{
		// Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
		// and every child is removed; the old items remain for the rest of this frame.
		if (TabViewPoint.childCount > 0) {
			for (int i = 0; i < TabViewPoint.childCount; i++) {
				Destroy (TabViewPoint.GetChild (i).gameObject);
			}
		}
	}

	public void OnclickBack ()
	{
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);

		// Reopens the leader unless a first-bag entry is set or IsCloseLeader is false.
		if (!FristBag && IsCloseLeader) {
			MVC.SendEvent ("E_OpenLeader", null);
		}

		if (isTiejiangpu) {
			MVC.SendEvent ("EB_OpenTiejiangpu", null);
		}
		
		if (isCangku) {
			SendEvent ("E_OpenCangku", null);
		}
		MVC.SendEvent ("E_UpdateActivityFirst", null);
		Loom.QueueOnMainThread (()=>{
			
		MVC.SendEvent ("E_OfficeRefresh", null);
		MVC.SendEvent ("E_WarMap", null);
		MVC.SendEvent ("E_RefreshYingHun", null);
		},0.05f);
		
		// The flags are reset 0.1 s later, after the refresh events deferred by 0.05 s.
		Loom.QueueOnMainThread (()=>{
			IsCloseLeader = true;
			FristBag = false;
			isTiejiangpu = false;
			isCangku = false;
			FristBag = false;
		},0.1f);

		if (comIn == 3) {
			SendEvent ("V_UpdVIPMap", null);
		}
		StartCoroutine (WaiteTime ());
	}

	/// <summary>
	/// After 0.05 s the window is hidden and returned to the cache under the UIShop key rather than
	/// destroyed.
	/// </summary>
	IEnumerator WaiteTime ()
	{
		yield return new WaitForSeconds (0.05f);
		MVC.SendEvent ("EB_MapPlayerMove", null);
		
		gameObject.SetActive (false);
		Singleton<Game>.Instance.cacheUtil.DelGameObject (PrefabsKey.UIShop, this.gameObject);
	}

	public override void RegisterEvents ()
	{
		AttentionEvents.Add ("E_ShopRedImg");
		AttentionEvents.Add ("E_Refresh");
	}

	public override void UnRegisterEvents ()
	{
		AttentionEvents.Remove ("E_ShopRedImg");
		AttentionEvents.Remove ("E_Refresh");
	}

	public override void HandleEvent (string eventName, object data)
	{
		switch (eventName) {
		case "E_ShopRedImg":
			//当充值或者获得商城物品 检查一遍所有是否有红点显示
                if (Util.ShopRedImg())
                {
                    redImg.SetActive(true);
                }
                else
                {
                    redImg.SetActive(false);
                }

			break;
		case "E_Refresh":
			// Only rebuilds when the gift bag tab (toggle 1) is showing.
			if (toggles [1].isOn) {
				Loom.QueueOnMainThread (()=>{
				LoadGiftBag ();
				},0.05f);
			}
			break;
		}
	}
}
