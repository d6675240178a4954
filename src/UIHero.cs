/*
 * Runs the hero panel, which shows either the player's owned heroes or the hero codex in a looping
 * scroll view, with an optional camp filter. Its buttons send events that this same view handles,
 * so tab and camp changes all arrive through HandleEvent. _tag picks the list and _Camp picks the
 * filter. Each change resets the sprites and rebuilds the scroll data through CreateHero or
 * CreateMap. The panel also shows the hero count against capacity and opens a dialog for buying
 * more slots with diamonds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIHero : View
{
    /// <summary>
    /// _Camp is a 1-based camp number, used as index camp - 1 into btn_camp and img_camp; -1 means
    /// no camp filter.
    /// </summary>
    private int _Camp;//1阵营
    /// <summary>
    /// _tag is 1 for the owned list and 2 for the codex. Other values through EB_Hero_Tag build no
    /// list.
    /// </summary>
    private int _tag;//2tag
    public Transform grid;
    public Text text_name;
    public Image[] btn_camp;
    public Image[] img_camp;
    public Image btn_have;
    public Image img_have;
    public Image btn_map;
    public Image img_map;
    public Text txt_goldNum, txt_diamondNum;
    public Text txt_FreeSpace;
    [SerializeField]
    private ScrollLoopController scroll;

    public override string Name
    {
        get { return "V_UIHero"; }
    }

    public void Awake()
    {
        MVC.RegisterView(this);
    }

    private void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }

    //英雄铺面板开关
    public void OnClickHero()
    {
        SendEvent("EB_Hero");
    }
    //帮助界面
    public void OnClickHelpInfo()
    {
        SendEvent("E_Help", 20);
    }

    //英雄铺面板显示阵营
    public void OnClickHeroCamp(int camp)
    {
        SendEvent("EB_Hero_camp", camp);
    }
    //显示我方和地图中英雄
    public void OnClickHeroTag(int Tag)
    {
        SendEvent("EB_Hero_Tag", Tag);
    }
    public void OnClickGoldPointing()
    {
        SendEvent("E_UIGoldPointing");
    }
    public void OnClickShopVip()
    {
        SendEvent("E_UIShopVip");
    }
    //购买英雄背包空间
    public void AddSpace()
    {
        int num = PlayerPrefs.GetInt("BuySpeaceNum", 0);
        if (num == 200)
        {
            TipsArgs args = new TipsArgs();
            args.describe = new string[] { "购买次数已经达到上限!" };
            SendEvent("EB_Tips", args);
            return;
        }

        showWindowsArgs arg = new showWindowsArgs();

        arg.InputPanel = null; arg.kind = "英雄背包上限";

        arg.btn = new string[] { "购买" };
        
        arg.desText1 = new desContent() { content = "\n" };
        arg.desText1.content += "是否花费" + ((num * 20)+20) + "钻石购买5个英雄携带数量上限？";
        arg.desText1.content += "\n";
        arg.desText1.m_color = new Color32(55, 27, 9, 255);

        SendEvent("EB_Buy", arg);
    }

    public void Start()
    {
        // The panel starts with no camp filter.
        _Camp = -1;
    }
    //显示
    public void Show()
    {
        // Capacity is 5 slots per bought upgrade plus the HeroSpace of the VIP entry at VipLv + 1.
        // For example, 3 upgrades with HeroSpace 30 give 45, shown as owned count/45.
        int spaceCount = PlayerPrefs.GetInt("BuySpeaceNum", 0)*5 + Singleton<Game>.Instance.StaticData.VipInfo[PlayerPrefs.GetInt("VipLv") + 1].HeroSpace;
        this.txt_FreeSpace.text = Singleton<Game>.Instance.Create.SQLhero.Count + "/" + spaceCount;//总空间
        // This view also handles S_UpdateRes, which refreshes its gold and diamond texts.
        SendEvent("S_UpdateRes", null);
        text_name.text = "英雄列表";
        gameObject.SetActive(true);
        _Camp = -1;
        // Resetting the camp and sending tag 1 makes the panel open on the owned list with no
        // filter, rebuilt by the EB_Hero_Tag handler.
        OnClickHeroTag(1);//强制刷新缓存
    }

    /// <summary>
    /// Resets the tab and camp buttons to their unselected sprites before hiding the panel. _Camp
    /// keeps its value until Show resets it.
    /// </summary>
    public void Hide()
    {
        btn_have.overrideSprite = Resources.Load("Atlas/Warehouse/ck_btn_2", typeof(Sprite)) as Sprite;
        img_have.overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_font_1_1", typeof(Sprite)) as Sprite;
        btn_map.overrideSprite = Resources.Load("Atlas/Warehouse/ck_btn_2", typeof(Sprite)) as Sprite;
        img_map.overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_font_2_2", typeof(Sprite)) as Sprite;
        // The first loop covers a fixed five camp buttons. The second loop starts i at 1 so the
        // sprite name uses the 1-based camp number.
        for (int i = 0; i < 5; i++)
        {
            btn_camp[i].overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_btn_2", typeof(Sprite)) as Sprite;
        }
        for (int i = 1; i <= img_camp.Length; i++)
        {
            img_camp[i - 1].overrideSprite = Resources.Load("Atlas/HeroBackpack/zhenying_" + i + "_1", typeof(Sprite)) as Sprite;
        }
        
        gameObject.SetActive(false);
    }
    //创建英雄
    public void CreateHero(bool onlyFlash = false)
    {
        Singleton<Game>.Instance.Create.staticObj = Instantiate(
            Resources.Load("Prefabs/UI/ImageBox", typeof (GameObject)) as GameObject);
        Singleton<Game>.Instance.Create.staticObj.AddComponent<UIHeroCellData>();
        scroll.cellPrefab = Singleton<Game>.Instance.Create.staticObj.GetComponent<ScrollCell>();

        List<cellDataArgs> dataList = new List<cellDataArgs>();
        foreach (var pair in Singleton<Game>.Instance.Create.SQLhero)
        {
            // Skips heroes of other camps when a filter is set. Each entry keeps its SQLhero key
            // as id, typeId 1 marks an owned hero, and maxBlood is set to -1.
            if (_Camp != -1 && _Camp != pair.Value.camp) continue;
            cellDataArgs arg = new cellDataArgs();
            arg.id = pair.Key;
            arg.camp = _Camp;
            arg.typeId = 1;
            arg.maxBlood = -1;
            dataList.Add(arg);
        }
        // onlyFlash is true only for EB_LvUp; the other callers use the default false.
        scroll.initWithData(dataList, onlyFlash);
    }
    //创建英雄图鉴
    public void CreateMap()
    {
        text_name.text = "英雄图鉴";
        Singleton<Game>.Instance.Create.staticObj = Instantiate(
            Resources.Load("Prefabs/UI/ImageBox", typeof(GameObject)) as GameObject);
        Singleton<Game>.Instance.Create.staticObj.AddComponent<UIHeroCellData>();
        scroll.cellPrefab = Singleton<Game>.Instance.Create.staticObj.GetComponent<UIHeroCellData>();

        List<cellDataArgs> dataList = new List<cellDataArgs>();
        for (int i = 0; i < Singleton<Game>.Instance.Create.SQLheroMap.Count; i++)
        {
            AboutHeroArgs args = DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLheroMap[i].id);
            if (_Camp != -1 && _Camp != args.m_camp) continue;
            cellDataArgs arg = new cellDataArgs();
            arg.id = i;
            arg.typeId = 2;
            arg.camp = _Camp;
            dataList.Add(arg);
        }
        scroll.initWithData(dataList, false);
    }

    /// <summary>
    /// 英雄阵营
    /// </summary>
    public void HeroCamp(int camp)
    {
        if ( _Camp == camp )
        {
            //选择已选中的
            btn_camp[camp - 1].overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_btn_2", typeof(Sprite)) as Sprite;
            img_camp[camp - 1].overrideSprite = Resources.Load("Atlas/HeroBackpack/zhenying_" + camp + "_1", typeof(Sprite)) as Sprite;
            _Camp = -1;
        }
        else
        {
            //阵营切换
            if (_Camp != -1)
            {
                btn_camp[_Camp - 1].overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_btn_2", typeof(Sprite)) as Sprite;
                img_camp[_Camp - 1].overrideSprite = Resources.Load("Atlas/HeroBackpack/zhenying_" + _Camp + "_1", typeof(Sprite)) as Sprite;
            }
            _Camp = camp;
            btn_camp[_Camp - 1].overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_btn_1", typeof(Sprite)) as Sprite;
            img_camp[_Camp - 1].overrideSprite = Resources.Load("Atlas/HeroBackpack/zhenying_" + _Camp + "_2", typeof(Sprite)) as Sprite;
        }
        // Any tag other than 1 rebuilds the codex here.
        if (_tag == 1)
        {
            CreateHero();
        }
        else
        {
            CreateMap();
        }
    }
    /// <summary>
    /// 英雄
    /// </summary>
    public void Hero(BackpackArgs ID)
    {
        SendEvent("EB_HeroDes", ID);
    }
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EB_Hero");
        AttentionEvents.Remove("EB_Hero_hero");
        AttentionEvents.Remove("EB_Hero_camp");
        AttentionEvents.Remove("EB_Hero_Tag");
        AttentionEvents.Remove("S_UpdateRes");
        AttentionEvents.Remove("EB_LvUp");
    }//取消事件注册

    /// <summary>
    /// Each event added here needs a matching Remove in UnRegisterEvents and a case in HandleEvent.
    /// </summary>
    public override void RegisterEvents()
    {
        AttentionEvents.Add("EB_Hero");
        AttentionEvents.Add("EB_Hero_hero");
        AttentionEvents.Add("EB_Hero_camp");
        AttentionEvents.Add("EB_Hero_Tag");
        AttentionEvents.Add("S_UpdateRes");
        AttentionEvents.Add("EB_LvUp");
    }//注册事件
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "EB_Hero":
                // EB_Hero toggles the panel based on activeSelf: closing it reopens the leader
                // view, and opening it closes the leader view.
                if (gameObject.activeSelf)
                {
                    Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_close");
                    Hide();
                    SendEvent("E_OpenLeader");
                }
                else
                {
                    Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
                    Show();
                    SendEvent("E_CloseLeader");
                }
                break;
            case "EB_Hero_hero":
                Hero((BackpackArgs)data);
                break;
            case "EB_Hero_camp":
                Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
                HeroCamp((int)data);
                break;
            case "EB_Hero_Tag":
                // Switching tabs highlights the chosen tab, clears any camp highlight and filter,
                // sorts through Hero_sorting(0) and then rebuilds the matching list.
                _tag = (int)data;
                if (_tag == 1)
                {
                    btn_have.overrideSprite = Resources.Load("Atlas/Warehouse/ck_btn_1", typeof(Sprite)) as Sprite;
                    img_have.overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_font_1_2", typeof(Sprite)) as Sprite;
                    btn_map.overrideSprite = Resources.Load("Atlas/Warehouse/ck_btn_2", typeof(Sprite)) as Sprite;
                    img_map.overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_font_2_2", typeof(Sprite)) as Sprite;
                }
                else
                {
                    btn_have.overrideSprite = Resources.Load("Atlas/Warehouse/ck_btn_2", typeof(Sprite)) as Sprite;
                    img_have.overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_font_1_1", typeof(Sprite)) as Sprite;
                    btn_map.overrideSprite = Resources.Load("Atlas/Warehouse/ck_btn_1", typeof(Sprite)) as Sprite;
                    img_map.overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_font_2_1", typeof(Sprite)) as Sprite;
                }
                if (_Camp != -1)
                {
                    btn_camp[_Camp - 1].overrideSprite = Resources.Load("Atlas/HeroBackpack/yx_btn_2", typeof(Sprite)) as Sprite;
                    img_camp[_Camp - 1].overrideSprite = Resources.Load("Atlas/HeroBackpack/zhenying_" + _Camp + "_1", typeof(Sprite)) as Sprite;
                }
                _Camp = -1;
                Singleton<Game>.Instance.Create.Hero_sorting(0);
                switch (_tag)
                {
                    case 1:
                        CreateHero();
                        break;
                    case 2:
                        CreateMap();
                        break;
                    default:
                        break;
                }
                break;
            case "S_UpdateRes":
                txt_goldNum.text = Saver.scienceNum(Saver.GetRes("S_Coins"));
                txt_diamondNum.text = Saver.scienceNum(Saver.GetRes("S_Diamond"));
                break;
            case "EB_LvUp":
                // A level-up rebuilds the owned-hero data with onlyFlash set to true.
                CreateHero(true);
                break;
            default:
                break;
        }
    }
}
