/*
 * Runs a hero swap panel. The player picks an owned 4- or 5-star hero and spends seer coins to
 * roll a random replacement of the same star and camp, then accepts, which rewrites that hero's
 * database row as the new hero, or declines. E_UISeerTemple toggles the panel through Show and
 * Hide, and Show selects camp 0, which lists every camp. CampGroupSwitch clears the hero list and
 * reloads it through the LoadHero coroutine; ItemChoose fills box1 and sets the cost;
 * OnClickReplacement rolls with RandomReplacement and fills box2; GetOk or GetNo settles the roll.
 * _camp, _Id and getHeroId carry the selection between these calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISeerTemple : View {
	public Text txt_seerCoins;					// 先知币
	public Text txt_needSeerCoins;				// 需要先知币
	public GameObject Img_slider;				// 置换动图
	public GameObject BntTXT;					// 未知文本
	public GameObject Img_Unknown;				// 未知图像
	public Transform grid1;						// 选择后跑的英雄
	public Transform grid2;						// 置换后跑的英雄
	public Transform ItemGrid;					// 英雄选择 精灵格子
	public GameObject BtnItem;					// 置换按钮
	public Transform tx_grid;                                               // 特效生成器
	public GameObject fx_xuanzhong;				// 选中闪光特效
	public GameObject imgBox;                                                // 截图
	private GameObject Box_xuanzhong;			// 选中闪光特效
	private GameObject box1, box2;				// 选中的精灵和置换后的精灵 ，精灵 Prefab
	public Transform Box2;						// Box挂点
	public GameObject fx_zhihuan;				// 置换特效
	public Button ParBtn1;						// 置换后的英雄按钮
	public Button ParBtn2;						// 置换动图时的英雄按钮
	/// <summary>
	/// -1 means no camp is chosen yet. Hide resets it so the next CampGroupSwitch is not blocked by
	/// its toggle guard. 0 lists heroes of all camps.
	/// </summary>
	private int _camp = -1;						// 点击的阵营
	public Toggle[] Tog;						// 阵营选择
	/// <summary>
	/// Key of the picked hero in SQLhero, set by ItemChoose and used by the roll and by GetOk.
	/// </summary>
	private int _Id = -1;						// 英雄ID
	/// <summary>
	/// Table id of the rolled hero from RandomReplacement, written into the Hero row by GetOk.
	/// </summary>
	private int getHeroId = -1;					// 获得英雄ID

	public override string Name {
		get { return "V_UISeerTemple"; }		// 返回值视图名称
	}
	public UISeerTemple(){
	}

	void Start(){
		fx_zhihuan.SetActive (false);
		ParBtn1.gameObject.SetActive (false);
		ParBtn2.gameObject.SetActive (false);
	}

	// 选择精灵
	private void ItemChoose(int ID){
		if (box1 != null) {											// 当点击其他英雄的时候，上一个英雄Prefab 消失
			Object.DestroyObject (box1);
		}
		if (box2 != null) {											// 当置换之后，再次点击其他英雄的时候， ，上一个英雄Prefab 消失
			Object.DestroyObject (box2);
			ParBtn2.gameObject.SetActive (false);					// 置换出来的按钮 消失
		}
		fx_zhihuan.SetActive (false);								// 置换特效消失（不可见）
		Singleton<Game>.Instance.Sound.PlayEffect("button_displace"); 
		ParBtn1.gameObject.SetActive (true);						// 选中精灵的按钮出现
		ParBtn1.onClick.RemoveAllListeners ();						// 选中精灵的按钮点击后 跳转 英雄详情
		// Type 1 marks ID as an SQLhero key; the rolled hero is opened with type 2 and a table id
		// instead.
		ParBtn1.onClick.AddListener (() => {
			OnclickHero(ID,1);
		});
		_Id = ID;													// 点击的英雄ID

		box1 = Instantiate (imgBox);								// 选中的精灵出现	
		ImageBoxArgs fai = new ImageBoxArgs() {
            img = Resources.Load ("Atals_new/Icon/HeroIcon/" + Singleton<Game>.Instance.Create.SQLhero [ID].imagePic, typeof(Sprite)) as Sprite,
            campImg = Resources.Load ("Atlas/Pub/jiuguan_hero_" + Singleton<Game>.Instance.Create.SQLhero[ID].camp, typeof(Sprite)) as Sprite,
            star = Singleton<Game>.Instance.Create.SQLhero [ID].star + "",
            lv =Singleton<Game>.Instance.Create.SQLhero[ID].lv + ""
		};
		box1.GetComponent<ImageBox> ().Init (fai);						// 初始化该预设
		box1.GetComponent<Button> ().onClick.RemoveAllListeners ();
		// Clicking the chosen hero's box undoes the selection through Revivification.
		// OnClickReplacement disables this button while a roll is on show.
		box1.GetComponent<Button> ().onClick.AddListener (() => {	// 该精灵的按钮，消失
			Revivification ();
		});				
		box1.GetComponent<Transform> ().SetParent (grid1, true);		// 该精灵挂点在 挂点上
		box1.GetComponent<Transform> ().localPosition = Vector3.zero;
		box1.GetComponent<Transform> ().localScale = Vector3.one;
		Img_Unknown.SetActive (true);									// 英雄置换后的 美术可见
		BntTXT.SetActive (true);										// 置换文本可见
		BtnItem.SetActive (false);										// 置换按钮不可见

		// The cost is kept only as the text of txt_needSeerCoins, which OnClickReplacement parses
		// back. The list holds only star 4 and 5 heroes, so a 4-star costs 20 and a 5-star costs
		// 100.
		if (Singleton<Game>.Instance.Create.SQLhero [ID].star == 4) {	// 英雄置换后的消耗，改变
			txt_needSeerCoins.text = "20";
		} else {
			txt_needSeerCoins.text = "100";
		}
	}

	/// <summary>
	/// 精灵重置
	/// </summary>
	private void Revivification(){
		// Hides the pick and roll visuals and destroys box1 and the highlight. box2 and ParBtn2
		// are left as they are for the caller to handle.
		fx_zhihuan.SetActive (false);									// 置换特效消失（不可见）
		ParBtn1.gameObject.SetActive (false);							// 选中精灵的按钮不可见
		Object.DestroyObject(box1);										// 精灵Perfap消失
		BntTXT.SetActive (false);
		Img_Unknown.SetActive (false);
		BtnItem.SetActive (false);
		Object.DestroyObject(Box_xuanzhong);							// 精灵选中效果消失
		Img_slider.SetActive (false);
		fx_zhihuan.SetActive (false);
	}

	// 点击阵营
	public void CampGroupSwitch(int _camp){
		// Toggles fire both when they are switched on and when they are switched off. Only the
		// toggle that turned on reloads the list, unless no camp is chosen yet (after Hide).
		if (!Tog [_camp].isOn && this._camp != -1) {					// 未选中的阵营不处理
			return;
		}
		// Clearing happens before the coroutine starts, and LoadHero builds the new list only
		// after two end-of-frame waits.
		this._camp = _camp;
		CleaItem ();													// 原有阵营的精灵消失
		// A hero picked from the previous list is dropped together with its highlight.
		if (box1 != null) {												// 精灵销毁
			Revivification ();
			Object.DestroyObject( Box_xuanzhong);				
		}	
		StartCoroutine (LoadHero());									// 加载该阵营的英雄
	}

	// 精灵销毁
	public void CleaItem(){
		// The loop relies on DelGameObject taking the first child out of ItemGrid on each pass; if
		// childCount did not drop, the loop would not end.
		while (ItemGrid.transform.childCount >0 ) {
			Singleton<Game>.Instance.cacheUtil.DelGameObject(
				PrefabsKey.UIComItem, ItemGrid.transform.GetChild(0).gameObject);
		}
	}

	/// <summary>
	/// 置换英雄
	/// </summary>
	public void OnClickReplacement () {
		// The cost set by ItemChoose is read back from the label text and compared with the
		// current saved S_Seer count.
		if (Saver.GetRes ("S_Seer") < int.Parse(txt_needSeerCoins.text)) {							// 先知币不足
			// 提示语句
			TipsArgs tTip = new TipsArgs () { 
                describe = new string[] { "先知币不足!" },
			};
			SendEvent ("EB_Tips", tTip);
			Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);						// 音效提示：电子不足播放
		} else {																					// 先知币充足的时候	

			ParBtn2.gameObject.SetActive (true);									// 动图中的 按钮打开
			// 埋点======================================
			Singleton<Game>.Instance.Create.ModifySQL("achievement", new string[]{"num"}, new string[]{(Singleton<Game>.Instance.Create.SQLAchi[6].num + 1).ToString() }, "ID", "=", "" + (7));

			Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.equip_forge); 
			// 置换特效
			fx_zhihuan.SetActive (true);
			Img_slider.SetActive (true);
			BntTXT.SetActive(false);
			// RandomReplacement receives the row's ID field and uses it to index SQLhero again, so
			// it expects that field to equal the SQLhero key picked in ItemChoose.
			getHeroId = RandomReplacement (Singleton<Game>.Instance.Create.SQLhero [_Id].ID);		// 置换的英雄ID

			ParBtn2.onClick.RemoveAllListeners ();
			ParBtn2.onClick.AddListener (() => {													// 动图中的 按钮绑定 英雄详情
				OnclickHero(getHeroId, 2);
			});

			if (box2 != null) {												// 精灵Box2销毁
				Object.DestroyObject (box2);
			}

			// box2 shows the rolled hero's art, camp and star, but the level of the original hero,
			// which GetOk keeps.
			box2 = Instantiate (imgBox);									// 置换后的精灵出现
			ImageBoxArgs fai = new ImageBoxArgs() {
                img = Resources.Load ("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes (getHeroId).imagePic, typeof(Sprite)) as Sprite,
                campImg = Resources.Load("Atlas/Pub/jiuguan_hero_" +  DataTools.GetAboutHeroDes(getHeroId).m_camp, typeof(Sprite)) as Sprite,
                star = DataTools.GetAboutHeroDes (getHeroId).m_star + "",
                lv = Singleton<Game>.Instance.Create.SQLhero [_Id].lv + "",
			};
			box2.GetComponent<ImageBox> ().Init (fai);
			box2.GetComponent<Button> ().onClick.RemoveAllListeners ();
			box2.GetComponent<Button> ().onClick.AddListener (() => {						// 看详情
                // 调起英雄详情
                BackpackArgs tl = new BackpackArgs() {
                    table = 2,								// 智慧神殿
                    ID = getHeroId							// 该Id
                };
                SendEvent("EB_HeroDes", tl);
            });
			box2.GetComponent<Transform> ().SetParent (grid2, true);							// Box2 挂点
			box2.GetComponent<Transform> ().localPosition = Vector3.zero;						// Box2 挂点设定位置
			box2.GetComponent<Transform> ().localScale = Vector3.one;							// Box2 挂点设定缩放比例
			Img_Unknown.SetActive (false);
			BtnItem.SetActive (true);
			// While the roll is on show, the original's box cannot be clicked, so Revivification
			// cannot remove box1 before GetOk or GetNo runs.
			box1.GetComponent<Button> ().enabled = false;
            ReduceResourceArgs tre = new ReduceResourceArgs()
            {
                id = -1,
                eventName = string.Empty
            };
            tre.resNum = new Dictionary<string, int>();
            // The coins are spent at roll time through E_ReduceResource; neither GetOk nor GetNo
            // gives them back.
            tre.resNum.Add("S_Seer", int.Parse(txt_needSeerCoins.text));
            SendEvent("E_ReduceResource", tre);
            txt_seerCoins.text = Saver.scienceNum(Saver.GetRes("S_Seer"));
		}
	}

	/// <summary>
	/// 置换后 接受 按钮
	/// </summary>
	public void GetOk(){
		// Rebuilds the stats of the rolled hero at the old hero's level, star and advance count,
		// stores them with the new tableID in the old hero's row, shows a reward tip and then
		// reloads the list.
		fx_zhihuan.SetActive (false);
		ParBtn1.gameObject.SetActive (false);
		ParBtn2.gameObject.SetActive (false);
		Revivification ();
		Object.DestroyObject (box2);
		// 查询数据库英雄属性
		int lv = Singleton<Game>.Instance.Create.SQLhero[_Id].lv;
		int colorStar = Singleton<Game>.Instance.Create.SQLhero[_Id].star;
		int jinjiNum = Singleton<Game>.Instance.Create.SQLhero[_Id].advance;
		float[] property = null;
		float[] contrast = { 1.0f, 1.2f, 1.4f, 1.6f, 1.8f };
		// Stars above 5 pick a larger multiplier. Star 7 gives index 2, so every stat is scaled by
		// 1.4, while stars 4 and 5 give index 0, or 1.0. contrast has five entries, so stars above
		// 9 fall outside it.
		int starContrast = colorStar > 5 ? colorStar - 5 : 0;
		AboutHeroArgs tAAA = new AboutHeroArgs ();
		tAAA = DataTools.GetAboutHeroDes (getHeroId);
		// property is sized by the level-up row for the current advance count, so that row must be
		// at least as long as m_heroProperty. It must also hold at least four entries, because
		// indices 0 to 3 are written as hp, attract, def and speed.
		property = new float[tAAA.m_heroLvUp [jinjiNum].Length];				// 英雄属性

		for (int i = 0; i < tAAA.m_heroProperty.Length; i++) {					// 初始化部分
			property [i] = (int)(tAAA.m_heroProperty[i] * contrast[starContrast]);
		}
		// Trace for level 3, star 4, first threshold lv[0] = 2. At prA 2 the loop adds
		// m_heroLvUp[0]; since 2 equals lv[0] and 4 > 0, it then adds m_heroAdcance[0] without its
		// last entry and moves to row 1. At prA 3 it adds m_heroLvUp[1]. Each value is scaled and
		// truncated to int before it is added.
		int adCounter = 0;														// 进阶Counter
		for (int prA = 2; prA <= lv; prA++) {									// 循环遍历 计算属性
			for (int i = 0; i < tAAA.m_heroLvUp [adCounter].Length; i++) {										// 英雄升级属性  计算
				property [i] += (int)(tAAA.m_heroLvUp [adCounter] [i] * contrast[starContrast]);
			}

            // Advancing is gated by the old hero's star, not its advance count, and stops once
            // adCounter reaches that star.
            if (prA == tAAA.lv[adCounter]  && Singleton<Game>.Instance.Create.SQLhero[_Id].star > adCounter){
                for (int i = 0; i < tAAA.m_heroAdcance[adCounter].Length - 1; i++) {
                    property[i] += (int)(tAAA.m_heroAdcance[adCounter][i] * contrast[starContrast]);
                }
                adCounter++;
            } 
		}
		// 替换英雄数据库的属性
		Singleton<Game>.Instance.Create.ModifySQL("Hero", 
			new string[] { "tableID", "hp","attract", "def", "speed"}, 
			new string[] {getHeroId + "", property [0].ToString (), property [1].ToString (),
			property [2].ToString (), property [3].ToString ()}, "ID", "=", _Id + ""); 

		// 获得英雄的文本框弹出
        List<ImageBoxArgs> boxList = new List<ImageBoxArgs>();
        ImageBoxArgs fai = new ImageBoxArgs()
        {
			img = Resources.Load ("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes (getHeroId).imagePic, typeof(Sprite)) as Sprite,
			campImg = Resources.Load ("Atlas/Pub/jiuguan_hero_" + DataTools.GetAboutHeroDes(getHeroId).m_camp, typeof(Sprite)) as Sprite,
			star = DataTools.GetAboutHeroDes (getHeroId).m_star + ""
		};
        boxList.Add(fai);
        TipsArgs tTip = new TipsArgs() {
            describe = new string[] { "置换成功，获得英雄" },
            boxList = boxList,
		};
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_getAward);
		SendEvent ("EB_Tips", tTip);
		// _camp is still the shown camp, so the toggle guard passes when that toggle is on, and
		// the list reloads with the replaced hero.
		CampGroupSwitch (_camp);
	}	

	/// <summary>
	/// 不置换 拒绝 按钮
	/// </summary>
	public void GetNo(){
		 fx_zhihuan.SetActive (false);
		 Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		 ParBtn2.gameObject.SetActive (false);
		 Object.DestroyObject (box2);
		 Img_slider.SetActive (false);
		 Img_Unknown.SetActive (true);
		 BntTXT.SetActive (true);
		 BtnItem.SetActive (false);  
	}

	/// <summary>
	/// 换一个英雄
	/// </summary>
	private int RandomReplacement (int id) {
		// Builds a cumulative weight table. Every table hero with the same star and camp as the
		// owned hero but a different tableID adds its substitution weight, and its scope is the
		// running total; weights 10, 30 and 20 give scopes 10, 40 and 60.
		int quo = 0;
		List<CardRandArgs> tOO = new List<CardRandArgs> ();
		for (int i = 1; i <= DataTools.dataAboutHeroInfo.Count; i++) {
			AboutHeroArgs tAAA = DataTools.GetAboutHeroDes (i);
			if (tAAA.m_star == Singleton<Game>.Instance.Create.SQLhero [id].star && tAAA.m_camp == Singleton<Game>.Instance.Create.SQLhero [id].camp && Singleton<Game>.Instance.Create.SQLhero[id].tableID != tAAA.m_id) {
				quo += tAAA.substitution;
				CardRandArgs cora = new CardRandArgs ();
				cora.id = tAAA.m_id;
				cora.scope = quo;
				tOO.Add (cora);
			}
		}
		int kai = 0;
		// Random.Range with int arguments excludes the upper bound, so tar runs from 1 to quo - 1.
		// With tar 25, the loop stops at the first scope that reaches it, 40, and picks the second
		// hero.
		int tar =Random.Range (1, quo);
		for (int i = 0; i < tOO.Count; i++) {
			if (tOO [i].scope >= tar) {
				kai = tOO [i].id;
				break;
			}
		}
		// kai stays 0 when the candidate list is empty.
		return kai;
	}

	/// <summary>
	/// 智慧神殿 按钮
	/// </summary>
	public void OnClickSeerTemple () {
		SendEvent("E_UISeerTemple", null);
	}

	/// <summary>
	/// 预设出现
	/// </summary>
	public void OnclickHero(int id,int type){
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		BackpackArgs ttt = new BackpackArgs ();
		ttt.table = type;
		ttt.ID = id;
		GameObject g = PrefabsKey.Load(PrefabsKey.UIHeroDes);
		g.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
		g.GetComponent<UIHeroDes>().ComeIn = 3;
		g.transform.localScale = Vector2.one;
		g.transform.localPosition = Vector3.zero;
		//===HUAPING======================================================
		int padding = Util.Adapt();
		// Insets the detail panel on both sides by the Util.Adapt padding, as the other panels
		// here do.
		g.GetComponent<RectTransform>().offsetMax = new Vector2(-padding, 0);
		g.GetComponent<RectTransform>().offsetMin = new Vector2( padding, 0);
		MVC.SendEvent("EB_HeroDes", ttt);
		if(!g.activeSelf) {
			g.SetActive(true);
		}
	}

	/// <summary>
	/// 窗口的出现
	/// </summary>
    public void Show()
    {
        // CampGroupSwitch(0) runs after the panel is activated, because a coroutine cannot start
        // on an inactive object. It gets past the toggle guard because _camp is -1 on first open
        // and after Hide.
        _Id = -1;
		BntTXT.SetActive (false);
		Img_Unknown.SetActive (false);
		BtnItem.SetActive (false);
		Img_slider.SetActive (false);						// 动图slider 不可见
		txt_seerCoins.text = Saver.scienceNum(Saver.GetRes("S_Seer"));
        gameObject.SetActive(true); 
		CampGroupSwitch(0);
    }

	/// <summary>
	/// 窗口的关闭
	/// </summary>
    public void Hide()
    {
		if (Box_xuanzhong != null) {									// 精灵选中效果消失
			Object.DestroyObject (Box_xuanzhong);
		}
		if (box1 != null) {												// 精灵销毁
			Object.DestroyObject (box1);
		}
		if (box2 != null) {												// 精灵销毁
			Object.DestroyObject (box2);
		}
		CleaItem ();													// 精灵销毁
		gameObject.SetActive(false);
		ParBtn1.gameObject.SetActive (false);
		ParBtn2.gameObject.SetActive (false);
		// Resetting _camp lets the next Show switch to camp 0 whatever state the toggles are in.
		_camp = -1;
		fx_zhihuan.SetActive (false);
    }

    /// <summary>
    /// 点击帮助
    /// </summary>
	public void OnClickHelpInfo () {
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject g = PrefabsKey.Load(PrefabsKey.UIHelp);
        g.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
        g.transform.localScale = Vector2.one;
        g.transform.localPosition = Vector2.zero;

        SendEvent("E_Help", 13);
        if (!g.activeSelf) {
            g.SetActive(true);
        }
	}

	/// <summary>
	/// 面板切换
	/// </summary>
	public override void RegisterEvents() { 
		AttentionEvents.Add("E_UISeerTemple");
	}

	public override void UnRegisterEvents() {
		AttentionEvents.Remove("E_UISeerTemple");
	}

	/// <summary>
	/// E_UISeerTemple, which OnClickSeerTemple also sends, toggles the panel: an open panel hides
	/// and sends EB_MapPlayerMove, and a closed one shows.
	/// </summary>
	public override void HandleEvent(string eventName, object data) {
		switch (eventName) {
			case "E_UISeerTemple":
				if (gameObject.activeSelf) {
					Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_close");
					Hide ();
					MVC.SendEvent("EB_MapPlayerMove", null);
				} else {
					Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
					Show ();
				}
				break;
		}
	}

	void OnDestroy() {
		MVC.UnRegisterView(this);
	}

	/// <summary>
	/// 头像选择
	/// </summary>
	IEnumerator LoadHero() {
		// Waits for a frame end before and after Hero_sorting(0), then lists every SQLhero entry
		// with star 4 or 5 whose camp matches _camp, or every camp when _camp is 0.
		yield return new WaitForEndOfFrame ();
		Singleton<Game>.Instance.Create.Hero_sorting(0);
		yield return new WaitForEndOfFrame ();
		foreach (int i in Singleton<Game>.Instance.Create.SQLhero.Keys) {
			int ca = Singleton<Game>.Instance.Create.SQLhero[i].camp;
			if (Singleton<Game>.Instance.Create.SQLhero[i].star == 4 ||(Singleton<Game>.Instance.Create.SQLhero[i].star == 5) ) {
				if (ca == _camp || _camp == 0) {
					// 头像选择
					SQLHero sq = Singleton<Game>.Instance.Create.SQLhero[i];
					AboutHeroArgs HeroInfo = DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLhero[i].tableID);
					GameObject bo = PrefabsKey.Load(PrefabsKey.UIComItem);
					UIComItemArgs item = new UIComItemArgs();
					item.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + HeroInfo.imagePic, typeof(Sprite)) as Sprite;
					item.lv = sq.lv + "";
					item.star = sq.star;
					item.camp = sq.camp;
					bo.GetComponent<UIComItem>().Init(item);
					// TempID holds this entry's key for the click handler, which passes it to
					// ItemChoose as the SQLhero key.
					int TempID = i;
					bo.GetComponent<Button>().onClick.AddListener(() => {
						ItemChoose(TempID);
					});
					bo.transform.SetParent(ItemGrid);
					bo.GetComponent<Transform>().localPosition = Vector3.zero;
					bo.GetComponent<Transform>().localScale = Vector3.one;
				} 
			} 
		}
	}
}
