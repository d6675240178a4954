/*
 * Runs the hero star-up screen. Init takes the requirement row for the hero's current star (index
 * star minus 4), shows NoPanle when that row is missing or empty, and otherwise spawns one
 * requirement item under ress for each "X-N" entry. In each entry, X is a hero table id or an
 * "s"-prefixed fragment star, and N is the required count. For type 1, clicking an item opens a
 * picker through OnclickRes, and the picker reports back through SelectOk. Both share selectHeros,
 * keyed by requirement position. OnclickUpdStar opens a confirm dialog whose callback UpdStarOk
 * checks every requirement and the stone stock, rewrites the hero row, deletes the chosen heroes,
 * adds their items back to equipment stock and plays an effect picked from a count that Init
 * stored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text.RegularExpressions;
public class HeroRisingStars : MonoBehaviour
{
    public UIComItem Hero;
    public Transform ress;
    public Image line;
    public HorizontalLayoutGroup layoutGroup;
    public GameObject  upsStar;
    public Text hun2;
    public GameObject[] fx_UpStar;
    private GameObject fx_level;
    /// <summary>
    /// resitems, itemArgsDic and resData are keyed by the entry's position in the requirement row,
    /// and only entries that parsed as "X-N" get a key, so the keys can have gaps.
    /// </summary>
    public Dictionary<int, UIComItem> resitems=new Dictionary<int, UIComItem>();
    public Dictionary<int, UIComItemArgs> itemArgsDic = new Dictionary<int, UIComItemArgs>();
    public Dictionary<int, string[]> resData = new Dictionary<int, string[]>();
    /// <summary>
    /// Outer key is the requirement position; it exists for every position, including skipped
    /// entries. The inner keys are the saved hero ids chosen for that slot, which UpdStarOk counts
    /// and then deletes.
    /// </summary>
    private Dictionary<int, Dictionary<int,int>> selectHeros = new Dictionary<int, Dictionary<int,int>>();
    private int dataId;
    /// <summary>
    /// Only type 1 wires the item click handlers, and any type above 1 hides the upsStar button.
    /// </summary>
    private int type;
    public GameObject updStarPanle;
    public GameObject NoPanle;
    /// <summary>
    /// The four dictionaries are cleared first because the loop below fills them with Add, which
    /// would throw on the keys left from an earlier Init.
    /// </summary>
    public void Init(AboutHeroArgs args,int type, int dataId=0  )
    {
       
        this.dataId = dataId;
        this.type = type;
        selectHeros.Clear();
        resData.Clear();
        itemArgsDic.Clear();
        resitems.Clear();
        int star = args.m_star;
        if (type == 1)
             star = Singleton<Game>.Instance.Create.SQLhero[dataId].star;
        // Rows start at star 4, so star 5 reads m_heroStarUp[1]. A star below 4, or a star past
        // the end of the table, shows NoPanle instead.
        if (star < 4 || !(args.m_heroStarUp.Length > star-4)){

            updStarPanle.SetActive(false);
            NoPanle.SetActive(true);
            return;
        }
        // A row counts only if at least one entry is something other than null, "0" or empty; an
        // all-placeholder row also shows NoPanle.
        bool isOk=false;
        foreach(string s in args.m_heroStarUp[star - 4]){
            if(s!=null && s!="0" && s!=string.Empty){
                isOk=true;
                break;
            }
        }
        if(isOk){
            updStarPanle.SetActive(true);
            NoPanle.SetActive(false);
        }else{
            updStarPanle.SetActive(false);
            NoPanle.SetActive(true);
            return;
        }

        // Unity's Destroy takes effect at the end of the frame, so childCount stays fixed during
        // this loop and indexing by i reaches every old child.
        for (int i = 0; i < ress.childCount; i++)
        {
            Destroy(ress.GetChild(i).gameObject);
        }
        int curStar = args.m_star;
        if (dataId > 0)
         curStar = Singleton<Game>.Instance.Create.SQLhero[dataId].star;
        UIComItemArgs uiArgs = new UIComItemArgs();
        // The preview shows the target hero at its own star when ChangeHero is set, and otherwise
        // shows the same hero at star plus one. hun2 displays starRes at that star, the same index
        // UpdStarOk later checks against the S_War2 stock.
        if (args.ChangeHero > 0)
        {
            AboutHeroArgs nextArgs = DataTools.GetAboutHeroDes(args.ChangeHero);

            uiArgs.camp = nextArgs.m_camp;
            uiArgs.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + nextArgs.imagePic, typeof(Sprite)) as Sprite;
            
            uiArgs.star = nextArgs.m_star;
            hun2.text = nextArgs.starRes[nextArgs.m_star] + string.Empty;
        }
        else {
            uiArgs.camp = args.m_camp;
            uiArgs.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + args.imagePic, typeof(Sprite)) as Sprite;
           
            if (dataId > 0)
               uiArgs.star = Singleton<Game>.Instance.Create.SQLhero[dataId].star+1;
            else       
                uiArgs.star = args.m_star + 1;
            hun2.text =args.starRes[uiArgs.star]+string.Empty;

        }
        
        Hero.Init(uiArgs);
        // Only the first entry of the row is tested here. mark is the entry count; it picks the
        // line sprite suffix and spacing, and is stored in PlayerPrefs so UpdStarOk can pick
        // fx_UpStar[mark - 1].
        if (curStar > 3 && args.m_heroStarUp[curStar-4][0]!="0" && args.m_heroStarUp[curStar-4][0]!=string.Empty && args.m_heroStarUp[curStar-4][0]!=null)
        {
            int mark = args.m_heroStarUp[curStar-4].Length;
            line.sprite=Resources.Load("Atlas/HeroDetail/yxxq_juexing_"+mark,typeof(Sprite))as Sprite;
            PlayerPrefs.SetInt("HeroUpStar",mark);
            #region 自适应间距
            // Spacing is set only for counts 1 to 4; any other count keeps whatever spacing the
            // layout group already had.
            if (mark == 1)
            {   ((HorizontalOrVerticalLayoutGroup)layoutGroup).spacing =0;
            }
            if (mark == 2)
            {
             ((HorizontalOrVerticalLayoutGroup)layoutGroup).spacing=120;
            }
            if (mark == 3)
            {
                ((HorizontalOrVerticalLayoutGroup)layoutGroup).spacing = 60;
            }
            if (mark == 4)
            {
                ((HorizontalOrVerticalLayoutGroup)layoutGroup).spacing = 40;
            }
            #endregion
            // i advances for every entry, including skipped ones, so each key matches its position
            // in the row.
            int i = 0;
            foreach (string uo in args.m_heroStarUp[curStar-4] )
            {
                if (!selectHeros.ContainsKey(i))
                {
                    selectHeros.Add(i, new Dictionary<int,int>());
                }
                if (uo != "0" && uo != string.Empty && uo != null)
                {
                    UIComItemArgs starArgs = new UIComItemArgs();
                    
                    // For example, "s5-2" asks for two 5-star fragments and "1003-1" asks for one
                    // copy of hero 1003. An entry without '-' gives a single part and is skipped.
                    string[] parts = uo.Split(new char[] { '-' });
                    if (parts.Length > 1)
                    {
                        int id = 0;
                        int camp = 0;
                        int tStar = 0;
                        // For fragments every 's' is stripped and the rest is parsed as the star.
                        // Stars 6, 5 and 4 have their own icons, and any other value uses the
                        // 3-star icon. id stays 0, while camp and tStar go to the picker.
                        if (parts[0].Contains("s"))
                        {
                            starArgs.star = int.Parse(Regex.Replace(parts[0], "s", string.Empty));
                            camp = args.m_camp;
                             tStar = starArgs.star;
                            starArgs.fragment = true;
                            if (starArgs.star == 6)
                            {
                               starArgs.icon = Resources.Load("Atals_new/Icon/HeroStarPic/Hero_6star_debris", typeof(Sprite)) as Sprite;
                            }
                           else if (starArgs.star == 5)
                            {
                                starArgs.icon = Resources.Load("Atals_new/Icon/HeroStarPic/Hero_5star_debris", typeof(Sprite)) as Sprite;
                            }
                            else if (starArgs.star == 4)
                            {
                                starArgs.icon = Resources.Load("Atals_new/Icon/HeroStarPic/Hero_4star_debris", typeof(Sprite)) as Sprite;
                            }
                            else {
                                starArgs.icon = Resources.Load("Atals_new/Icon/HeroStarPic/Hero_3star_debris", typeof(Sprite)) as Sprite;
                            }
                            starArgs.camp = args.m_camp;
                        }
                        else
                        {
                            starArgs.camp = DataTools.GetAboutHeroDes(int.Parse(parts[0])).m_camp;
                            starArgs.star = DataTools.GetAboutHeroDes(int.Parse(parts[0])).m_star;
                            starArgs.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(int.Parse(parts[0])).imagePic, typeof(Sprite)) as Sprite;
                            id = int.Parse(parts[0]);
                        }

                        // The counter starts at "0/N" with the icon greyed out; SelectOk rewrites
                        // both as heroes are picked.
                        starArgs.bnum = "0/" + parts[1];
                        starArgs.iconDisabled = true;
                        GameObject prefab = PrefabsKey.Load(PrefabsKey.UIComItem);
                        prefab.GetComponent<UIComItem>().Init(starArgs);
                        prefab.transform.SetParent(ress);
                        prefab.transform.localScale = Vector3.one;
                        prefab.transform.localPosition = Vector3.zero;
                        // index is copied because i is declared outside the foreach; a lambda that
                        // captured i would see its final value, the row length.
                        if (type ==1) {
                            int index = i;
                            prefab.GetComponent<Button>().onClick.AddListener(() => { OnclickRes(dataId,index,id,camp,tStar); } );
                        }
                        resData.Add(i,parts);
                        resitems.Add(i,prefab.GetComponent<UIComItem>());
                        itemArgsDic.Add(i, starArgs);
                        if (!prefab.activeSelf)
                        {
                            prefab.SetActive(true);
                        }
                    }
					}
                i++;
            }

        }
        // The star-up button shows for types 0 and 1 and hides for higher types.
        if (type > 1)
        {
          
            upsStar.SetActive(false);
        }
        else
        {
            
            upsStar.SetActive(true);
        }
    }
    /// <summary>
    /// Opens the hero picker for one requirement slot. The heroes chosen in every other slot are
    /// merged into otherSelect. selectHeros[index] is passed as the same dictionary instance, so
    /// the changes the picker makes are what SelectOk and UpdStarOk later read.
    /// </summary>
    public void OnclickRes(int  heroId,int index,int id,int camp=0,int star=0)
    {
        GameObject alert = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject page = PrefabsKey.Load(PrefabsKey.UIBackPageEq);
        UIBackPageEq p = page.GetComponent<UIBackPageEq>();
        // Closing the page closes the alert, and closing the alert calls p.ClearItem.
        p.Close = new Delegate.FuncClose(alert.GetComponent<UIAlertDialog>().Close);
        Dictionary<int , int> otherSelect = new Dictionary<int, int>();
        foreach (int i in selectHeros.Keys) {
            if (i != index) {
                foreach (int j in selectHeros[i].Keys)
                {
                    otherSelect.Add(j, selectHeros[i][j]);
                }
            } 
        }
        p.InitHero(heroId, SelectOk, selectHeros[index], otherSelect, resData, index,id,camp,star);
        alert.GetComponent<UIAlertDialog>().ShowWindow(590,430,"背包英雄",page,0);
		
        alert.GetComponent<UIAlertDialog>().CloseCallBack=new Delegate.FuncClose(p.ClearItem);
        if (!alert.activeSelf)
            alert.SetActive(true);
        if (!page.activeSelf)
            page.SetActive(true);

    }


    /// <summary>
    /// Refreshes one item's counter from its selection count against the N stored in resData. For
    /// example, with N "2": two picks give a green "2/2", one pick gives "1/2" with the icon
    /// enabled, and zero picks grey the icon. Positions without an item are ignored.
    /// </summary>
    public void SelectOk(int index, int heroId)
    {
        if (itemArgsDic.ContainsKey(index))
        {
            UIComItemArgs args = itemArgsDic[index];
            
            if (selectHeros[index].Count >= int.Parse(resData[index][1]))
                args.bnum="<color=#27F800FF>" + selectHeros[index].Count + "/" + resData[index][1]+"</color>";
            else
                args.bnum=selectHeros[index].Count + "/" + resData[index][1];
            if(selectHeros[index].Count>0)
            args.iconDisabled=false ;
            else
                args.iconDisabled=true;
            resitems[index].Init(args);
        }
    }

    /// <summary>
    /// A saved hero above 5 stars must be level 100 before the dialog opens; lower stars have no
    /// level gate.
    /// </summary>
    public void OnclickUpdStar()
    {
        if (Singleton<Game>.Instance.Create.SQLhero[dataId].star>5&& Singleton<Game>.Instance.Create.SQLhero[dataId].lv<100) {
            ToastArgs toastArg = new ToastArgs();
            toastArg.text = "英雄未达到100级不能升星！";
            MVC.SendEvent("EB_NEWTips", toastArg);
            return;
        }
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject alert=PrefabsKey.Load(PrefabsKey.UIRisingStarsAlert);
		alert.GetComponent<UIRisingStarsAlert>().Init(dataId,UpdStarOk);
        if (!alert.activeSelf)
        {
            alert.SetActive(true);
        }
    }

    /// <summary>
    /// Only positions in resData are checked, so skipped entries never block. The first slot short
    /// of its N shows a toast and stops before anything is written.
    /// </summary>
    public void UpdStarOk()
    {
        foreach (int index in resData.Keys)
        {
            if (selectHeros[index].Count < int.Parse(resData[index][1])) {
                ToastArgs toastArg = new ToastArgs();
                toastArg.text = "请选择需要的资源！";
                MVC.SendEvent("EB_NEWTips", toastArg);
                return;
            }
        }
      
        SQLHero oldHero = Singleton<Game>.Instance.Create.SQLhero[dataId];
        AboutHeroArgs aboutOld = DataTools.GetAboutHeroDes(oldHero.tableID);
        AboutHeroArgs aboutNew;

        int newTableId = oldHero.tableID;
        int newStar = oldHero.star;
        int newAdvance = oldHero.advance;
        int hp = 0;
        int att = 0;
        int def = 0;
        int speed = 0;
        // A hero with ChangeHero becomes the target hero. Its stats are rebuilt from the target's
        // base values by replaying levels 1 to lv-1. When level i equals the target's lv[adv],
        // that advance bonus is added and adv moves on, and each level then adds the growth row
        // for adv. For example, with lv 3 and lv[0] = 1: level 1 adds advance[0] and lvUp[1], and
        // level 2 adds lvUp[1] again. The advance value itself is kept.
        if (aboutOld.ChangeHero > 0)
        {
            aboutNew = DataTools.GetAboutHeroDes(aboutOld.ChangeHero);
            hp = aboutNew.m_heroProperty[0];
            att = aboutNew.m_heroProperty[1];
            def = aboutNew.m_heroProperty[2];
            speed = aboutNew.m_heroProperty[3];
            newTableId = aboutNew.m_id;
            newStar = aboutNew.m_star;
            int adv = 0;
            for (int i = 1; i < oldHero.lv; i++) {
                if (i == aboutNew.lv[adv]) {
                    hp += aboutNew.m_heroAdcance[adv][0];
                    att += aboutNew.m_heroAdcance[adv][1];
                    def += aboutNew.m_heroAdcance[adv][2];
                    speed += aboutNew.m_heroAdcance[adv][3];
                    adv += 1;
                    
                }
                if (aboutNew.m_heroLvUp.Length > adv && aboutNew.m_heroLvUp[adv] != null) { 
                    hp += aboutNew.m_heroLvUp[adv][0];
                    att += aboutNew.m_heroLvUp[adv][1];
                    def += aboutNew.m_heroLvUp[adv][2];
                    speed += aboutNew.m_heroLvUp[adv][3];
                }
            }
        }
        else
        {
            // Without ChangeHero, advance and star both rise by one, and the bonus row at the new
            // advance is added to the saved stats. When no such row exists, the stats stay as they
            // were.
            aboutNew = DataTools.GetAboutHeroDes(oldHero.tableID);
            newAdvance = oldHero.advance + 1;
            newStar = newStar + 1;
            if (aboutNew.m_heroAdcance.Length > newAdvance)
            {
                int[] tempAttr = null;
                tempAttr = new int[aboutNew.m_heroAdcance[newAdvance].Length];
                for (int i = 0; i < aboutNew.m_heroAdcance[newAdvance].Length; i++)
                {
                    tempAttr[i] = aboutNew.m_heroAdcance[newAdvance][i];
                }


                hp = oldHero.hp + tempAttr[0];
                att = oldHero.att + tempAttr[1];
                def = oldHero.def + tempAttr[2];
                speed = oldHero.speed + tempAttr[3];
            }
            else {

                hp = oldHero.hp;
                att = oldHero.att;
                def = oldHero.def;
                speed = oldHero.speed;

            }
        }
        // The stone check runs after all the new values are computed but before any write, so a
        // shortfall leaves the database unchanged.
        if (Saver.GetRes("S_War2")< aboutNew.starRes[newStar]) {
            ToastArgs toastArg = new ToastArgs();
            toastArg.text = "升阶石不足";
            MVC.SendEvent("EB_NEWTips", toastArg);
            return;
        }

        Singleton<Game>.Instance.Create.ModifySQL("Hero", new string[] {"advance","hp","attract","def","speed","tableID","star"},
			new string[] {newAdvance+string.Empty,hp+string.Empty,att+string.Empty,def+string.Empty,speed+string.Empty,newTableId+string.Empty,newStar+string.Empty}, "ID"
       , "=", string.Empty + oldHero.ID);
        // Reaching 5 stars bumps achievement ID 5 from SQLAchi[4], and reaching 6 bumps ID 6 from
        // SQLAchi[5]; the list index is one below the ID.
        if (newStar == 5) {
            Singleton<Game>.Instance.Create.ModifySQL("achievement", new string[] { "num" },
           new string[] { Singleton<Game>.Instance.Create.SQLAchi[4].num + 1 + string.Empty }, "ID"
       , "=", "5");
        }
        if (newStar == 6)
        {
            Singleton<Game>.Instance.Create.ModifySQL("achievement", new string[] { "num" },
           new string[] { Singleton<Game>.Instance.Create.SQLAchi[5].num + 1 + string.Empty }, "ID"
       , "=", "6");
        }
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.hero_advance);
        Saver.DeductRes("S_War2", aboutNew.starRes[newStar]);
        Dictionary<int, int> num = new Dictionary<int, int>();

        // The upgraded hero itself is skipped if it was picked. For each other picked hero, its
        // non-zero arms, clothes, shoes and ring ids are counted, so two heroes wearing the same
        // item id give a count of 2, and then its row is deleted.
        foreach (int i in selectHeros.Keys)
        {
            foreach (int rd in selectHeros[i].Keys)
            {
                if (rd == dataId)
                    continue;
                SQLHero data = Singleton<Game>.Instance.Create.SQLhero[rd];

                List<int> str = new List<int>();
                if (data.arms != 0) {
                    if (!num.ContainsKey(data.arms))
                        num.Add(data.arms, 1);
                    else
                        num[data.arms]++;
                }
                if (data.clothes != 0) {
                    if (!num.ContainsKey(data.clothes))
                        num.Add(data.clothes, 1);
                    else
                        num[data.clothes]++;
                }
                if (data.shoes != 0) {
                    if (!num.ContainsKey(data.shoes))
                        num.Add(data.shoes, 1);
                    else
                        num[data.shoes]++;
                }
                if (data.ring != 0) {
                    if (!num.ContainsKey(data.ring))
                        num.Add(data.ring, 1);
                    else
                        num[data.ring]++;
                }
                Singleton<Game>.Instance.Create.DeleteSQL("Hero", data.ID + string.Empty);
            }
            
        }
              
        //数据表equipment增加装备数量
        Dictionary<int, string[]> names = new Dictionary<int, string[]>();
        Dictionary<int, string[]> args = new Dictionary<int, string[]>();
        string[] columns =new string[num.Count];
        string[] opers = new string[num.Count];
        string[] values = new string[num.Count];
        int a = 0;
        foreach (int j  in num.Keys)
        {
            names.Add(j, new string[] {"num"});

            args.Add(j, new string[] {Singleton<Game>.Instance.Create.SQLequipment[j].num + num[j]+string.Empty});
            columns[a] = "ID";
            opers[a] = "=";
            values[a] = j+string.Empty ;
            a++;
        }
        Singleton<Game>.Instance.Create.ModifySQL2("equipment", names, args,
       columns, opers, values, num);
        #region 上阶特效显示
        // k is the entry count stored by Init, so Init must have run with a positive count, and
        // fx_UpStar must have at least k effects. The effect is parented to the line image and
        // removed after two seconds.
        int k = PlayerPrefs.GetInt("HeroUpStar");
        
        fx_level = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(fx_UpStar[k - 1]);
        fx_level.transform.SetParent(line.transform);
        fx_level.transform.localPosition = new Vector2(0, 215f);
        fx_level.transform.localScale = Vector2.one;
        UnityEngine.Object.Destroy(fx_level, 2f);
        #endregion
        ToastArgs toast = new ToastArgs();
        toast.text = "提升成功"; 
        MVC.SendEvent("EB_NEWTips", toast);
        // The refresh event carrying type and dataId is queued 0.5 seconds later, and the AddStart
        // flag is set right after it is queued.
        Loom.QueueOnMainThread(()=> { MVC.SendEvent("EB_HeroUpdMsg", new int [] { type, dataId }); }, 0.5f);
        PlayerPrefs.SetInt("AddStart",1);
    }
}
