/*
 * Shows the player's resource counts and office level/experience in a top bar, and opens the VIP,
 * gold, shop and settings panels from its buttons. It registers itself with MVC on Awake and
 * redraws its figures through LoadNum when the EB_ResAndMoneyUpd event arrives. When isMap is 1 it
 * hides Btn, clears the setBtnBg image, and sends EB_MapPlayerLockMove as it opens any panel. A
 * collapsible button group is slid up and down with DOTween, and its positions depend on the
 * ActiviClose value in PlayerPrefs.
 */
using DG.Tweening;
using static Delegate;
using UnityEngine;
using UnityEngine.UI;

public class UIAllTopBar : View
{
	/// <summary>
	/// When 1, the bar runs in map mode: Start hides Btn and makes setBtnBg transparent, and every
	/// panel opener also sends EB_MapPlayerLockMove.
	/// </summary>
	public int isMap;

	public Button Btn;

	public GameObject setBtnBg;

	public Button Coin;

	public Button Diam;

	public Text food;

	public Text stone;

	public Text hun1s;

	public Text golds;

	public Text diamond;

	public Text lvProgress;

	public Text lv;

	public Slider exp;

	public GameObject btns;

	public Image btnHide;

	/// <summary>
	/// True means the button group is at its lower position, so the next toggle raises it to y 190.
	/// </summary>
	private bool Hide = true;

	private void Awake()
	{
		MVC.RegisterView(this);
	}

	private void OnDestroy()
	{
		MVC.UnRegisterView(this);
	}

	private void Start()
	{
		LoadNum();
		// The width is reset so the bar stretches across its anchors, then offsetMax is rebuilt
		// with y 0 to pin the top edge to the anchor and x copied from offsetMin.x.
		RectTransform component = base.gameObject.GetComponent<RectTransform>();
		component.sizeDelta = new Vector2(0f, component.sizeDelta.y);
		component.offsetMax = new Vector2(component.offsetMin.x, 0f);
		if (isMap == 1)
		{
			Btn.gameObject.SetActive(value: false);
			setBtnBg.GetComponent<Image>().sprite = null;
			setBtnBg.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
		}
		else
		{
			Btn.gameObject.SetActive(value: true);
		}
		// With ActiviClose set to 1, the group starts at y 93 through a short 0.1s tween, and the
		// toggle then uses 90 rather than -4 as its lower position.
		if (PlayerPrefs.GetInt("ActiviClose") == 1)
		{
			btns.transform.DOLocalMoveY(93f, 0.1f);
		}
	}

