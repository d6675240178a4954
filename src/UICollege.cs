/*
 * Builds the college research grid from the static CollegeInfo table, switches between three
 * category tabs, and turns research and speed-up clicks into purchase-dialog events. Awake sorts
 * the entries by type, column and Unlock, creates one ImageBox per entry under the layout for its
 * type, gives each box its ID, and adds connector images between tiers of a column. Show resets
 * the view to the first tab, refreshes every box and locks scrolling while the PlayerPrefs
 * "BeginnerGuide" flag is "true". Research and onClickTiming store the clicked box in selectedObj,
 * and HandleEvent uses that box when E_CollegeSear or E_CollegeGo reports the payment result, so
 * one of them must run before those events arrive.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;


/// <summary>
/// 学院界面
/// </summary>
public class UICollege : View
{
	#region 字段(fields)

	private long recordTime;

	#region Public

	public int CollegeLV = 0;

	/// <summary>
	/// 购买物品名称
	/// </summary>
	private int _type = 0;

	private int subscript = 0;

	/// <summary>
	/// 购买物品标记
	/// </summary>
	private int _tag = 0;

	/// <summary>
	/// 商店界面物品下标
	/// </summary>
	private int _recordScSubscript;


	private bool AreStudying = false;

	private int AreStudyingSub = 0;

	private List<int> fightList = new List<int>();

	private List<int> outputList = new List<int>();

	private int countdownTime = 86400;

	private string recordIntroduce;

	public UnityEngine.UI.ScrollRect ScrollRect;
	public UnityEngine.UI.ScrollRect ScrollRect1;
	public List<Button> Science;
	public Text txt_img_prompt_name;
	public GameObject img_prompt;
	public Text txt_introduce;
	public Image img_resources;
	public Text txt_resources;
	public GameObject img_bg2;
	public List<Image> btn_Articlekey;
	public List<Image> img_Articlekey;
	public List<GameObject> sciencetabl;
	public GameObject img_promptPanl;
	public Image img_research;
	public Image prompt;
	public Text txt_goldNum;
	public Text txt_diamondNum;
	private int currDiamond;
	public GameObject btn_research;
	public GameObject verticalLayout;

	public GameObject FightingLayout;
	public GameObject ProduceLayout;
	public GameObject CareerLayout;

	public GameObject img_certical;

	public GameObject imgBox;

	private GameObject selectedObj;

	#endregion Public

	#region Private Dictionary

	/// <summary>
	/// Static college table keyed by college ID. Awake replaces it with a re-sorted copy and then
	/// walks it in enumeration order, so the build relies on that order following the sort.
	/// </summary>
	private Dictionary<int, CollegeInfo> CollegeDic = new Dictionary<int, CollegeInfo>();

	/// <summary>
	/// Instantiated boxes keyed by college ID. Show and the EB_Colleget_hide handler index it as
	/// 1..Count, so they expect IDs to run from 1 with no gaps.
	/// </summary>
	private Dictionary<int, GameObject> Collegeobj = new Dictionary<int, GameObject>();

	#endregion Private Dictionary

	#endregion

	#region 属性(Properties)

	/// <summary>
	/// The same constant is passed as the dialog entrance in onClickTiming.
	/// </summary>
	public override string Name
	{
		get
		{
			return Consts.V_UICollege;
		}
	}

	#endregion


	#region 方法(Methods)

	/// <summary>
	/// Runs once and builds every box and connector. Show, display, Research and the event handlers
	/// all index Collegeobj and CollegeDic, so they depend on this having run first.
	/// </summary>
	public void Awake()
	{



		CollegeDic = Singleton<Game>.Instance.StaticData.CollegeInfo;

		// The sort keeps all entries of one type together, so the parent layout is chosen once per
		// type group. Within a group, boxes are added column by column in rising Unlock order,
		// which is the order the connector logic below expects.
		CollegeDic = CollegeDic.OrderBy(SQLHero => SQLHero.Value.type).
			ThenBy(SQLHero => SQLHero.Value.column).
			ThenBy(SQLHero => SQLHero.Value.Unlock).
			ToDictionary(k => k.Key, v => v.Value);

		int _scNum = 0;
		// This local hides the _type field. It starts at 0, so the first entry always selects a
		// parent.
		int _type = 0;
		GameObject _father = null;

		List<GameObject> certicals = new List<GameObject>();

		foreach (var currCollegeDic in CollegeDic.Keys)
		{

			// Type 1 goes under FightingLayout, 2 under ProduceLayout and 3 under CareerLayout.
			// Any other type keeps whatever parent was chosen last.
			if (_type != CollegeDic[currCollegeDic].type)
			{
				switch (CollegeDic[currCollegeDic].type)
				{
					case 1:
						_father = FightingLayout.gameObject;
						break;
					case 2:
						_father = ProduceLayout.gameObject;
						break;
					case 3:
						_father = CareerLayout.gameObject;
						break;
				}
				_type = CollegeDic[currCollegeDic].type;
				_scNum = 0;
				certicals.Clear();
			}

			// A first-tier entry (Unlock 1) whose saved research state is 0 is written to the
			// College table as state 1. Research shows the 研究 button for state 1.
			if (CollegeDic[currCollegeDic].Unlock == 1 && (Singleton<Game>.Instance.Create.SQLCollege[currCollegeDic].research == 0))
			{
				Singleton<Game>.Instance.Create.ModifySQL("College",
					new string[] {"research"},
					new string[] {"1"},
					"ID",
					"=",
					Convert.ToString(currCollegeDic));
			}

			// The box is cloned from the imgBox template. It gets the item_box_1 frame, the
			// item_box_2 inner frame, and the entry's picture on both img and mask, each sized to
			// its sprite.
			GameObject imageBox = Instantiate(imgBox) as GameObject;
			imageBox.SetActive(true);
			imageBox.GetComponent<Image>().overrideSprite = Resources.Load("Atlas/Pub/item_box_1", typeof (Sprite)) as Sprite;
			imageBox.GetComponent<Image>().SetNativeSize();
			imageBox.GetComponent<ImageBox>().imgBox.overrideSprite = Resources.Load("Atlas/Pub/item_box_2", typeof (Sprite)) as Sprite;
			imageBox.GetComponent<ImageBox>().imgBox.gameObject.SetActive(true);
			imageBox.GetComponent<ImageBox>().imgBox.SetNativeSize();

			imageBox.GetComponent<ImageBox>().img.overrideSprite = Resources.Load("Atlas/" + CollegeDic[currCollegeDic].picture, typeof (Sprite)) as Sprite;
			imageBox.GetComponent<ImageBox>().img.gameObject.SetActive(true);
			imageBox.GetComponent<ImageBox>().img.SetNativeSize();

			imageBox.GetComponent<ImageBox>().mask.GetComponent<Image>().overrideSprite = Resources.Load("Atlas/" + CollegeDic[currCollegeDic].picture, typeof (Sprite)) as Sprite;
			imageBox.GetComponent<ImageBox>().mask.gameObject.SetActive(true);
			imageBox.GetComponent<ImageBox>().mask.GetComponent<Image>().SetNativeSize();

			// Parenting uses worldPositionStays false. Position and scale are then reset so the
			// clone does not keep the template's transform.
			imageBox.transform.SetParent(_father.transform, false);
			imageBox.GetComponent<Transform>().localPosition = Vector3.zero;
			imageBox.GetComponent<Transform>().localScale = Vector3.one;

			// Gives the box its college ID and this view's GameObject.
			imageBox.GetComponent<ImageBox>().onClickCollege(currCollegeDic, gameObject);

			// Dictionary.Add throws on a duplicate key, so each college ID must appear only once
			// in the table.
			Collegeobj.Add(currCollegeDic, imageBox);
			
			// _max is the highest Unlock in this entry's type and column. The entry that holds it
			// is the last tier of the column, so it gets no connector after it.
			int _max = CollegeDic.Where(q => q.Value.column == CollegeDic[currCollegeDic].column
                                             && q.Value.type == CollegeDic[currCollegeDic].type).
                                   Select(q => q.Value.Unlock).
                                   Max();

            if (_max == CollegeDic[currCollegeDic].Unlock)
			{
				continue;
			}


			// Every tier except the last is followed by one connector.
			GameObject certical = Instantiate(img_certical) as GameObject;
			certical.SetActive(true);
			certical.transform.SetParent(_father.transform, false);
			certical.GetComponent<Transform>().localPosition = Vector3.zero;
			certical.GetComponent<Transform>().localScale = Vector3.one;


			int _lockNum = CollegeDic[currCollegeDic].Unlock;

            // Fills gaps in Unlock numbering up to the next tier that exists. Example: a column
            // with tiers 1, 2 and 4. Tier 1 adds a connector, then stops at cur=2 because tier 2
            // exists. Tier 2 adds a connector; cur=3 has no entry, so a spacer and a connector are
            // added; the loop ends at cur=4. Tier 4 equals _max and is skipped.
            for (int cur = _lockNum + 1; cur < _max; cur++)
            {
                var ie = CollegeDic.Where(q => q.Value.Unlock == cur
                                             && q.Value.column == CollegeDic[currCollegeDic].column
                                             && q.Value.type == CollegeDic[currCollegeDic].type).
                                 Select(q => q.Key);
                if (ie.Count() > 0) break;



                GameObject _certical = Instantiate(img_certical) as GameObject;
                _certical.SetActive(true);
                // The spacer is stretched to the box's height, so a missing tier takes up the
                // space of one box.
                _certical.GetComponent<RectTransform>().sizeDelta = new Vector2(_certical.GetComponent<RectTransform>().rect.width, imageBox.GetComponent<RectTransform>().rect.height);
                _certical.transform.SetParent(_father.transform, false);
                _certical.GetComponent<Transform>().localPosition = Vector3.zero;
                _certical.GetComponent<Transform>().localScale = Vector3.one;


                GameObject certical1 = Instantiate(img_certical) as GameObject;
                certical1.SetActive(true);
                certical1.transform.SetParent(_father.transform, false);
                certical1.GetComponent<Transform>().localPosition = Vector3.zero;
                certical1.GetComponent<Transform>().localScale = Vector3.one;
				
            }
		}
	}

	/// <summary>
	/// 点击帮助信息
	/// </summary>
	public void OnClickHelpInfo()
	{
		// Sends the help request with id 8.
		SendEvent(EventEnum.E_Help, 8);

	}


	/// <summary>
	/// Shows the view and always returns it to the first tab (display(1)), then re-initialises
	/// every box by ID.
	/// </summary>
	public void Show()
	{
		gameObject.SetActive(true);

		display(1);

		List<long> arrResearchStartTime = Saver.GetResearchStartTime(0);

		for (int i = 1; i <= Collegeobj.Count; i++)
		{
			Collegeobj[i].GetComponent<ImageBox>().InitCollege(i, this.gameObject);
		}

		// While the guide flag is "true", both scroll views are locked vertically. For any other
		// value, including a missing key, scrolling is allowed.
		if (UnityEngine.PlayerPrefs.GetString("BeginnerGuide" )== "true")
		{
			ScrollRect.vertical = false;
			ScrollRect1.vertical = false;
		}
		else
		{
			ScrollRect.vertical = true;
			ScrollRect1.vertical = true; 
		}
	}



	public void Hide()
	{
		gameObject.SetActive(false);
	}



	/// <summary>
	/// Switches the visible category tab. The chosen button gets yx_btn_1 and the others get
	/// yx_btn_2. The matching sciencetabl panel is shown and the other two are hidden. Any type
	/// other than 1 to 3 only plays the switch sound.
	/// </summary>
	public void  display(int type)
	{
		Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_switch");

		// Element 1 is used as a college ID; a value of 0 or less skips the countdown restart.
		List<long> arrResearchStartTime = Saver.GetResearchStartTime(0);

		switch (type)
		{
		case 1:
		{
		        btn_Articlekey[0].overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_btn_1", typeof(Sprite)) as Sprite;
		        img_Articlekey[0].overrideSprite = Resources.Load("Atlas/College/xy_font_3_1", typeof(Sprite)) as Sprite;

		        btn_Articlekey[1].overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_btn_2", typeof(Sprite)) as Sprite;
		        img_Articlekey[1].overrideSprite = Resources.Load("Atlas/College/xy_font_2_2", typeof(Sprite)) as Sprite;

		        btn_Articlekey[2].overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_btn_2", typeof(Sprite)) as Sprite;
		        img_Articlekey[2].overrideSprite = Resources.Load("Atlas/College/xy_font_2_2", typeof(Sprite)) as Sprite;

		        sciencetabl[0].SetActive(true);
		        sciencetabl[1].SetActive(false);
		        sciencetabl[2].SetActive(false);


		        // The countdown of the college in progress is restarted only when that college
		        // belongs to the tab being shown (type 1 here). Boxes on hidden tabs are left
		        // alone.
		        if ((int) arrResearchStartTime[1] > 0)
		        {
			        if (Singleton<Game>.Instance.StaticData.CollegeInfo[(int) arrResearchStartTime[1]].type == 1) 
						Collegeobj[(int)arrResearchStartTime[1]].GetComponent<ImageBox>().startCollegeCD();
		        }
		    }
			break;
		case 2:
		{
				// Opening the second tab advances the beginner guide when it is active.
				if (UnityEngine.PlayerPrefs.GetString("BeginnerGuide") == "true")
				{
					SendEvent("E_NextGuide", null);
				}
				
				btn_Articlekey[0].overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_btn_2", typeof(Sprite)) as Sprite;
		        img_Articlekey[0].overrideSprite = Resources.Load("Atlas/College/xy_font_3_2", typeof(Sprite)) as Sprite;

		        btn_Articlekey[1].overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_btn_1", typeof(Sprite)) as Sprite;
		        img_Articlekey[1].overrideSprite = Resources.Load("Atlas/College/xy_font_2_1", typeof(Sprite)) as Sprite;

		        btn_Articlekey[2].overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_btn_2", typeof(Sprite)) as Sprite;
		        img_Articlekey[2].overrideSprite = Resources.Load("Atlas/College/xy_font_2_2", typeof(Sprite)) as Sprite;

		        sciencetabl[0].SetActive(false);
		        sciencetabl[1].SetActive(true);
		        sciencetabl[2].SetActive(false);

		        if ((int) arrResearchStartTime[1] > 0)
		        {
			        if (Singleton<Game>.Instance.StaticData.CollegeInfo[(int) arrResearchStartTime[1]].type == 2) 
						Collegeobj[(int)arrResearchStartTime[1]].GetComponent<ImageBox>().startCollegeCD();
		        }
				
		    }
			break;
		case 3:
		{
		        btn_Articlekey[0].overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_btn_2", typeof(Sprite)) as Sprite;
		        img_Articlekey[0].overrideSprite = Resources.Load("Atlas/College/xy_font_3_2", typeof(Sprite)) as Sprite;

		        btn_Articlekey[1].overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_btn_2", typeof(Sprite)) as Sprite;
		        img_Articlekey[1].overrideSprite = Resources.Load("Atlas/College/xy_font_2_2", typeof(Sprite)) as Sprite;

		        btn_Articlekey[2].overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_btn_1", typeof(Sprite)) as Sprite;
		        img_Articlekey[2].overrideSprite = Resources.Load("Atlas/College/xy_font_2_1", typeof(Sprite)) as Sprite;

		        sciencetabl[0].SetActive(false);
		        sciencetabl[1].SetActive(false);
		        sciencetabl[2].SetActive(true);


		        if ((int) arrResearchStartTime[1] > 0)
		        {
					if (Singleton<Game>.Instance.StaticData.CollegeInfo[(int)arrResearchStartTime[1]].type == 3) 
						Collegeobj[(int)arrResearchStartTime[1]].GetComponent<ImageBox>().startCollegeCD();
		        }
		    }
			break;
		}
	}



	/// <summary>
	/// Formats seconds as hours:minutes:seconds. A zero field becomes "00", but non-zero fields are
	/// not padded. Examples: 3725 gives "1:2:5" and 86400 gives "24:00:00". A negative input such
	/// as -5 gives "00:00:00", because no field is above 0.
	/// </summary>
	public string TimeTransformation(int _time)
	{
		string _StrTime = string.Empty;


		_StrTime = _time / 3600 > 0 ? (Convert.ToString(_time / 3600) + ":") : "00:";
		_StrTime += _time % 3600 / 60 > 0 ? Convert.ToString(_time % 3600 / 60) + ":" : "00:";
		_StrTime += _time % 3600 % 60 > 0 ? Convert.ToString(_time % 3600 % 60) + "" : "00";

		return _StrTime;
	}

	/// <summary>
	/// Opens the purchase dialog that matches the clicked college's saved research state. Each
	/// branch stores box in selectedObj and sends the dialog a clone of it with the inner frame and
	/// mask hidden.
	/// </summary>
	public void Research(int _id, GameObject box)
	{
		if (UnityEngine.PlayerPrefs.GetString("BeginnerGuide") == "true")
		{
			SendEvent("E_NextGuide", null);
		}

		List<long> arrResearchStartTime = Saver.GetResearchStartTime(0);


		// State 0 opens an info dialog with no button. State 1 adds the 研究 button. State 3 puts
		// the college's introduce text in the type field. State 2, unless overridden below, sends
		// nothing.
		int _type = Singleton<Game>.Instance.Create.SQLCollege[_id].research;


		// If element 1 of the saved research record names a college whose state is 2, this click
		// is forced to the state 0 dialog, whatever the clicked college's own state is.
		if ((int)arrResearchStartTime[1] != 0)
		{
			 if (Singleton<Game>.Instance.Create.SQLCollege[(int)arrResearchStartTime[1]].research == 2)
			{
				_type = 0;
			}
		}
		 

		if (_type == 0)
		{
			selectedObj = box;

			showWindowsArgs argsPub = new showWindowsArgs();
			CollegeInfo scLabInfo = Singleton<Game>.Instance.StaticData.CollegeInfo[_id];

			argsPub.id = _id;

			// The dialog receives a clone, so the grid's own box is left unchanged.
			GameObject _box = Instantiate(box) as GameObject;
			ImageBoxArgs _imageBoxArgs = new ImageBoxArgs();
			_imageBoxArgs.img = Resources.Load("Atlas/" + CollegeDic[_id].picture, typeof (Sprite)) as Sprite;
			_imageBoxArgs.imgBox = null;
			_imageBoxArgs.mask = null;

			_box.GetComponent<ImageBox>().change(_imageBoxArgs);
			_box.GetComponent<ImageBox>().imgBox.gameObject.SetActive(false);
			_box.GetComponent<ImageBox>().mask.gameObject.SetActive(false);

			argsPub.imageBox = _box;


			//加成描述   
			argsPub.kind = null;
			argsPub.kind = string.Empty;
			argsPub.name = Singleton<Game>.Instance.StaticData.CollegeInfo[_id].name;
			argsPub.InputPanel = null;
			argsPub.resTotal = null;
			argsPub.btn_res = null;

			argsPub.des = new List<desContent[]>();
			SendEvent("EB_Buy", argsPub);

		}
		else if (_type == 1)
		{
			selectedObj = box;
			showWindowsArgs _args = new showWindowsArgs();
			CollegeInfo _college = Singleton<Game>.Instance.StaticData.CollegeInfo[_id];

			_args.id = _id;

			GameObject _box = Instantiate(box) as GameObject;
			ImageBoxArgs _imageBoxArg = new ImageBoxArgs();
			_imageBoxArg.img = Resources.Load("Atlas/" + CollegeDic[_id].picture, typeof (Sprite)) as Sprite;
			_box.GetComponent<ImageBox>().change(_imageBoxArg);
			_box.GetComponent<ImageBox>().imgBox.gameObject.SetActive(false);
			_box.GetComponent<ImageBox>().mask.gameObject.SetActive(false);

			_args.imageBox = _box;

			_args.kind = "研究";
			_args.name = Singleton<Game>.Instance.StaticData.CollegeInfo[_id].name;
			_args.InputPanel = null;
			_args.resTotal = null;
			_args.des = new List<desContent[]>();

			_args.btn_res = new List<btn_resNum>();
			// The button label 研究 is the only action offered for a state 1 college.
			_args.btn = new string[] { "研究" };
			SendEvent("EB_Buy", _args);
		}

		if (_type == 3)
		{
			selectedObj = box;
			showWindowsArgs _args = new showWindowsArgs();
			CollegeInfo _College = Singleton<Game>.Instance.StaticData.CollegeInfo[_id];

			_args.id = _id;

			GameObject _box = Instantiate(box) as GameObject;
			ImageBoxArgs _imageBoxArg = new ImageBoxArgs();
			_imageBoxArg.img = Resources.Load("Atlas/" + CollegeDic[_id].picture, typeof (Sprite)) as Sprite;
			_box.GetComponent<ImageBox>().change(_imageBoxArg);
			_box.GetComponent<ImageBox>().imgBox.gameObject.SetActive(false);
			_box.GetComponent<ImageBox>().mask.gameObject.SetActive(false);

			_args.imageBox = _box;

			//加成描述   
			_args.kind = string.Empty;
			_args.name = Singleton<Game>.Instance.StaticData.CollegeInfo[_id].name;
			// For state 3 the introduce text travels in the type field, and des is left unset,
			// unlike the other two branches.
			_args.type = _College.introduce;
			_args.InputPanel = null;
			_args.resTotal = null;
			_args.btn_res = null;
			SendEvent("EB_Buy",_args);
		}

	}

	/// <summary>
	/// Delegates to the box's stateCollege. An ID that Awake did not build throws
	/// KeyNotFoundException.
	/// </summary>
	public void unlock(int _id)
	{
		Collegeobj[_id].GetComponent<ImageBox>().stateCollege();
	}


	/// <summary>
	/// Opens the speed-up (加速) dialog for a college in progress, priced in diamonds with the gem
	/// icon. The timer text and add button are hidden on the clone. selectedObj is set so the
	/// E_CollegeGo result can stop this box's countdown.
	/// </summary>
	public void onClickTiming(int _id, GameObject box)
	{
		selectedObj = box;
		showWindowsArgs _args = new showWindowsArgs();
		CollegeInfo _College = Singleton<Game>.Instance.StaticData.CollegeInfo[_id];

		_args.id = _id;

		GameObject _box = Instantiate(box) as GameObject;
		ImageBoxArgs _imageBoxArg = new ImageBoxArgs();
		_imageBoxArg.img = Resources.Load("Atlas/" + CollegeDic[_id].picture, typeof (Sprite)) as Sprite;
		_box.GetComponent<ImageBox>().change(_imageBoxArg);
		_box.GetComponent<ImageBox>().timingText.SetActive(false);
		_box.GetComponent<ImageBox>().addendBtn.SetActive(false);
		_box.GetComponent<ImageBox>().imgBox.gameObject.SetActive(false);
		_box.GetComponent<ImageBox>().mask.gameObject.SetActive(false);

		_args.imageBox = _box;

		_args.kind = "加速";
		_args.name = Singleton<Game>.Instance.StaticData.CollegeInfo[_id].name;
		_args.InputPanel = null;
		_args.resTotal = null;
		_args.btn_res = new List<btn_resNum>();
		_args.btn = new string[] { "加速" };

		_args.des = new List<desContent[]>();

		// The entrance value tells the dialog that the request came from this view.
		_args.entrance = Consts.V_UICollege;

		_args.reduceType = Consts.S_Diamond;

		btn_resNum _num = new btn_resNum();
		_num.img_gold = Resources.Load("Atlas/Icon/Resources/" + "icon_gem", typeof (Sprite)) as Sprite;
		List<long> arrResearchStartTime = Saver.GetResearchStartTime(0);
		_num.teyp = Consts.S_Diamond;


		_args.btn_res.Add(_num);

		SendEvent("EB_Buy", _args);

		// The guide is advanced only after the dialog event has been sent.
		if (UnityEngine.PlayerPrefs.GetString("BeginnerGuide") == "true")
		{
			SendEvent("E_NextGuide", null);
		}

	}

	
	/// <summary>
	/// Removes the view from the MVC registry when Unity destroys it, so no events reach a
	/// destroyed view.
	/// </summary>
	private void OnDestroy()
	{
		MVC.UnRegisterView(this);
	}

	#endregion

	#region Implementation of PublicEvent

	public void UpdateCoin(int c)
	{
		// The count is formatted by Saver.scienceNum before display.
		txt_goldNum.text = Saver.scienceNum(c);
	} 
	public void UpdateDiamond(int c)
	{
		txt_diamondNum.text = Saver.scienceNum(c);
	} 

	public void OnClickColleget()
	{
		// This view handles EB_Colleget itself, toggling its own visibility.
		SendEvent(EventEnum.EB_Colleget, null);
	}


	public void OnClickArticlekey(int num)
	{
		SendEvent(EventEnum.EB_Articlekey, num);
	}

	public void OnClickResearch()
	{
		SendEvent(EventEnum.EB_Research, null);
	}


	public void OnClickResearchReturn()
	{
		SendEvent(EventEnum.EB_Research_return, null);
	}

	public void OnClickGoldResearch()
	{
		SendEvent(EventEnum.EB_GoldResearch, null);
	}

	public void OnClickDiamondResearch()
	{
		SendEvent(EventEnum.EB_DiamondResearch, null);
	}

	public void OnClickGoldPointing()
	{
		SendEvent(EventEnum.E_UIGoldPointing,null);
	}

	public void OnClickShopVip()
	{
		SendEvent(EventEnum.E_UIShopVip, null);
	}
	/// <summary>
	/// Must remove exactly the events that RegisterEvents adds, so the two lists must be changed
	/// together.
	/// </summary>
	public override void UnRegisterEvents()
	{
		
		AttentionEvents.Remove(EventEnum.EB_Colleget);
		AttentionEvents.Remove(EventEnum.EB_Colleget_return);
		AttentionEvents.Remove(EventEnum.EB_Articlekey);
		AttentionEvents.Remove(EventEnum.EB_Research);
		AttentionEvents.Remove(EventEnum.EB_Research_return);
		AttentionEvents.Remove(EventEnum.EB_GoldResearch);
		AttentionEvents.Remove(EventEnum.EB_DiamondResearch);
		AttentionEvents.Remove(EventEnum.S_UpdateRes);
		AttentionEvents.Remove(EventEnum.E_CollegeSear);
		AttentionEvents.Remove(EventEnum.E_CollegeGo);
		AttentionEvents.Remove(EventEnum.EB_Colleget_hide);
	}

	public override void RegisterEvents()
	{
		AttentionEvents.Add(EventEnum.EB_Colleget);
		AttentionEvents.Add(EventEnum.EB_Colleget_return);
		AttentionEvents.Add(EventEnum.EB_Articlekey);
		AttentionEvents.Add(EventEnum.EB_Research);
		AttentionEvents.Add(EventEnum.EB_Research_return);
		AttentionEvents.Add(EventEnum.EB_GoldResearch);
		AttentionEvents.Add(EventEnum.EB_DiamondResearch);
		AttentionEvents.Add(EventEnum.S_UpdateRes);
		AttentionEvents.Add(EventEnum.E_CollegeSear);
		AttentionEvents.Add(EventEnum.E_CollegeGo);
		AttentionEvents.Add(EventEnum.EB_Colleget_hide);
	}


    /// <summary>
    /// Dispatches the registered events. Several cases are empty and simply ignore their event.
    /// </summary>
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            // Both counters are re-read from saved resources instead of from data.
            case EventEnum.S_UpdateRes:
                UpdateCoin(Saver.GetRes(Consts.S_Coins));
                UpdateDiamond(Saver.GetRes(Consts.S_Diamond));
                break;
            // Acts as a toggle. When the view is visible, it stops effects, hides itself, advances
            // the guide if active, and reopens the leader view. Otherwise it closes the leader
            // view and shows the college.
            case EventEnum.EB_Colleget:
                {
	                
	                if (this.gameObject.activeSelf)
	                {
		                Singleton<Game>.Instance.Sound.StopEffect();
		                Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_close");
		                Hide();

		                if (UnityEngine.PlayerPrefs.GetString("BeginnerGuide") == "true")
		                {
			                SendEvent("E_NextGuide", null);
		                }

		                SendEvent(EventEnum.E_OpenLeader, null);
	                }
	                else
	                {

		                SendEvent(EventEnum.E_CloseLeader, null);
		                Singleton<Game>.Instance.Sound.PlayEffect("town_entry_Institute");
		                Show();
	                }
		            
                }
                break;
            case EventEnum.EB_Colleget_return:
                {
                }
                break;
            case EventEnum.EB_Articlekey:
                {
                    
                }
                break;
            case EventEnum.EB_Research:
                {
                    
                }
                break;
            case EventEnum.EB_Research_return:
                {
	                Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
                    // The Disappear animation call comes before the panel is deactivated.
                    img_bg2.GetComponent<UI_animator>().Disappear();
                    img_bg2.SetActive(false);
                }
                break;
            case EventEnum.EB_GoldResearch:
                {
                   
                }
                break;
            case EventEnum.EB_DiamondResearch:
                {
                    
                }
                break;
            case EventEnum.E_CollegeSear:
                {
                    // The cast throws if data is null or not a boxed int.
                    int num = (int)data;

				 TipsArgs d;
					
					// A payment of Consts.ReduceFail shows the 货币不足 tip and changes nothing else.
					if (num == Consts.ReduceFail)
					{
						
						d = new TipsArgs() { describe = new string[] { "货币不足" } };
						SendEvent(EventEnum.EB_Tips, d);
					}
					else
					{
						// On success, the num of SQLAchi[9] is incremented by one and written to
						// the achievement row with ID "10".
						Singleton<Game>.Instance.Create.ModifySQL(
								"achievement",
								new string[]
									{
										"num"
									},
								new string[] {(Singleton<Game>.Instance.Create.SQLAchi[9].num + 1).ToString() + ""},
								"ID",
								"=",
								"10");



						// Starts research on the box saved by Research. selectedObj must be set,
						// or these calls throw.
						selectedObj.GetComponent<ImageBox>().startCollegeData();
						selectedObj.GetComponent<ImageBox>().startCollegeCD();
						// Clears the college red-tip flag once research starts.
						UnityEngine.PlayerPrefs.SetString("xueyuan_redTips", "false");
					}
				}
                break;
            // Result of the speed-up payment opened by onClickTiming.
            case EventEnum.E_CollegeGo:
                {
                    int num = (int)data;


                    TipsArgs d;
		                

                    if (num == Consts.ReduceFail)
                    {
                        Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
                        
                        d = new TipsArgs() { describe = new string[] { "货币不足" } };
                        SendEvent(EventEnum.EB_Tips, d);
                    }
                    else
                    {
                        Singleton<Game>.Instance.Sound.PlayEffect("bag_pay_things");
                        
                        List<long> arrResearchStartTime = Saver.GetResearchStartTime(0);
	                    
	                    // Rewrites slot 0 of the research record as "0," plus the current college
	                    // ID. Element 1 keeps that ID and element 0 becomes 0. The box's countdown
	                    // is then stopped.
	                    Saver.SetResearchStartTime("0," + arrResearchStartTime[1], 0);

						selectedObj.GetComponent<ImageBox>().stopCollegeCD();
					}


                }
                break;
            case EventEnum.EB_Colleget_hide:
                {

					// Calls lower on every box. Like Show, this relies on IDs running 1..Count.
					for (int i = 1; i <= Collegeobj.Count; i++)
					{
						Collegeobj[i].GetComponent<ImageBox>().lower();
					}
	                    
                }
		        break;
        }
    }


	#endregion
}
