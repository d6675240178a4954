/*
 * Drives an inventory panel that lists resources, equipment, clutter and hero pieces in a looping
 * scroll view, shows gold and diamond counts, and lights a red dot when some hero piece count
 * reaches its star's threshold. Button clicks go out through SendEvent, and the registered event
 * names are answered in HandleEvent, which toggles the panel, switches the category tab or rarity
 * button, and refreshes the currency texts. Each refresh makes a new cell template with NewBox,
 * gives it to the scroll controller as cellPrefab, then passes it a freshly built list of
 * cellDataArgs. nowtype picks the category and its highlighted tab, and isMap, set each time the
 * panel is toggled, picks which saved counts are listed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;


public class UIBackPack : View
{
	/// <summary>
	/// nowtype is 1 equipment, 2 clutter, 3 hero pieces or 4 resources, as used by BackPack_type;
	/// nowrare is 0 when no rarity button is lit, otherwise the 1-based index into btn_rare.
	/// </summary>
	private int nowtype, nowrare, itemsnum, sliderNum,nowID;

	private Dictionary<int, SQLBackPack_equipmentArgs> RecordEquipment;
	private List<SQLBackPack_HeroesPiecesArgs> RecordHeroesPieces;
	private List<SQLBackPack_clutterArgs> RecordClutter;	

	public Transform grid;//挂载包裹道具节点
	public Button prefabs;//包裹道具预制体
	public Text text_name;//仓库、背包
	public Image[] btn_rare;
	public List<Image> btn_Type;
	public List<Image> img_Type;	

	public Text txt_goldNum;
	public Text txt_diamondNum;
	public Button Btn_Help;
	public override string Name { get { return "V_UIBackPack"; } }
	public GameObject redTips;
	[SerializeField]
	private ScrollLoopController scroll;
	/// <summary>
	/// Set only when EB_BackPack is handled, true when the active scene's build index is 3; it
	/// chooses the title, the help page and whether map counts or plain counts are listed, and is
	/// false until the first toggle.
	/// </summary>
	bool isMap;
	private GameObject lastBox;
	/// <summary>
	/// Destroys the previous template before loading a new ImageBox, so at most one template made
	/// here exists at a time; callers attach UIBackResCellData to it.
	/// </summary>
	private GameObject NewBox()
	{
		if (lastBox != null)
			Destroy (lastBox);
		lastBox = Instantiate(Resources.Load("Prefabs/UI/ImageBox", typeof(GameObject))) as GameObject;
		return lastBox;
	}
	/// <summary>
	/// The help panel is parented under the object tagged UITop with scale and position reset, and
	/// gets help id 23 in map mode, otherwise 19.
	/// </summary>
	public void OnClickHelpInfo(bool isMap)
	{
		GameObject newObj = PrefabsKey.Load (PrefabsKey.UIHelp);
		newObj.transform.SetParent (GameObject.FindGameObjectWithTag("UITop").transform);
		newObj.transform.localScale = Vector2.one;
		newObj.transform.localPosition = Vector2.zero;
		if (isMap) {
			SendEvent ("E_Help", 23);
		} else {
			SendEvent ("E_Help", 19);
		}
		if (newObj.activeSelf != true)
			newObj.SetActive (true);
	}


	public void OnClickBackPack()
	{
		SendEvent ("EB_BackPack", null);
	}
	public void OnClickBackPack_type(int type)
	{
		SendEvent ("EB_BackPack_type", type);
	}
	public void OnClickBackPack_rare(int rare)
	{
		SendEvent ("EB_BackPack_rare", rare);
	}
	public void OnClickBackPack_interface()
	{
		SendEvent ("EB_BackPack_buy_interface", null);
	}
	public void OnClickGoldPointing(){
		SendEvent ("E_UIGoldPointing", null);		
	}
	public void OnClickShopVip(){
		SendEvent ("E_UIShopVip", null);
	}
	private static Dictionary<string, int> mx;
	/// <summary>
	/// The listener reads the isMap field when clicked, not when added, so it follows later
	/// toggles; clearing listeners first keeps a repeated Start from adding a second one.
	/// </summary>
	public void Start()
	{
		nowrare = 0;
		itemsnum = 0;
		nowID = 0;
		Btn_Help.onClick.RemoveAllListeners ();
		Btn_Help.onClick.AddListener(delegate() {
			OnClickHelpInfo(isMap);
		});
	}
	/// <summary>
	/// Opening always starts on the resources tab (type 4), so the highlight and the list match it.
	/// </summary>
	public void Show()
	{
		gameObject.SetActive (true);
		SendEvent("S_UpdateRes", null);		
		nowtype = 4;
		BackPack_typeEffect ();
		RefreshInterface_Resources ();
	}

	public void Hide()
	{
		// The tab sprite is reset before deactivating, so the next Show does not leave two tabs
		// lit.
		BackPack_typeCancel ();
		gameObject.SetActive (false);
	}
	public void BackPack_type(int type)
	{
		// Cancel must run before nowtype changes, because it reads nowtype to find which tab to
		// reset; a type outside 1 to 4 changes nowtype but refreshes no list.
		BackPack_typeCancel ();
		nowtype = type;
		BackPack_typeEffect ();
		nowrare = 0;
		switch (type) {
		case 1:
			RefreshInterface_equipment ();
			break;
		case 2:
			RefreshInterface_clutter ();
			break;
		case 3:	
			RefreshInterface_HeroesPieces ();
			break;
		case 4:
			RefreshInterface_Resources ();
			break;
		}
	}
	/// <summary>
	/// Type to tab index is 1→1, 2→3, 3→2, 4→0; BackPack_typeCancel uses the same mapping with the
	/// unlit sprites.
	/// </summary>
	public void BackPack_typeEffect()//特效
	{
		switch (nowtype) {
		case 1:
	        btn_Type[1].overrideSprite = Resources.Load("Atlas/Warehouse/ck_btn_1", typeof(Sprite)) as Sprite;
            img_Type[1].overrideSprite = Resources.Load("Atlas/Warehouse/ck_font_2_2", typeof(Sprite)) as Sprite;
			break;
		case 2:
	        btn_Type[3].overrideSprite = Resources.Load("Atlas/Warehouse/ck_btn_1", typeof(Sprite)) as Sprite;
            img_Type[3].overrideSprite = Resources.Load("Atlas/Warehouse/ck_font_3_2", typeof(Sprite)) as Sprite;
			break;
		case 3:
			btn_Type[2].overrideSprite = Resources.Load("Atlas/Warehouse/ck_btn_1", typeof(Sprite)) as Sprite;
            img_Type[2].overrideSprite = Resources.Load("Atlas/Warehouse/ck_font_1_2", typeof(Sprite)) as Sprite;
			break;
		case 4:
			btn_Type[0].overrideSprite = Resources.Load("Atlas/Warehouse/ck_btn_1", typeof(Sprite)) as Sprite;
            img_Type[0].overrideSprite = Resources.Load("Atlas/Warehouse/ck_font_4_2", typeof(Sprite)) as Sprite;
			break;
		}
	}
	public void BackPack_typeCancel()//特效取消
	{
		switch (nowtype) {
		case 1:
			btn_Type[1].overrideSprite = Resources.Load("Atlas/Warehouse/ck_btn_2", typeof(Sprite)) as Sprite;
            img_Type[1].overrideSprite = Resources.Load("Atlas/Warehouse/ck_font_2_1", typeof(Sprite)) as Sprite;
			break;
		case 2:
			btn_Type[3].overrideSprite = Resources.Load("Atlas/Warehouse/ck_btn_2", typeof(Sprite)) as Sprite;
            img_Type[3].overrideSprite = Resources.Load("Atlas/Warehouse/ck_font_3_1", typeof(Sprite)) as Sprite;
			break;
		case 3:
			btn_Type[2].overrideSprite = Resources.Load("Atlas/Warehouse/ck_btn_2", typeof(Sprite)) as Sprite;
            img_Type[2].overrideSprite = Resources.Load("Atlas/Warehouse/ck_font_1_1", typeof(Sprite)) as Sprite;
			break;
		case 4:
			btn_Type[0].overrideSprite = Resources.Load("Atlas/Warehouse/ck_btn_2", typeof(Sprite)) as Sprite;
            img_Type[0].overrideSprite = Resources.Load("Atlas/Warehouse/ck_font_4_1", typeof(Sprite)) as Sprite;
			break;
		}
	}
	/// <summary>
	/// Works as a toggle with rare in 1..btn_rare.Length: with nowrare 2, clicking 3 resets
	/// btn_rare[1], lights btn_rare[2] and sets nowrare 3; clicking 3 again resets btn_rare[2] and
	/// sets nowrare 0.
	/// </summary>
	public void BackPack_rare(int rare)
	{
		if (nowrare == rare) {
			btn_rare [nowrare - 1].overrideSprite = Resources.Load ("Atlas/Button_Nrl",	typeof(Sprite)) as Sprite;
			nowrare = 0;
		} else {
			if (nowrare != 0) {
				btn_rare [nowrare - 1].overrideSprite = Resources.Load ("Atlas/Button_Nrl",	typeof(Sprite)) as Sprite;
			}	
			nowrare = rare;
			btn_rare [nowrare - 1].overrideSprite = Resources.Load ("Atlas/dark_green",	typeof(Sprite)) as Sprite;
		}
		// The resources tab (4) has no case here, so its list is not rebuilt on a rarity click.
		switch (nowtype) {
		case 1:
			RefreshInterface_equipment ();
			break;
		case 2:			
			RefreshInterface_clutter ();
			break;
		case 3:	
			RefreshInterface_HeroesPieces ();
			break;
		}
	}
	public void RefreshInterface_equipment ()
	{
		RecordEquipment = Singleton<Game>.Instance.Create.Sorting_Equipment ();
		Singleton<Game>.Instance.Create.staticObj = NewBox ();
		Singleton<Game>.Instance.Create.staticObj.AddComponent<UIBackResCellData>();
		scroll.cellPrefab = Singleton<Game>.Instance.Create.staticObj.GetComponent<UIBackResCellData>();
		List<cellDataArgs > dataList = new List<cellDataArgs >();
		// Each entry gives up to three cells: in map mode slots 0 and 1 hold MapNum and MapDNum,
		// otherwise slot 2 holds num, and zero slots are skipped; MapNum 2 with MapDNum 0 gives
		// one cell with backNum 2.
		foreach(int i in RecordEquipment.Keys)
		{
			int[] num = new int[3];
			if (isMap) {
				num [0] = RecordEquipment [i].MapNum;
				num [1] = RecordEquipment [i].MapDNum;
				if (num [0] == 0 && num [1] == 0)
					continue;
			} else {
				num [2] = RecordEquipment [i].num;
			}
			for (int j = 0; j < num.Length; j++) {
				if (num [j] == 0)
					continue;
				cellDataArgs cell = new cellDataArgs();
				// For equipment id is the dictionary key; the clutter and hero piece lists use the
				// list index instead.
				cell.id = i;
				cell.typeStr = "装备";
				cell.backIsMap = isMap;
				cell.backId = RecordEquipment[i].ID;
				cell.backNum = num[j];
				dataList.Add(cell);
			}
		}
		scroll.initWithData(dataList, false);
	}

	public void RefreshInterface_clutter ()
	{
		RecordClutter = Singleton<Game>.Instance.Create.SQLclutter;
		Singleton<Game>.Instance.Create.staticObj = NewBox ();
		Singleton<Game>.Instance.Create.staticObj.AddComponent<UIBackResCellData>();
		scroll.cellPrefab = Singleton<Game>.Instance.Create.staticObj.GetComponent<UIBackResCellData>();
		List<cellDataArgs > dataList = new List<cellDataArgs >();
		for (int i = 0; i < RecordClutter.Count; i++) {
			int[] num = new int[3];
			if (isMap) {
				num [0] = RecordClutter [i].MapNum;
				num [1] = RecordClutter [i].MapDNum;
				if (num [0] == 0 && num [1] == 0)
					continue;
			} else {
				num [2] = RecordClutter [i].num;
			}
			for (int j = 0; j < num.Length; j++) {
				if (num [j] == 0)
					continue;
				cellDataArgs cell = new cellDataArgs();
				cell.id = i;
				cell.backIsMap = isMap;
				cell.typeStr = "杂物";
				cell.backId = RecordClutter[i].ID;
				cell.backNum = num[j];
				dataList.Add(cell);
			}
		}
		scroll.initWithData(dataList, false);
	}
	public void RedTips()
	{
		//碎片判断可合成显示小红点
		var pieceData = Singleton<Game>.Instance.Create.SQLHeroesPieces.Concat(Singleton<Game>.Instance.Create.SQLSureHeroesPieces).ToList();
		// The regular and Sure piece lists are joined in that order, so index i spans both.
		RecordHeroesPieces = pieceData;
		bool isUpgrade=false;
		for (int i = 0; i < RecordHeroesPieces.Count; i++) {
			int star = 0;
			// Indexes below HeroesPiecesInfo.Count read the star from HeroesPiecesInfo[i + 1];
			// later ones use a 1-based offset, so with Count 10, i = 10 asks GetAboutHeroDes for
			// 1.
			if (i >= Singleton<Game>.Instance.StaticData.HeroesPiecesInfo.Count)
			{
				AboutHeroArgs aboutHero = DataTools.GetAboutHeroDes(i - Singleton<Game>.Instance.StaticData.HeroesPiecesInfo.Count + 1);
				star = aboutHero.m_star;
			}
			else
				star = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo [i + 1].star;
			// Thresholds are 20, 30 and 50 pieces for 3, 4 and 5 stars; any other star leaves
			// wantNum 0, which never triggers the dot.
			int wantNum = 0;
			switch (star) {
			case 3:
				wantNum = 20;
				break;
			case 4:
				wantNum = 30;
				break;
			case 5:
				wantNum = 50;
				break;
			}
			// The first piece at or over its threshold stops the scan, lights the dot and sends
			// E_RedTips with "cangku"; if none qualifies the dot is hidden.
			if (wantNum <= RecordHeroesPieces [i].num && wantNum != 0) {
				isUpgrade = true;
				break;
			}
		}
		if (isUpgrade) {
			redTips.SetActive (true);
			SendEvent ("E_RedTips", "cangku");
		}
		else 
			redTips.SetActive (false);
		
	}
	public void RefreshInterface_HeroesPieces ()
	{
		Singleton<Game>.Instance.Create.staticObj = NewBox ();
		Singleton<Game>.Instance.Create.staticObj.AddComponent<UIBackResCellData>();
		scroll.cellPrefab = Singleton<Game>.Instance.Create.staticObj.GetComponent<UIBackResCellData>();
		List<cellDataArgs > dataList = new List<cellDataArgs >();
		var pieceData = Singleton<Game>.Instance.Create.SQLHeroesPieces.Concat(Singleton<Game>.Instance.Create.SQLSureHeroesPieces).ToList();
		RecordHeroesPieces = pieceData;
		for (int i = 0; i < RecordHeroesPieces.Count; i++) {
			int[] num = new int[3];
			if (isMap) {
				num [0] = RecordHeroesPieces [i].MapNum;
				num [1] = RecordHeroesPieces [i].MapDNum;
				if (num [0] == 0 && num [1] == 0)
					continue;
			} else {
				num [2] = RecordHeroesPieces [i].num;
			}
			for (int j = 0; j < num.Length; j++) {
				if (num [j] == 0)
					continue;
				cellDataArgs cell = new cellDataArgs();
				cell.id = i;
				cell.typeStr = "碎片";
				cell.backId = RecordHeroesPieces[i].ID;
				cell.backNum = num[j];
				cell.backIsMap = isMap;
				dataList.Add(cell);
			}
		}
		scroll.initWithData(dataList, false);
	}

	public void RefreshInterface_Resources()
	{
		Singleton<Game>.Instance.Create.staticObj = NewBox ();
        Singleton<Game>.Instance.Create.staticObj.AddComponent<UIBackResCellData>();
        scroll.cellPrefab = Singleton<Game>.Instance.Create.staticObj.GetComponent<UIBackResCellData>();
		List<cellDataArgs > dataList = new List<cellDataArgs >();
		// Outside map mode only entries with isShowMap 0 are listed, read under their englishName;
		// in map mode the two keys in resId[englishName] are each read, so one entry can give two
		// cells.
		foreach(int i in Singleton<Game>.Instance.StaticData.ResourcesInfo.Keys)
		{
			if (!isMap) {
				if (Singleton<Game>.Instance.StaticData.ResourcesInfo [i].isShowMap == 0) {
					cellDataArgs res = ResourcesDetail (i, Singleton<Game>.Instance.StaticData.ResourcesInfo [i].englishName);
					if (res != null) {
						dataList.Add (res);
					}
				}
			} else {
				cellDataArgs res = ResourcesDetail (i, Singleton<Game>.Instance.StaticData.resId [Singleton<Game>.Instance.StaticData.ResourcesInfo [i].englishName] [0]);
				if (res != null) {
					dataList.Add (res);
				}
				res = ResourcesDetail (i, Singleton<Game>.Instance.StaticData.resId [Singleton<Game>.Instance.StaticData.ResourcesInfo [i].englishName] [1]);
				if (res != null) {
					dataList.Add (res);
				}
			}	
		}
		scroll.initWithData(dataList, false);
	}
	/// <summary>
	/// Returns null when the saved count is zero or less, which is how callers leave empty
	/// resources out; backId comes from the static entry, not from the save key.
	/// </summary>
	public cellDataArgs ResourcesDetail(int id, string ResId)
	{
		int num = Saver.GetRes (ResId);
		if (num <= 0)
			return null;
		return new cellDataArgs(){
			typeStr = "资源", 
			id = id, 
			backId = Singleton<Game>.Instance.StaticData.ResourcesInfo [id].id,
			backNum = num,
			backIsMap = isMap
		};
	}
	public void UpdateCoin(int c)
	{
		//金币
		txt_goldNum.text = Saver.scienceNum(c);
	}
	public void UpdateDiamond(int c)//刷新界面
	{
		//金钻
		txt_diamondNum.text = Saver.scienceNum(c);
	}

	/// <summary>
	/// Must remove the same seven names that RegisterEvents adds, or a name would still be listened
	/// for after the view unregisters.
	/// </summary>
	public override void UnRegisterEvents()//取消监听事件
	{
		AttentionEvents.Remove("EB_BackPack");
		AttentionEvents.Remove("EB_BackPack_type");
		AttentionEvents.Remove("EB_BackPack_rare");
		AttentionEvents.Remove("EB_BackPack_items");

		AttentionEvents.Remove("EB_Buy_backpack");

		AttentionEvents.Remove("S_UpdateRes");
		AttentionEvents.Remove("EB_PackRedTips");
	}

	public override void RegisterEvents()//添加监听事件
	{
		AttentionEvents.Add("EB_BackPack");
		AttentionEvents.Add("EB_BackPack_type");
		AttentionEvents.Add("EB_BackPack_rare");
		AttentionEvents.Add("EB_BackPack_items");

		AttentionEvents.Add("EB_Buy_backpack");

		AttentionEvents.Add("S_UpdateRes");
		AttentionEvents.Add("EB_PackRedTips");
	}

	public override void HandleEvent (string eventName, object data)//事件监听处理
	{
		switch (eventName) {
		case "EB_BackPack":
			// Recomputed on every toggle before Show or Hide, so the lists match the scene the
			// player is in now.
			isMap = SceneManager.GetActiveScene().buildIndex == 3 ? true : false;

			if (gameObject.activeSelf)
			{
				Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_close");
				Hide ();
				// Closing outside map mode sends E_OpenLeader; opening sends E_CloseLeader in both
				// modes.
				if(!isMap)
					SendEvent ("E_OpenLeader", null);
			}
			else
			{
				Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");						
				Show ();
				if (!isMap)
				{
					text_name.text = "仓库";
				}
				else
				{
					text_name.text = "背包";
				}
				SendEvent ("E_CloseLeader", null);
			}
			break;
		case "EB_BackPack_type":
			Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
			// data must be a boxed int, or the cast throws.
			BackPack_type ((int)data);
			break;
		case "EB_BackPack_rare":
			BackPack_rare ((int)data);			
			break;
		case "EB_BackPack_buy":
			break;
		case "EB_BackPack_buy_interface":
			break;
		case "S_UpdateRes":

			// Both counts are read from the save under S_Coins and S_Diamond and formatted by
			// Saver.scienceNum.
			UpdateCoin (Saver.GetRes("S_Coins"));
			UpdateDiamond (Saver.GetRes("S_Diamond"));

			break;
		case "EB_PackRedTips":
			RedTips ();
			break;

		}
	}

	private void OnDestroy()
	{
		// Removes this view from MVC when the object is destroyed.
		MVC.UnRegisterView(this);
	}
}
