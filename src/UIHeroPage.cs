/*
 * Shows the player's heroes in a scrolling list filtered by camp, and opens related dialogs from
 * it. ShowHero rebuilds the list from Game.Instance.Create.SQLhero and keeps a heroes list in the
 * same order as the item arguments, so a clicked item's index picks the right record in
 * OnclickHero. The view registers with MVC in Awake and reacts to two events. One re-sorts the
 * heroes, redraws the current camp and updates the capacity label. The other hides the mask that
 * is shown while a hero description is open.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class UIHeroPage : View
{
    public Transform tabViewPoint;
	public Text Num;
    public Image[] img;
    public Image[] T_img;
    /// <summary>
    /// Set to 1 by OnClickHeroMap. While it is 1, ShowHero skips the button sound on camp-0
    /// redraws, and the first redraw of any other camp plays the sound and resets it to 0.
    /// </summary>
    public int comeIn=0;
    public Image maskImg;
    public Button BtnAdd;
    /// <summary>
    /// Camp last passed to ShowHero, reused by the refresh event so the list keeps its current
    /// filter; 0 means every camp.
    /// </summary>
    private int _Camp=0;
    public Toggle[] tabs;
    public ScrollUtil scrollUtil;

    public override string Name
    {
        get { return "V_UIHeroPage"; }
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("EB_UIHeroReflash");
        AttentionEvents.Add("EB_UIHeroCloseMask");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EB_UIHeroReflash");
        AttentionEvents.Remove("EB_UIHeroCloseMask");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "EB_UIHeroReflash":
                // Sorting runs before the redraw so ShowHero reads SQLhero in the new order.
                Game.Instance.Create.Hero_sorting(0);
                ShowHero(_Camp);
                ShowPageLimit();
                break;

            case "EB_UIHeroCloseMask":
                maskImg.gameObject.SetActive(false);
                break;

        }
    }
    private List<SQLHero> heroes = new List<SQLHero>();
    void Awake()
    {
		MVC.RegisterView(this);
        scrollUtil.PrefabsName=PrefabsKey.UIComItem;
        scrollUtil.CallBack = OnclickHero; 
    }
    void OnDestroy() 
    { 
		MVC.UnRegisterView(this); 
    }
    void Start()
    {
        MVC.SendEvent("EB_ResAndMoneyUpd", null);
		BtnAdd.onClick.AddListener(() => { OnClickAdd(); });
    }

    public void ShowHero(int camp)
    {
        _Camp = camp;
        // _Camp is stored before this check, so a call for a tab that is off draws nothing but
        // still changes the camp the next refresh uses.
        if (!tabs[camp].isOn)
            return;
        for (int i = 0; i < img.Length; i++)
        {
            img[i].enabled = true;
            T_img[i].enabled = false;
        }
        // Every tab starts with its normal image. Camps 1 and up swap index camp - 1 to the
        // highlighted one, e.g. camp 2 lights T_img[1], while camp 0 leaves all tabs normal.
        if (camp != 0)
        {
            img[camp - 1].enabled = false;
            T_img[camp - 1].enabled = true;
        }
		if (camp == 0 && comeIn == 1)
        {

        }
		else
        {
			Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        comeIn = 0;
        }

        List<BaseItemArgs> args = new List<BaseItemArgs>();
        // heroes is rebuilt in step with args, so entry i of both describes the same hero;
        // OnclickHero depends on this when it reads heroes[index].
        heroes.Clear();
        foreach (int key in Game.Instance.Create.SQLhero.Keys)
        {
            SQLHero hero=Game.Instance.Create.SQLhero[key];
            AboutHeroArgs temp = DataTools.GetAboutHeroDes(hero.tableID);
            // Camp 0 keeps every hero; any other camp keeps only heroes whose description has that
            // m_camp.
            if (camp == temp.m_camp || camp == 0)
            {
                UIComItemArgs myargs = new UIComItemArgs();
                myargs.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + temp.imagePic, typeof(Sprite)) as Sprite;
                myargs.star = hero.star;
                myargs.camp = temp.m_camp;
                myargs.lv = hero.lv.ToString();
                args.Add(myargs);
                heroes.Add(hero);
            }
        }

        scrollUtil.Refresh(args);

    }
    public void OnclickHero(GameObject item,int index)
    {
        // Items are reused by the scroll list, so old listeners are removed first; otherwise one
        // click would open a description for each earlier binding.
        item.GetComponent<Button>().onClick.RemoveAllListeners();
        item.GetComponent<Button>().onClick.AddListener(() =>
        {
            if(PlayerPrefs.GetString("BeginnerGuide")=="true")
            {
                MVC.SendEvent("E_NextGuide", null);
            }
			Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
            GameObject heroDes= PrefabsKey.Load(PrefabsKey.UIHeroDes);
            heroDes.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
            heroDes.transform.localScale = Vector2.one;
            heroDes.transform.localPosition = Vector3.zero;
            // Util.Adapt gives a horizontal inset applied equally on both sides of the description
            // panel.
            int size = Util.Adapt();
            heroDes.GetComponent<RectTransform>().offsetMax = new Vector2(-size, 0);
            heroDes.GetComponent<RectTransform>().offsetMin = new Vector2(size, 0);
            BackpackArgs args = new BackpackArgs();
            args.table = 1;
            args.ID=heroes[index].ID;
            SendEvent("EB_HeroDes", args);
            if (!heroDes.activeSelf)
                heroDes.SetActive(true);
            // The mask stays until an EB_UIHeroCloseMask event hides it.
            maskImg.gameObject.SetActive(true);
        });
    }

    /// <summary>
    /// 英雄地图
    /// </summary>
    public void OnClickHeroMap()
    {
		GameObject window = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        comeIn = 1;
		GameObject ui = PrefabsKey.Load(PrefabsKey.UIHeroMap);
		// Closing the dialog calls the hero map's ClearChild, so its items are released together
		// with the window.
		window.GetComponent<UIAlertDialog>().CloseCallBack =  ui.GetComponent<UIHeroMap> ().ClearChild;
		
		window.GetComponent<UIAlertDialog>().ShowWindow(650f,1000f,"英雄图签",ui,0);
		if (!window.activeSelf)
			window.SetActive(true);
		if (!ui.activeSelf)
			ui.SetActive(true);
	}
	
    public void ClearChild()
    {
        if (tabViewPoint.childCount > 0)
        {
            // The loop always takes child 0, so it ends only if DelGameObject moves that child out
            // of tabViewPoint.
            while (tabViewPoint.childCount > 0)
                Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UIComItem, tabViewPoint.GetChild(0).gameObject);
        }
    }

    public void ShowPageLimit()
    {
        int i = PlayerPrefs.GetInt("BuySpeaceNum", 0);
        // Capacity is 5 per purchase counted in BuySpeaceNum, plus the HeroSpace of VipInfo entry
        // VipLv + 1. For example, 2 purchases at VIP 0, with entry 1 giving 20, shows count/30.
        int num =i*5+Game.Instance.StaticData.VipInfo[PlayerPrefs.GetInt("VipLv", 0) + 1].HeroSpace;
        Num.text = Game.Instance.Create.SQLhero.Count+"/"+num;
    }

    /// <summary>
    /// 增加仓库容量
    /// </summary>
    void OnClickAdd()
    {
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		GameObject window =PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject ui = PrefabsKey.Load(PrefabsKey.UIHeroAddBackBag);
        window.GetComponent<UIAlertDialog>().ShowWindow(590f, 230f, "确认购买", ui, 0);
        ui.GetComponent<UIHeroAddBackBag>().Close = window.GetComponent<UIAlertDialog>().Close;
        // The purchase dialog gets ShowPageLimit so the label updates after buying, and it gets
        // the alert's Close so it can dismiss itself.
        ui.GetComponent<UIHeroAddBackBag>().Refrsh = ShowPageLimit;
        if (!window.activeSelf)
            window.SetActive(true);
        if (!ui.activeSelf)
            ui.SetActive(true);
    }
    public void OnclickBack()
    {
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent("E_NextGuide", null);
        }
        // List items are returned to the cache before the page itself, and then E_OpenLeader is
        // sent.
        ClearChild();
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);
				Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UIHeroPage, gameObject);
        MVC.SendEvent("E_OpenLeader", null);
    }

    public void OnClickHelpInfo()
    {
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		GameObject UIhelp =PrefabsKey.Load(PrefabsKey.UIHelp);
		
		UIhelp.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
		UIhelp.transform.localScale = Vector2.one;
		UIhelp.transform.localPosition=Vector2.zero;
		
		MVC.SendEvent("E_Help",20);

		
		if (!UIhelp.activeSelf)
			UIhelp.SetActive(true);
	
	}
}
