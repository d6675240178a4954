/*
 * Drives the hero detail panel. It shows either an owned hero read from
 * Singleton<Game>.Instance.Create.SQLhero (Show type 1) or a table preview built from
 * DataTools.GetAboutHeroDes (type 2), and offers level-up, advance, star-up and equipment actions
 * for owned heroes. Show loads about, then calls equip and then updateHero or txtdateHero; these
 * fill every stat text before CombatNum parses the texts into combat digits. Upgrade actions first
 * open a prompt (progUpBox, OnClickUPStar), whose values levelUp and OnUPStar then write back
 * through ModifySQL. Events go out through SendEvent and come back through HandleEvent, and the
 * fields ID, about, isTrueHero and onlyCamp tie the calls together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;


public class UIHeroDes1 : View {
	#region 参数及控件
	/// <summary>
	/// Star-up material requirements, rebuilt by OnClickUPStar with one entry per prompt box.
	/// Element [0] is either a star count followed by s, meaning any hero of that star and the
	/// shown camp, or a hero table id; element [1] is the required count. The list index is the
	/// requirement slot stored as the value in chooseHero and clickedHero, and the index into
	/// chooseHeroNum and clickHeroNum. clickedHero holds the pending picks of an open bag;
	/// chooseHero holds the picks committed by selectBtn.
	/// </summary>
	private List<List<string>> heroNum = new List<List<string>>();

	/// <summary>
	/// 选中英雄合集
	/// </summary>
	private Dictionary<int,int> chooseHero=new Dictionary<int, int>();
	/// <summary>
	/// 选中英雄合集
	/// </summary>
	private Dictionary<int,int> clickedHero=new Dictionary<int, int>();
	/// <summary>
	/// 选中英雄数量
	/// </summary>
	private int[] chooseHeroNum=new int[]{0,0,0,0};
	/// <summary>
	/// 洗点选中英雄数量
	/// </summary>
	private int[] clickHeroNum = new int[]{0,0,0,0};
	/// <summary>
	/// Maps a slot name (arms, clothes, shoes, ring) to the number of equipped pieces sharing that
	/// slot's suit. It is rebuilt on every updateHero and read by equipOpen, so it has entries only
	/// for slots that were filled when updateHero last ran.
	/// </summary>
	private Dictionary<string,int> suitDes = new Dictionary<string, int>();
	private static Dictionary<string,int> pg;
	/// <summary>
	/// Cached resource amounts passed to resBar.Init. S_UpdateRes updates them either all at once
	/// or only for the keys present in its data.
	/// </summary>
	private int coin;
	private int diamond;
	public GameObject lvUpPrefab;
	private GameObject lvUpEffect;
	public GameObject lvUpTit;

	public Transform resBarPos;
	private GameObject resB;

	public Text war1;
	public Text war2;

	public GameObject next;
	public GameObject curr;
	public Button takeOff;
	public Button takeOn;

	public GameObject head;
	public Image HeroBg;
	public Image HeroCamp;
	public Text heroName;
	public Transform combatPanel;
	public Text lv;
	public Text kind;
	public Image imgkind;
	public Text hp;
	public Text att;
	public Text def;
	public Text speed;
	public Text skillInjury;
	public Text crmorBreak;
	public Text crit;
	public Text critHurt;
	public Text accuracy;
	public Text miss;
	public Text damageReduction;
	public Text immune;
	public GameObject[] img_star;
	public GameObject[] img_classFont;

	public GameObject[] skills;
	public Image[] skillsFigure;
	public Text[] skillsLv;

	public GameObject skillInterface;
	public Image Interface_skillsFigure;
	public Text Interface_skillsLv;
	public Text Interface_skillsIntroduce;
	public Text Interface_skillsLockLv;

	public GameObject prefabs;


	public GameObject upLv;
	public GameObject upProg;
	public GameObject upStar;
	
	public Sprite[] equipEmpty;
	public Transform[] equipmentPos;
	/// <summary>
	/// One ImageBox per equipmentPos entry, created in Awake. The first four map to arms, clothes,
	/// shoes and ring, in that order.
	/// </summary>
	private GameObject[] equipment;
	public GameObject[] equipmentRed;
	/// <summary>
	/// Equipment hp and attack totals from the previous updateHero, kept so the next call can show
	/// the difference after an equipment change.
	/// </summary>
	private int curEquipmentHp;
	private int curEquipmentAtt;
	/// <summary>
	/// Set by the EB_HeroEquipClose handler and cleared by updateHero after it spawns the
	/// stat-change text, so the text appears once per equipment change.
	/// </summary>
	private bool isEqChange;
	public Image[] resFont;
	public Image[] res2Font;
	public Text[] resNum;
	public Text[] res2Num;

	/// <summary>
	/// Key of the shown hero: an SQLhero key for owned heroes (Show type 1) or a table id for
	/// previews (type 2).
	/// </summary>
	private int ID;
	/// <summary>
	/// Camp filter for getDicId browsing; 0 means every camp.
	/// </summary>
	private int onlyCamp;
	/// <summary>
	/// The Show type received with EB_HeroDes. In getDicId, 1 browses SQLhero keys and any other
	/// value browses SQLheroMap ids; it is also passed back to Show by Next and Curr.
	/// </summary>
	private int isTrueHero;

	private AboutHeroArgs about;	   //英雄各类属性
	/// <summary>
	/// One looping fade sequence per equipment slot. equip plays it when an empty slot has a
	/// fitting item in the bag and pauses it when the slot is filled.
	/// </summary>
	private DG.Tweening.Sequence[] sequen;

	public GameObject prompt;
	public GameObject promptBox;
	public Text promptName;
	public GameObject[] UpstarLayout;
	public List<Text> prompt_LV;
	public List<Text> prompt_hp;
	public List<Text> prompt_attack;
	public List<Text> prompt_armor;
	public List<Text> prompt_speed;
	public GameObject prompt_skillBar;
	public GameObject prompt_skillLayout;
	public GameObject prompt_unlockText;

	/// <summary>
	/// The four requirement boxes in the star-up prompt; box i opens the bag for requirement
	/// heroNum[i].
	/// </summary>
	private List<GameObject> prompt_hero;
	public Transform prompt_HeroBox;
	public GameObject btn_Up;
	public List<GameObject> prompt_table;



	public GameObject RedTips;
	#endregion
	//get/setter
	public override string Name
	{ 
		get{ return "V_UIHeroDes"; }
	}

	#region 初始化函数
	/// <summary>
	/// Builds the resource bar, the equipment slots and the star-up requirement boxes once. equip
	/// and OnClickUPStar later only re-Init these objects, so the counts here fix how many slots
	/// and requirement boxes exist.
	/// </summary>
	void Awake()
	{
		resB = Instantiate(Resources.Load("Prefabs/UI/resBar",typeof(GameObject))) as GameObject;
		resB.transform.SetParent(resBarPos);
		resB.transform.localPosition = Vector2.zero;
		resB.transform.localScale = Vector2.one;

		equipment = new GameObject[equipmentPos.Length];
		sequen = new DG.Tweening.Sequence[equipmentPos.Length];
		for(int i=0;i<equipmentPos.Length;++i)
		{
			equipment[i] = Instantiate(Resources.Load("Prefabs/UI/ImageBox",typeof(GameObject))) as GameObject;
			equipment[i].transform.SetParent(equipmentPos[i]);
            equipment[i].transform.SetSiblingIndex(0);
			equipment[i].GetComponent<Image>().sprite = equipEmpty[i];
			ImageBoxArgs ib = new ImageBoxArgs();
			equipment[i].GetComponent<ImageBox>().Init(ib);
			equipment[i].transform.localPosition = Vector3.zero;
			equipment[i].transform.localScale = Vector3.one;
			// Each sequence fades out over one second and back in over one second, repeating
			// forever (SetLoops(-1)). It is only created here; equip starts or pauses it per slot.
			sequen[i] = DOTween.Sequence();
			sequen[i].Append(equipment[i].GetComponent<ImageBox>().img.DOFade(0f,1));
			sequen[i].Append(equipment[i].GetComponent<ImageBox>().img.DOFade(1f,1));
			sequen[i].SetLoops(-1);
			// j and ss are copied per iteration because a lambda in a for loop captures the single
			// loop variable i, which would already equal equipmentPos.Length when clicked. j is
			// the 1-based slot type that equipOpen switches on.
			int j=i+1;
			// Only the first four slots open an equipment action. Any further slots are display
			// only, with their Button disabled.
			if(i<4)
			{
				GameObject ss=equipment[i];
				equipment[i].GetComponent<Button>().onClick.AddListener(()=> { equipOpen(ss,j);} );
			}
			else
				equipment[i].GetComponent<Button>().enabled= false;
		}

		prompt_hero = new List<GameObject>();
		for (int i = 0; i < 4; ++i) {
			GameObject imgBox = Instantiate(Resources.Load("Prefabs/UI/ImageBox",typeof(GameObject))) as GameObject;
			imgBox.transform.SetParent(prompt_HeroBox);
			ImageBoxArgs ib = new ImageBoxArgs();
			imgBox.GetComponent<ImageBox>().Init(ib);
			imgBox.transform.localPosition = Vector3.zero;
			imgBox.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
			// Same per-iteration copy as above. Each box clears the pending selection before
			// opening the bag, because showHeroBag refills clickedHero from chooseHero with
			// Dictionary.Add, which throws on an existing key.
			int j = i;
			imgBox.GetComponent<Button>().onClick.RemoveAllListeners ();
			imgBox.GetComponent<Button>().onClick.AddListener(()=> { clickedHero.Clear(); clickHeroNum = new int[]{0,0,0,0};showHeroBag(j);} );
			
			prompt_hero.Add(imgBox);
		}
	}
             
	/// <summary>
	/// Builds the bag list of heroes that can fill requirement heroNum[type] and sends it as
	/// EB_Bag. Picks made there come back through EB_selectUpStarHero into selectedHero.
	/// </summary>
	private void showHeroBag(int type) {
		showBagArgs data = new showBagArgs();
		data.imgeBoxArr = new List<cellDataArgs>();
		data.btnFont = new string[] {"选中"};

		// A fresh ImageBox carrying UIshowBagHeroDesCellData is stored in Create.staticObj and
		// passed as the cell template.
		Singleton<Game>.Instance.Create.staticObj = Instantiate<GameObject>(Resources.Load("Prefabs/UI/ImageBox",typeof(GameObject)) as GameObject);
		Singleton<Game>.Instance.Create.staticObj.AddComponent<UIshowBagHeroDesCellData>();
		data.initObj = Singleton<Game>.Instance.Create.staticObj;
		
		// Pending picks start from the committed ones, so reopening the bag shows earlier choices
		// as selected.
		foreach (int key in this.chooseHero.Keys) {	//取消选中时多选状态
			clickedHero.Add(key,this.chooseHero[key]);
		}
		//取消选中时多选状态的数量
		for (int i = 0; i < this.chooseHeroNum.Length; ++i) {	
			clickHeroNum[i] = chooseHeroNum[i];
		}
		
		foreach (int key in Singleton<Game>.Instance.Create.SQLhero.Keys) {
			// Requirement parse example: "5s" gives isStar true and stor 5, matching heroes whose
			// table star is 5 and whose camp equals the shown hero's camp. "1002" gives stor 1002,
			// matching heroes whose tableID is 1002.
			bool isStar = heroNum[type][0].Contains("s");
			int stor = int.Parse(Regex.Replace(heroNum[type][0],"s",string.Empty));
			bool isLoadImg=false;
			if(isStar){
				if (stor == DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLhero[key].tableID).m_star && about.m_camp ==DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLhero[key].tableID).m_camp)
					isLoadImg=true;				
			}else{
				if (stor == Singleton<Game>.Instance.Create.SQLhero[key].tableID) 
					isLoadImg=true;
			}
			if(isLoadImg){
				bool isSelected = false;
				// A hero already chosen for this requirement is listed as selected. A hero chosen
				// for a different requirement sets isSelected but is not added, so it is left out
				// of this list.
				foreach (int key2 in chooseHero.Keys) {
					if (Singleton<Game>.Instance.Create.SQLhero[key].ID == key2) {  //是否已经选择
						isSelected = true;
						if (this.chooseHero[key2] == type) {	//已选择
							cellDataArgs cda = new cellDataArgs();
							cda.id = key;
							cda.isSelect = true;
							cda.currSelect = type;
							data.imgeBoxArr.Add(cda);
							break;
						}
					} 
				}
				//未被选
				if(!isSelected) {
					cellDataArgs cda = new cellDataArgs();
					cda.id = key;
					cda.isSelect = false;
					cda.currSelect = type;
					data.imgeBoxArr.Add(cda);
				}
			}
		}
		
		SendEvent("EB_Bag",data);	
	}

	/// <summary>
	/// Handles a click on equipment slot type 1 to 4. A filled slot sends EB_ShowTakeOnEquip with
	/// the item and its suit count; an empty slot sends EB_ShowBag with the slot type and hero key.
	/// </summary>
	void equipOpen(GameObject imgBox,int type)
	{
		if(PlayerPrefs.GetString("BeginnerGuide")=="true"){
			SendEvent("E_NextGuide",null);
		}
		EquipmentInfo eI = null;
		int id=0;
		switch(type)
		{
		case 1:
			// The slot is read from SQLhero[ID], so only owned heroes reach this. Previews hide
			// the slots through equip(1, -1).
			id = Singleton<Game>.Instance.Create.SQLhero[ID].arms;
			if(id!=0)
				eI = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[ID].arms];
			break;
		case 2:
			id = Singleton<Game>.Instance.Create.SQLhero[ID].clothes;
			if(id!=0)
				eI = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[ID].clothes];
			break;
		case 3:
			id = Singleton<Game>.Instance.Create.SQLhero[ID].shoes;
			if(id!=0)
				eI = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[ID].shoes];
			break;
		case 4:
			id = Singleton<Game>.Instance.Create.SQLhero[ID].ring;
			if(id!=0)
				eI = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[ID].ring];
			break;
		}
		if(eI != null)
		{
			TakeOnEquipAgrs teq = new TakeOnEquipAgrs();
			teq.imgBox = imgBox;
			teq.heroid = ID;
			// Maps slot type to its suitDes key: 1 is arms, 2 clothes, 3 shoes, anything else
			// ring.
			teq.suitNum = suitDes[type==1?"arms":type==2?"clothes":type==3?"shoes":"ring"];
			teq.id = Singleton<Game>.Instance.StaticData.EquipmentInfo[id].id;
			SendEvent("EB_ShowTakeOnEquip",teq);
		}
		else
			SendEvent("EB_ShowBag",new int[]{type,ID});
	}
	#endregion

	/// <summary>
	/// Type 1 shows owned hero index from SQLhero with equipment enabled. Type 2 shows table hero
	/// index as a preview with equipment hidden. Any other type only sets ID, sorts and refreshes
	/// resources, leaving visibility and content unchanged.
	/// </summary>
	public void Show(int type,int index)
	{
		ID = index;
		Singleton<Game>.Instance.Create.Hero_sorting(0);
		switch(type)
		{
		case 1:
			gameObject.SetActive(true);
			about = DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLhero[index].tableID);
			equip(2,index);
			updateHero(index);
			break;
		case 2:
			this.gameObject.SetActive(true);
			about = DataTools.GetAboutHeroDes(index);
			equip(1,-1);
			txtdateHero();
			break;
		}
		// With null data, the S_UpdateRes case in HandleEvent rereads every resource from Saver
		// before refreshing the cost panel through showRes.
		SendEvent("S_UpdateRes",null);
	}
	
	/// <summary>
	/// Destroys the effect spawned by E_UpdateHeroLv before hiding the view.
	/// </summary>
	public void Hide()
	{
		if(lvUpEffect != null)
			DestroyObject(lvUpEffect);
		gameObject.SetActive(false);
	}
	
	public void Onclickreturn()
	{
		SendEvent("EB_HeroDes",null);
	}
	/// <summary>
	/// Redraws the combat value as one sprite per digit under combatPanel. It parses the att, hp,
	/// def and speed texts, so it must run after those are filled, and each must hold a plain
	/// integer or int.Parse throws.
	/// </summary>
	private void CombatNum(){
		// Destroy is deferred to the end of the frame, so childCount stays constant and indexing
		// by i reaches every old child.
		for(int i=0;i<combatPanel.childCount;++i)	//删除重绘
		{
			Destroy(combatPanel.GetChild(i).gameObject);
		}
		
		//战斗力是生命值*0.3+攻击力*0.5+防御力*0.2+速度*0.05
		int num = (int)(int.Parse(att.text)*0.5f + int.Parse(hp.text)*0.3f + int.Parse(def.text)*0.2f + int.Parse(speed.text)*0.05);
		string s=num.ToString();
		
		for(int i=0;i<s.Length;++i)
		{
			GameObject go=new GameObject();
			go.AddComponent<Image>();
			Image img = go.GetComponent<Image>();
			img.overrideSprite = Resources.Load("Atlas/HeroDetail/"+"num_zhanli_"+int.Parse(s.Substring(i,1)),typeof(Sprite)) as Sprite; 
			img.SetNativeSize();
			go.transform.SetParent(combatPanel);
			go.transform.localScale = Vector2.one;
		}
	}
	
	/// <summary>
	/// Toggles hero key i for requirement type in the pending selection; obj is not used. A
	/// deselect is always allowed. A select is accepted only while the pending count is below the
	/// required count: requirement "5s-2" accepts a second hero but ignores a third.
	/// </summary>
	private void selectedHero(GameObject obj, int i, int type)
	{	
		// Returning right after Remove matters, because changing a Dictionary while enumerating it
		// makes the next MoveNext throw.
		foreach(int key in clickedHero.Keys){	//删除已选择
			if(i == key) {
				clickHeroNum[type]--;
				clickedHero.Remove(i);
				cellDataArgs cda = new cellDataArgs();
				cda.id = i;
				cda.isSelect = false;
				SendEvent("EB_BagSelect",cda);
				return;
			}
		}
		
		// Adding needs a free place. When the requirement is full, the click sends no event and
		// the bag keeps its previous display.
		if (int.Parse(heroNum[type][1]) > clickHeroNum[type]) {	//增加
			clickedHero.Add(i,type);
			clickHeroNum[type]++;
			cellDataArgs cda = new cellDataArgs();
			cda.id = i;
			cda.isSelect = true;
			SendEvent("EB_BagSelect",cda);
		}
	}
	
	/// <summary>
	/// Commits the pending bag selection by rebuilding chooseHero and chooseHeroNum from
	/// clickedHero. Each requirement box then shows count / required: green text with a white icon
	/// when complete, white text with a grey icon otherwise.
	/// </summary>
	private void selectBtn()
	{
		chooseHero.Clear();
		chooseHeroNum=new int[]{0,0,0,0};
		foreach(int key in clickedHero.Keys){	
			this.chooseHero.Add(key,clickedHero[key]);
			++chooseHeroNum[clickedHero[key]];
		}
		// Only heroNum.Count boxes are updated. chooseHeroNum and clickHeroNum have four places,
		// matching the most requirements OnClickUPStar can load.
		for (int i = 0; i < heroNum.Count; ++i) {
			if(chooseHeroNum[i] == 0) {	   //一个也没选择时的状态
				prompt_hero[i].GetComponent<ImageBox>().numObj2.GetComponent<Text>().color = Color.white;
				prompt_hero[i].GetComponent<ImageBox>().img.color = Color.grey;
				prompt_hero[i].GetComponent<ImageBox>().numObj2.GetComponent<Text>().text = clickHeroNum[i]+" / "+heroNum[i][1];
			}else {
				if(int.Parse(heroNum[i][1]) == clickHeroNum[i]) {	//数值为要求的数量
					prompt_hero[i].GetComponent<ImageBox>().numObj2.GetComponent<Text>().color = Color.green;
					prompt_hero[i].GetComponent<ImageBox>().img.color = Color.white;
					prompt_hero[i].GetComponent<ImageBox>().numObj2.GetComponent<Text>().text = clickHeroNum[i]+" / "+heroNum[i][1];
				}else {
					prompt_hero[i].GetComponent<ImageBox>().numObj2.GetComponent<Text>().color = Color.white;
					prompt_hero[i].GetComponent<ImageBox>().img.color = Color.grey;
					prompt_hero[i].GetComponent<ImageBox>().numObj2.GetComponent<Text>().text = clickHeroNum[i]+" / "+heroNum[i][1];
				}
			}
		}
	}

	/// <summary>
	/// Type 1 hides all slots and the take-off and take-on buttons (preview). Any other type fills
	/// the slots for SQLhero[index]. Slot i holds equipment type i+1, matched against
	/// StaticData.EquipmentInfo[...].type of bag items whose num is above zero.
	/// </summary>
	private void equip(int type,int index)
	{
		if(type == 1) {   //不能点击
			for(int i=0;i<equipment.Length;++i)
				equipment[i].SetActive(false);
			takeOff.gameObject.SetActive(false);
			takeOn.gameObject.SetActive(false);
		}else {   //可以点击
			foreach(GameObject obj in equipmentRed)
				obj.SetActive(false);
			takeOff.gameObject.SetActive(true);
			takeOn.gameObject.SetActive(true);
			for(int i=0;i<equipment.Length;++i)
				equipment[i].SetActive(true);
			
			// zb keeps the four worn ids in slot order (arms, clothes, shoes, ring), so index i
			// pairs with equipment[i].
			int[] zb = new int[4];
			zb[0] = Singleton<Game>.Instance.Create.SQLhero[index].arms;
			zb[1] = Singleton<Game>.Instance.Create.SQLhero[index].clothes;
			zb[2] = Singleton<Game>.Instance.Create.SQLhero[index].shoes;
			zb[3] = Singleton<Game>.Instance.Create.SQLhero[index].ring;
			
			for(int i=0;i<zb.Length;++i)
			{
				// Empty slot: when the bag holds an item for it, the tip sprite is shown at full
				// alpha and the pulse sequence plays. Init then runs again after the loop, with
				// the same args, or with empty args when no item fits.
				if(zb[i]==0)
				{
					ImageBoxArgs ib = new ImageBoxArgs();
					foreach(int key in Singleton<Game>.Instance.Create.SQLequipment.Keys)
					{
						if(i+1==Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[key].ID].type &&
						   Singleton<Game>.Instance.Create.SQLequipment[key].num>0)
						{
							ib.img = Resources.Load("Atlas/HeroDetail/tips_zhuangbei",typeof(Sprite)) as Sprite;
							equipment[i].GetComponent<ImageBox>().Init(ib);
							equipment[i].GetComponent<ImageBox>().img.DOFade(1f,0);
							sequen[i].Play();
							break;
						}	
					}
					equipment[i].GetComponent<ImageBox>().Init(ib);
				}
				else {
					EquipmentInfo hero= Singleton<Game>.Instance.StaticData.EquipmentInfo[zb[i]];
					foreach(int key in Singleton<Game>.Instance.Create.SQLequipment.Keys)
					{
						EquipmentInfo Pack = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[key].ID];
						if(hero.type==Pack.type &&
						   Singleton<Game>.Instance.Create.SQLequipment[key].num>0)
						{
							// The red marker shows when any bag item of the same type beats the
							// worn one on hp or attack.
							if(Pack.hp>hero.hp ||Pack.attack>hero.attack)
							{
								equipmentRed[i].SetActive(true);
								break;
							}
						}
					}

					ImageBoxArgs ib = new ImageBoxArgs();
					ib.img = Resources.Load("Atlas/"+Singleton<Game>.Instance.StaticData.EquipmentInfo[zb[i]].picture,typeof(Sprite)) as Sprite;
					//是否有同部位更好的装备
					foreach(int key in Singleton<Game>.Instance.Create.SQLequipment.Keys) {
						int currColor = zb[i]>0?Singleton<Game>.Instance.StaticData.EquipmentInfo[zb[i]].color:0;
						int currStar = zb[i]>0?Singleton<Game>.Instance.StaticData.EquipmentInfo[zb[i]].star:0;
						if(i+1==Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[key].ID].type && 
						   Singleton<Game>.Instance.Create.SQLequipment[key].num>0) {
							if(Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[key].ID].color==currColor) {
								if(Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[key].ID].star>currStar) {
									ib.tips = string.Empty;	  //红点显示
									break;
								}
							}else if(Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[key].ID].color>currColor){
								ib.tips = string.Empty;	
								break;
							}
						}
					}				
					ib.imgBox = Resources.Load("Atlas/Warehouse/"+string.Format("color{0}",Singleton<Game>.Instance.StaticData.EquipmentInfo[zb[i]].color),typeof(Sprite)) as Sprite;
					// Pause would leave the alpha wherever the fade had reached, so DOFade(1f,0)
					// first restores full alpha at once.
					equipment[i].GetComponent<ImageBox>().img.DOFade(1f,0);
					sequen[i].Pause();
					
					ib.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[zb[i]].star+string.Empty;
					equipment[i].GetComponent<ImageBox>().Init(ib);
				}
			}		
		}
	}
	
	
	/// <summary>
	/// Removes a consumed hero's row, passing the id to DeleteSQL as a string.
	/// </summary>
	private void DeleteHero(int CurrID)
	{
		Singleton<Game>.Instance.Create.DeleteSQL("Hero",string.Empty + CurrID);
	}
	
	#region 英雄属性文字介绍
	/// <summary>
	/// Fills the panel for a table preview from about alone. The level shows the cap
	/// about.lv[m_star] on both sides, each base stat is multiplied by that cap, and the eight
	/// secondary stats show 0.
	/// </summary>
	private void txtdateHero()
	{
		HeroBg.sprite = Resources.Load("Atlas/BigPic/"+"yxxq_bg_"+about.m_camp,typeof(Sprite)) as Sprite;
		HeroCamp.sprite = Resources.Load("Atlas/Pub/"+"jiuguan_hero_"+about.m_camp,typeof(Sprite)) as Sprite;
		head.GetComponent<Image>().sprite = Resources.Load("Atlas/HeroPic/"+about.imagePic,typeof(Sprite)) as Sprite;
		head.GetComponent<Image>().SetNativeSize();
		
		heroName.text = about.m_heroName + string.Empty;
		lv.text = about.lv[about.m_star]+"/"+about.lv[about.m_star];
		switch(about.m_kind)	{	//职业
			
		case 1: 
			kind.text ="战士";
			imgkind.overrideSprite = Resources.Load("Atlas/HeroDetail/"+"yxxq_icon_zhanshi",typeof(Sprite)) as Sprite; 
			break;
		case 2: 
			kind.text ="法师";
			imgkind.overrideSprite = Resources.Load("Atlas/HeroDetail/"+"yxxq_icon_fashi",typeof(Sprite)) as Sprite; 
			break;
		case 3: 
			kind.text ="刺客";
			imgkind.overrideSprite = Resources.Load("Atlas/HeroDetail/"+"yxxq_icon_cike",typeof(Sprite)) as Sprite; 
			break;
		case 4: 
			kind.text ="游侠";
			imgkind.overrideSprite = Resources.Load("Atlas/HeroDetail/"+"yxxq_icon_youxia",typeof(Sprite)) as Sprite; 
			break;
		case 5: 
			kind.text ="牧师";	
			imgkind.overrideSprite = Resources.Load("Atlas/HeroDetail/"+"yxxq_icon_mushi",typeof(Sprite)) as Sprite; 
			break;	
			
		}
		// Example: m_heroProperty[0] of 50 with lv[m_star] of 20 gives hp 1000.
		hp.text = string.Empty+about.m_heroProperty[0]*about.lv[about.m_star];
		att.text = string.Empty+about.m_heroProperty[1]*about.lv[about.m_star];
		def.text = string.Empty+about.m_heroProperty[2]*about.lv[about.m_star];
		speed.text = string.Empty+about.m_heroProperty[3]*about.lv[about.m_star];
		//  skillInjury,crmorBreak,crit,critHurt,accuracy,miss,damageReduction,immune
		skillInjury.text = 0+string.Empty;
		crmorBreak.text = 0+string.Empty;
		crit.text = 0+string.Empty;
		critHurt.text = 0+string.Empty;
		accuracy.text = 0+string.Empty;
		miss.text = 0+string.Empty;
		damageReduction.text = 0+string.Empty;
		immune.text = 0+string.Empty;

		int advince = about.m_star;
		int star = about.m_star;

		// #  star
		int num;
		// Above five stars, the extra stars are drawn with star_3 on the same five images, so star
		// 7 shows two star_3 icons. Up to five stars, that many star_1 icons are shown.
		if(advince >5)
		{
			num =advince - 5;
			for(int i=0;i<5;++i)
			{
				if(num>i)
				{
					img_star[i].SetActive(true);
					img_star[i].GetComponent<Image>().overrideSprite = Resources.Load("Atlas/Pub/star_3",typeof(Sprite)) as Sprite; 
				}
				else
					img_star[i].SetActive(false);
			}
		}
		else
		{ 
			num = advince;
			for(int i=0;i<5;++i)
			{
				if(num>i)
				{	
					img_star[i].SetActive(true);
					img_star[i].GetComponent<Image>().overrideSprite = Resources.Load("Atlas/Pub/star_1",typeof(Sprite)) as Sprite; 
				}
				else
					img_star[i].SetActive(false);
			}
		}
		// advince and star both equal about.m_star here, so every shown class icon uses
		// yxxq_icon_1.
		for(int i=0;i<img_classFont.Length;++i)
		{
			img_classFont[i].SetActive(false);
			if(about.m_star>i)
			{
				img_classFont[i].SetActive(true);		
				if(star > i)
					img_classFont[i].GetComponent<Image>().overrideSprite = Resources.Load("Atlas/HeroDetail/"+"yxxq_icon_1",typeof(Sprite)) as Sprite; 
				else
					img_classFont[i].GetComponent<Image>().overrideSprite = Resources.Load("Atlas/HeroDetail/"+"yxxq_icon_2",typeof(Sprite)) as Sprite;
			}
		}
		// Skill slots beyond m_skillNum are hidden. Shown slots take their level from SkillLv at
		// the table star.
		for(int i=0;i<4;++i)
		{		
			if(about.m_skillNum>i)
			{
				skills[i].SetActive(true);	
				skillsFigure[i].overrideSprite = Resources.Load("Atlas/Icon/Skills/"+ about.SkillsFigure[i],typeof(Sprite)) as Sprite;		
				skillsLv[i].text = SkillLv(i,about.m_skillNum,about.m_star)+string.Empty;
				skillsFigure[i].color = Color.white;
			}
			else
				skills[i].SetActive(false);
		}
		
		curr.SetActive(true);
		next.SetActive(true);	
		// k is the last index of the browsed collection. With a camp filter leaving fewer entries,
		// getDicId(1, k) ends without break and returns the last matching key, so next is still
		// hidden on the last hero and curr on the first.
		int k = isTrueHero>1? Singleton<Game>.Instance.Create.SQLheroMap.Count-1:Singleton<Game>.Instance.Create.SQLhero.Count-1;
		if(ID == getDicId(1,k))
			next.SetActive(false);
		if(ID == getDicId(1,0))
			curr.SetActive(false);
		
		// Upgrade buttons are hidden for previews; updateHero shows them again.
		upLv.SetActive(false);
		upProg.SetActive(false);
		upStar.SetActive(false);
		// CombatNum runs last because it parses the stat texts set above.
		CombatNum();
	}
	#endregion
	
	/// <summary>
	/// Refreshes the panel for owned hero index: upgrade button states, stats with equipment and
	/// suit bonuses, stars, class icons, skills and browse arrows. It also rebuilds suitDes and
	/// stores the equipment totals used to show the next change.
	/// </summary>
	private void updateHero(int index)
	{
		suitDes.Clear();
		int level = Singleton<Game>.Instance.Create.SQLhero[index].lv;
		HeroBg.sprite = Resources.Load("Atlas/BigPic/"+"yxxq_bg_"+about.m_camp,typeof(Sprite)) as Sprite;
		HeroCamp.sprite = Resources.Load("Atlas/Pub/"+"jiuguan_hero_"+about.m_camp,typeof(Sprite)) as Sprite;	
		int jinJie = Singleton<Game>.Instance.Create.SQLhero[index].advance;
		int star = Singleton<Game>.Instance.Create.SQLhero[index].star;
		
		//all reset
		upLv.GetComponent<Image>().color = Color.white;
		upProg.GetComponent<Image>().color = Color.white;
		upStar.GetComponent<Image>().color = Color.white;
		
		upLv.GetComponent<Button>().enabled = true;
		upProg.GetComponent<Button>().enabled = true;
		upStar.GetComponent<Button>().enabled = true;

		//#buttton
		if(level == about.lv[jinJie]) {
			if(jinJie>=Singleton<Game>.Instance.Create.SQLhero[index].star) {
				upLv.GetComponent<Image>().color = Color.grey;
				upLv.GetComponent<Button>().enabled = false;
				upProg.GetComponent<Image>().color = Color.grey;
				upProg.GetComponent<Button>().enabled = false;
			}else if(Singleton<Game>.Instance.Create.SQLhero[index].lv==about.lv[Singleton<Game>.Instance.Create.SQLhero[index].advance]) {
				upLv.GetComponent<Image>().color = Color.grey;
				upLv.GetComponent<Button>().enabled = false;
			}
		}else {
			upProg.GetComponent<Image>().color = Color.grey;
			upProg.GetComponent<Button>().enabled = false;
		}
	
		// Star-up is offered only for stars 4 to 8, and only when the first requirement in row
		// star-4 of m_heroStarUp is not null, empty or "0". Example: star 4 reads row 0.
		if(star>=4 && star<9) {	  //8颗星为满，就是中间不满是可以继续升级的
			if(about.m_heroStarUp[star-4][0]=="0" || about.m_heroStarUp[star-4][0]==null||about.m_heroStarUp[star-4][0]==string.Empty) {
				upStar.GetComponent<Image>().color = Color.grey;
				upStar.GetComponent<Button>().enabled = false;
			}
		}else {
			upStar.GetComponent<Image>().color = Color.grey;
			upStar.GetComponent<Button>().enabled = false;
		}
//		#*head
		head.GetComponent<Image>().sprite = Resources.Load("Atlas/HeroPic/"+about.imagePic,typeof(Sprite)) as Sprite;
		head.GetComponent<Image>().SetNativeSize();
		
//		#*name	
		heroName.text = about.m_heroName + string.Empty;
//		#*lv
		lv.text = Singleton<Game>.Instance.Create.SQLhero[index].lv +"/"+about.lv[Singleton<Game>.Instance.Create.SQLhero[index].advance];
//		#*kind
		switch(about.m_kind)	{	//职业
			
		case 1: 
			kind.text ="战士";
			imgkind.overrideSprite = Resources.Load("Atlas/HeroDetail/"+"yxxq_icon_zhanshi",typeof(Sprite)) as Sprite; 
			break;
		case 2: 
			kind.text ="法师";
			imgkind.overrideSprite = Resources.Load("Atlas/HeroDetail/"+"yxxq_icon_fashi",typeof(Sprite)) as Sprite; 
			break;
		case 3: 
			kind.text ="刺客";
			imgkind.overrideSprite = Resources.Load("Atlas/HeroDetail/"+"yxxq_icon_cike",typeof(Sprite)) as Sprite; 
			break;
		case 4: 
			kind.text ="游侠";
			imgkind.overrideSprite = Resources.Load("Atlas/HeroDetail/"+"yxxq_icon_youxia",typeof(Sprite)) as Sprite; 
			break;
		case 5: 
			kind.text ="牧师";	
			imgkind.overrideSprite = Resources.Load("Atlas/HeroDetail/"+"yxxq_icon_mushi",typeof(Sprite)) as Sprite; 
			break;	
		}
		// shoesNum sums hp and ringNum sums attack over all filled slots, not only shoes and ring.
		// suitNum maps each filled slot name to its suitID.
		int shoesNum = 0;
		int ringNum = 0;
		Dictionary<string,int> suitNum = new Dictionary<string, int>();
		if(Singleton<Game>.Instance.Create.SQLhero[index].shoes!=0) {
			suitNum.Add("shoes",Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[index].shoes].suitID);
			shoesNum += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[index].shoes].hp;
			ringNum += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[index].shoes].attack;
		}
		if(Singleton<Game>.Instance.Create.SQLhero[index].ring!=0) {
			suitNum.Add("ring",Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[index].ring].suitID);
			shoesNum += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[index].ring].hp;
			ringNum += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[index].ring].attack;
		}
		if(Singleton<Game>.Instance.Create.SQLhero[index].clothes!=0) {
			suitNum.Add("clothes",Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[index].clothes].suitID);
			shoesNum += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[index].clothes].hp;
			ringNum += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[index].clothes].attack;
		}
		if(Singleton<Game>.Instance.Create.SQLhero[index].arms!=0) {
			suitNum.Add("arms",Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[index].arms].suitID);
			shoesNum += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[index].arms].hp;
			ringNum += Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[index].arms].attack;
		}
		// Only changed totals are listed: a new weapon adding 30 attack and no hp yields a single
		// entry ending in 30.
		if(isEqChange) {	//属性变化
			GameObject obj = Instantiate<GameObject>(lvUpTit);
			obj.transform.SetParent(head.transform);
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			List<string> property = new List<string>();
			if((shoesNum-curEquipmentHp)!=0)
				property.Add("生命"+(shoesNum-curEquipmentHp));
			if((ringNum-curEquipmentAtt)!=0)
				property.Add("攻击"+(ringNum-curEquipmentAtt));
			obj.GetComponent<playEndDelete>().Init(property.ToArray(),null,null,false,1.2f);
			isEqChange = false;
		}
		// Stored after the comparison, so the next equipment change is measured against this
		// state.
		curEquipmentAtt = ringNum;
		curEquipmentHp = shoesNum;
		// n counts the slots sharing this slot's nonzero suit, itself included; suit 0 always
		// gives 1. Example: arms and clothes in suit 7 and shoes in suit 9 give arms 2, clothes 2
		// and shoes 1.
		foreach(string s in suitNum.Keys) {
			int n = 1;
			foreach(string s2 in suitNum.Keys) {
				if(s!=s2 && suitNum[s]==suitNum[s2] && suitNum[s]!=0)
					n++;
			}
			this.suitDes.Add(s,n);
		}

		// suitCount holds the number of pieces per nonzero suit id. A suit with 2, 3 or 4 pieces
		// reads pieces2, pieces3 or pieces4, a string of two integers split on '|'. Each
		// qualifying suit assigns attAdd and hpAdd, so when two suits qualify, the one enumerated
		// last decides.
		Dictionary<int,int> suitCount = new Dictionary<int, int>();
		foreach(string s in suitNum.Keys) {
			if(suitNum[s]!=0){
				if(!suitCount.ContainsKey(suitNum[s]))
					suitCount.Add(suitNum[s],1);
				else suitCount[suitNum[s]]++;
			}
		}

		int attAdd=0,hpAdd=0;
		foreach(int key in suitCount.Keys) {
			if(suitCount[key]==2) {
				string[] des = Singleton<Game>.Instance.StaticData.SuitInfo[key].pieces2.Split('|');
				attAdd = int.Parse(des[0]);
				hpAdd = int.Parse(des[1]);
			}
			if(suitCount[key]==3) {
				string[] des = Singleton<Game>.Instance.StaticData.SuitInfo[key].pieces3.Split('|');
				attAdd = int.Parse(des[0]);
				hpAdd = int.Parse(des[1]);
			}
			if(suitCount[key]==4) {
				string[] des = Singleton<Game>.Instance.StaticData.SuitInfo[key].pieces4.Split('|');
				attAdd = int.Parse(des[0]);
				hpAdd = int.Parse(des[1]);
			}
		}

		// A positive first field scales hp, and a positive second field scales att, as a
		// percentage applied after integer division by 100. Example: base hp 1200 plus equipment
		// 34 with a first field of 10 gives 1234 / 100 = 12, times 110 = 1320.
		hp.text= attAdd>0?((Singleton<Game>.Instance.Create.SQLhero[index].hp + shoesNum)/100 * (100+attAdd))+string.Empty:(Singleton<Game>.Instance.Create.SQLhero[index].hp + shoesNum+string.Empty);
		att.text= hpAdd>0?((Singleton<Game>.Instance.Create.SQLhero[index].att + ringNum)/100 * (100+hpAdd))+string.Empty:(Singleton<Game>.Instance.Create.SQLhero[index].att + ringNum+string.Empty);
		def.text= Singleton<Game>.Instance.Create.SQLhero[index].def+string.Empty;
		speed.text= Singleton<Game>.Instance.Create.SQLhero[index].speed+string.Empty;
//		#  skillInjury,crmorBreak,crit,critHurt,accuracy,miss,damageReduction,immune
		skillInjury.text = 0+string.Empty;
		crmorBreak.text = 0+string.Empty;
		crit.text = 0+string.Empty;
		critHurt.text = 0+string.Empty;
		accuracy.text = 0+string.Empty;
		miss.text = 0+string.Empty;
		damageReduction.text = 0+string.Empty;
		immune.text = 0+string.Empty;

		// CombatNum needs the hp, att, def and speed texts set first.
		CombatNum();
		
//		#*img_star; 
		int star2 = Singleton<Game>.Instance.Create.SQLhero[index].star;
		int level2= Singleton<Game>.Instance.Create.SQLhero[index].advance;
		int num;
		if(star2 >5){
			num =star2 - 5;
			for(int i=0;i<5;++i)
			{
				if(num>i)
				{
					img_star[i].SetActive(true);
					img_star[i].GetComponent<Image>().overrideSprite = Resources.Load("Atlas/Pub/star_3",typeof(Sprite)) as Sprite; 
				}
				else
					img_star[i].SetActive(false);
			}
		}
		else
		{ 
			num = star2;
			for(int i=0;i<5;++i)
			{
				if(num>i)
				{	
					img_star[i].SetActive(true);
					img_star[i].GetComponent<Image>().overrideSprite = Resources.Load("Atlas/Pub/star_1",typeof(Sprite)) as Sprite;
				}
				else
					img_star[i].SetActive(false);
			}
		}
		// One class icon per star of the hero, lit (yxxq_icon_1) for indices below advance.
		// Example: star 4 and advance 2 show four icons, the first two lit.
		for(int i=0;i<img_classFont.Length;++i)	//层级
		{
			img_classFont[i].SetActive(false);
			if(Singleton<Game>.Instance.Create.SQLhero[ID].star > i){
				img_classFont[i].SetActive(true);
				if(level2 > i){
					img_classFont[i].GetComponent<Image>().overrideSprite = Resources.Load("Atlas/HeroDetail/"+"yxxq_icon_1",typeof(Sprite)) as Sprite;					
				}
				else{
					img_classFont[i].GetComponent<Image>().overrideSprite = Resources.Load("Atlas/HeroDetail/"+"yxxq_icon_2",typeof(Sprite)) as Sprite;
				}
			}
		}
		
//		#*skills;	
		for(int i=0;i<4;++i)
		{
			if(about.m_skillNum>i)
			{
				skills[i].SetActive(true);				
				skillsFigure[i].overrideSprite = Resources.Load("Atlas/Icon/Skills/"+ about.SkillsFigure[i],typeof(Sprite)) as Sprite;	
				
				skillsLv[i].text = SkillLv(i,about.m_skillNum,Singleton<Game>.Instance.Create.SQLhero[ID].star)+string.Empty;
				// Skill 0 always shows as unlocked. Skill i is white only when an advance row
				// already passed (j below advance) has column 4 equal to i+1. Example:
				// m_heroAdcance[1][4] == 2 unlocks skill index 1 from advance 2.
				if(i == 0 )
					skillsFigure[i].color = Color.white;
				else {
					skillsFigure[i].color = Color.gray;
					for(int j=0;j<Singleton<Game>.Instance.Create.SQLhero[index].advance;++j){
						if(about.m_heroAdcance[j][4]==i+1) {
							skillsFigure[i].color = Color.white;
							break;
						}
					}
				}
			}
			else
				skills[i].SetActive(false);
		}
		
		curr.SetActive(true);
		next.SetActive(true);	
		// The browse arrows use the same end checks as in txtdateHero.
		int k = isTrueHero>1? Singleton<Game>.Instance.Create.SQLheroMap.Count-1:Singleton<Game>.Instance.Create.SQLhero.Count-1;
		if(ID == getDicId(1,k))
			next.SetActive(false);
		if(ID == getDicId(1,0))
			curr.SetActive(false);	
		
		upLv.SetActive(true);
		upProg.SetActive(true);
		upStar.SetActive(true);
	}

	/// <summary>
	/// Walks heroes in collection order, skipping other camps when onlyCamp is set: SQLhero keys
	/// when isTrueHero is 1, otherwise SQLheroMap ids. Type 1 returns the entry at position index,
	/// or the last entry when index is past the end. Type 2 returns the entry before id index, and
	/// type 3 the entry after it. The result is 0 when none exists or the type is unknown. Example
	/// with keys 3, 8, 12: type 2 on 8 gives 3, type 3 on 8 gives 12, and type 2 on 3 gives 0.
	/// </summary>
	public int getDicId(int type,int index) {
		int ID=0;
		switch(type) {
		case 1: //  01234
			int j=0;
			if (isTrueHero == 1) {
				foreach (int key in Singleton<Game>.Instance.Create.SQLhero.Keys) {
					if(onlyCamp!=0 && Singleton<Game>.Instance.Create.SQLhero[key].camp!=onlyCamp)
						continue;
					ID = key;
					if(j==index)
						break;
					j++;
				}
			} else {
				for(int i=0;i<Singleton<Game>.Instance.Create.SQLheroMap.Count;++i) {
					if(onlyCamp!=0 && DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLheroMap[i].id).m_camp!=onlyCamp)
						continue;
					ID = Singleton<Game>.Instance.Create.SQLheroMap[i].id;
					if(j==index)
						break;
					j++;
				}
			}
			break;
		case 2: //-1012
			if (isTrueHero == 1) {
				foreach (int key in Singleton<Game>.Instance.Create.SQLhero.Keys) {
					if(onlyCamp!=0 && Singleton<Game>.Instance.Create.SQLhero[key].camp!=onlyCamp)
						continue;
					if (key == index) 
						break;
					ID = key;
				}
			} else {
				for(int i=0;i<Singleton<Game>.Instance.Create.SQLheroMap.Count;++i) {
					if(onlyCamp!=0 && DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLheroMap[i].id).m_camp!=onlyCamp)
						continue;
					if(Singleton<Game>.Instance.Create.SQLheroMap[i].id==index)
						break;
					ID = Singleton<Game>.Instance.Create.SQLheroMap[i].id;
				}
			}
			break;
		case 3:  //1234n
			bool isStart = false;
			if (isTrueHero == 1) {
				foreach (int key in Singleton<Game>.Instance.Create.SQLhero.Keys) {
					if(onlyCamp!=0 && Singleton<Game>.Instance.Create.SQLhero[key].camp!=onlyCamp)
						continue;
					if (isStart) {
						ID = key;
						break;
					}
					if (key == index)
						isStart = true;
				}
			} else {
				for(int i=0;i<Singleton<Game>.Instance.Create.SQLheroMap.Count;++i) {
					if(onlyCamp!=0 && DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLheroMap[i].id).m_camp!=onlyCamp)
						continue;
					if(isStart) {
						ID = Singleton<Game>.Instance.Create.SQLheroMap[i].id;				
						break;
					}
					if(Singleton<Game>.Instance.Create.SQLheroMap[i].id==index)
						isStart = true;
				}
			}
			break;
		}
		return ID;
	}

	/// <summary>
	/// Toggles the skill detail panel for 1-based skill num, copying its icon and level text from
	/// the main panel.
	/// </summary>
	public void onClickSkill(int num)
	{				
		if(skillInterface.activeSelf)
			skillInterface.SetActive(false);
		else {			
			skillInterface.SetActive(true);
			Interface_skillsFigure.overrideSprite = skillsFigure[num-1].overrideSprite;
			Interface_skillsLv.text = skillsLv[num-1].text;
			int level = 0;
			if(!equipment[0].activeSelf)
				level = SkillLv(num-1,about.m_skillNum,DataTools.GetAboutHeroDes(ID).m_star);
			else level = SkillLv(num-1,about.m_skillNum,Singleton<Game>.Instance.Create.SQLhero[ID].star);

			// Skill 1 uses SkillDescribe[0]. Other skills pick a description by level, offset by
			// num2 = m_heroPassiveSkill.Length / 2 × (level − 1). Example: length 6, level 2 and
			// num 2 give 3 + 1, index 4.
			if(num==1)
				Interface_skillsIntroduce.text = "<size=30><color=#FF7E00FF>"+ about.SkillName[num-1]+"</color></size>"+ string.Empty + "\n"+about.SkillDescribe[num-1];
			else {
				int num2 = about.m_heroPassiveSkill.Length/2*(int.Parse(skillsLv[num-1].text)-1);
				Interface_skillsIntroduce.text = "<size=30><color=#FF7E00FF>"+ about.SkillName[num-1]+"</color></size>"+ string.Empty + "\n"+about.SkillDescribe[num2+(num-1)];
			}

			// A skill whose icon isn't white is locked. x is the 1-based advance whose row has
			// column 4 equal to num; the search stops at the first null row, and x stays 0 when
			// nothing matches.
			if(skillsFigure[num-1].color!=Color.white){
				int x=0;
				for(int i=0;i<about.m_heroAdcance.Length;i++){
					if(about.m_heroAdcance[i]==null)
						break;
					if(about.m_heroAdcance[i][4]==num){
						x=i+1;
						break;
					}
				}
				Interface_skillsLockLv.text = x+"阶可解锁";
			}
			else
				Interface_skillsLockLv.text = string.Empty;
		}
	}

	#region 升星动画
	/// <summary>
	/// Listeners are removed so the next prompt binds btn_Up to its own action only.
	/// </summary>
	public void exitprompt()
	{
		btn_Up.GetComponent<Button>().onClick.RemoveAllListeners();
		prompt.SetActive(false);
	}


	/// <summary>
	/// Confirms a star-up prepared by OnClickUPStar. It checks S_War2 for starRes[star+1] and that
	/// every requirement count is met, then consumes the chosen heroes. It writes the new star
	/// along with the stats OnClickUPStar placed in prompt_*[1], then shows the hero again.
	/// </summary>
	public void OnUPStar()
	{
		int heroid = Singleton<Game>.Instance.Create.SQLhero[ID].ID;
		// Saver.enoughRes returns Color.red when the amount is not available; showRes uses the
		// same color for the cost text.
		if(Saver.enoughRes("S_War2",about.starRes[Singleton<Game>.Instance.Create.SQLhero[ID].star+1])==Color.red){
			TipsArgs tipsData = new TipsArgs();
			tipsData.describe = new string[]{"资源不足!"};
			SendEvent("EB_Tips",tipsData);
			return;
		}

		// Every requirement must be filled exactly. chooseHeroNum only reflects choices confirmed
		// through selectBtn.
		for(int i=0;i<heroNum.Count;++i){
			if(chooseHeroNum[i]!=int.Parse(heroNum[i][1])){
				TipsArgs tipsData = new TipsArgs();
				tipsData.describe = new string[]{"还有英雄没有放置!"};
				SendEvent("EB_Tips",tipsData);
				return;
			}
		}

		List<int> pieces = new List<int>();
		// Heroes chosen for requirement slots other than 0 are stripped of equipment, which
		// returns to the bag, and are then deleted. pieces collects the returned item ids for the
		// tip.
		foreach(int key in chooseHero.Keys){
			if(chooseHero[key]==0)
				continue;
			List<int> pieces1 = oneKeyTakeOff(key);
			foreach(int i in pieces1)
				pieces.Add(i);
			DeleteHero(key);
		}

		TipsArgs td = new TipsArgs();
		td.describe = new string[]{"资源不足!"};
		td.boxList = new List<ImageBoxArgs>();
		foreach(int key in pieces){
			ImageBoxArgs ib = new ImageBoxArgs();
			ib.img =Resources.Load("Atlas/"+Singleton<Game>.Instance.StaticData.EquipmentInfo[key].picture,typeof(Sprite)) as Sprite;
			ib.star =Singleton<Game>.Instance.StaticData.EquipmentInfo[key].star+string.Empty;
			ib.imgBox = Resources.Load("Atlas/Warehouse/"+string.Format("color{0}",Singleton<Game>.Instance.StaticData.EquipmentInfo[key].color),typeof(Sprite)) as Sprite;
			// Each entry in pieces is one returned item.
			ib.num2 = 1+string.Empty;
			td.boxList.Add(ib);
		}
		SendEvent("EB_Tips",td);

		Singleton<Game>.Instance.Sound.PlayEffect("hero_upgrade");

		string[] name=null;
		string[] value=null;
		// Below star 7 the update also switches tableID to about's ChangeHero record; from star 7
		// on, only star and stats change. The hp, attract, def and speed values are the prompt's
		// predicted texts, so the prompt must still hold them when this runs.
		if(Singleton<Game>.Instance.Create.SQLhero[ID].star+1<7){
			name = new string[]{"tableID","star","hp","attract","def","speed"};
			value = new string[]{DataTools.GetAboutHeroDes(about.m_id).ChangeHero+string.Empty,
				(Singleton<Game>.Instance.Create.SQLhero[ID].star + 1) +string.Empty,
				prompt_hp[1].text+string.Empty,
				prompt_attack[1].text+string.Empty,
				prompt_armor[1].text+string.Empty,
				prompt_speed[1].text+string.Empty};
		}else{
			name = new string[]{"star","hp","attract","def","speed"};
			value = new string[]{(Singleton<Game>.Instance.Create.SQLhero[ID].star + 1) +string.Empty,			     
				prompt_hp[1].text+string.Empty,
				prompt_attack[1].text+string.Empty,
				prompt_armor[1].text+string.Empty,
				prompt_speed[1].text+string.Empty};
		}
		//成就修改
		if(Singleton<Game>.Instance.Create.SQLhero[ID].star+1==4)
			Singleton<Game>.Instance.Create.ModifySQL("achievement",new string[]{"num"},new string[]{(Singleton<Game>.Instance.Create.SQLAchi[3].num+1)+string.Empty},"ID","=","4");
		// Reaching star 4, 5 or 6 raises the achievement row with ID 4, 5 or 6. Its current count
		// is read from SQLAchi at the index one lower.
		if(Singleton<Game>.Instance.Create.SQLhero[ID].star+1==5)
			Singleton<Game>.Instance.Create.ModifySQL("achievement",new string[]{"num"},new string[]{(Singleton<Game>.Instance.Create.SQLAchi[4].num+1)+string.Empty},"ID","=","5");
		if(Singleton<Game>.Instance.Create.SQLhero[ID].star+1==6)
			Singleton<Game>.Instance.Create.ModifySQL("achievement",new string[]{"num"},new string[]{(Singleton<Game>.Instance.Create.SQLAchi[5].num+1)+string.Empty},"ID","=","6");

		// ModifySQL runs after the achievement updates and the tableID choice, because both read
		// the star before it is raised.
		Singleton<Game>.Instance.Create.ModifySQL("Hero",name,value,"ID","=",string.Empty + Singleton<Game>.Instance.Create.SQLhero[ID].ID);

		// heroid was captured before the consumed heroes were deleted and the row updated. The key
		// whose row ID matches it is used to close the prompt and show the hero again.
		foreach(int key in Singleton<Game>.Instance.Create.SQLhero.Keys){
			if(heroid==Singleton<Game>.Instance.Create.SQLhero[key].ID){
				exitprompt();
				Show(1,key);
				return;
			}
				
		}

	}
	
	
	/// <summary>
	/// Opens the star-up prompt. It clears all selections, predicts the stats at the next star, and
	/// draws the current and next stars. It lists skills whose level changes, loads up to four
	/// material requirements into heroNum and the boxes, and binds btn_Up to OnUPStar. It returns
	/// without opening when the hero has no ChangeHero and is below star 6. Row star-4 of
	/// m_heroStarUp is read, so star must be at least 4, which updateHero's upStar button rule
	/// keeps.
	/// </summary>
	public void OnClickUPStar()
	{
		chooseHero.Clear();	
		clickedHero.Clear();	
		chooseHeroNum = new int[]{0,0,0,0};
		if(about.ChangeHero==0 && Singleton<Game>.Instance.Create.SQLhero[ID].star<6)
			return;
		int createHeroid = ID;
		int star = Singleton<Game>.Instance.Create.SQLhero[createHeroid].star;
		int lv = Singleton<Game>.Instance.Create.SQLhero[createHeroid].lv;
		int advance = Singleton<Game>.Instance.Create.SQLhero[createHeroid].advance;

		float[] heroProperty=null;
		float[] starNum = new float[]{1f,1.2f,1.4f,1.6f,1.8f};
		
		// Multiplier index: a next star above 5 selects starNum[next − 5]; otherwise the
		// multiplier is 1. Example: star 5 gives next 6, index 1, multiplier 1.2; star 4 gives
		// 1.0.
		int starLevel = star+1>5?star+1-5:0;	//星级特别的处理
		AboutHeroArgs hero = new AboutHeroArgs();
		if(about.ChangeHero!=0)
			hero = DataTools.GetAboutHeroDes(about.ChangeHero);
		else
			hero = about;
		heroProperty = new float[hero.m_heroLvUp[advance].Length]; //各种属性不同
		// Base stats come from about, scaled by the multiplier and truncated. The array length
		// follows hero.m_heroLvUp[advance], so that row must be at least as long as
		// m_heroProperty.
		for(int i=0;i<hero.m_heroProperty.Length;++i)
			heroProperty[i] = (int)(about.m_heroProperty[i]*(starNum[starLevel]));  //满星属性

		int advancNum = 0;
		// Replays every level gain from 2 to lv using the row of the advance reached at that
		// level. Each time a level hits its cap and the star allows that advance, it adds the
		// advance bonus (all columns but the last, the skill-unlock column). Example: lv[0] 10
		// with lv 12 adds row 0 nine times, advance row 0 at level 10, then row 1 for levels 11
		// and 12.
		for(int i = 2;i<=lv;++i)
		{
			for(int j=0;j<hero.m_heroLvUp[advancNum].Length;++j)
				heroProperty[j]+=(int)(hero.m_heroLvUp[advancNum][j]*(starNum[starLevel]));
			if(hero.lv[advancNum]==i && Singleton<Game>.Instance.Create.SQLhero[createHeroid].star>advancNum)
			{	//每阶属性满级增加
				for(int j1=0;j1<hero.m_heroAdcance[advancNum].Length-1;++j1)
					heroProperty[j1]+= (int)(hero.m_heroAdcance[advancNum][j1]*(starNum[starLevel]));
				advancNum++;
			}
		}

		int[] currStar = new int[2];   //渲染星星数量[0]现在星级  [1]下一星级
		int[] stor = new int[2];    //大于5开始处理
		currStar[0] = Singleton<Game>.Instance.Create.SQLhero[createHeroid].star;
		currStar[1] = Singleton<Game>.Instance.Create.SQLhero[createHeroid].star + 1;
		string[] stars = new string[]{"Atlas/Pub/star_1","Atlas/Pub/star_3"};
		stor[0] = 0;
		stor[1] = 0;
		// Above five stars, drawing starts at index 5, where stars[i/5] picks star_3. Star 7 draws
		// two star_3 icons; star 4 draws four star_1 icons.
		if(currStar[0]>5)
			stor[0] = 5;
		if(currStar[1]>5)
			stor[1] = 5;

		int children = UpstarLayout[0].transform.childCount;
		int children2 = UpstarLayout[1].transform.childCount;
		// Deferred Destroy keeps childCount stable, which is why the counts are read once before
		// these loops.
		for(int i=0;i<children;++i)	//先还原
		{
			Destroy(UpstarLayout[0].transform.GetChild(i).gameObject);
		}
		for(int i=0;i<children2;++i)	//先还原
		{
			Destroy(UpstarLayout[1].transform.GetChild(i).gameObject);
		}

		for(int j=0;j<2;++j)
		for(int i=stor[j];i<currStar[j];++i)
		{
			// Builds the icons for the current star (j = 0) and the next star (j = 1) as new 30×30
			// Images under UpstarLayout[j].
			GameObject obj = new GameObject(); 
			obj.AddComponent<Image>();
			obj.GetComponent<Image>().sprite = Resources.Load(stars[i/5],typeof(Sprite)) as Sprite;
			obj.GetComponent<RectTransform>().sizeDelta = new Vector2(30f,30f);
			obj.transform.SetParent(UpstarLayout[j].transform);
			obj.transform.localScale = Vector2.one;
		}

		//更换数据
		prompt_LV[0].text = Singleton<Game>.Instance.Create.SQLhero[createHeroid].lv+string.Empty;
		prompt_LV[1].text = Singleton<Game>.Instance.Create.SQLhero[createHeroid].lv+string.Empty;
		prompt_hp[0].text = Singleton<Game>.Instance.Create.SQLhero[createHeroid].hp+string.Empty;
		prompt_hp[1].text =  heroProperty[0]+string.Empty;
		prompt_attack[0].text = Singleton<Game>.Instance.Create.SQLhero[createHeroid].att+string.Empty;
		prompt_attack[1].text = heroProperty[1]+string.Empty;
		prompt_armor[0].text =Singleton<Game>.Instance.Create.SQLhero[createHeroid].def+string.Empty;
		prompt_armor[1].text =heroProperty[2]+string.Empty;
		prompt_speed[0].text =Singleton<Game>.Instance.Create.SQLhero[createHeroid].speed+string.Empty;
		prompt_speed[1].text =heroProperty[3]+string.Empty;


		int j2=0;
		{
			// Below table star 5, the skill table prompt_table[6] is hidden. Otherwise one row is
			// added per skill whose SkillLv differs between the current and next star; each row
			// grows the bar by 300 and raises the box by 75.
			if(about.m_star<5) {   //不小于5星级
				prompt_table[6].SetActive(false);
			}else {
				for(int i=0;i<prompt_skillBar.transform.childCount;++i)	//先还原
				{
					Destroy(prompt_skillBar.transform.GetChild(i).gameObject);
				}
				prompt_skillBar.transform.localPosition = Vector2.zero;
				for(int i=0;i<4;++i)	//技能判断
				{				
					// temp holds the skill level now and at the next star. The next-star level
					// uses hero, which is the ChangeHero record when there is one.
					int[] temp = new int[2];
					temp[0] = SkillLv(i,about.m_skillNum,Singleton<Game>.Instance.Create.SQLhero[ID].star);
					temp[1] = SkillLv(i,hero.m_skillNum,Singleton<Game>.Instance.Create.SQLhero[ID].star+1);
					if(temp[0]!=temp[1]) {
						GameObject obj2 = Instantiate<GameObject>(prompt_skillLayout);
						obj2.transform.Find("arrow").gameObject.SetActive(true);
						obj2.SetActive(true);
						for(int j = 0;j<temp.Length;++j){
							GameObject iconObj = Instantiate<GameObject>(prefabs);
							ImageBoxArgs ib = new ImageBoxArgs();
							ib.img = Resources.Load("Atlas/Icon/Skills/"+ hero.SkillsFigure[i],typeof(Sprite)) as Sprite;
							ib.skillLv = temp[j]+string.Empty;
							iconObj.GetComponent<Image>().sprite = Resources.Load("Atlas/HeroDetail/yxxq_skill_panle",typeof(Sprite)) as Sprite;
							iconObj.GetComponent<ImageBox>().Init(ib);
							iconObj.GetComponent<ImageBox>().img.SetNativeSize();
							iconObj.GetComponent<Image>().SetNativeSize();
							iconObj.transform.SetParent(obj2.transform.Find("imgBox"+(j+1)));
							iconObj.transform.localPosition = Vector2.zero;
						}
						obj2.transform.SetParent(prompt_skillBar.transform);
						prompt_skillBar.GetComponent<RectTransform>().sizeDelta = new Vector2(prompt_skillBar.GetComponent<RectTransform>().sizeDelta.x, prompt_skillBar.GetComponent<RectTransform>().sizeDelta.y+300);
						obj2.transform.localScale = Vector2.one;
						j2+=75;
					}
				}
				prompt_table[6].SetActive(true);
			}
		
			// j2 lifts the box by 75 per listed skill row, and is 0 when there are none.
			promptBox.transform.localPosition = new Vector2(0,j2);
			
			prompt.SetActive(true);
			promptBox.transform.localScale = Vector2.zero;
			promptBox.transform.DOScale(Vector3.one,0.3f);

			showRes("star");
			btn_Up.GetComponent<Button>().onClick.RemoveAllListeners();
			btn_Up.GetComponent<Button>().onClick.AddListener(()=>{ OnUPStar();});

			promptName.text = "升星";
			prompt_table[7].SetActive(true);
			
			// Each requirement is "spec-count" split on '-'. A spec of a star count with s is
			// shown with a fixed class icon; a table id is shown with that hero's icon and star.
			// Example: "5s-2" needs two star-5 heroes. heroNum gets ["5s", "2"] because the s is
			// removed from stringArr only after the list is built, and showHeroBag relies on it.
			if(about.m_heroStarUp[star-4][0]!="0" && about.m_heroStarUp[star-4][0]!=string.Empty && about.m_heroStarUp[star-4][0]!=null) {
				heroNum.Clear();
				for(int i=0;i<4;++i) {
					// Boxes past the number of requirements are hidden.
					if(about.m_heroStarUp[star-4].Length<=i) {
						prompt_hero[i].SetActive(false);
						continue;
					}		
					prompt_hero[i].SetActive(true);
					
					List<string> list = new List<string>();
					string[] stringArr = about.m_heroStarUp[star-4][i].Split('-');
					list.Add(stringArr[0]);
					list.Add(stringArr[1]);
					heroNum.Add(list);

					ImageBoxArgs ib = new ImageBoxArgs();
					int needStar = 0;
					if(stringArr[0].Contains("s")) {	  
						stringArr[0] = Regex.Replace(stringArr[0],"s",string.Empty);
						needStar = int.Parse(stringArr[0]);
						ib.img = Resources.Load("Atlas/HeroDetail/"+"yxxq_icon_zhanshi",typeof(Sprite)) as Sprite;
					}else	{							 
						needStar = DataTools.GetAboutHeroDes(int.Parse(stringArr[0])).m_star;
						ib.img = Resources.Load("Atlas/HeroIcon/"+DataTools.GetAboutHeroDes(int.Parse(stringArr[0])).imagePic,typeof(Sprite)) as Sprite;
					}
					ib.star = needStar+string.Empty;
					ib.num2 = chooseHeroNum[i]+" / "+heroNum[i][1];
					prompt_hero[i].GetComponent<ImageBox>().Init(ib);
					prompt_hero[i].GetComponent<ImageBox>().img.color = Color.grey;
					prompt_hero[i].GetComponent<ImageBox>().numObj2.GetComponent<Text>().color = Color.white;

				}
				// upStar is re-enabled only when the requirement row is non-empty.
				upStar.GetComponent<Image>().color = Color.white;
				upStar.GetComponent<Button>().enabled = true;
			}else {   //升级星级未就绪
				upStar.GetComponent<Image>().color = Color.grey;
				upStar.GetComponent<Button>().enabled = false;
			}
		}
		// updateHero runs last and reapplies its own upStar rule over the state set above.
		updateHero(createHeroid);	
	}
	#endregion
	
	#region 升级动画
	/// <summary>
	/// Moves to the following hero in getDicId order, keeping the Show type the view was opened
	/// with.
	/// </summary>
	public void Next()
	{
		Show(isTrueHero,getDicId(3,ID));
	}
	
	/// <summary>
	/// Moves to the previous hero in getDicId order, keeping the Show type the view was opened
	/// with.
	/// </summary>
	public void Curr()
	{
		Show(isTrueHero,getDicId(2,ID));
	}
	
	/// <summary>
	/// Requests the cost of the next step through E_ReduceResource, naming E_UpdateHeroLv as the
	/// follow-up event; that handler expects either the hero key or Consts.ReduceFail. At the level
	/// cap the cost key is the level followed by "!", the advance cost; otherwise it is the next
	/// level. Example: lv 9 gives "10", and lv 10 at cap gives "10!".
	/// </summary>
	public void levelUp()
	{
		int level = Singleton<Game>.Instance.Create.SQLhero[ID].lv;
		int jinJie = Singleton<Game>.Instance.Create.SQLhero[ID].advance;
		if(level == about.lv[jinJie])	{
			ReduceResourceArgs reduceResData = new ReduceResourceArgs();
			reduceResData.id = ID;
			reduceResData.eventName = "E_UpdateHeroLv";
			reduceResData.resNum = new Dictionary<string, int>();
			reduceResData.resNum.Add("S_Coins",DataTools.getHeroUpResCoin(Singleton<Game>.Instance.Create.SQLhero[ID].lv+"!"));
			reduceResData.resNum.Add("S_War1",DataTools.getHeroUpResGhost(Singleton<Game>.Instance.Create.SQLhero[ID].lv+"!"));
			reduceResData.resNum.Add("S_War2",DataTools.getHeroUpResStone(Singleton<Game>.Instance.Create.SQLhero[ID].lv+"!"));
			SendEvent("E_ReduceResource",reduceResData);
		} else {
			ReduceResourceArgs reduceResData2 = new ReduceResourceArgs();
			reduceResData2.id = ID;
			reduceResData2.eventName = "E_UpdateHeroLv";
			reduceResData2.resNum = new Dictionary<string, int>();
			reduceResData2.resNum.Add("S_Coins",DataTools.getHeroUpResCoin(Singleton<Game>.Instance.Create.SQLhero[ID].lv+1+string.Empty));
			reduceResData2.resNum.Add("S_War1",DataTools.getHeroUpResGhost(Singleton<Game>.Instance.Create.SQLhero[ID].lv+1+string.Empty));
			reduceResData2.resNum.Add("S_War2",DataTools.getHeroUpResStone(Singleton<Game>.Instance.Create.SQLhero[ID].lv+1+string.Empty));
			SendEvent("E_ReduceResource",reduceResData2);
		}
		// During the guide only the first hero in SQLhero is inspected, because the loop breaks
		// after one pass.
		if(PlayerPrefs.GetString("BeginnerGuide")=="true"){
			foreach(SQLHero guideHero in Singleton<Game>.Instance.Create.SQLhero.Values){
				if(guideHero.lv==10 ||
				   guideHero.lv==30){
					SendEvent("E_NextGuide",null);
				}else if(guideHero.lv <10){
					SendEvent("E_BeginnerGuide","ClickBack88");
				}else{
					SendEvent("E_BeginnerGuide","ClickBack69");
				}
				break;
			}
		}
	}

	/// <summary>
	/// Opens the advance prompt. It shows the current and next class icons, the level cap after
	/// advancing, the stats plus advance row columns 0 to 3, and the skill the row unlocks, then
	/// binds btn_Up to levelUp.
	/// </summary>
	public void progUpBox() {
		if(PlayerPrefs.GetString("BeginnerGuide")=="true"){
			SendEvent("E_NextGuide",null);
		}
		int level = Singleton<Game>.Instance.Create.SQLhero[ID].lv;
		int jinJie = Singleton<Game>.Instance.Create.SQLhero[ID].advance;
		int[] m_advanceArr=null;
		m_advanceArr = new int[about.m_heroAdcance[jinJie].Length];
		// Columns 0 to 3 are the hp, att, def and speed gains used below; column 4 is the 1-based
		// skill unlocked, 0 for none.
		for(int i=0;i<about.m_heroAdcance[jinJie].Length;++i)	//0123skillLv4open
			m_advanceArr[i] = about.m_heroAdcance[jinJie][i];
		//点亮星星
		for(int i=0;i<UpstarLayout[0].transform.childCount;++i)	//先还原
		{
			Destroy(UpstarLayout[0].transform.GetChild(i).gameObject);
		}
		for(int i=0;i<UpstarLayout[1].transform.childCount;++i)	//先还原
		{
			Destroy(UpstarLayout[1].transform.GetChild(i).gameObject);
		}
		// Each row gets about.m_star icons. The current row lights j below jinJie, the next row
		// one more. Example: m_star 4 with jinJie 1 shows 1 of 4 lit now and 2 of 4 after.
		for(int i=about.m_star,j=0;j<i;++j)
		{
			GameObject obj = new GameObject(); 
			obj.AddComponent<Image>();
			if(j<jinJie)
				obj.GetComponent<Image>().sprite = Resources.Load("Atlas/HeroDetail/yxxq_icon_1",typeof(Sprite)) as Sprite;
			else
				obj.GetComponent<Image>().sprite = Resources.Load("Atlas/HeroDetail/yxxq_icon_2",typeof(Sprite)) as Sprite;
			obj.GetComponent<RectTransform>().sizeDelta = new Vector2(30f,30f);
			obj.transform.SetParent(UpstarLayout[0].transform);
			obj.transform.localScale = Vector2.one;

			GameObject obj1 = Instantiate<GameObject>(obj);
			if(j<jinJie+1)
				obj1.GetComponent<Image>().sprite = Resources.Load("Atlas/HeroDetail/yxxq_icon_1",typeof(Sprite)) as Sprite;
			else
				obj1.GetComponent<Image>().sprite = Resources.Load("Atlas/HeroDetail/yxxq_icon_2",typeof(Sprite)) as Sprite;
			obj1.transform.SetParent(UpstarLayout[1].transform);
			obj1.transform.localScale = Vector2.one;

		}

		//更换数据
		prompt_LV[0].text = Singleton<Game>.Instance.Create.SQLhero[ID].lv+string.Empty;
		// Reads lv[jinJie+1], so the about.lv table needs an entry past the current advance.
		prompt_LV[1].text =  about.lv[jinJie+1]+string.Empty;
		prompt_hp[0].text = Singleton<Game>.Instance.Create.SQLhero[ID].hp+string.Empty;
		prompt_hp[1].text =  Singleton<Game>.Instance.Create.SQLhero[ID].hp + m_advanceArr[0]+string.Empty;
		prompt_attack[0].text = Singleton<Game>.Instance.Create.SQLhero[ID].att+string.Empty;
		prompt_attack[1].text =  Singleton<Game>.Instance.Create.SQLhero[ID].att + m_advanceArr[1]+string.Empty;
		prompt_armor[0].text =Singleton<Game>.Instance.Create.SQLhero[ID].def+string.Empty;
		prompt_armor[1].text =Singleton<Game>.Instance.Create.SQLhero[ID].def+ m_advanceArr[2]+string.Empty;
		prompt_speed[0].text =Singleton<Game>.Instance.Create.SQLhero[ID].speed+string.Empty;
		prompt_speed[1].text =Singleton<Game>.Instance.Create.SQLhero[ID].speed+ m_advanceArr[3]+string.Empty;

		// Column 4 of the row names the skill this advance unlocks. Its icon and level are shown
		// with the arrow hidden, since there is no before/after pair.
		if(about.m_heroAdcance[Singleton<Game>.Instance.Create.SQLhero[ID].advance][4]==0) {
			prompt_table[6].SetActive(false);
		}else {
			for(int i=0;i<prompt_skillBar.transform.childCount;++i)	//先还原
			{
				Destroy(prompt_skillBar.transform.GetChild(i).gameObject);
			}
			GameObject obj1 = Instantiate<GameObject>(prompt_unlockText);
			obj1.transform.SetParent(prompt_skillBar.transform);
			obj1.SetActive(true);
			obj1.transform.localScale = Vector2.one;

			GameObject obj2 = Instantiate<GameObject>(prompt_skillLayout);
			GameObject iconObj = Instantiate<GameObject>(prefabs);
			obj2.SetActive(true);
			ImageBoxArgs ib = new ImageBoxArgs();
			ib.img = Resources.Load("Atlas/Icon/Skills/"+ about.SkillsFigure[about.m_heroAdcance[Singleton<Game>.Instance.Create.SQLhero[ID].advance][4]-1],typeof(Sprite)) as Sprite;
			ib.skillLv = SkillLv(about.m_heroAdcance[Singleton<Game>.Instance.Create.SQLhero[ID].advance][4]-1,about.m_skillNum,Singleton<Game>.Instance.Create.SQLhero[ID].star)+string.Empty;
			iconObj.GetComponent<Image>().sprite = Resources.Load("Atlas/HeroDetail/yxxq_skill_panle",typeof(Sprite)) as Sprite;
			iconObj.GetComponent<ImageBox>().Init(ib);
			iconObj.GetComponent<ImageBox>().img.SetNativeSize();
			iconObj.GetComponent<Image>().SetNativeSize();
			iconObj.transform.SetParent(obj2.transform.Find("imgBox1"));
			obj2.transform.Find("arrow").gameObject.SetActive(false);
			obj2.transform.SetParent(prompt_skillBar.transform);
			obj2.transform.localScale = Vector2.one;

			prompt_table[6].SetActive(true);
		}
		prompt.SetActive(true);
	
		//box
		promptBox.transform.localPosition = Vector2.zero;
		promptBox.transform.localScale = Vector3.zero;
		promptBox.transform.DOScale(Vector3.one,0.3f);

		//name
		promptName.text = "升阶";

		prompt_table[7].SetActive(false);
		
		showRes("prog");
		btn_Up.GetComponent<Button>().onClick.RemoveAllListeners();
		btn_Up.GetComponent<Button>().onClick.AddListener(()=>{ levelUp();});


	
	}
	#endregion
	
	/// <summary>
	/// Returns the level of skill index i at a star. Stars 1 to 5 give 1 and star 6 gives 2. From
	/// star 7 skill 1 gets 3, star 8 adds skill 2 and star 9 adds skill 3, while skill 0 stays at
	/// 2. Other stars give 0. When i is not below m_skillNum it hides skills[i] and returns 0, so
	/// calls made for prediction can also change the main panel.
	/// </summary>
	private int SkillLv(int i,int m_skillNum,int m_star)
	{
		int level = 0;
		if(m_skillNum > i)
		{
			switch(m_star	){
			case 1: case 2:case 3:case 4:case 5:
				level = 1;
				break;
			case 6:
				level = 2;
				break;
			case 7:				
				if(i==1 && i!=0)
					level = 3;
				else
				level = 2;
				break;
			case 8:
				if(i<=2 && i!=0)
					level = 3;
				else
				level = 2;
				break;
			case 9:
				if(i<=3 && i!=0)
					level = 3;
				else
				level = 2;
				break;
			}
			
		}
		else
		{
			skills[i].SetActive(false);
		}
		return level;
	}
	
	
	/// <summary>
	/// Fills the cost panel for "lv", "prog" or "star". It returns early when that button is
	/// inactive, when ID is 0, or when the view is inactive.
	/// </summary>
	public void showRes(string s)
	{
		switch(s)
		{
		case "lv":
			if(!upLv.activeSelf)
				return;
			break;
		case "prog":
			if(!upProg.activeSelf)
				return;
			break;
		case "star":
			if(!upStar.activeSelf)
				return;
			break;
		}
		
		if(ID==0)
			return;
		if(!gameObject.activeSelf)
			return;

		int star = Singleton<Game>.Instance.Create.SQLhero[ID].star;
		int jinjie = Singleton<Game>.Instance.Create.SQLhero[ID].advance;

		switch(s)
		{
		case "lv":  case "prog":
			Text[] num=null;
			Image[] font=null;
			// lv and prog share this code and differ only in which text and icon arrays they fill.
			if(s.Equals("lv"))
			{
				num = resNum;
				font = resFont;
			}else {
				num = res2Num;
				font = res2Font;
			}
			// The costs are shown only while advance does not exceed star and level does not
			// exceed the current cap; otherwise the panel is hidden.
			if(Singleton<Game>.Instance.Create.SQLhero[ID].advance<=star && Singleton<Game>.Instance.Create.SQLhero[ID].lv<=about.lv[Singleton<Game>.Instance.Create.SQLhero[ID].advance]) {  //防止两个数跳转升级满阶后  倒退减级的现象
			   string key = "";
				// Cost key as in levelUp: the next level below the cap, or the level followed by
				// "!" at it.
				if (Singleton<Game>.Instance.Create.SQLhero[ID].lv != about.lv[Singleton<Game>.Instance.Create.SQLhero[ID].advance]) {		
					key = Singleton<Game>.Instance.Create.SQLhero[ID].lv + 1 + string.Empty;			
				}											 
				else key = Singleton<Game>.Instance.Create.SQLhero[ID].lv + "!";
				
				int suCount=0;
				int numCount=0;
				num[0].transform.parent.parent.parent.gameObject.SetActive(true);
				// The first entry of the row is skipped. Each remaining entry whose value is
				// neither "0" nor a carriage return fills the next slot. A value with K counts in
				// thousands, so "12K" gives 12000. The entry key is split on '|', and its second
				// part, an icon name, picks both the resource and the sprite.
				foreach(string keyss in DataTools.dataHeroUpResInfo[key].Keys){
					if(suCount == 0)
					{
						suCount++;
						continue;
					}
					if(!DataTools.dataHeroUpResInfo[key][keyss].Equals("0") && !DataTools.dataHeroUpResInfo[key][keyss].Equals("\r")){
						
						string[] numArr=null;
						numArr=DataTools.dataHeroUpResInfo[key][keyss].Split('K');
						int coinNum=0;
						if(DataTools.dataHeroUpResInfo[key][keyss].Contains("K"))
							coinNum=int.Parse(numArr[0])*1000;
						else
							coinNum = int.Parse(numArr[0]);
						
						string name=null;
						if(keyss.Split('|')[1]=="icon_hun1")
							name = "S_War1";
						else if(keyss.Split('|')[1]=="icon_gold")
							name = "S_Coins";
						else if(keyss.Split('|')[1]=="icon_hun2")
							name = "S_War2";
						num[numCount].color = Saver.enoughRes(name,coinNum);
						num[numCount].text = Saver.scienceNum(coinNum);
						font[numCount].sprite = Resources.Load("Atlas/Icon/Resources/"+keyss.Split('|')[1],typeof(Sprite)) as Sprite;
						++numCount;
					}
					++suCount;
				}
				// Slots whose text is empty are hidden; the others are shown.
				for(int i=0;i<num.Length;++i)
				{
					if(num[i].text.Equals(string.Empty))
					{
						num[i].transform.parent.gameObject.SetActive(false);
					}
					else
					{
						num[i].transform.parent.gameObject.SetActive(true);
					}
				}
				// At the cap the resNum panel is hidden, whichever array set was filled.
				if(Singleton<Game>.Instance.Create.SQLhero[ID].lv==about.lv[Singleton<Game>.Instance.Create.SQLhero[ID].advance]){ //满级上限
					resNum[0].transform.parent.parent.parent.gameObject.SetActive(false);
				}
				
				// For prog, the panel title is set through a fixed parent chain above the first
				// cost text.
				if(s == "prog")
					num[0].transform.parent.parent.parent.parent.Find("Text").gameObject.GetComponent<Text>().text = "升阶";
			}else {
				num[0].transform.parent.parent.parent.gameObject.SetActive(false);
			}
			break;
		case "star":
			// While star is below about.lv.Length − 1, the single S_War2 cost starRes[star+1] is
			// shown, and a cost of 0 hides the panel.
			if(Singleton<Game>.Instance.Create.SQLhero[ID].star<about.lv.Length-1) {
				res2Num[0].transform.parent.parent.parent.gameObject.SetActive(true);
				res2Num[1].transform.parent.gameObject.SetActive(false);
				int number = about.starRes[Singleton<Game>.Instance.Create.SQLhero[ID].star+1];
				if(number==0)
				{
					res2Num[0].transform.parent.parent.parent.gameObject.SetActive(false);
				}
				else
				{
					res2Font[0].sprite = Resources.Load("Atlas/Icon/Resources/"+"icon_hun2",typeof(Sprite)) as Sprite;
					res2Num[0].text = Saver.scienceNum(about.starRes[Singleton<Game>.Instance.Create.SQLhero[ID].star+1]);	
					res2Num[0].color = Saver.enoughRes("S_War2",number);
				}
				res2Num[0].transform.parent.parent.parent.parent.Find("Text").gameObject.GetComponent<Text>().text = "升星";
			}else {
				res2Num[0].transform.parent.parent.parent.gameObject.SetActive(false);
			}
			break;
		}
	}
	
	#region 装备
	/// <summary>
	/// Button entry point; -1 means the shown hero.
	/// </summary>
	public void oneKeyTakeOff()
	{
		oneKeyTakeOff(-1);
	}
	/// <summary>
	/// 卸掉单个英雄身上的所有装备
	/// </summary>
	public List<int> oneKeyTakeOff(int currId=-1)
	{
		// Strips all four slots of hero currId, or of ID when currId is -1. Each filled slot is
		// zeroed in the Hero row and its bag count is raised by one. The removed ids are returned,
		// and OnUPStar lists them. EB_HeroEquipClose is sent even when nothing was worn.
		if(currId==-1)
			currId = ID;
		List<int> pices = new List<int>();
		int[] zb = new int[4];
		string s=null;
		bool isEffect=false;
		for(int i=0;i<zb.Length;++i)
		{
			switch(i+1)
			{
			case 1:		   //arms  clothes shoes ring
				s="arms";
				zb[0] = Singleton<Game>.Instance.Create.SQLhero[currId].arms;
				break;
			case 2:
				s="clothes";
				zb[1] = Singleton<Game>.Instance.Create.SQLhero[currId].clothes;
				break;
			case 3:
				s="shoes";
				zb[2] = Singleton<Game>.Instance.Create.SQLhero[currId].shoes;
				break;
			default:
				s="ring";
				zb[3] = Singleton<Game>.Instance.Create.SQLhero[currId].ring;
				break;
			}
				
			if(zb[i]!=0)
			{	
				isEffect=true;
				pices.Add(zb[i]);
				Singleton<Game>.Instance.Create.ModifySQL("Hero",new string[]{s},new string[]{string.Empty+0},"ID","=",string.Empty + Singleton<Game>.Instance.Create.SQLhero[currId].ID);
				
				// num is read from SQLequipment keyed by the equipment id, then written back plus
				// one.
				int num = Singleton<Game>.Instance.Create.SQLequipment[zb[i]].num;
				Singleton<Game>.Instance.Create.ModifySQL("equipment",new string[]{"num"},new string[]{(num+1)+string.Empty},"ID","=",string.Empty + zb[i]);
			}		
		}
		if(isEffect)
			Singleton<Game>.Instance.Sound.PlayEffect("hero_equip_off");
		SendEvent("EB_HeroEquipClose",null);
		return pices;
	}
	/// <summary>
	/// 装备单个英雄身上的所有装备
	/// </summary>
	public void oneKeyTakeOn(int currId=-1)
	{
		// For each slot, equips the first bag item in SQLequipment order that has a count above
		// zero and outranks the worn one: a higher color, or the same color and a higher star. An
		// empty slot counts as color 0, star 0. The new item's count drops by one, and the
		// replaced item, if any, goes back to the bag.
		if(currId==-1)
			currId = ID;
		int[] zb = new int[4];
		string s=null;
		for(int i=0;i<zb.Length;++i)
		{
			switch(i+1)
			{
			case 1:		   //arms  clothes shoes ring
				s="arms";
				zb[0] = Singleton<Game>.Instance.Create.SQLhero[currId].arms;
				break;
			case 2:
				s="clothes";
				zb[1] = Singleton<Game>.Instance.Create.SQLhero[currId].clothes;
				break;
			case 3:
				s="shoes";
				zb[2] = Singleton<Game>.Instance.Create.SQLhero[currId].shoes;
				break;
			default:
				s="ring";
				zb[3] = Singleton<Game>.Instance.Create.SQLhero[currId].ring;
				break;
			}
			int id2=0;
			bool isEffect=false;
			foreach(int key in Singleton<Game>.Instance.Create.SQLequipment.Keys)
			{
				id2=zb[i];
				int currColor = zb[i]>0?Singleton<Game>.Instance.StaticData.EquipmentInfo[zb[i]].color:0;
				int currStar = zb[i]>0?Singleton<Game>.Instance.StaticData.EquipmentInfo[zb[i]].star:0;
				if(i+1==Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[key].ID].type && Singleton<Game>.Instance.Create.SQLequipment[key].num>0){
					if(Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[key].ID].color==currColor){
						if(Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[key].ID].star>currStar){
							isEffect=true;
							Singleton<Game>.Instance.Create.ModifySQL("Hero",new string[]{s},new string[]{string.Empty+Singleton<Game>.Instance.Create.SQLequipment[key].ID},"ID","=",string.Empty + Singleton<Game>.Instance.Create.SQLhero[currId].ID);
							
							int num = Singleton<Game>.Instance.Create.SQLequipment[key].num;
							Singleton<Game>.Instance.Create.ModifySQL("equipment",new string[]{"num"},new string[]{(num-1)+string.Empty},"ID","=",string.Empty + Singleton<Game>.Instance.Create.SQLequipment[key].ID);
							break;
						}
					}
					else if(Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[key].ID].color>currColor){
						
						isEffect=true;
						Singleton<Game>.Instance.Create.ModifySQL("Hero",new string[]{s},new string[]{string.Empty+Singleton<Game>.Instance.Create.SQLequipment[key].ID},"ID","=",string.Empty + Singleton<Game>.Instance.Create.SQLhero[currId].ID);
						
						int num = Singleton<Game>.Instance.Create.SQLequipment[key].num;
						Singleton<Game>.Instance.Create.ModifySQL("equipment",new string[]{"num"},new string[]{(num-1)+string.Empty},"ID","=",string.Empty + Singleton<Game>.Instance.Create.SQLequipment[key].ID);
						break;
					}
				}
			}
			// id2 holds the item worn before the swap, so it returns to the bag only when a
			// replacement happened.
			if(isEffect) { //替换掉的装备可以被添加
				Singleton<Game>.Instance.Sound.PlayEffect("hero_equip_on");
				if(id2!=0){
					int num = Singleton<Game>.Instance.Create.SQLequipment[id2].num;
					Singleton<Game>.Instance.Create.ModifySQL("equipment",new string[]{"num"},new string[]{(num+1)+string.Empty},"ID","=",string.Empty + id2);
				}
			}
		}
		SendEvent("EB_HeroEquipClose",null);
	}
	#endregion

	#region 事件
	/// <summary>
	/// Must list the same names as RegisterEvents, so every subscription is undone.
	/// </summary>
	public override void UnRegisterEvents()
	{
		AttentionEvents.Remove("EB_HeroDes");
		AttentionEvents.Remove("EB_LvUp");
		AttentionEvents.Remove("E_UpdateHeroLv");
		AttentionEvents.Remove("EB_HeroEquipClose");
		AttentionEvents.Remove("S_UpdateRes");
		AttentionEvents.Remove("EB_SureHero");
		AttentionEvents.Remove("EB_selectUpStarHero");
	}

	public override void RegisterEvents()
	{
		AttentionEvents.Add("EB_HeroDes");
		AttentionEvents.Add("EB_LvUp");
		AttentionEvents.Add("E_UpdateHeroLv");
		AttentionEvents.Add("EB_HeroEquipClose");
		AttentionEvents.Add("S_UpdateRes");
		AttentionEvents.Add("EB_SureHero");
		AttentionEvents.Add("EB_selectUpStarHero");
	}

	public override void HandleEvent(string eventName, object data)
	{
		switch(eventName)
		{
		// Bag selection toggles from the list built by showHeroBag arrive here.
		case "EB_selectUpStarHero":
			selectUpStarHero sel = (selectUpStarHero)data;
			selectedHero(sel.obj,sel.id,sel.type);
			break;
		case "EB_SureHero":
			selectBtn();
			break;
		// EB_HeroDes toggles the view. When shown, it closes, sending EB_LvUp for owned heroes.
		// When hidden, it opens from BackpackArgs: num becomes the camp filter, and table becomes
		// both the browse source and the Show type.
		case "EB_HeroDes":
			if(gameObject.activeSelf) {
				Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_close");
				if(isTrueHero==1)
					SendEvent("EB_LvUp",null);
				Hide();
				if(PlayerPrefs.GetString("BeginnerGuide")=="true"){
					SendEvent("E_NextGuide",null);
				}
			}else {
				Singleton<Game>.Instance.Create.Sorting_Equipment();
				Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
				BackpackArgs args = (BackpackArgs)data;
				onlyCamp = args.num;
				isTrueHero = args.table;
				Show(args.table,args.ID);
			}
			break;
		case "EB_LvUp":
			break;
		// isEqChange is set before Show so that updateHero displays the stat difference.
		case "EB_HeroEquipClose":
			Singleton<Game>.Instance.Create.Sorting_Equipment();
			isEqChange = true;
			Show(1,ID);
			break;
		case "S_UpdateRes":
			// Null data rereads every resource; a dictionary updates only the keys it holds.
			if(data == null) {
				coin = Saver.GetRes("S_Coins");
				diamond = Saver.GetRes("S_Diamond");
				war1.text = Saver.scienceNum(Saver.GetRes("S_War1"));
				war2.text = Saver.scienceNum(Saver.GetRes("S_War2"));
			}else {
				Dictionary<string,int> res = (Dictionary<string,int>)data;
				foreach(string key in res.Keys) {
					if(key == "S_Coins")
						coin = res[key];
					if(key == "S_Diamond")
						diamond = res[key];
					if(key == "S_War1")
						war1.text = Saver.scienceNum(res[key]);
					if(key == "S_War2")
						war2.text = Saver.scienceNum(res[key]);
				}
			}
			// resBar and the level cost panel refresh after each update, so cost colors match the
			// new amounts.
			resB.GetComponent<resBar>().Init(coin,diamond);
			showRes("lv");
			break;
		// Result of levelUp's resource request: Consts.ReduceFail stops here; otherwise data is
		// the hero key. Below the cap, the level-up row of the current advance is added. At the
		// cap, the advance row is added and the prompt closes. The costs are added to the running
		// cost columns.
		case "E_UpdateHeroLv":
			if((int)data == Consts.ReduceFail)
				return;
			int heroId = (int)data;
			int heroLv = Singleton<Game>.Instance.Create.SQLhero[heroId].lv;
			int heroAdvance = Singleton<Game>.Instance.Create.SQLhero[heroId].advance;
			int[] addNum = null;
			int costCoin = 0;
			int costWar1 = 0;
			int costWar2 = 0;
			if(heroLv < about.lv[heroAdvance]) {	//升级
				addNum = new int[about.m_heroLvUp[heroAdvance].Length];
				for(int i=0;i<about.m_heroLvUp[heroAdvance].Length;++i)
					addNum[i] = about.m_heroLvUp[heroAdvance][i];
				costCoin = DataTools.getHeroUpResCoin(Singleton<Game>.Instance.Create.SQLhero[ID].lv+1+string.Empty);
				costWar1 = DataTools.getHeroUpResGhost(Singleton<Game>.Instance.Create.SQLhero[ID].lv+1+string.Empty);
				costWar2 = DataTools.getHeroUpResStone(Singleton<Game>.Instance.Create.SQLhero[ID].lv+1+string.Empty);
				Singleton<Game>.Instance.Sound.PlayEffect("hero_levelup");
			}else if(heroLv == about.lv[heroAdvance]) {	//升阶
				addNum = new int[about.m_heroAdcance[heroAdvance].Length];
				for(int i=0;i<about.m_heroAdcance[heroAdvance].Length;++i)
					addNum[i] = about.m_heroAdcance[heroAdvance][i];
				prompt.SetActive(false);
				costCoin = DataTools.getHeroUpResCoin(Singleton<Game>.Instance.Create.SQLhero[ID].lv+"!");
				costWar1 = DataTools.getHeroUpResGhost(Singleton<Game>.Instance.Create.SQLhero[ID].lv+"!");
				costWar2 = DataTools.getHeroUpResStone(Singleton<Game>.Instance.Create.SQLhero[ID].lv+"!");
				Singleton<Game>.Instance.Sound.PlayEffect("hero_advance");
			}
			// At the cap, advance rises by 1 and lv stays; below it, lv rises by 1.
			Singleton<Game>.Instance.Create.ModifySQL("Hero",
				new string[]{"advance","lv","hp","attract","def","speed","costCoin","costWar1","costWar2"},
				new string[]{(Singleton<Game>.Instance.Create.SQLhero[heroId].advance + (about.lv[heroAdvance]==heroLv?1:0))+string.Empty,
					(Singleton<Game>.Instance.Create.SQLhero[heroId].lv + (about.lv[heroAdvance]==heroLv?0:1))+string.Empty,
					(Singleton<Game>.Instance.Create.SQLhero[heroId].hp + addNum[0])+string.Empty,
					(Singleton<Game>.Instance.Create.SQLhero[heroId].att + addNum[1])+string.Empty,
					(Singleton<Game>.Instance.Create.SQLhero[heroId].def + addNum[2])+string.Empty,
					(Singleton<Game>.Instance.Create.SQLhero[heroId].speed + addNum[3])+string.Empty,
					(Singleton<Game>.Instance.Create.SQLhero[heroId].costCoin + costCoin)+string.Empty,
					(Singleton<Game>.Instance.Create.SQLhero[heroId].costWar1 + costWar1)+string.Empty,
					(Singleton<Game>.Instance.Create.SQLhero[heroId].costWar2 + costWar2)+string.Empty},
				"ID","=",string.Empty + Singleton<Game>.Instance.Create.SQLhero[heroId].ID);
			updateHero(heroId);
			// Clears earlier effects and texts under head before spawning the new effect and the
			// four-entry gain text.
			for(int i=0;i<head.transform.childCount;++i)
			{
				Destroy(head.transform.GetChild(i).gameObject);
			}
			lvUpEffect = Instantiate<GameObject>(lvUpPrefab);
			lvUpEffect.transform.SetParent(head.transform);
			lvUpEffect.transform.localPosition = Vector3.zero;
			lvUpEffect.transform.localScale = Vector3.one;
			GameObject tit = Instantiate<GameObject>(lvUpTit);
			tit.transform.SetParent(head.transform);
			tit.transform.localPosition = Vector3.zero;
			tit.transform.localScale = Vector3.one;
			tit.GetComponent<playEndDelete>().Init(new string[]{"生命"+addNum[0],"攻击"+addNum[1],"防御"+addNum[2],"速度"+addNum[3]},null,null,false,1.2f);
			break;
		}
	}
	#endregion
}
