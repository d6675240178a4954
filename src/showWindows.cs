/*
 * Drives a pop-up item window: it shows an item's details and prices, and turns the player's
 * button clicks into purchase, sale, summon, equip and reward actions. HandleEvent opens the
 * window on "EB_Buy" or "EB_JoinMapPlay" by calling Init with a showWindowsArgs. Init copies id,
 * kind, Scene, reduceType, AddType, AddresNum and entrance into fields, then shows each widget
 * whose argument is non-null, hides the rest, and builds the buttons. Button handlers such as buy
 * and treasureMap send "E_ReduceResource" with a result event name. That result comes back to
 * HandleEvent's "…Succ" cases, which read the same fields to update the SQL tables and show tips,
 * so Init must run before any button is used.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;
using System.Text.RegularExpressions;
public class showWindows : View {

	/// <summary>
	/// Key into whichever table kind selects: SQLequipment, SQLclutter or the shard lists (often as
	/// id - 1), or SQLhero for equip actions. Init overwrites it, so re-initialising the window
	/// changes what later handlers touch.
	/// </summary>
	int id;
	[SerializeField]
	private Image BoxBg;
	[SerializeField]
	private Image headBg;
	[SerializeField]
	private Text headText;
	/// <summary>
	/// Selects the branch taken by Update, SellAdd, Sell, buy and the resource and shard result
	/// handlers. A kind matching no case leaves those methods doing nothing.
	/// </summary>
	string kind;
	/// <summary>
	/// Forwarded as joinScene in every purchase request that buy and treasureMap build.
	/// </summary>
	string Scene;
	/// <summary>
	/// Quantity granted on a successful purchase. treasureMap also subtracts it from the held count
	/// of AddType.
	/// </summary>
	int AddresNum;
	/// <summary>
	/// Resource key. Sell credits the sale price under it, treasureMap treats its last character as
	/// a digit, and the resources handler picks a fallback icon from it.
	/// </summary>
	string AddType;
	[SerializeField]
	private GameObject imgBox;
	[SerializeField]
	private GameObject imgShowBox;
	[SerializeField]
	private Text ObjName;
	[SerializeField]
	private Text ObjType;
	[SerializeField]
	private Text ObjEffect;
	[SerializeField]
	private Transform ObjDes;
	[SerializeField]
	private GameObject ObjDesLayout;
	[SerializeField]
	private GameObject ObjPrice;
	[SerializeField]
	private Transform parLayout2;
	[SerializeField]
	private GameObject ObjInput;
	/// <summary>
	/// Currency key that buy charges, for the amount parsed from resNum's text.
	/// </summary>
	string reduceType;
	[SerializeField]
	private Image resImg;
	[SerializeField]
	private Text resNum;
	[SerializeField]
	private InputField InputPanel;
	[SerializeField]
	private Transform btnPanel;
	[SerializeField]
	private Text btnText;
	/// <summary>
	/// Header text used when the args carry no headText; Init also lifts it 7 units up.
	/// </summary>
	[SerializeField]
	private string initHeadFont="物品信息";
	/// <summary>
	/// 初始的背景
	/// </summary>
	[SerializeField]
	private Sprite initBG;
	[SerializeField]
	private Sprite initHeadBG;
	[SerializeField]
	private GameObject imgBox2;
	[SerializeField]
	private Text ObjName2;
	[SerializeField]
	private Text ObjType2;
	[SerializeField]
	private Text ObjEffect2;
	[SerializeField]
	private Transform ObjDes2;
	[SerializeField]
	private GameObject objPanle2;
	[SerializeField]
	private Text infroL1;
	[SerializeField]
	private Text infroR1;
	[SerializeField]
	private Text infroL2;
	[SerializeField]
	private Text infroR2;
	[SerializeField]
	private Text infroL3;
	[SerializeField]
	private Text infroR3;
	[SerializeField]
	private GameObject objPanle3;
	[SerializeField]
	private GameObject infroPlane1;
	[SerializeField]
	private GameObject infroPlane2;
	[SerializeField]
	private GameObject infroPlane3;
	[SerializeField]
	private GameObject btnPrice;
	[SerializeField]
	private GameObject btnResNum;
	[SerializeField]
	private GameObject objPanle1;

	[SerializeField]
	private GameObject objPanle4;
	[SerializeField]
	Transform awardObj;
	[SerializeField]
	Image awardBar;
	[SerializeField]
	Text awardText;

	[SerializeField]
	private GameObject objPanle5;
	[SerializeField]
	private Text desText1;
	[SerializeField]
	private Text desText2;
	[SerializeField]
	private GameObject ObjPrice2;
	[SerializeField]
	private Image resImg2;
	[SerializeField]
	private Text resNum2;

	/// <summary>
	/// Set from the args; the "EB_Colleget_hide" handler closes the window only when this equals
	/// "V_UICollege".
	/// </summary>
	string entrance="";

	/// <summary>
	/// Price entries taken from args.btn_res, in order. buy reads their teyp keys and, for "研究",
	/// their original price text.
	/// </summary>
	List<btn_resNum> txtPriceNum = new List<btn_resNum>();
	/// <summary>
	/// Price widgets created from btnResNum, at the same index as txtPriceNum. For "加速", buy
	/// charges the text currently shown on these widgets rather than the stored entry.
	/// </summary>
	List<GameObject> priceNum = new List<GameObject>();

    /// <summary>
    /// 展示窗口。
    /// </summary>
	public showWindows()
	{

	}
	//名称
	public override string Name
	{
		get
		{
			return "V_UIShowWindows";
		}
	}

    /// <summary>
    /// 关注事件：展示窗口切换
    /// </summary>
	public void OnClickBuy()
	{
		// The view registers "EB_Buy", so this reaches HandleEvent. That case closes the window
		// when it is shown and opens it with the event data when it is hidden.
		SendEvent("EB_Buy");
	}

    /// <summary>
    /// 关注事件：购买后的窗口切换
    /// </summary>
	public void OnClickBuy_det_buy()
	{
		SendEvent("EB_Buy_det_buy");
	}
	/// <summary>
	/// 关注事件：跳转到英雄详情
	/// </summary>
	public void OnClickBuyDetailed()
	{
		SendEvent("EB_Buy_detailed");
	}
	/// <summary>
	/// 购买后跳转到英雄详情
	/// </summary>
	public void OnClickBuyBuyDetailed()
	{
		SendEvent("EB_Buy_buy_detailed");
	}
	/// <summary>
	/// 出售时 增加数量 
	/// </summary>
	public void OnClickBuyBuyAdd(int num)
	{
		// num is the step SellAdd applies to the typed quantity, for example +1 or -1.
		SendEvent("EB_Buy_buy_add", num);
	}
	/// <summary>
	/// Last accepted quantity, captured when the input field gains focus. If the edit is rejected
	/// on blur, the field reverts to it.
	/// </summary>
	int sellNum;
	/// <summary>
	/// isFocused as seen on the previous frame; comparing it with the current value detects focus
	/// gained and focus lost.
	/// </summary>
	bool  focus=false;
	/// <summary>
	/// Validates the quantity only on focus edges, not on every keystroke, so the player can type
	/// freely and the value is checked once on leaving the field.
	/// </summary>
	public void Update()
	{

		// Rising edge: the field was unfocused last frame and is focused now.
		if (focus != InputPanel.isFocused && focus == false)
		{
			sellNum=Convert.ToInt32(InputPanel.text);
		}
		// Falling edge: the field was focused last frame and is not now, so the typed value is
		// checked and the total is recomputed.
		if (focus!= InputPanel.isFocused && focus)
		{
			int Maxnum=0;
			int price=0;
			// The same lookup SellAdd performs, except that the shard lists are indexed by id
			// here. A kind not listed leaves Maxnum and price at 0, so any positive entry is out
			// of range and reverts.
			switch (kind)
			{
				case "背包装备":
					Maxnum = Singleton<Game>.Instance.Create.SQLequipment[id].num;
					price=Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID].price;
					break;
				case "杂物":
					Maxnum = Singleton<Game>.Instance.Create.SQLclutter[id].num;
					// Clutter and both shard kinds sell at a fixed unit price of 100.
					price=100;
					break;
				case "英雄碎片":
					Maxnum = Singleton<Game>.Instance.Create.SQLHeroesPieces[id].num;
					price=100;
					break;
				case "指定英雄碎片":
					Maxnum = Singleton<Game>.Instance.Create.SQLSureHeroesPieces[id].num;
					price=100;
					break;
				default:
					break;
			}
			int val=-1;
			// int.TryParse sets val to 0 when parsing fails, so empty or non-numeric text and a
			// literal "0" all take the first branch.
			int.TryParse(InputPanel.text,out val);

			if (val == 0)
			{
				// Example: sellNum 3, text "abc", price 100 → the field goes back to "3" and
				// resNum shows "300".
				InputPanel.text = Convert.ToString(sellNum);
				resNum.text = Convert.ToString((Convert.ToInt32(InputPanel.text)*price));
			}
			else if (Convert.ToInt32(InputPanel.text) < 0 || Convert.ToInt32(InputPanel.text) > Maxnum)
			{
				// Example: Maxnum 5 and the player types 8 → the field reverts to sellNum and the
				// total uses that value.
				InputPanel.text = Convert.ToString(sellNum);
				resNum.text = Convert.ToString((Convert.ToInt32(InputPanel.text)*price));
			}
			else
			{
				// Round-tripping through an int normalises the text, for example "007" becomes
				// "7", before the total is written.
				InputPanel.text = Convert.ToString(Convert.ToInt32(InputPanel.text));
				resNum.text = Convert.ToString((Convert.ToInt32(InputPanel.text)*price));
			}
		}
		// Remember this frame's focus so the next frame can detect a change.
		focus = InputPanel.isFocused;
		
	}

    /// <summary>
    /// 初始化展示窗口。
    /// </summary>
    /// <param name="e"></param>
	public void Init(showWindowsArgs e)
	{
		// Fields are copied first because every button handler and result handler reads them
		// later, not the args object.
		Scene=e.scene;
		id = e.id;
		kind = e.kind;
		reduceType = e.reduceType;
		AddresNum = e.AddresNum;
		AddType = e.AddType;
		entrance=e.entrance;

		// Emptied so buy never charges price entries left over from a previous opening.
		txtPriceNum.Clear();
		priceNum.Clear();

		// Destroy runs at the end of the frame, so childCount stays stable while these loops walk
		// the children by index. The price children are also hidden so they vanish at once.
		for (int i = 0; i < btnPrice.transform.childCount; i++)
		{
			btnPrice.transform.GetChild(i).gameObject.SetActive(false);
			Destroy(btnPrice.transform.GetChild(i).gameObject);
		}
		for (int i = 0; i < imgShowBox.transform.childCount; i++)
		{
			Destroy(imgShowBox.transform.GetChild(i).gameObject);
		}
		for (int i = 0; i < btnPanel.childCount; i++)
		{
			Destroy(btnPanel.GetChild(i).gameObject);
		}
		for (int i = 0; i < imgBox.transform.childCount; i++)
		{
			Destroy(imgBox.transform.GetChild(i).gameObject);
		}
		for (int i = 0; i < imgBox2.transform.childCount; i++)
		{
			Destroy(imgBox2.transform.GetChild(i).gameObject);
		}
		for (int i = 0; i < ObjDes.transform.childCount; i++)
		{
			Destroy(ObjDes.transform.GetChild(i).gameObject);
		}
		for (int i = 0; i < ObjDes2.transform.childCount; i++)
		{
			Destroy(ObjDes2.transform.GetChild(i).gameObject);
		}

		// One price widget per btn_res entry. The entry and its widget are stored at the same
		// index for buy to read back.
		if (e.btn_res != null)
		{
			btnPrice.SetActive(true);
			for (int i = 0; i < e.btn_res.Count; i++)
			{
				GameObject newObj = GameObject.Instantiate(btnResNum);
				newObj.SetActive(true);
				newObj.GetComponent<BtnResNumArgs>().img_gold.GetComponent<Image>().overrideSprite = e.btn_res[i].img_gold;
				newObj.GetComponent<BtnResNumArgs>().text_priceNum.GetComponent<Text>().text = e.btn_res[i].Text_priceNum;
				txtPriceNum.Add(e.btn_res[i]);
				// Reparented keeping world position, then local position and scale are reset so
				// the layout group places it.
				newObj.transform.SetParent(btnPrice.transform, true);
				newObj.transform.localPosition = Vector2.zero;
				newObj.transform.localScale = Vector3.one;

				priceNum.Add(newObj);
			}
		}
		else {
			btnPrice.SetActive(false);
		}
		if (e.boxBG != null)
		{
			BoxBg.sprite = e.boxBG;
		}
		else
		{		
			BoxBg.sprite = initBG;
		}
		// A custom header takes its sprite's native height but is stretched to BoxBg's width.
		// changeHeadWidth repeats this stretch after the open tween ends.
		if (e.headBg != null)
		{
			headBg.sprite = e.headBg;
			headBg.SetNativeSize();
			headBg.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(BoxBg.transform.GetComponent<RectTransform>().sizeDelta.x, headBg.transform.GetComponent<RectTransform>().sizeDelta.y);
		}
		else {
			
			headBg.sprite = initHeadBG;
			headBg.SetNativeSize();
		}

		// A custom title sits centred; the default title is raised 7 units.
		if (e.headText != null)
		{
			headText.text = e.headText;
			headText.transform.localPosition = Vector2.zero;
		}
		else {
			headText.text = initHeadFont;
			headText.transform.localPosition = new Vector2(0, 7);
		}
		// The passed objects themselves are moved under imgShowBox, not copied, so the next Init
		// destroys them with the other children.
		if (e.imgeBoxArr != null)
		{
			imgShowBox.SetActive(true);
			for (int i = 0; i < e.imgeBoxArr.Length; i++)
			{
				e.imgeBoxArr[i].transform.SetParent(imgShowBox.transform);
				e.imgeBoxArr[i].transform.localScale = Vector2.one;
			}
		}
		else {
			imgShowBox.SetActive(false);
		}
		// tips is cleared before the box is shown here. takeOn, takeOff and the resource and shard
		// handlers later read this object back as imgBox's first child, through its sqlId or its
		// sprite.
		if (e.imageBox != null)
		{
			imgBox.SetActive(true);
			GameObject newObj = e.imageBox;
			ImageBoxArgs args=new ImageBoxArgs();
			args.tips = null;
			newObj.GetComponent<ImageBox>().change(args);
			newObj.transform.SetParent(imgBox.transform);
			newObj.transform.localScale = Vector2.one;
		}
		else {
			imgBox.SetActive(false);
		}
		if (e.name != null)
		{
			ObjName.gameObject.SetActive(true);
			ObjName.text = e.name;
		}
		else {
			ObjName.gameObject.SetActive(false);
		}
		if (e.type != null)
		{
			ObjType.gameObject.SetActive(true); 
			ObjType.text = e.type;
		}
		else {
			ObjType.gameObject.SetActive(false);
		}
		if (e.effect != null)
		{
			ObjEffect.gameObject.SetActive(true);
			ObjEffect.text = e.effect;
		}
		else {
			ObjEffect.gameObject.SetActive(false);
		}
		// Each outer entry becomes one ObjDesLayout row, and each desContent in it becomes a text
		// cloned from btnText with its own colour and optional outline.
		if (e.des != null)
		{
			ObjDes.gameObject.SetActive(true);
			int count = e.des.Count;
			for (int i = 0; i < count; i++)
			{
				GameObject newObj = GameObject.Instantiate(ObjDesLayout);
				int count2 = e.des[i].Length;
				for (int j = 0; j < count2; j++)
				{
					GameObject go = GameObject.Instantiate(btnText.gameObject);
					// The clone is placed at the origin and full scale before parenting; it is
					// zeroed again locally once inside the row.
					go.transform.position = new Vector3(0, 0, 0);
					go.transform.localScale = Vector3.one;
					go.GetComponent<Text>().text = e.des[i][j].content;
					go.GetComponent<Text>().color = e.des[i][j].m_color;
					if (e.des[i][j].isOutLine)
					{
						go.AddComponent<Outline>();
						go.GetComponent<Outline>().effectColor = e.des[i][j].OutLineColor;
					}
					go.transform.SetParent(newObj.transform);
					go.transform.localPosition = Vector3.zero;
					go.transform.localScale = Vector3.one;

				}
				newObj.transform.SetParent(ObjDes);
				newObj.transform.localPosition = Vector3.zero;
				newObj.transform.localScale = Vector3.one;
			}
		}
		else {
			ObjDes.gameObject.SetActive(false);
		}
		if (e.resPic != null)
		{
			resImg.gameObject.SetActive(true);
			resImg.sprite = e.resPic;
		}
		else {
			resImg.gameObject.SetActive(false);
		}
		// resNum's text doubles as the price: buy parses it with int.Parse, and Update and SellAdd
		// rewrite it as quantity × unit price, so it must stay a plain integer.
		if (e.resTotal != null)
		{
			ObjPrice.SetActive(true);
			resNum.gameObject.SetActive(true);
			resNum.text = e.resTotal;
		}
		else
		{
			ObjPrice.SetActive(false);
			resNum.gameObject.SetActive(false);
		}	
		// A second resource icon swaps the default panel objPanle1 for objPanle5.
		if (e.resPic2 != null)
		{
			objPanle1.SetActive(false);
			objPanle5.SetActive(true);
			resImg2.gameObject.SetActive(true);
			resImg2.sprite = e.resPic2;
		}
		else {
			resImg2.gameObject.SetActive(false);
		}
		if (e.resTotal2 != null)
		{
			ObjPrice2.SetActive(true);
			resNum2.gameObject.SetActive(true);
			resNum2.text = e.resTotal2;
		}
		else
		{
			ObjPrice2.SetActive(false);
			resNum2.gameObject.SetActive(false);
		}
		// Pre-fills the quantity field; Update and SellAdd treat that text as the current sale
		// quantity.
		if (e.InputPanel != null)
		{
			InputPanel.GetComponent<InputField>().text = Convert.ToString(e.InputPanel);
			ObjInput.gameObject.SetActive(true);
		}
		else
		{
			ObjInput.gameObject.SetActive(false);
		}

	
	
		// The parsed value becomes the progress bar's fill. The "领取奖励" button built below reads
		// this fill to decide whether the reward can be claimed.
		if(e.searchNum!=null){
			objPanle1.SetActive(false);
			objPanle2.SetActive (false);
			objPanle4.SetActive (true);
			awardBar.fillAmount = float.Parse (e.searchNum);
		}

		// Buttons are built from scratch. Each gets an Image with sprite swap between the two
		// loaded sprites and a label cloned from btnText. Its click action is chosen from btnStr
		// when one is given, otherwise from the label text.
		if (e.btn != null)
		{
			for (int i = 0; i < e.btn.Length; i++)
			{
				// Created at the scene root and moved under btnPanel after its click handler is
				// set.
				GameObject btnTemp = new GameObject();
				
				GameObject go = GameObject.Instantiate(btnText.gameObject);
				go.transform.position = new Vector3(0, 0, 0);


				btnTemp.AddComponent<Button>();
				btnTemp.AddComponent<Image>();
				
				btnTemp.GetComponent<Image>().sprite = Resources.Load("Atlas/HeroDetail/yxxq_btn_3_1", typeof(Sprite)) as Sprite;
				go.GetComponent<Text>().text = e.btn[i];
				go.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
				go.GetComponent<Text>().color = new Color(209, 252, 171);
				go.GetComponent<Text>().fontSize = 30;
				go.transform.SetParent(btnTemp.transform);
				go.transform.localScale = Vector2.one;
				btnTemp.GetComponent<Button>().targetGraphic = btnTemp.GetComponent<Image>();
				//设置按钮点击时的精灵
				btnTemp.GetComponent<Button>().transition = Selectable.Transition.SpriteSwap;
				SpriteState state;
				state = new SpriteState();
				
				state.highlightedSprite = Resources.Load("Atlas/HeroDetail/yxxq_btn_3_1", typeof(Sprite)) as Sprite; ;
				
				state.pressedSprite = Resources.Load("Atlas/HeroDetail/yxxq_btn_3_2", typeof(Sprite)) as Sprite;
				
				btnTemp.GetComponent<Button>().spriteState = state;
				
				// btnStr is read by the same index as btn, so it needs at least as many entries.
				// Each entry has the form "action" or "action/argument".
				if (e.btnStr != null)
				{
					// Example: "购买/回城" splits into ["购买", "回城"], so the click runs buy("回城"),
					// which sends the charge request and then calls backHome. Plain "购买" calls
					// buy(null).
					string[] splitStr = e.btnStr[i].Split('/');
					switch (splitStr[0])
					{
						case "购买":
							// splitStr is declared inside the loop, so each lambda keeps its own
							// array and not the last one built.
							btnTemp.GetComponent<Button>().onClick.AddListener(()=> { buy(splitStr.Length == 1 ? null : splitStr[1]); Hide(); });
							break;
						case "分解":
							btnTemp.GetComponent<Button>().onClick.AddListener(() => { DestroyHero(); Hide(); });
							break;
						case "取消":
							btnTemp.GetComponent<Button>().onClick.AddListener(() => { Hide(); });
							break;
						case "SelectHero":
							btnTemp.GetComponent<Button>().onClick.AddListener(() => { SendEvent("EB_SelectHreo"); Hide(); });
							break;
						case "NoSelectHero":
							btnTemp.GetComponent<Button>().onClick.AddListener(() => { SendEvent("EB_NoSelectHreo"); Hide(); });
							break;
						default:
							break;
					}
				}
				else {
					// Dispatch on the label itself. A label with no case still produces a visible
					// button, but it has no listener.
					switch (e.btn[i])
					{
						case "出售":
							btnTemp.GetComponent<Button>().onClick.AddListener(() => { Sell(); Hide(); });
							break;
						case "召唤":
							// Unlike "出售", this does not hide the window. For shard kinds, Sell
							// re-runs Init to show the summoned heroes in this same window.
							btnTemp.GetComponent<Button>().onClick.AddListener(() => { Sell(); });
							break;
						case "详情":
							btnTemp.GetComponent<Button>().onClick.AddListener(() => { OnClickBuyDetailed(); Hide(); });
							break;
						case "购买":
							btnTemp.GetComponent<Button>().onClick.AddListener(() => { buy(); Hide(); });
							break;
						case "穿上":
							// The guide event fires while the button is being built, not when it
							// is clicked.
							if (PlayerPrefs.GetString("BeginnerGuide") == "true")
							{
								SendEvent("E_NextGuide");
							}
							btnTemp.GetComponent<Button>().onClick.AddListener(() => { takeOn(); Hide(); });
							break;
						case "脱下":
							btnTemp.GetComponent<Button>().onClick.AddListener(() => { takeOff(); Hide(); });
							break;
						case "替换":
							// The slot type is read now, from the sqlId on e.imageBox, and
							// captured by the lambda. This case therefore needs imageBox set to an
							// object with an ImageBox component.
							int type = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[e.imageBox.GetComponent<ImageBox>().sqlId].ID].type;
							btnTemp.GetComponent<Button>().onClick.AddListener(() => { equipOpen(type, id); Hide(); });
							break;
						case "扎营":
							btnTemp.GetComponent<Button>().onClick.AddListener(() => { restAmoment(); Hide(); });
							break;
						case "回城":
							btnTemp.GetComponent<Button>().onClick.AddListener(() => { backHome(); Hide(); });
							break;
						case "确定":
							btnTemp.GetComponent<Button>().onClick.AddListener(() => { Hide(); });
							break;
						case "研究":
							// The shared price widget moves inside the button and sits near its
							// bottom edge: y = -height/2 + 5, so a 100-unit-tall button gives y =
							// -45. Hide moves it back under the window root before the next Init
							// destroys btnPanel's children.
							btnPrice.SetActive(true);
							btnPrice.transform.SetParent(btnTemp.transform, true);
							btnPrice.transform.localPosition =new Vector2(0, (btnTemp.GetComponent<RectTransform>().rect.height /2)  * -1 +5);
							btnPrice.transform.localScale = Vector3.one;
							btnTemp.GetComponent<Button>().onClick.AddListener(() => {
								buy(); Hide();
							});
							break;
						case "加速":
							btnPrice.SetActive(true);
							btnPrice.transform.SetParent(btnTemp.transform, true);
							btnPrice.transform.localPosition = new Vector2(0, (btnTemp.GetComponent<RectTransform>().rect.height / 2)  * -1 +5);
							btnPrice.transform.localScale = Vector3.one;
							btnTemp.GetComponent<Button>().onClick.AddListener(() => {
								buy(); Hide();
							});
							break;
						case "领取奖励":
							// Old award icons are cleared and one icon is built from the three
							// ints of each Saver.getAward entry. The same list is read again when
							// the button is clicked.
							for (int i1 = 0; i1 < awardObj.childCount; i1++) {
								Destroy (awardObj.GetChild (i1).gameObject);
							}

							for (int i1 = 0; i1 < Saver.getAward.Count; i1++) {
								GameObject box = GameObject.Instantiate (Resources.Load ("Prefabs/UI/ImageBox", typeof(GameObject)) as GameObject);
								box.transform.SetParent (awardObj);
								box.transform.localScale = Vector3.one;
								box.transform.position = Vector3.zero;
								ImageBoxArgs args = Saver.getImgArgs (Saver.getAward [i1] [0], Saver.getAward [i1] [1], Saver.getAward [i1] [2]);
								box.GetComponent<ImageBox> ().Init (args);
							}

							btnTemp.SetActive (true);

							// getAward sets alreadyAward to 1, so the first claim shows "首次奖励" and
							// later ones show "再次奖励".
							if (Saver.alreadyAward == 0) {
								awardText.text = "首次奖励";
							} else {
								awardText.text = "再次奖励";
							}

							// With the bar below full, the button is greyed and its Button
							// component disabled, so the claim listener below cannot fire.
							if (awardBar.fillAmount < 1.0f) {
								btnTemp.GetComponent<Image> ().material = Saver.grepMat;
								btnTemp.GetComponent<Button> ().enabled = false;
							} 
							btnTemp.transform.SetParent (btnTemp.transform, true);
							btnTemp.transform.localPosition = new Vector2 (0, (btnTemp.GetComponent<RectTransform> ().rect.height / 2)  * -1 +5);
							btnTemp.transform.localScale = Vector3.one;
							// Saver.getAward is read when the click happens, not when the button
							// is built.
							btnTemp.GetComponent<Button>().onClick.AddListener(() => {
								getAward(Saver.getAward); Hide();
							});
							break;
						case "合成":
							btnTemp.GetComponent<Button>().onClick.AddListener(() => { treasureMap(); Hide(); });
							break;
					}
				}
				// Every button ends up under btnPanel, so the next Init destroys it.
				btnTemp.transform.SetParent(btnPanel);
				btnTemp.transform.localScale = Vector2.one;
			}
		}
		// Each info row is shown when either of its two sides is non-null. objPanle3 follows the
		// first row only.
		if (e.infroL1 != null || e.infroR1 != null)
		{
			objPanle3.SetActive(true);
			infroPlane1.SetActive(true);
			infroL1.text = e.infroL1;
			infroR1.text = e.infroR1;
		}
		else {
			objPanle3.SetActive(false);
			infroPlane1.SetActive(false);
		}
		if (e.infroL2 != null || e.infroR2 != null)
		{
			infroPlane2.SetActive(true);
			infroL2.text = e.infroL2;
			infroR2.text = e.infroR2;
		}
		else {
			infroPlane2.SetActive(false);
		}
		if (e.infroL3 != null || e.infroR3 != null)
		{
			infroPlane3.SetActive(true);
			infroL3.text = e.infroL3;
			infroR3.text = e.infroR3;
		}
		else {
			infroPlane3.SetActive(false);
		}

		// Switches the layout to objPanle5. desText1 is a persistent widget, so its Outline is
		// added once and reused, or removed, to match isOutLine instead of being stacked on every
		// open.
		if (e.desText1 != null)
		{
			objPanle5.SetActive(true);
			objPanle1.SetActive (false);
			desText1.gameObject.SetActive(true);
			desText1.text = e.desText1.content;
			desText1.color = e.desText1.m_color;
			if (e.desText1.isOutLine) {
				if (!desText1.GetComponent<Outline> ()) {
					desText1.gameObject.AddComponent<Outline> ();
				}
				desText1.gameObject.GetComponent<Outline> ().effectColor = e.desText1.OutLineColor;
			} else {
				if (desText1.GetComponent<Outline> ()) {
					Destroy (desText1.gameObject.GetComponent<Outline> ());
				}
			}
		}
		else
		{
			desText1.gameObject.SetActive(false);
		}
		if (e.desText2 != null)
		{
			desText2.gameObject.SetActive(true);
			desText2.text = e.desText2;
		}
		else {
			desText2.gameObject.SetActive(false);
		}
		// This runs after the searchNum block, so it decides objPanle2's final state: the old-item
		// comparison column is visible only when a second box is supplied.
		if (e.imageBox2 != null)
		{
			objPanle2.SetActive (true);
			imgBox2.SetActive(true);
			GameObject newObj = e.imageBox2;
			newObj.transform.SetParent(imgBox2.transform);
			newObj.transform.localScale = Vector2.one;
		}
		else {
			objPanle2.SetActive (false);
			imgBox2.SetActive(false);
		}
		if (e.name2 != null)
		{
			ObjName2.gameObject.SetActive(true);
			ObjName2.text = e.name2;
		}
		else {
			ObjName2.gameObject.SetActive(false);
		}
		if (e.type2 != null)
		{
			ObjType2.gameObject.SetActive(true);
			ObjType2.text = e.type2;
		}
		else {
			ObjType2.gameObject.SetActive(false);
		}
		if (e.effect2 != null)
		{
			ObjEffect2.gameObject.SetActive(true);
			ObjEffect2.text = e.effect2;
		}
		else {
			ObjEffect2.gameObject.SetActive(false);
		}
		// Built the same way as des, one layout row per entry, filling the second column.
		if (e.des2 != null)
		{
			ObjDes2.gameObject.SetActive(true);
			int count = e.des2.Count;
			for (int i = 0; i < count; i++)
			{
				GameObject newObj = GameObject.Instantiate(ObjDesLayout);
				int count2 = e.des2[i].Length;
				for (int j = 0; j < count2; j++)
				{
					GameObject go = GameObject.Instantiate(btnText.gameObject);
					go.transform.position = new Vector3(0, 0, 0);
					go.transform.localScale = Vector3.one;
					go.GetComponent<Text>().text = e.des2[i][j].content;
					go.GetComponent<Text>().color = e.des2[i][j].m_color;
					if (e.des2[i][j].isOutLine)
					{
						go.AddComponent<Outline>();
						go.GetComponent<Outline>().effectColor = e.des2[i][j].OutLineColor;
					}
					go.transform.SetParent(newObj.transform);
					go.transform.localPosition = Vector3.zero;
					go.transform.localScale = Vector3.one;

				}
				newObj.transform.SetParent(ObjDes2);
				newObj.transform.localPosition = Vector3.zero;
				newObj.transform.localScale = Vector3.one;
			}
		}
		else {
			ObjDes2.gameObject.SetActive(false);
		}



	}
	#region 关闭界面
	public void DestroyHero()
	{
		// Only asks for confirmation through the event; nothing is changed here.
		SendEvent("EB_HeroDestroySure");
	}

    /// <summary>
    /// 关闭展示窗口。
    /// </summary>
	public void Hide()
	{
		// Restores the default layout (objPanle1 on, the other panels off) so the next Init starts
		// from it. btnPrice goes back under the window root so it is not destroyed with the
		// buttons under btnPanel.
		if (PlayerPrefs.GetString("BeginnerGuide") == "true")
		{
			SendEvent("E_NextGuide");
		}
		objPanle1.SetActive(true);
		objPanle2.SetActive(false);
		objPanle3.SetActive(false);
        objPanle4.SetActive (false);
		objPanle5.SetActive(false);
		btnPrice.transform.SetParent(this.gameObject.transform, true);
		btnPrice.transform.localScale=Vector3.one;
		this.gameObject.SetActive(false);
	}
    /// <summary>
    /// 取消关注事件。
    /// </summary>
    public override void UnRegisterEvents()
    {
        // Must list the same names as RegisterEvents so the view stops receiving everything it
        // subscribed to.
        AttentionEvents.Remove("EB_Buy");
		AttentionEvents.Remove("EB_Buy_det_buy");
		AttentionEvents.Remove("EB_Buy_detailed");
		AttentionEvents.Remove("EB_Buy_buy_detailed");
		AttentionEvents.Remove("EB_Buy_buy_add");
		AttentionEvents.Remove("EV_BuyRes");
		AttentionEvents.Remove("EB_ShowBag");
		AttentionEvents.Remove("EB_ShowTakeOnEquip");
		AttentionEvents.Remove("EB_TreasureSucc");
    	AttentionEvents.Remove("EB_EquipmentSucc");
		AttentionEvents.Remove("EB_ResourcesSucc");
		AttentionEvents.Remove("EB_HeroesPiecesSucc");
		AttentionEvents.Remove("EB_Colleget_hide");
		AttentionEvents.Remove("EB_JoinMapPlay");

      
    }
    #endregion
    /// <summary>
    /// 添加关注事件。
    /// </summary>
    public override void RegisterEvents()
    {
	    // Names without a case in HandleEvent, such as "EV_BuyRes", reach its default case and do
	    // nothing here.
	    AttentionEvents.Add("EB_Buy");
		AttentionEvents.Add("EB_Buy_det_buy");
		AttentionEvents.Add("EB_Buy_detailed");
		AttentionEvents.Add("EB_Buy_buy_detailed");
		AttentionEvents.Add("EB_Buy_buy_add");
		AttentionEvents.Add("EV_BuyRes");
		AttentionEvents.Add("EB_ShowBag");
		AttentionEvents.Add("EB_ShowTakeOnEquip");
		AttentionEvents.Add("EB_TreasureSucc");
		AttentionEvents.Add("EB_EquipmentSucc");
		AttentionEvents.Add("EB_ResourcesSucc");
		AttentionEvents.Add("EB_HeroesPiecesSucc");
		AttentionEvents.Add("EB_Colleget_hide");
		AttentionEvents.Add("EB_JoinMapPlay");
    }

	void changeHeadWidth()
	{
		
		// Run when the open tween completes: the header keeps its height but takes BoxBg's width.
		headBg.transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (BoxBg.transform.GetComponent<RectTransform> ().sizeDelta.x, headBg.transform.GetComponent<RectTransform> ().sizeDelta.y);
	}
    /// <summary>
    /// 处理事件。
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="data"></param>
	public override void HandleEvent(string eventName, object data)
	{
		switch (eventName)
		{
            // Toggles the window. If it is shown, it closes. Otherwise Init runs with the data and
            // the window appears; "加速" windows start the "Timing" coroutine, and the "show" child
            // scales in from 0.7 to its current scale over 0.45 s.
            case "EB_Buy":
				if (this.gameObject.activeSelf)
					{
                    Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_close");
					Hide();
				}
				else
				{
                    Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
                    Init((showWindowsArgs)data);
					this.gameObject.SetActive(true);
					if (kind != null && kind.Equals("加速"))
					{ 
						StartCoroutine("Timing");
					}
					// From() animates from 0.7 to the current scale; OutBack overshoots slightly
					// before settling.
					transform.Find("show").DOScale(0.7f, 0.45f).From().SetEase(Ease.OutBack).OnComplete(changeHeadWidth);
				}
                break;
			case "EB_Buy_buy_add":
				Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
				SellAdd((int)data);
				break;
            // Opens hero details for id with table 2, then deactivates the object directly. This
            // skips Hide, so the panels, btnPrice and the guide step are left as they are.
            case "EB_Buy_detailed":
                BackpackArgs backpackArgs = new BackpackArgs();
                backpackArgs.table = 2;
                backpackArgs.ID = id;
                SendEvent("EB_HeroDes", backpackArgs);
                    this.gameObject.SetActive(false);
                break;
			case "EB_ShowBag":
				// data is {equipment type, hero id}; equipOpen lists matching equipment for that
				// hero.
				int[] getData = (int[])data;
				equipOpen(getData[0], getData[1]);
				break;
			case "EB_ShowTakeOnEquip":
				TakeOnEquipAgrs takeOnData = (TakeOnEquipAgrs)data;
				// Builds replacement-window args with kind "背包装备" and opens them by sending
				// "EB_Buy" back to this view.
				sureEquip(takeOnData.imgBox, takeOnData.id, takeOnData.heroid, "背包装备", takeOnData.suitNum, takeOnData.hasEquip);
				break;
			// Result of treasureMap's request. On failure a currency tip is shown. On success the
			// crafted item's icon is shown through a fresh Init.
			case "EB_TreasureSucc":
				int result =(int)data;
				if (result == Consts.ReduceFail)
				{
					TipsArgs tipsData0 = new TipsArgs { describe = new string[] { "货币不足"} };
					SendEvent("EB_Tips", tipsData0);
				}
				else {

					// The last character of AddType must be a digit. For example, AddType ending
					// in "3" passes 3 to Saver.setTreasureIndex.
					string s = AddType.Substring((AddType.Length - 1),1);
					
					int ss=int.Parse(s);
					Saver.setTreasureIndex(ss,AddType);

					GameObject[] objs = new GameObject[1];
					GameObject obj = Instantiate(Resources.Load("Prefabs/UI/ImageBox", typeof(GameObject))) as GameObject;
					ImageBoxArgs args = new ImageBoxArgs ();
					args.img = Resources.Load (Singleton<Game>.Instance.StaticData.ResourcesInfo [id].picture, typeof(Sprite)) as Sprite;
					obj.GetComponent<ImageBox> ().Init (args);
					objs[0] = obj;
					showWindowsArgs windowargs = new showWindowsArgs();
					windowargs.imgeBoxArr = objs;
					
					parLayout2.gameObject.SetActive(true);
					// The new args carry only imgeBoxArr, so every other widget hides. id, kind
					// and AddType are also reset to the args' defaults.
					Init(windowargs);
					SendEvent("EB_BackPack_type", 4);
				}
				
				break;
			case "EB_EquipmentSucc":
				// data is {status, shop}; status is compared with Consts.ReduceFail and the shop
				// name picks the refresh event.
				string[] strData = (string[])data;
				if (int.Parse(strData[0]) == Consts.ReduceFail)
				{
					Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
					TipsArgs tipsData = new TipsArgs { describe = new string[] { "货币不足"} };
					SendEvent("EB_Tips", tipsData);
				}
				else
				{
					
					Singleton<Game>.Instance.Sound.PlayEffect("bag_pay_things");
					switch (strData[1])
					{
					case "AltarBazaar":
						// Success adds AddresNum to the held count of the equipment at id. For
						// example, held 2 and AddresNum 1 writes 3.
						Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLequipment[id].num + AddresNum) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLequipment[id].ID);
						SendEvent("EV_BuyAltarRes");
						break;
					case "Bazaar":
						Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLequipment[id].num + AddresNum) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLequipment[id].ID);
						SendEvent("EV_BuyRes");
						// "Mission" + 1 concatenates to "Mission1"; that counter goes up by one
						// for each purchase from "Bazaar".
						PlayerPrefs.SetInt ("Mission" + 1, PlayerPrefs.GetInt ("Mission" + 1, 0) + 1);
						break;
					case "MapBazaar":
						// Purchases from "MapBazaar" are credited through Saver.getKindAdd with
						// category 8 instead of a direct table write.
						Saver.getKindAdd(8, Singleton<Game>.Instance.Create.SQLequipment[id].ID, AddresNum,true,true);
						SendEvent("EV_BuyMapRes");
						break;
					default:
						Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLequipment[id].num + AddresNum) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLequipment[id].ID);
						break;
					}

					List<ImageBoxArgs> list = new List<ImageBoxArgs>();
					ImageBoxArgs args = new ImageBoxArgs();
					// The tip's icon, star and colour frame come from EquipmentInfo[id], and its
					// count is AddresNum.
					args.img = Resources.Load("Atlas/"+Singleton<Game>.Instance.StaticData.EquipmentInfo[id].picture, typeof(Sprite)) as Sprite;
					
					args.imgBox = Resources.Load("Atlas/Warehouse/color" + Singleton<Game>.Instance.StaticData.EquipmentInfo[id].color, typeof(Sprite)) as Sprite;
					args.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[id].star + "";
					args.num = AddresNum.ToString();
					list.Add(args);


					TipsArgs tipsData = new TipsArgs { describe = new string[] { "购买成功，获得物品"}, boxList = list };
					SendEvent("EB_Tips", tipsData);
				   
					
				}
				break;
			case "EB_ResourcesSucc":
				string[] strData1 = (string[])data;
				if (int.Parse(strData1[0]) == Consts.ReduceFail)
				{
					Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
					TipsArgs tipsData = new TipsArgs { describe = new string[] { "货币不足"} };
					SendEvent("EB_Tips", tipsData);
				}
				else
				{
					// Only "地图资源" is credited here. For "资源", buy already put AddType with
					// -AddresNum into the charge request itself.
					if (kind == "地图资源")
					{
						Saver.getKindAdd(1,id, AddresNum,true,true);
					}
					Singleton<Game>.Instance.Sound.PlayEffect("bag_pay_things");
					List<ImageBoxArgs> list = new List<ImageBoxArgs>();
					ImageBoxArgs args = new ImageBoxArgs();
					// The icon is taken from the window's own item box when there is one.
					// Otherwise it falls back to a fixed icon for "S_RollBack" or "S_Tent", and
					// any other AddType leaves it unset.
					if (imgBox.transform.childCount > 0)
					{
						args.img = imgBox.transform.GetChild(0).GetComponent<ImageBox>().img.sprite;
					}
					else {
						if(AddType != null)
						{
							switch (AddType)
							{	
							case "S_RollBack":
								args.img = Resources.Load("Atlas/Icon/Resources/icon_back", typeof(Sprite)) as Sprite;
								break;
							case "S_Tent":
								args.img = Resources.Load("Atlas/Icon/Resources/icon_zhangpeng", typeof(Sprite)) as Sprite;
								break;
							}
						}
					}
					args.num = AddresNum + "";
					list.Add(args);
					TipsArgs tipsData = new TipsArgs { describe = new string[] { "购买成功，获得"}, boxList =list};
					SendEvent("EB_Tips", tipsData);
					switch (strData1[1])
					{
					case "AltarBazaar":
						SendEvent("EV_BuyAltarRes");
						break;
					case "Bazaar":
						SendEvent("EV_BuyRes");
						PlayerPrefs.SetInt ("Mission" + 1, PlayerPrefs.GetInt ("Mission" + 1, 0) + 1);
						break;
					case "MapBazaar":
						SendEvent("EV_BuyMapRes");
						break;
					default:
						break;
					}
				}
				break;
			case "EB_HeroesPiecesSucc":
				// id is 1-based here, so the shard lists are indexed with id - 1. The success path
				// also needs imgBox to hold a child for the tip icon.
				string[] strData2 = (string[])data;
				if (int.Parse(strData2[0]) == Consts.ReduceFail)
				{
					Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
					TipsArgs tipsData = new TipsArgs { describe = new string[] { "货币不足"} };
					SendEvent("EB_Tips", tipsData);
				}
				else
				{
					Singleton<Game>.Instance.Sound.PlayEffect("bag_pay_things");
					bool isSureHeroSp = false;
					List<ImageBoxArgs> list = new List<ImageBoxArgs>();
					ImageBoxArgs args = new ImageBoxArgs();
					args.img = imgBox.transform.GetChild(0).GetComponent<ImageBox>().img.sprite;
					switch (strData2[1])
					{
						case "AltarBazaar":
						// "指定英雄碎片" updates SureHeroesPieces and adds camp and star to the tip; any
						// other kind updates HeroesPieces.
						if (kind == "指定英雄碎片") {
							Singleton<Game>.Instance.Create.ModifySQL ("SureHeroesPieces", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLSureHeroesPieces[id - 1].num + AddresNum) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLSureHeroesPieces [id - 1].ID);
							isSureHeroSp = true;
							args.campImg = Resources.Load ("Atlas/Pub/jiuguan_hero_" + DataTools.GetAboutHeroDes (id).m_camp, typeof(Sprite)) as Sprite;
							args.star = DataTools.GetAboutHeroDes (id).m_star + "";
						} else {
							Singleton<Game>.Instance.Create.ModifySQL ("HeroesPieces", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].num + AddresNum) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLHeroesPieces [id - 1].ID);
						}
							SendEvent("EV_BuyAltarRes");
							break;
						case "Bazaar":
						if (kind == "指定英雄碎片") {
							Singleton<Game>.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLSureHeroesPieces[id - 1].num + AddresNum) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLSureHeroesPieces[id - 1].ID);
							isSureHeroSp = true;
							args.campImg = Resources.Load ("Atlas/Pub/jiuguan_hero_" + DataTools.GetAboutHeroDes (id).m_camp, typeof(Sprite)) as Sprite;
							args.star = DataTools.GetAboutHeroDes (id).m_star + "";
						} else {
							Singleton<Game>.Instance.Create.ModifySQL("HeroesPieces", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].num + AddresNum) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].ID);
						}
							SendEvent("EV_BuyRes");
						PlayerPrefs.SetInt ("Mission" + 1, PlayerPrefs.GetInt ("Mission" + 1, 0) + 1);
						break;
						case "MapBazaar":
						if (kind == "指定英雄碎片") {
							// Map shop shards are credited through Saver.getKindAdd: category 10
							// for "指定英雄碎片", 9 otherwise.
							Saver.getKindAdd (10, Singleton<Game>.Instance.Create.SQLSureHeroesPieces [id - 1].ID, AddresNum, true, true);
							isSureHeroSp = true;
							args.campImg = Resources.Load ("Atlas/Pub/jiuguan_hero_" + DataTools.GetAboutHeroDes (id).m_camp, typeof(Sprite)) as Sprite;
							args.star = DataTools.GetAboutHeroDes (id).m_star + "";
						} else {
							Saver.getKindAdd (9, Singleton<Game>.Instance.Create.SQLHeroesPieces [id - 1].ID, AddresNum, true, true);
						}
							SendEvent("EV_BuyMapRes");
							break;
						default:
						if (kind == "指定英雄碎片") {
							Singleton<Game>.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLSureHeroesPieces[id - 1].num + AddresNum) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLSureHeroesPieces [id - 1].ID);
							isSureHeroSp = true;
							args.campImg = Resources.Load ("Atlas/Pub/jiuguan_hero_" + DataTools.GetAboutHeroDes (id).m_camp, typeof(Sprite)) as Sprite;
							args.star = DataTools.GetAboutHeroDes (id).m_star + "";
						} else {
							Singleton<Game>.Instance.Create.ModifySQL("HeroesPieces", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].num + AddresNum) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLHeroesPieces [id - 1].ID);
						}
							break;
					}
					args.num = AddresNum + "";					
					list.Add(args);
					TipsArgs tipsData = new TipsArgs { describe = new string[] { "购买成功，获得"}, boxList = list};
					SendEvent("EB_Tips", tipsData);
					
				}
				break;
			case "EB_Colleget_hide":
				// entrance can be null after an Init whose args left it null, hence the null
				// check.
				if(entrance!=null&&entrance.Equals("V_UICollege")){
					Hide();
				}
				break;
			case "EB_JoinMapPlay":
				// Same open/close toggle as "EB_Buy", but without the scale tween or the "Timing"
				// coroutine.
				if (this.gameObject.activeSelf)
				{
					Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_close");
					Hide();
				}
				else
				{
					Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
					Init((showWindowsArgs)data);
					this.gameObject.SetActive(true);

				}
				break;
            default:
                break;
		}
	}
	/// <summary>
	/// 合成藏宝图
	/// </summary>
	public void treasureMap()
	{

		// The result returns as "EB_TreasureSucc". AddType has the form base + one character, and
		// reduceTye is that base.
		ReduceResourceArgs args = new ReduceResourceArgs { id = id, eventName = "EB_TreasureSucc", joinScene = Scene, resNum = new Dictionary<string, int>() };
		string reduceTye = AddType.Substring(0, AddType.Length - 1);
		// For a base "M" with AddType "M2": any name containing "M2_" costs 1. Every other name of
		// base plus one character ("M1", "M3") is listed with its full held count from
		// Saver.GetRes. "M2" itself is listed with its held count minus AddresNum.
		foreach (int item in Singleton<Game>.Instance.StaticData.ResourcesInfo.Keys)
		{
			if (Singleton<Game>.Instance.StaticData.ResourcesInfo[item].englishName.Contains(AddType + "_"))
			{
				args.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[item].englishName, 1);
			}
			else if (Singleton<Game>.Instance.StaticData.ResourcesInfo[item].englishName.Contains(reduceTye) &&
				Singleton<Game>.Instance.StaticData.ResourcesInfo[item].englishName.Length - 1 == reduceTye.Length
				)
			{
				if (Singleton<Game>.Instance.StaticData.ResourcesInfo[item].englishName != AddType)
				{
					args.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[item].englishName, Saver.GetRes(Singleton<Game>.Instance.StaticData.ResourcesInfo[item].englishName));
				}
				else
				{
					args.resNum.Add(AddType, Saver.GetRes(Singleton<Game>.Instance.StaticData.ResourcesInfo[item].englishName) - AddresNum);
				}

			}
		}
		SendEvent("E_ReduceResource", args);

	}
    /// <summary>
    /// 扎帐
    /// </summary>
    public void restAmoment()
    {
        // The window closes first; the request then spends one "S_Tent", with "EB_Treatment" as
        // its result event.
        Hide();
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
        ReduceResourceArgs resourceData = new ReduceResourceArgs { id = id, eventName = "EB_Treatment", resNum = new Dictionary<string, int>() };
        resourceData.resNum.Add("S_Tent", 1);
        SendEvent("E_ReduceResource", resourceData);
    }
    /// <summary>
    /// 回城
    /// </summary>
    public void backHome()
    {
        // Spends one "S_RollBack"; the result comes back as "EB_BackByBring".
        Hide();
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
        ReduceResourceArgs resourceData = new ReduceResourceArgs { id = id, eventName = "EB_BackByBring", resNum = new Dictionary<string, int>() };
        resourceData.resNum.Add("S_RollBack", 1);
        SendEvent("E_ReduceResource", resourceData);
    }
	/// <summary>
	/// Steps the typed quantity by num, staying within 1..Maxnum, and refreshes the total. Example:
	/// text "3", num -1, price 100 → "2" and "200". From "1", num -1 would give 0, so nothing
	/// changes.
	/// </summary>
	public void SellAdd(int num)
	{
		int Maxnum=0;
		int price=0;
		switch (kind)
		{
		case "背包装备":
			Maxnum = Singleton<Game>.Instance.Create.SQLequipment[id].num;
			price=Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID].price;
			break;
		case "杂物":
			Maxnum = Singleton<Game>.Instance.Create.SQLclutter[id].num;
			price=100;
			break;
		case "英雄碎片":
			Maxnum = Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].num;
			price=100;
			break;
		case "指定英雄碎片":
			Maxnum = Singleton<Game>.Instance.Create.SQLSureHeroesPieces[id - 1].num;
			price=100;
			break;
		}
		
		if (Convert.ToInt32(InputPanel.text)+num >= 1 && Convert.ToInt32(InputPanel.text)+num <= Maxnum)
		{
			InputPanel.text = Convert.ToString(Convert.ToInt32(InputPanel.text)+num);
			resNum.text = Convert.ToString((Convert.ToInt32(InputPanel.text)*price));
		}
	}
    /// <summary>
    /// 出售
    /// </summary>
	public void Sell()
	{
		bool isSureHeroSp = false;
		int star = 0;
		int needPiecesNum = 0;
		AboutHeroArgs aboutHeroData = null;
		switch (kind)
		{
			case "背包装备":
				// Equipment sale: the held count drops by the typed quantity first. The request
				// then lists AddType with a negative amount equal to quantity × price. Example: 3
				// items at price 50 → count -3, AddType -150, tip shows 150.
				Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLequipment[id].num - Convert.ToInt32(InputPanel.text)) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLequipment[id].ID);
				ReduceResourceArgs	args = new ReduceResourceArgs { id = -1, eventName = "", resNum = new Dictionary<string, int>()};
				args.resNum.Add(AddType,  -1 * Convert.ToInt32(InputPanel.text) * Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID].price);
				SendEvent("E_ReduceResource", args);
				SendEvent("EB_BackPack_type", 1);
				Singleton<Game>.Instance.Sound.PlayEffect("sfx_buy_coin");
				Sprite[] spriteData = new Sprite[1];
				string[] strData = new string[1];
				List<ImageBoxArgs> list = new List<ImageBoxArgs>();
				ImageBoxArgs sprites = new ImageBoxArgs();
				// The tip always uses the picture of ResourcesInfo entry 1.
				sprites.img = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[1].picture, typeof(Sprite)) as Sprite;
				sprites.num2 = (Convert.ToInt32(InputPanel.text) * Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID].price) + "";
				list.Add(sprites);
				TipsArgs tipsData = new TipsArgs { describe = new string[] { "出售成功，获得"}, resList = list };
				SendEvent("EB_Tips", tipsData);
				break;
				case "指定英雄碎片":
			case "英雄碎片":
			int needPieces = 0;
			if (kind == "指定英雄碎片") {
				aboutHeroData = DataTools.GetAboutHeroDes (id);
				star = aboutHeroData.m_star;
				isSureHeroSp = true;
				// needPieces starts as the count owned; for "指定英雄碎片" the list is indexed by the
				// hero's m_id - 1, not by id.
				needPieces=Singleton<Game> .Instance .Create.SQLSureHeroesPieces[aboutHeroData.m_id - 1].num;
			} else {
				isSureHeroSp = false;
				needPieces=Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].num;
				star = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].ID].star;
			}
				// Only stars 3, 4 and 5 have a summon cost (20, 30 and 50 shards). Any other star
				// leaves the cost at 0, which the check below refuses.
				switch (star)
				{
					case 3:
						needPiecesNum = 20;
						break;
					case 4:
						needPiecesNum = 30;
						break;
					case 5:
						needPiecesNum = 50;
						break;
					default:
						break;
				}
			// Needs a cost for this star and at least one summon's worth of shards.
			if (needPiecesNum > 0 && needPieces >= needPiecesNum)
				{
					int surplusNum = 0;
				int myPiecesNum = needPieces; //拥有数量
				int ra = 0;//随机次数
				// Number of summons: owned / cost, at most 9. Example: cost 20, owned 75 → 3;
				// owned 200 is over 180, so 9.
				if (myPiecesNum > (needPiecesNum * 9))
					{
						ra = 9;
					}
					else
					{
						ra = myPiecesNum/ needPiecesNum;
					}
					// Also capped by free hero slots. When none are free, a tip is shown and
					// nothing is written; past that check ra is at least 1.
					if (Saver.FreeSpace() < ra)
					{
						ra = Saver.FreeSpace();
					}
					if (Saver.FreeSpace()  <= 0)
					{
						TipsArgs fullTipsData = new TipsArgs { describe = new string[] { "英雄列表已满,您可以提升VIP等级或购买英雄携带数量!"} };
						SendEvent("EB_Tips", fullTipsData);
						return;
					}
					// surplusNum becomes -(cost × ra), so the stored count drops by exactly the
					// shards spent. Example: 3 summons at 20 remove 60.
					surplusNum -= (needPiecesNum * ra);
				showWindowsArgs windowargs = new showWindowsArgs();
				string s=null;
				// The draw key passed to Saver.RandomHero is "star_star_camp" for ordinary shards
				// and the hero's m_id for specific shards.
				if (!isSureHeroSp) {
					//碎片
					s = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].ID].star + "_" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].ID].star + "_" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].ID].camp;
					// The count is re-read right before the write, and the new value is that count
					// plus the negative surplusNum.
					needPieces=Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].num;
					Singleton<Game>.Instance.Create.ModifySQL("HeroesPieces", new string[] { "num" }, new string[] { "" + (needPieces + surplusNum) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].ID);
				} else {
					s=DataTools.GetAboutHeroDes(id).m_id+"";
					needPieces=Singleton<Game>.Instance.Create.SQLSureHeroesPieces[aboutHeroData.m_id - 1].num;
					Singleton<Game>.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "num" }, new string[] { "" + (needPieces + surplusNum) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLSureHeroesPieces[aboutHeroData.m_id - 1].ID);
				}
				// One icon per returned hero id. insertHero then stores the heroes, and Init
				// replaces the window's contents with just those icons.
				int[] rand = Saver.RandomHero(s, ra);
					GameObject[] objs = new GameObject[ra];
					GameObject[] objs2 = new GameObject[ra];
					for (int i = 0; i < rand.Length; i++)
					{
					aboutHeroData = DataTools.GetAboutHeroDes(rand[i]);
						GameObject obj = Instantiate(Resources.Load("Prefabs/UI/ImageBox", typeof(GameObject))) as GameObject;
						sprites = new ImageBoxArgs();
					sprites.star = aboutHeroData.m_star + "";
						sprites.img = Resources.Load("Atals_new/Icon/HeroIcon/" + aboutHeroData.imagePic, typeof(Sprite)) as Sprite;
						sprites.campImg = Resources.Load("Atlas/Pub/jiuguan_hero_" + aboutHeroData.m_camp, typeof(Sprite)) as Sprite;
						obj.GetComponent<ImageBox>().Init(sprites);
						objs2[i] = obj;
						objs[i] = obj;
					}
					insertHero(rand);
					windowargs.imgeBoxArr = objs2;
					
					parLayout2.gameObject.SetActive(true);
					Init(windowargs);
					SendEvent("EB_BackPack_type", 3);
                SendEvent("EB_PackRedTips");
            }
					else
					{
					TipsArgs lackTipsData = new TipsArgs { describe = new string[] { "没有足够的碎片"} };
					SendEvent("EB_Tips", lackTipsData);

					}
				break;
			default:
				break;
		}
	}

	public void getAward(List<int[]> intArr){
		// Each entry is three ints, credited through Saver.getKindAdd and turned into a tip icon
		// with the same three values.
		List<ImageBoxArgs>list=new List<ImageBoxArgs>();

		for (int i = 0; i < intArr.Count; i++) {
			Saver.getKindAdd (intArr[i][0],intArr[i][1],intArr[i][2]);
			list.Add(Saver.getImgArgs (intArr[i][0],intArr[i][1],intArr[i][2]));
		}
		// Marks the reward as taken (later claims are labelled "再次奖励"), sets the map progress and
		// portal flags, and adds one to achievement row 2, read from SQLAchi[1].
		Saver.alreadyAward = 1;
		Saver.saveMapProg = -1;
		Singleton<Game>.Instance.Create.ModifySQL("achievement", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLAchi[1].num + 1) }, "ID", "=", "2");
		Saver.savePortal = 1;
		TipsArgs tipsData = new TipsArgs { describe = new string[] { "获得"}, boxList = list, waitTime = 1f };
		SendEvent("EB_Tips", tipsData);
		SendEvent("EB_SearchAwardOK", 2);
	}
    /// <summary>
    /// 购买
    /// </summary>
	public void buy(string btnStr=null)
	{
		// Builds one charge request for the current kind. Each request names the result event that
		// HandleEvent, or another view, handles next.
		ReduceResourceArgs args;
		switch (kind)
		{
		case "地图资源":
			args = new ReduceResourceArgs { id = id, eventName = "EB_ResourcesSucc", joinScene = Scene, resNum = new Dictionary<string, int>() };
			// int.Parse on resNum's text, so that text must be a plain integer at click time.
			args.resNum.Add(reduceType, int.Parse(resNum.text));
			// Map resources are credited through Saver once the cost request succeeds.
			SendEvent("E_ReduceResource", args);
			break;
		case "资源":
			args = new ReduceResourceArgs { id = id, eventName = "EB_ResourcesSucc", joinScene = Scene, resNum = new Dictionary<string, int>() };
			args.resNum.Add(reduceType, int.Parse(resNum.text));
			// For "资源", the grant travels in the same request as a negative amount under AddType.
			args.resNum.Add(AddType, -AddresNum);
			SendEvent("E_ReduceResource", args);
			break;
		case "背包装备":
			args = new ReduceResourceArgs { id = id, eventName = "EB_EquipmentSucc", joinScene = Scene, resNum = new Dictionary<string, int>() };
			args.resNum.Add(reduceType, int.Parse(resNum.text));
			SendEvent("E_ReduceResource", args);
			break;
			case "指定英雄碎片":
		case "英雄碎片":
			args = new ReduceResourceArgs { id = id, eventName = "EB_HeroesPiecesSucc", joinScene = Scene, resNum = new Dictionary<string, int>() };
			args.resNum.Add(reduceType, int.Parse(resNum.text));
			SendEvent("E_ReduceResource", args);
			break;
		case "研究":		
			Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_close");
			args = new ReduceResourceArgs { id = -1, eventName = "E_CollegeSear", resNum = new Dictionary<string, int>() };
			// Research charges the price strings stored from btn_res, one key per entry; a
			// repeated teyp key would make Dictionary.Add throw.
			for (int k = 0; k < txtPriceNum.Count; k++)
			{
				args.resNum.Add(txtPriceNum[k].teyp, int.Parse(txtPriceNum[k].Text_priceNum));
			}
			SendEvent("E_ReduceResource", args);
			break;
		case "加速":

			args = new ReduceResourceArgs { id = -1, eventName = "E_CollegeGo", resNum = new Dictionary<string, int>() };
			for (int k = 0; k < txtPriceNum.Count; k++)
			{
				// Speed-up charges the amount currently shown on each price widget instead of the
				// stored entry.
				args.resNum.Add(txtPriceNum[k].teyp, int.Parse(priceNum[k].GetComponent<BtnResNumArgs> ().text_priceNum.GetComponent<Text>().text));
			}
			SendEvent("E_ReduceResource", args);
			break;
		case "英雄背包上限":
			int BuySpeaceNum = PlayerPrefs.GetInt("BuySpeaceNum", 0);
			args = new ReduceResourceArgs { id = -1, eventName = "E_BuyHeroSpace", resNum = new Dictionary<string, int>() };
			// Each purchase costs 20 more diamonds than the last. Example: BuySpeaceNum 2 → 2 × 20
			// + 20 = 60.
			args.resNum.Add("S_Diamond", BuySpeaceNum * 20 + 20);
			SendEvent("E_ReduceResource", args);
			break;
		case "道具":
			// GetInt with no default returns 0 when the key is missing, so StoreInfo entry 0 is
			// priced in that case.
			int BuyPropNum = PlayerPrefs.GetInt("BuyPropNum");
			args = new ReduceResourceArgs { id =BuyPropNum, eventName = "EB_BuyPropOK", resNum =new Dictionary<string, int>()};
			args.resNum.Add("S_Diamond", Singleton<Game>.Instance.StaticData.StoreInfo[BuyPropNum].price);
			SendEvent("E_ReduceResource", args);
			break;

		default:
			break;
		}
		// Runs after the charge request has been sent, chaining the camp or return action named
		// after the slash in btnStr.
		switch (btnStr)
		{
			case "回城":
				backHome();
				Hide();
				break;
			case "扎营":
				restAmoment();
				Hide();
				break;
		}
	}
    /// <summary>
    /// 穿装备
    /// </summary>
	void takeOn()
	{
		// Reads the new item from imgBox's first child. Types 1–3 map to arms, clothes and shoes,
		// and any other type to ring. The previously worn ID comes from the hero's row.
		Singleton<Game>.Instance.Sound.PlayEffect("hero_equip_on");
		string tableColumn;
		int oldEquipID = 0;
		switch (Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[imgBox.transform.GetChild(0).GetComponent<ImageBox>().sqlId].ID].type)
		{
			case 1:
				tableColumn = "arms";
				oldEquipID = Singleton<Game>.Instance.Create.SQLhero[id].arms;
				break;
			case 2:
				tableColumn = "clothes";
				oldEquipID = Singleton<Game>.Instance.Create.SQLhero[id].clothes;
				break;
			case 3:
				tableColumn = "shoes";
				oldEquipID = Singleton<Game>.Instance.Create.SQLhero[id].shoes;
				break;
			default:
				tableColumn = "ring";
				oldEquipID = Singleton<Game>.Instance.Create.SQLhero[id].ring;
				break;
		}
		// The hero column stores the equipment's static id, and the new item's held count drops by
		// one.
		Singleton<Game>.Instance.Create.ModifySQL("Hero", new string[] { tableColumn }, new string[] { "" + Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[imgBox.transform.GetChild(0).GetComponent<ImageBox>().sqlId].ID].id }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLhero[id].ID);
		int num = 0;
		num = Singleton<Game>.Instance.Create.SQLequipment[imgBox.transform.GetChild(0).GetComponent<ImageBox>().sqlId].num;
		Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { "" + (num - 1) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLequipment[imgBox.transform.GetChild(0).GetComponent<ImageBox>().sqlId].ID);

		// A worn ID of 0 means the slot was empty. Otherwise the replaced item's count, looked up
		// by that ID, goes back up by one.
		if (oldEquipID != 0)
		{
			num = 0;
			num = Singleton<Game>.Instance.Create.SQLequipment[oldEquipID].num;
			Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { "" + (num + 1) }, "ID", "=", "" + oldEquipID);
		}

		SendEvent("EB_Bag");
		SendEvent("EB_HeroEquipClose");
	}
    /// <summary>
    /// 脱装备
    /// </summary>
	void takeOff()
	{
		// Uses the same type-to-column mapping as takeOn, based on the item shown in imgBox.
		Singleton<Game>.Instance.Sound.PlayEffect("hero_equip_off");
		string tableColumn;
		int oldEquipID = 0;
		switch (Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[imgBox.transform.GetChild(0).GetComponent<ImageBox>().sqlId].ID].type)
		{
			case 1:
				tableColumn = "arms";
				oldEquipID = Singleton<Game>.Instance.Create.SQLhero[id].arms;
				break;
			case 2:
				tableColumn = "clothes";
				oldEquipID = Singleton<Game>.Instance.Create.SQLhero[id].clothes;
				break;
			case 3:
				tableColumn = "shoes";
				oldEquipID = Singleton<Game>.Instance.Create.SQLhero[id].shoes;
				break;
			default:
				tableColumn = "ring";
				oldEquipID = Singleton<Game>.Instance.Create.SQLhero[id].ring;
				break;
		}
		// The slot is cleared to 0 and the removed item's held count rises by one.
		Singleton<Game>.Instance.Create.ModifySQL("Hero", new string[] { tableColumn }, new string[] { "" + 0 }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLhero[id].ID);

		int num = 0;
		num = Singleton<Game>.Instance.Create.SQLequipment[oldEquipID].num;
		Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { "" + (num + 1) }, "ID", "=", "" + oldEquipID);

		SendEvent("EB_HeroEquipClose");
	}
    /// <summary>
    /// 打开物品装备界面
    /// </summary>
    /// <param name="type">类型 1 武器 2衣服 3鞋子 4戒指</param>
	void equipOpen(int type, int heroId)
	{
		showBagArgs sbArgs = new showBagArgs();
		sbArgs.imgeBoxArr = new List<cellDataArgs>();
		// A template cell is shared through Create.staticObj, so the bag view can clone it for
		// each listed item.
		Singleton<Game> .Instance .Create.staticObj=Instantiate(Resources.Load("Prefabs/UI/ImageBox", typeof(GameObject))) as GameObject;
		Singleton<Game> .Instance .Create.staticObj.AddComponent<UIshowWinEquipCellData>();// 每个装备的格子 
		sbArgs.initObj =Singleton<Game> .Instance .Create.staticObj;
		// Lists every equipment row whose static type matches and whose held count is above zero,
		// each tagged with the hero id.
		foreach (var item in Singleton<Game>.Instance.Create.SQLequipment.Keys)
		{
			if (type == Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[item].ID].type
				&& Singleton<Game>.Instance.Create.SQLequipment[item].num > 0)
			{
				cellDataArgs cdaargs = new cellDataArgs();
				cdaargs.id=item;
				cdaargs.heroId=heroId;
				sbArgs.imgeBoxArr.Add(cdaargs); 
			}
		}
		SendEvent("EB_Bag", sbArgs);
	}
    /// <summary>
    /// 打开装备替换界面
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="kind"></param>
	void sureEquip(GameObject obj, int id2, int heroId, string kind, int suitNum, bool isTakeOn = false)
	{
		// Builds the equip-replacement window's args. The window itself opens from the "EB_Buy"
		// event sent at the end.
		showWindowsArgs swArgs = new showWindowsArgs();
		EquipmentInfo equip = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id2].ID];
		swArgs.id = heroId;
		GameObject sybolBoxObj = Instantiate(obj);
		sybolBoxObj.GetComponent<Image>().sprite = Resources.Load("Atlas/Pub/item_box_1", typeof(Sprite)) as Sprite;
		sybolBoxObj.GetComponent<Image>().SetNativeSize();
		ImageBoxArgs imgBoxArg = new ImageBoxArgs();
		imgBoxArg.num = null;
		sybolBoxObj.GetComponent<ImageBox>().change(imgBoxArg);
		// The copied box stores id2 as its sqlId; takeOn, takeOff and the "替换" button read it back
		// from imgBox.
		sybolBoxObj.GetComponent<ImageBox>().sqlId = id2; 
		swArgs.boxBG = Resources.Load("Atlas/HeroDetail/yxxq_jiugong_1", typeof(Sprite)) as Sprite;
		swArgs.headBg = Resources.Load("Atlas/HeroDetail/yxxq_panle_2", typeof(Sprite)) as Sprite;
		swArgs.headText = "装备替换";
		swArgs.imageBox = sybolBoxObj;
		swArgs.kind = kind;
		swArgs.name = equip.name;
		// 1 → "武器", 2 → "衣服", 3 → "鞋子", any other type → "戒指".
		swArgs.type = equip.type == 1 ? "武器" : equip.type == 2 ? "衣服" : equip.type == 3 ? "鞋子" : "戒指";
		if (Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id2].ID].hp != 0)
		{
			swArgs.effect = "生命" + Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id2].ID].hp + "";
		}
		// When an item has both hp and attack, this assignment replaces the hp text, so only
		// attack is shown.
		if (Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id2].ID].attack != 0)
		{
			swArgs.effect = "攻击" + Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id2].ID].attack;
		}
		// An unworn item offers "穿上"; a worn one offers "脱下" and "替换".
		if (!isTakeOn)
		{
			swArgs.btn = new string[] { "穿上" };
		}
		else
		{
			swArgs.btn = new string[] { "脱下", "替换" };
		}
		

		


		swArgs.des = new List<desContent[]>();
		int suitId = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id2].ID].suitID;
		if (suitId != 0)
		{
			// Four rows: a title with the set count, then the 2-, 3- and 4-piece bonuses.
			for (int i = 1; i <= 4; i++)
			{
				desContent[] desArr = new desContent[2];
				desArr[0] = new desContent();
				desArr[1] = new desContent();
				if (i == 1)
				{
					// A suitNum of 0 is shown as 1, for example "name(1/4)".
					desArr[0].content = string.Format("{0}({1}/4)", Singleton<Game>.Instance.StaticData.SuitInfo[suitId].name, suitNum == 0 ? 1 : suitNum);
					desArr[0].m_color = new Color32(251, 204, 0, 255);
				}
				else
				{
					#region 效果
					string suitEffec;
					switch (i)
					{
						case 2:
							suitEffec = Singleton<Game>.Instance.StaticData.SuitInfo[suitId].pieces2;
							break;
						case 3:
							suitEffec = Singleton<Game>.Instance.StaticData.SuitInfo[suitId].pieces3;
							break;
						default:
							suitEffec = Singleton<Game>.Instance.StaticData.SuitInfo[suitId].pieces4;
							break;
					}
					string suitEffes = "";
					List<long> numList = new List<long>();
					// The first two numbers in the bonus text are read as the hp and attack
					// percentages, so the text must contain at least two. Example: digits 10 then
					// 0 → "+10%生命".
					foreach (Match match in Regex.Matches(suitEffec, "[0-9]+"))
					{
						numList.Add(Convert.ToInt32(match.Value));
					}
					if (Convert.ToInt32(numList[0]) >0)
					{
						suitEffes =suitEffes + "+" + numList[0] + "%生命";
					}
					if (Convert.ToInt32(numList[1]) >0)
					{
						suitEffes =suitEffes + "+" + numList[1] + "%攻击";
					}
					desArr[0].content = string.Format("{0}件：", i);
					desArr[0].m_color = new Color32(251, 204, 0, 255);
					desArr[1].content = suitEffes;
					// A bonus row turns green once the worn set count reaches its piece number;
					// otherwise it stays brown.
					if (suitNum >= i)
					{
						desArr[1].m_color = Color.green;
					}
					else
					{
						desArr[1].m_color = new Color32(73, 53, 23, 255);
					}
					#endregion
				}
				swArgs.des.Add(desArr);
			}
		}

		string equipType;
		int oldEquipID = 0;
		switch (Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id2].ID].type)
		{
			case 1:
				equipType = "武器";
				oldEquipID = Singleton<Game>.Instance.Create.SQLhero[heroId].arms;
				break;
			case 2:
				equipType = "衣服";
				oldEquipID = Singleton<Game>.Instance.Create.SQLhero[heroId].clothes;
				break;
			case 3:
				equipType = "鞋子";
				oldEquipID = Singleton<Game>.Instance.Create.SQLhero[heroId].shoes;
				break;
			default:
				equipType = "戒指";
				oldEquipID = Singleton<Game>.Instance.Create.SQLhero[heroId].ring;
				break;
		}
		//如果有旧装备
		if (oldEquipID != 0 && isTakeOn == false)
		{
			GameObject obj1 = (GameObject)Instantiate(Resources.Load("Prefabs/UI/ImageBox", typeof(GameObject))) as GameObject;
			ImageBoxArgs art = new ImageBoxArgs();
			art.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[oldEquipID].star + "";
			art.img = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.EquipmentInfo[oldEquipID].picture, typeof(Sprite)) as Sprite;
			art.imgBox = Resources.Load("Atlas/Warehouse/" + string.Format("color{0}", Singleton<Game>.Instance.StaticData.EquipmentInfo[oldEquipID].color), typeof(Sprite)) as Sprite;
			obj1.GetComponent<ImageBox>().Init(art);
			obj1.GetComponent<ImageBox>().img.color = Color.white;
			// Placed at the screen centre; Init later reparents it under imgBox2 and resets its
			// scale.
			obj1.transform.position = new Vector2(Screen.width / 2, Screen.height / 2);
			swArgs.imageBox2 = obj1;
			swArgs.name2 = Singleton<Game>.Instance.StaticData.EquipmentInfo[oldEquipID].name;
			swArgs.type2 = equipType;
			if (Singleton<Game>.Instance.StaticData.EquipmentInfo[oldEquipID].hp != 0)
			{
				swArgs.effect2 = "生命" + Singleton<Game>.Instance.StaticData.EquipmentInfo[oldEquipID].hp + "";
			}
			if (Singleton<Game>.Instance.StaticData.EquipmentInfo[oldEquipID].attack != 0)
			{
				swArgs.effect2 = "攻击" + Singleton<Game>.Instance.StaticData.EquipmentInfo[oldEquipID].attack;
			}
			swArgs.des2 = new List<desContent[]>();
			int suitId2 = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[oldEquipID].ID].suitID;
			if (suitId2 != 0)
			{
				for (int i = 1; i <= 4; i++)
				{
					desContent[] desArr = new desContent[2];
					desArr[0] = new desContent();
					desArr[1] = new desContent();
					if (i == 1)
					{
						desArr[0].content = string.Format("{0}(1/4)", Singleton<Game>.Instance.StaticData.SuitInfo[suitId2].name);
						desArr[0].m_color = new Color32(251, 204, 0, 255);
					}
					else
					{
						#region 效果
						string suitEffec;
						switch (i)
						{
							case 2:
								suitEffec = Singleton<Game>.Instance.StaticData.SuitInfo[suitId2].pieces2;
								break;
							case 3:
								suitEffec = Singleton<Game>.Instance.StaticData.SuitInfo[suitId2].pieces3;
								break;
							default:
								suitEffec = Singleton<Game>.Instance.StaticData.SuitInfo[suitId2].pieces4;
								break;
						}
						string suitEffes = "";
						List<long> numList = new List<long>();
						foreach (Match match in Regex.Matches(suitEffec, "[0-9]+"))
						{
							numList.Add(Convert.ToInt32(match.Value));
						}
						if (Convert.ToInt32(numList[0]) > 0)
						{
							suitEffes = suitEffes + "+" + numList[0] + "%生命";
						}
						if (Convert.ToInt32(numList[1]) > 0)
						{
							suitEffes =suitEffes + "+" + numList[1] + "%攻击";
						}
						desArr[0].content = string.Format("{0}件：", i);
						desArr[0].m_color = new Color32(251, 204, 0, 255);
						desArr[1].content = suitEffes;
						// Bonus rows for the old item are always brown, because no set count is
						// passed for it.
						desArr[1].m_color = new Color32(73, 53, 23, 255);
						#endregion
					}
					swArgs.des2.Add(desArr);
				}
			}
		}
		// Reaches HandleEvent's "EB_Buy" case. That case opens the window with these args when it
		// is hidden, and closes it instead when it is already shown.
		MVC.SendEvent("EB_Buy", swArgs);

	}
    /// <summary>
    /// 插入刷新后的英雄
    /// </summary>
	void insertHero(int[] rand)
	{
		// Builds one row per hero id from its table id, star and four property values, keyed by
		// position, then inserts all rows with a single InsertIntoSQL2 call.
		int star4=0;
		int star5=0;
		int star6 = 0;
		string[] strs = new string[] { "tableID", "star", "hp", "attract", "def", "speed"};
		Dictionary<int, string[]> dicStr = new Dictionary<int, string[]>();
		AboutHeroArgs[] aboutHeroArr = new AboutHeroArgs[rand.Length];
		for (int i = 0; i < rand.Length; i++)
		{
			AboutHeroArgs aboutHeroData = DataTools.GetAboutHeroDes(rand[i]);
			aboutHeroArr[i] = aboutHeroData;
			string[] strAttribute = new string[6];
			strAttribute[0] = rand[i] + "";
			strAttribute[1] = aboutHeroData.m_star + "";
			if (aboutHeroData.m_star == 4)
			{
				star4++;
			}
			if (aboutHeroData.m_star == 5)
			{
				star5++;
			}
			if (aboutHeroData.m_star ==6) {
				star6++;
			}
			strAttribute[2] = aboutHeroData.m_heroProperty[0] + "";
			strAttribute[3] = aboutHeroData.m_heroProperty[1] + "";
			strAttribute[4] = aboutHeroData.m_heroProperty[2] + "";
			strAttribute[5] = aboutHeroData.m_heroProperty[3] + "";
			dicStr.Add(i, strAttribute);
		}
		// Achievement rows 4, 5 and 6 (SQLAchi[3], [4], [5]) count heroes of 4, 5 and 6 stars.
		// Example: heroes of 4, 4 and 5 stars add 2 to row 4 and 1 to row 5.
		if (star4 != 0)
		{
			Singleton<Game>.Instance.Create.ModifySQL("achievement", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLAchi[3].num + star4) }, "ID", "=", "4");
		}
		if (star5 != 0)
		{
			Singleton<Game>.Instance.Create.ModifySQL("achievement", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLAchi[4].num + star5) }, "ID", "=", "5");
		}
		if (star6 != 0)
		{
			Singleton<Game>.Instance.Create.ModifySQL("achievement", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLAchi[5].num + star6) }, "ID", "=", "6");
		}
		
		Singleton<Game>.Instance.Create.InsertIntoSQL2("Hero", strs, dicStr, aboutHeroArr);
	}
}