	private void Update()
	{
		// A release of any mouse button 0 or the end of the first touch stops the CountLine
		// coroutine and broadcasts E_GameLineClear, every frame, wherever the release happens.
		if (Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended))
		{
			StopCoroutine("CountLine");
			MVC.SendEvent("E_GameLineClear");
		}
	}

	public void OnClickVip()
	{
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		GameObject gameObject = PrefabsKey.Load(PrefabsKey.UIVIP);
		GameObject gameObject2 = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
		// The VIP panel is passed into the alert dialog as its content at 650x770, and the last
		// argument is read from PlayerPrefs LeaderOrMap.
		gameObject2.GetComponent<UIAlertDialog>().ShowWindow(650f, 770f, "VIP特权", gameObject, PlayerPrefs.GetInt("LeaderOrMap"));
		if (!gameObject2.activeSelf)
		{
			gameObject2.SetActive(value: true);
		}
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(value: true);
		}
		if (isMap == 1)
		{
			SendEvent("EB_MapPlayerLockMove");
		}
	}

	public void OnClickAddGolds()
	{
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		// The beginner guide flag is stored as the string "true"; while it is set, opening the
		// gold panel advances the guide.
		if (PlayerPrefs.GetString("BeginnerGuide") == "true")
		{
			MVC.SendEvent("E_NextGuide");
		}
		if (isMap == 1)
		{
			SendEvent("EB_MapPlayerLockMove");
		}
		GameObject gameObject = PrefabsKey.Load(PrefabsKey.UIGoldPointing);
		gameObject.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
		gameObject.transform.localScale = Vector2.one;
		gameObject.transform.localPosition = Vector3.zero;
		// Util.Adapt gives a horizontal inset that is applied to both sides: left offset +num and
		// right offset -num, so the panel spans its parent minus num at each edge.
		int num = Util.Adapt();
		gameObject.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0f);
		gameObject.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0f);
		SendEvent("E_UIGoldPointing");
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(value: true);
		}
	}

	public void OnClickAddDiamond()
	{
		if (isMap == 1)
		{
			SendEvent("EB_MapPlayerLockMove");
		}
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		GameObject gameObject = PrefabsKey.Load(PrefabsKey.UIShop);
		gameObject.GetComponent<UIShop>().comIn = 3;
		gameObject.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
		gameObject.transform.localScale = Vector2.one;
		gameObject.transform.localPosition = Vector3.zero;
		int num = Util.Adapt();
		gameObject.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0f);
		gameObject.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0f);
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(value: true);
		}
		// E_Refresh is sent only after the shop is parented, positioned and activated.
		SendEvent("E_Refresh");
	}

	public void OnClickSet()
	{
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		GameObject gameObject = PrefabsKey.Load(PrefabsKey.UISet);
		// Settings go under the UITop-tagged object and fill it with zero offsets, while the gold
		// and shop panels go under UI with Adapt insets.
		gameObject.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
		gameObject.transform.localScale = Vector2.one;
		gameObject.transform.localPosition = Vector2.zero;
		int num = Util.Adapt();
		gameObject.GetComponent<RectTransform>().offsetMax = Vector2.zero;
		gameObject.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(value: true);
		}
		if (isMap == 1)
		{
			SendEvent("EB_MapPlayerLockMove");
		}
	}

	public void OnClickShowAndHideBtn()
	{
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		// Raising always targets y 190 whatever ActiviClose is; lowering targets 90 when
		// ActiviClose is 1 and -4 otherwise. The arrow sprite is swapped when the 0.5s tween
		// completes, but Hide flips at once.
		if (Hide)
		{
			if (PlayerPrefs.GetInt("ActiviClose") == 1)
			{
				btns.transform.DOLocalMoveY(190f, 0.5f).OnComplete(delegate
				{
					btnHide.sprite = (Resources.Load("Atals_new/UImain/main_btn_up_2", typeof(Sprite)) as Sprite);
				});
			}
			else
			{
				btns.transform.DOLocalMoveY(190f, 0.5f).OnComplete(delegate
				{
					btnHide.sprite = (Resources.Load("Atals_new/UImain/main_btn_up_2", typeof(Sprite)) as Sprite);
				});
			}
			Hide = false;
		}
		else
		{
			if (PlayerPrefs.GetInt("ActiviClose") == 1)
			{
				btns.transform.DOLocalMoveY(90f, 0.5f).OnComplete(delegate
				{
					btnHide.sprite = (Resources.Load("Atals_new/UImain/main_btn_up_1", typeof(Sprite)) as Sprite);
				});
			}
			else
			{
				btns.transform.DOLocalMoveY(-4f, 0.5f).OnComplete(delegate
				{
					btnHide.sprite = (Resources.Load("Atals_new/UImain/main_btn_up_1", typeof(Sprite)) as Sprite);
				});
			}
			Hide = true;
		}
	}

	public void LoadNum()
	{
		// Each resource is formatted through Saver.scienceNum and written only if its Text is
		// assigned, so a layout may leave any of these labels out; exp, lv and lvProgress have no
		// such check.
		string text = Saver.scienceNum(Saver.GetRes("S_Food"));
		if (food != null)
		{
			food.text = text;
		}
		string text2 = Saver.scienceNum(Saver.GetRes("S_Iron"));
		if (stone != null)
		{
			stone.text = text2;
		}
		string text3 = Saver.scienceNum(Saver.GetRes("S_Coins"));
		if (golds != null)
		{
			golds.text = text3;
		}
		string text4 = Saver.scienceNum(Saver.GetRes("S_Diamond"));
		if (diamond != null)
		{
			diamond.text = text4;
		}
		string text5 = Saver.scienceNum(Saver.GetRes("S_War2"));
		if (hun1s != null)
		{
			hun1s.text = text5;
		}
		// The slider maximum is the experience needed at the current office level, which defaults
		// to 1. For example, 150 of 600 shows 25%, and the int cast truncates any fraction.
		exp.maxValue = Singleton<Game>.Instance.StaticData.OfficeInfo[PlayerPrefs.GetInt("OfficeLv", 1)].exp_OfficeUp;
		exp.value = PlayerPrefs.GetInt("OfficeExp", 0);
		lv.text = PlayerPrefs.GetInt("OfficeLv", 1).ToString();
		lvProgress.text = (int)(exp.value / exp.maxValue * 100f) + "%";
	}

	public override void RegisterEvents()
	{
		// This is the view's only event, and HandleEvent answers it by rerunning LoadNum.
		AttentionEvents.Add("EB_ResAndMoneyUpd");
	}

	public override void UnRegisterEvents()
	{
		AttentionEvents.Remove("EB_ResAndMoneyUpd");
	}

	public override string Name => "V_UIAllTopBar";

	public override void HandleEvent(string eventName, object data)
	{
		switch (eventName)
		{
		case "EB_ResAndMoneyUpd":
			LoadNum();
			break;
		}
	}
}
