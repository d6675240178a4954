/*
 * Shows one hero's detail panel: the four equipment slots, portrait, name, camp, star rating and
 * combat power. It also runs the slot actions: take off all, auto-equip, put on, take off and
 * replace. ShowEq(int, int, AboutHeroArgs) must run first, because it stores the hero type and
 * SQLhero key that every click handler and HeroUpd read later. Each action edits the hero row and
 * the owned-equipment counts through ModifySQL on the shared Game singleton, then sends
 * EB_HeroUpdMsg with {type, id} and E_HeroUPLvEffect with a {hp, attack, defense, speed} delta.
 * Slot ordinals 1 to 4 stand for arms, clothes, shoes and ring throughout.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;



//更新英雄装备模块
public class HeroDesEq:MonoBehaviour
{
    /// <summary>
    /// Slot widgets; entries 0 to 3 follow arms, clothes, shoes and ring, and ShowEq also touches
    /// entries 4 and 5, so the array needs at least six.
    /// </summary>
    public UIComItem[] heroEq;
    //英雄星级
    public GameObject star;
    //英雄名字
    public Text heroName;
    //英雄图标
    public Image heroIcon;
    //英雄升级提示
    public GameObject lvUpTip;
    //阵营背景图
    public Image bg;
    /// <summary>
    /// Set from about.m_camp in HeroUpd, like the background.
    /// </summary>
    public Image camp;
    /// <summary>
    /// Container whose children ShowUpd rebuilds as one digit image per character of the combat
    /// value.
    /// </summary>
    public GameObject combat;

    /// <summary>
    /// Effect object restarted by PlayLeve when its type is 1 and hidden again in OnEnable.
    /// </summary>
    public GameObject leveUp;
    /// <summary>
    /// Effect object restarted by PlayLeve for any type other than 1 and hidden in OnEnable.
    /// </summary>
    public GameObject leveJie;
    //0表示是我的英雄，1表示是虚拟英雄
    int type;
    /// <summary>
    /// Key into SQLhero, set by ShowEq; HeroUpd and every equip handler look the hero up with it.
    /// </summary>
    int id;
    //英雄的其他信息
    AboutHeroArgs about;

    /// <summary>
    /// Shown for every hero type except 2, hidden for type 2.
    /// </summary>
    public GameObject takeBtn;
    /// <summary>
    /// Toggled together with takeBtn.
    /// </summary>
    public GameObject passonBtn;

    /// <summary>
    /// 0表示进入背包仓位装备，1表示进入英雄详情
    /// </summary>
    int ComeIn = 1;    
    /// <summary>
    /// Reads the entry mode from a UIHeroDes two levels up the hierarchy; if none is there,
    /// GetComponent returns null and this throws. Both effect objects are then hidden, so a
    /// half-played effect from the last visit does not reappear.
    /// </summary>
    void OnEnable()
    {
        ComeIn = transform.parent.parent.GetComponent<UIHeroDes>().ComeIn;
        if (leveJie.activeSelf)
        {
            leveJie.SetActive(false);
        }
        if (leveUp.activeSelf)
        {
            leveUp.SetActive(false);
        }
    }
    //展示装备信息模块
    public void ShowEq(int type, int index, AboutHeroArgs about)
    {
        // Resets the PlayerPrefs counters Suit1 through Suit11 to zero before the loop below
        // counts equipped pieces per suit. Example: two equipped pieces with suitID 3 leave Suit3
        // at 2. Suit ids outside 1 to 11 are not reset.
        for (int a = 1; a <= 11; a++)
        {
            PlayerPrefs.SetInt("Suit" + a, 0);
        }
        //0表示是我的英雄，1表示是虚拟英雄
        this.type = type;
        id = index;
        this.about = about;
        //虚拟英雄
        if (type == 2)
        {
            // Type 2 hides every slot and both buttons, and the data block below is skipped, so no
            // slot is filled.
            foreach (var item in heroEq)
            {
                item.gameObject.SetActive(false);
            }
            this.takeBtn.SetActive(false);
            this.passonBtn.SetActive(false);
        }
        //我的英雄
        else
        {
            takeBtn.SetActive(true);
            passonBtn.SetActive(true);
            // One args object with only the lock icon, shared by slot widgets 4 and 5, set before
            // all widgets are activated.
            UIComItemArgs args = new UIComItemArgs();
            args.icon = Resources.Load("Atlas/HeroDetail/yxxq_item_lock", typeof(Sprite)) as Sprite;
            heroEq[4].Init(args);
            heroEq[5].Init(args);
            foreach (var item in heroEq)
            {
                item.gameObject.SetActive(true);
            }
        }
        //我的英雄data
        if (type != 2)
        {
            // Equipped ids in slot order arms, clothes, shoes, ring; 0 means the slot is empty.
            int[] tag = new int[4];
            tag[0] = Singleton<Game>.Instance.Create.SQLhero[index].arms;
            tag[1] = Singleton<Game>.Instance.Create.SQLhero[index].clothes;
            tag[2] = Singleton<Game>.Instance.Create.SQLhero[index].shoes;
            tag[3] = Singleton<Game>.Instance.Create.SQLhero[index].ring;


            for (int a = 0; a < tag.Length; a++)
            {
                // Fresh args per slot so the add and red flags of one slot never carry over to the
                // next.
                UIComItemArgs args = new UIComItemArgs();
                //未装备
                if (tag[a] == 0)
                {
                    //设置是否可以添加装备模块
                    foreach (int i in Singleton<Game>.Instance.Create.SQLequipment.Keys)
                    {
                        // An empty slot gets the add marker when any owned item whose static type
                        // equals the slot ordinal (a + 1) still has num above 0; the first match
                        // is enough.
                        if ((a+1)== Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[i].ID].type && Singleton<Game>.Instance.Create.SQLequipment[i].num > 0)
                        {
                            args.add = true;
                            break;
                        }
                    }
                    // Placeholder icon chosen by slot ordinal, e.g. slot index 2 loads
                    // yxxq_item_3.
                    args.icon = Resources.Load("Atlas/HeroDetail/yxxq_item_" + (a+1), typeof(Sprite)) as Sprite;
                }

                else
                {
                    // A filled slot's stored id is used directly as the EquipmentInfo key.
                    EquipmentInfo info = Singleton<Game>.Instance.StaticData.EquipmentInfo[tag[a]];
                    if(info.suitID != 0)
                    {
                        // Adds one to this suit's counter, which the loop at the top zeroed for
                        // ids 1 to 11.
                        PlayerPrefs.SetInt("Suit" + info.suitID, PlayerPrefs.GetInt("Suit" + info.suitID) + 1);
                    }
                    
                    //设置装备是否可更换的情况
                    foreach (int i in Singleton<Game>.Instance.Create.SQLequipment.Keys)
                    {
                        //待更换的装备信息
                        EquipmentInfo chaoEqinfo = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[i].ID];

                        // The red marker needs a stocked item of the same type that beats the
                        // equipped one in hp alone or in attack alone. Example: equipped hp 50 and
                        // attack 10 against a candidate with hp 40 and attack 12 is enough, since
                        // attack is higher.
                        if (info.type == chaoEqinfo.type && Singleton<Game>.Instance.Create.SQLequipment[i].num > 0)
                        {
                            if (chaoEqinfo.hp > info.hp || chaoEqinfo.attack > info.attack)
                            {
                                args.red = true;
                                break;
                            }
                        }
                    }
                    // Icon path is the atlas folder plus the item's picture name; a missing sprite
                    // leaves the icon null.
                    args.icon = Resources.Load("Atlas/" + info.picture, typeof(Sprite)) as Sprite;
                    
                    args.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[tag[a]].star;

                    args.color = Singleton<Game>.Instance.StaticData.EquipmentInfo[tag[a]].color;

                }
                // Slots 0 to 3 are re-initialised here; slots 4 and 5 keep the lock icon set
                // earlier.
                heroEq[a].Init(args);
            }
          
        }

    }
    //更新英雄的英雄头像信息，名字，阵营
    public void HeroUpd(int type, AboutHeroArgs about)
    {
        // Background and camp sprites are picked by appending about.m_camp to fixed resource
        // paths; a missing asset yields null through the as-cast.
        bg.sprite = Resources.Load("Atlas/HeroDetail/yxxq_bg_" + about.m_camp, typeof(Sprite)) as Sprite;
        camp.sprite = Resources.Load("Atlas/Icon/camp/jiuguan_hero_" + about.m_camp, typeof(Sprite)) as Sprite;
        heroIcon.GetComponent<Image>().sprite = Resources.Load("Atals_new/Icon/HeroPic/" + about.imagePic, typeof(Sprite)) as Sprite;
        // Resizes the portrait to the loaded sprite's own pixel size.
        heroIcon.GetComponent<Image>().SetNativeSize();
        heroName.text = about.m_heroName +string.Empty;
       
        // Type 2 takes its star count from the passed args; other types read SQLhero at the stored
        // id, so ShowEq must already have been called for this hero.
        if (type == 2)
        {
            //虚拟英雄星级
            star.GetComponent<Star>().Stars = about.m_star;
        }
        else
        {
            star.GetComponent<Star>().Stars = Singleton<Game>.Instance.Create.SQLhero[id].star;
        }
    }

    /// <summary>
    /// 更新显示战斗力
    /// </summary>
    /// <param name="combatNum"></param>
    public void ShowUpd(int combatNum)
    {
        // Destroy is deferred to the end of the frame, so childCount stays constant while this
        // loop runs and the old digits disappear after the new ones are added.
        for (int i = 0; i < combat.transform.childCount; i++)
        {
            Destroy(combat.transform.GetChild(i).gameObject);
        }
       // Each character of the decimal text becomes one Image named by that digit. Example: 1520
       // loads num_zhanli_1, num_zhanli_5, num_zhanli_2 and num_zhanli_0 in that order. A negative
       // value makes int.Parse("-") throw FormatException.
       string str = combatNum.ToString();
        for (int i = 0; i < str.Length; i++)
        {

            GameObject numItem = new GameObject();

            numItem.AddComponent<Image>();
            Image image = numItem.GetComponent<Image>();
            image.overrideSprite = Resources.Load("Atlas/Common/num/num_zhanli_" + int.Parse(str.Substring(i,1)), typeof(Sprite)) as Sprite;
            image.SetNativeSize();
            // Parenting happens before the scale is set, so the scale assignment applies in the
            // combat container's local space.
            numItem.transform.SetParent(combat.transform);
            numItem.transform.localScale = Vector2.one;
        }
    }
    //展示英雄升级特效
    public void ShowLvEffect(int[] lvUp)
    {
        // StartCoroutine ties the effect to this component, so disabling or destroying this object
        // stops it midway.
        StartCoroutine(UpdEffect(lvUp));
    }

    /// <summary>
    /// Waits for the end of the frame, spawns a copy of lvUpTip centred on the portrait and builds
    /// one text line per nonzero delta in the order hp, attack, defense, speed. The array needs at
    /// least four entries. Example: {-30, 12, 0, 0} gives "生命-30" and "攻击+12". The copy is
    /// destroyed two seconds later.
    /// </summary>
    IEnumerator UpdEffect(int[] lvUp)
    {
        yield return new WaitForEndOfFrame();
        GameObject ss = GameObject.Instantiate(lvUpTip);
        ss.transform.SetParent(this.heroIcon.gameObject.transform);
        ss.transform.localPosition = Vector3.zero;
        ss.transform.localScale = Vector3.one;

        List<string> lvdesc = new List<string>();

        if (lvUp[0] != 0)
        {
            if (lvUp[0] > 0)
            {
                // The left operand is a string, so '+' is appended as a character, not added as a
                // number; negative values get their minus sign from the number itself.
                lvdesc.Add("生命" + '+' + lvUp[0]);
            }
            else
            {
                lvdesc.Add("生命" + lvUp[0]);
            }
        }
        if (lvUp[1] != 0)
        {
            if (lvUp[1] > 0)
            {
                lvdesc.Add("攻击" + '+'+ lvUp[1]);
            }
            else
            {
                lvdesc.Add("攻击" + lvUp[1]);
            }
        }
        if (lvUp[2] != 0)
        {
            if (lvUp[2] > 0)
            {
                lvdesc.Add("防御" + '+' + lvUp[2]);
            }
            else
            {
                lvdesc.Add("防御" + lvUp[2]);
            }
        }
        if (lvUp[3] != 0)
        {
            if (lvUp[3] > 0)
            {
                lvdesc.Add("速度" + '+' + lvUp[3]);
            }
            else
            {
                lvdesc.Add("速度" + lvUp[3]);
            }
        }
        ss.GetComponent<playEndDelete>().Init(lvdesc.ToArray(), null, null, false, 1.2f, null);
        // The spawned tip is destroyed on this fixed delay, whatever playEndDelete does with it.
        yield return new WaitForSeconds(2f);
        Destroy(ss);
        
    }

    //升级特效
    public void PlayLeveAnmi(int type)
    {
        // The effect choice is made inside PlayLeve from the type value passed here.
        StartCoroutine(PlayLeve(type));
    }
    //点击下一个英雄的信息
    public void OnClickNext()
    {
        // Sent with no payload; the listener decides which hero comes next.
        MVC.SendEvent("EB_ShowHeroNext", null);
    }

    //点击返回回到英雄信息
    public void OnClickBack()
    {
        MVC.SendEvent("EB_ShowHerroBack", null);
    }
    /// <summary>
    /// 一键脱下
    /// </summary>
    public void OnClickTake()
    {
        // Nothing happens when all four slots are 0, not even the click sound.
        SQLHero chao = Singleton<Game>.Instance.Create.SQLhero[id];
        if (chao.arms > 0 || chao.clothes > 0 || chao.shoes > 0 || chao.ring > 0)
        {
            //播放按钮声音
            Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
            // Parallel arrays: Hero column names and the matching equipped ids as text, where "0"
            // marks an empty slot.
            string[] isStrArray = new string[] { "arms", "clothes", "shoes", "ring" };
            string[] intArray = new string[] { chao.arms + string.Empty, chao.clothes + string.Empty, chao.shoes + string.Empty, chao.ring + string.Empty};
            // Only the stat each slot counts is summed: attack from arms and ring, hp from clothes
            // and shoes. Example: arms attack 40 and clothes hp 100 later send {-100, -40, 0, 0}.
            int hpNum = 0;
            int atnNum = 0;
            if (chao.arms > 0)
            {
                EquipmentInfo info = Singleton<Game>.Instance.StaticData.EquipmentInfo[chao.arms];
                atnNum += info.attack;
            }
            if (chao.clothes > 0)
            {
                EquipmentInfo hp = Singleton<Game>.Instance.StaticData.EquipmentInfo[chao.clothes];
                
                hpNum += hp.hp;

            }
            if (chao.shoes > 0)
            {
                EquipmentInfo info = Singleton<Game>.Instance.StaticData.EquipmentInfo[chao.shoes];
                
                hpNum += info.hp;

            }
            if (chao.ring > 0)
            {
                EquipmentInfo info = Singleton<Game>.Instance.StaticData.EquipmentInfo[chao.ring];
                atnNum += info.attack;
            }

            for (int a = 0; a < isStrArray.Length; a++)
            {
                if (!intArray[a].Equals("0"))
                {
                    // Every removed piece goes back to stock: its current num is read, then num +
                    // 1 is written to the equipment row with that ID.
                    int num = Singleton<Game>.Instance.Create.SQLequipment[int.Parse(intArray[a])].num;

                    Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { (num + 1) + string.Empty }, "ID", "=", string.Empty + intArray[a]);
                }
                
            }

            // Clears all four slot columns of this hero in one update.
            Singleton<Game>.Instance.Create.ModifySQL("Hero", isStrArray, new string[] { 0 + string.Empty, 0+string.Empty, 0+string.Empty, 0+string.Empty }, "ID", "=", string.Empty + chao.ID);
            MVC.SendEvent("EB_HeroUpdMsg", new int[] { type, id });
            int[] ss = new int[4];


            // Negated sums, so the stat popup shows what the hero lost.
            ss = new int[]{-hpNum,-atnNum,0,0};

            MVC.SendEvent("E_HeroUPLvEffect",ss);
        }

    }
    /// <summary>
    /// 一键穿戴
    /// </summary>
    public void OnClickWear()
    {
        //播放按钮声音
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // Auto-equip: for each slot it picks the highest hp + attack sum. The search starts from
        // the piece already worn and takes a stocked item (num above 0) only when its sum is
        // strictly greater, so ties keep the worn piece or the earlier candidate.
        SQLHero chao = Singleton<Game>.Instance.Create.SQLhero[id];

        string[] isStrArray = new string[] { "arms", "clothes", "shoes", "ring" };
        int[] intArray = new int[] {chao.arms,chao.clothes,chao.shoes,chao.ring };

        //对装备进行排序
        Singleton<Game>.Instance.Create.Sorting_Equipment();

        //武器价值最大的装备
        SQLBackPack_equipmentArgs arms = null;
        //衣服价值最大的装备
        SQLBackPack_equipmentArgs clothes = null;
        //鞋子价值最大的装备
        SQLBackPack_equipmentArgs shoes = null;
        //戒指价值最大的装备
        SQLBackPack_equipmentArgs ring = null;

        //获得英雄身上装备的键值
        if (intArray[0] > 0)
        {
            // The worn item must have an entry in SQLequipment even when its stock is 0, because
            // the worn piece is the starting candidate for the comparison.
            arms = Singleton<Game>.Instance.Create.SQLequipment[intArray[0]];
        }
        if (intArray[1] > 0)
        {
            clothes = Singleton<Game>.Instance.Create.SQLequipment[intArray[1]];
        }
        if (intArray[2] > 0)
        {
            shoes = Singleton<Game>.Instance.Create.SQLequipment[intArray[2]];
        }
        if (intArray[3] > 0)
        {
            ring = Singleton<Game>.Instance.Create.SQLequipment[intArray[3]];
        }

        // Item types 1 to 4 map to arms, clothes, shoes and ring, matching the four candidate
        // variables.
        foreach(int a in Singleton<Game>.Instance.Create.SQLequipment.Keys)
        {
            SQLBackPack_equipmentArgs args = Singleton<Game>.Instance.Create.SQLequipment[a];
            EquipmentInfo info = Singleton<Game>.Instance.StaticData.EquipmentInfo[a];
            if(info.type== 1 && args.num >0)
            {
                if (arms != null)
                {
                    EquipmentInfo chao2 = Singleton<Game>.Instance.StaticData.EquipmentInfo[arms.ID];
                    // Compares the combined hp + attack of both items, not each stat on its own as
                    // ShowEq's red marker does.
                    if (chao2.hp+chao2.attack < info.hp+info.attack)
                    {
                        arms = args;
                    }
                }
                else
                {
                    arms = args;
                }
            }
            if (info.type == 2 && args.num > 0)
            {
                if (clothes != null)
                {
                    EquipmentInfo chao2 = Singleton<Game>.Instance.StaticData.EquipmentInfo[clothes.ID];
                    if (chao2.hp + chao2.attack < info.hp + info.attack)
                    {
                        clothes = args;
                    }
                }
                else
                {
                    clothes = args;
                }
            }
            if (info.type == 3 && args.num > 0)
            {
                if (shoes != null)
                {
                    EquipmentInfo chao2 = Singleton<Game>.Instance.StaticData.EquipmentInfo[shoes.ID];
                    if (chao2.hp + chao2.attack < info.hp + info.attack)
                    {
                        shoes = args;
                    }
                }
                else
                {
                    shoes = args;
                }
            }
            if (info.type == 4 && args.num > 0)
            {
                if (ring != null)
                {
                    EquipmentInfo chao2 = Singleton<Game>.Instance.StaticData.EquipmentInfo[ring.ID];
                    if (chao2.hp + chao2.attack < info.hp + info.attack)
                    {
                        ring = args;
                    }
                }
                else
                {
                    ring = args;
                }
            }
        }
        //可以穿戴的装备都相同则不穿戴
        if(arms != null && intArray[0] == arms.ID && clothes != null && intArray[1] == clothes.ID
            && shoes != null && intArray[2] == shoes.ID && ring != null && intArray[3] == ring.ID)
        {
            return;
        }
        //服饰的hp
        int hpNum = 0;
        //武器的attack
        int atnNum = 0;
        // For each slot: a replaced piece returns to stock and only a positive stat gain is
        // counted; a previously empty slot counts the full stat; a changed pick is taken out of
        // stock. Example: worn attack 30 swapped for attack 45 adds 15, and a pick with lower
        // attack but higher hp + attack adds 0.
        if (arms!= null )
        {
            EquipmentInfo ss = Singleton<Game>.Instance.StaticData.EquipmentInfo[arms.ID];

            if (intArray[0] != arms.ID && intArray[0] != 0)
            {
                int num = Singleton<Game>.Instance.Create.SQLequipment[intArray[0]].num;
              
              Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { (num + 1) + string.Empty }, "ID", "=", string.Empty + intArray[0]);
        
                EquipmentInfo ss2 = Singleton<Game>.Instance.StaticData.EquipmentInfo[intArray[0]];

                if (ss.attack > ss2.attack)
                {
                    atnNum += ss.attack - ss2.attack;
                }

            }
            else if (intArray[0] == 0)
            {
                atnNum += ss.attack;
            }
            if (intArray[0] != arms.ID)
            {
                int num = Singleton<Game>.Instance.Create.SQLequipment[arms.ID].num;
              
                Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { (num - 1) + string.Empty }, "ID", "=", string.Empty + arms.ID);
            }
            // Keeps intArray holding the final ids so the single Hero write at the end stores
            // them.
            intArray[0] = arms.ID;
        }
        
        if (clothes!= null )
        {
            EquipmentInfo ss = Singleton<Game>.Instance.StaticData.EquipmentInfo[clothes.ID];

            if (intArray[1] != clothes.ID  && intArray[1] != 0)
            {
                int num = Singleton<Game>.Instance.Create.SQLequipment[intArray[1]].num;
                
               Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { (num + 1) + string.Empty }, "ID", "=", string.Empty + intArray[1]);
                EquipmentInfo ss2 = Singleton<Game>.Instance.StaticData.EquipmentInfo[intArray[1]];
                if (ss.hp > ss2.hp)
                {

                    hpNum += ss.hp - ss2.hp;
                }

            }
            else if (intArray[1] == 0 )
            {
                hpNum += ss.hp;
            }
            if (intArray[1] != clothes.ID)
            {
                int num = Singleton<Game>.Instance.Create.SQLequipment[clothes.ID].num;
               
              Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { (num - 1) + string.Empty }, "ID", "=", string.Empty + clothes.ID);
            }
            intArray[1] = clothes.ID;
        }
        
        if (shoes != null )
        {
            EquipmentInfo ss = Singleton<Game>.Instance.StaticData.EquipmentInfo[shoes.ID];

            if (intArray[2] != shoes.ID  && intArray[2] != 0)
            {
                int num = Singleton<Game>.Instance.Create.SQLequipment[intArray[2]].num;
                
               Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { (num + 1) + string.Empty }, "ID", "=", string.Empty + intArray[2]);
                EquipmentInfo ss2 = Singleton<Game>.Instance.StaticData.EquipmentInfo[intArray[2]];
                if (ss.hp > ss2.hp)
                {
                    hpNum += ss.hp - ss2.hp;
                }

            }
            else if (intArray[2] == 0 )
            {
                hpNum += ss.hp;
                
            }
            if (intArray[2] != shoes.ID)
            {
                int num = Singleton<Game>.Instance.Create.SQLequipment[shoes.ID].num;
                
              Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { (num - 1) + string.Empty }, "ID", "=", string.Empty + shoes.ID);
            }
            intArray[2] = shoes.ID;
        }
       
        if (ring != null)
        {
            
            EquipmentInfo ss = Singleton<Game>.Instance.StaticData.EquipmentInfo[ring.ID];

            if (intArray[3] != ring.ID && intArray[3] != 0)
            {
                int num = Singleton<Game>.Instance.Create.SQLequipment[intArray[3]].num;
               
              Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { (num + 1) + string.Empty }, "ID", "=", string.Empty + intArray[3]);
                EquipmentInfo ss2 = Singleton<Game>.Instance.StaticData.EquipmentInfo[intArray[3]];
                if (ss.attack > ss2.attack)
                {
                    atnNum += ss.attack - ss2.attack;
                }

            }
            else if (intArray[3] == 0)
            {
                atnNum += ss.attack;
            }
            if (intArray[3] != ring.ID)
            {
                int num = Singleton<Game>.Instance.Create.SQLequipment[ring.ID].num;
                
              Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { (num - 1) + string.Empty }, "ID", "=", string.Empty + ring.ID);
            }
            intArray[3] = ring.ID;
        }

        // Writes all four columns, including slots whose id did not change.
        Singleton<Game>.Instance.Create.ModifySQL("Hero", isStrArray ,new string[] {string.Empty+ intArray[0], string.Empty + intArray[1], string.Empty + intArray[2], string.Empty+ intArray[3]},"ID", "=", string.Empty + chao.ID);
        //更新攻击和生命
        int[] ertb = new int[] { hpNum, atnNum, 0, 0 };
        // Refresh goes out before the stat effect, with the hero type and key stored by ShowEq.
        MVC.SendEvent("EB_HeroUpdMsg", new int[] { type, id });
        MVC.SendEvent("E_HeroUPLvEffect", ertb);
    }

    //点击装备更换界面
    public void OnClickEq(int num)
    {
        // In the beginner guide the guide is advanced before the range check, so even a rejected
        // ordinal moves it on.
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent("E_NextGuide", null);
        }
        // Only ordinals 0 and above 4 are rejected here.
        if (num == 0 || num > 4)
        {
            return;
        }
        EquipmentInfo info = null;
        int index = 0;
        // index gets the worn id for the slot (0 if empty), and info is filled only when something
        // is worn.
        switch (num)
        {
            case 1:
                index = Singleton<Game>.Instance.Create.SQLhero[id].arms;
                if (index != 0)
                {
                    info = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].arms];
                }
                break;
            case 2:
                index = Singleton<Game>.Instance.Create.SQLhero[id].clothes;
                if (index != 0)
                {
                    info = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].clothes];
                }
                break;
            case 3:
                index = Singleton<Game>.Instance.Create.SQLhero[id].shoes;
                if (index != 0)
                {
                    info = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].shoes];
                }
                break;
            case 4:
                index = Singleton<Game>.Instance.Create.SQLhero[id].ring;
                if (index!= 0)
                {
                    info = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLhero[id].ring];
                }
                break;
        }

        // A filled slot opens the item detail dialog, and only when the stored hero type is 1.
        if (info != null)
        {
            //如果是虚拟英雄的话不进入此模块
            if (type == 1)
            {
                GameObject go = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
                GameObject ss = PrefabsKey.Load(PrefabsKey.UIWearEq);
                UIWearEq chaoss = ss.GetComponent<UIWearEq>();
                UIComItemArgs args = new UIComItemArgs();
                args.icon = Resources.Load("Atlas/" + info.picture, typeof(Sprite)) as Sprite;
                args.star = info.star;
                args.color = info.color;
                chaoss.item.Init(args);
                // Ordinals 1 to 3 get their own label; any other type value shows the ring label.
                chaoss.type.text = info.type == 1 ? "武器" : (info.type == 2 ? "衣服" : (info.type == 3 ? "鞋子" : "戒指"));
                chaoss.desc.text = string.Empty;
                if (info.hp != 0)
                {
                    chaoss.desc.text = "生命"+string.Format("  +{0}",info.hp);
                }
                if (info.attack != 0)
                {
                    chaoss.desc.text = "攻击"+string.Format("  +{0}",info.attack);
                }

                chaoss.name.text = info.name;
                //设置dialog的强行关闭
                chaoss.close = new Delegate.FuncClose(go.GetComponent<UIAlertDialog>().Close);
                // TakeOffEq and ReplaceEq both take a slot ordinal and an equipment id, matching
                // num and index passed here.
                chaoss.Init(new string[] { "脱下", "替换", "" }, new Delegate.Function[] { TakeOffEq, ReplaceEq }, num, index);
                //屏蔽按钮点击
                if (PlayerPrefs.GetString("BeginnerGuide") == "true")
                {
                    // During the beginner guide the dialog's button is disabled so the guide
                    // controls how the dialog closes.
                    go.GetComponent<UIAlertDialog>().Btn.enabled = false;
                }
                // ComeIn, read in OnEnable, is passed to the dialog along with its size and title.
                go.GetComponent<UIAlertDialog>().ShowWindow(590, 420, "装备信息", ss,this.ComeIn);
                // Activated only if the loaded objects come back inactive.
                if (!go.activeSelf)
                {
                    go.SetActive(true);
                }

                if (!ss.activeSelf)
                {
                    ss.SetActive(true);
                }
            }
        }
        else
        {
            // An empty slot opens the backpack list for this ordinal; the ShowEq overload taking
            // two ints is the one chosen for the callback.
            Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
            GameObject go = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
            GameObject ss = PrefabsKey.Load(PrefabsKey.UIBackPageEq);
            UIBackPageEq chaoss = ss.GetComponent<UIBackPageEq>();
            chaoss.Close = new Delegate.FuncClose(go.GetComponent<UIAlertDialog>().Close);
            chaoss.Init(num, index, ShowEq);
            if (PlayerPrefs.GetString("BeginnerGuide") == "true")
            {
                go.GetComponent<UIAlertDialog>().Btn.enabled = false;
            }
            go.GetComponent<UIAlertDialog>().ShowWindow(590, 430, "背包装备", ss,this.ComeIn);
            // Clears the list's items whenever the dialog closes, by any path.
            go.GetComponent<UIAlertDialog>().CloseCallBack = new Delegate.FuncClose(chaoss.ClearItem);
            if (!go.activeSelf)
            {
                go.SetActive(true);
            }

            if (!ss.activeSelf)
            {
                ss.SetActive(true);
            }

        }
    }
    //展示装备信息
    public void ShowEq(int type, int eqId)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        EquipmentInfo info = Singleton<Game>.Instance.StaticData.EquipmentInfo[eqId];
        GameObject go = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject ss = PrefabsKey.Load(PrefabsKey.UIWearEq);
        UIWearEq chaoss = ss.GetComponent<UIWearEq>();
        UIComItemArgs args = new UIComItemArgs();
        args.icon = Resources.Load("Atlas/" + info.picture, typeof(Sprite)) as Sprite;
        args.star = info.star;
        args.color = info.color;
        chaoss.item.Init(args);
        chaoss.type.text = info.type == 1 ? "武器" : (info.type == 2 ? "衣服" : (info.type == 3 ? "鞋子" : "戒指"));
        chaoss.desc.text = string.Empty;
        if (info.hp != 0)
        {
            chaoss.desc.text = "生命" + string.Format("  +{0}", info.hp);
        }
        if (info.attack != 0)
        {
            chaoss.desc.text = "攻击" + string.Format("  +{0}", info.attack);
        }

        chaoss.name.text = info.name;
        //设置dialog的强行关闭
        chaoss.close = new Delegate.FuncClose(go.GetComponent<UIAlertDialog>().Close);
        chaoss.Init(new string[] { "", "", "穿上" }, new Delegate.Function[] { null, null, PutOnEq }, type, eqId);
        go.GetComponent<UIAlertDialog>().ShowWindow(590, 420, "装备信息", ss,this.ComeIn);
        if (!go.activeSelf)
        {
            go.SetActive(true);
        }
        if (!ss.activeSelf)
        {
            ss.SetActive(true);
        }
    }

    /// <summary>
    /// Slot ordinal 1 is arms, 2 clothes, 3 shoes, and anything else is ring. The popup delta is
    /// the new piece's full stat, not the gain over the replaced one. Example: replacing a ring
    /// with attack 20 by one with attack 35 sends {0, 35, 0, 0}.
    /// </summary>
    public void PutOnEq(int type, int eqId)
    {

        EquipmentInfo info = Singleton<Game>.Instance.StaticData.EquipmentInfo[eqId];
        int[] tag = new int[4];
        int num = 0;
        string whichEq;
        int index = 0;
        switch (type)
        {
            case 1:
                whichEq = "arms";
                index = Singleton<Game>.Instance.Create.SQLhero[id].arms;
                num = info.attack;
                tag = new int[] { 0,num,0,0 };
                break;
            case 2:
                whichEq = "clothes";
                index = Singleton<Game>.Instance.Create.SQLhero[id].clothes;
                num = info.hp;
                tag = new int[] { num, 0, 0, 0 };
                break;
            case 3:
                whichEq = "shoes";
                index = Singleton<Game>.Instance.Create.SQLhero[id].shoes;
                num = info.hp;
                tag = new int[] { num, 0, 0, 0 };
                break;
            default:
                whichEq = "ring";
                index = Singleton<Game>.Instance.Create.SQLhero[id].ring;
                num = info.attack;
                tag = new int[] { 0,num,0,0 };
                break;
        }

        // The value stored in the hero's slot column is the EquipmentInfo id reached through the
        // owned item's ID.
        Singleton<Game>.Instance.Create.ModifySQL("Hero", new string[] { whichEq }, new string[] { string.Empty + Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[eqId].ID].id }, "ID", "=", string.Empty + Singleton<Game>.Instance.Create.SQLhero[id].ID);
        //修改装备
        int snum = Singleton<Game>.Instance.Create.SQLequipment[eqId].num;

      // The new piece leaves stock first; the piece it displaced, if any, returns to stock below.
      Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { (snum -1) + string.Empty }, "ID", "=", string.Empty + Singleton<Game>.Instance.Create.SQLequipment[eqId].ID);

        if (index != 0)
        {
            snum = Singleton<Game>.Instance.Create.SQLequipment[index].num;

          Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] {"num"}, new string[] {(snum+1)+string.Empty }, "ID", "=", string.Empty + index);

        }
        // Uses the stored hero type field, not the slot ordinal parameter.
        MVC.SendEvent("EB_HeroUpdMsg", new int[] { this.type, id });
        MVC.SendEvent("E_HeroUPLvEffect", tag);
    }


    /// <summary>
    /// Type is the slot ordinal with the same mapping as PutOnEq, and eqId is the worn id, 0 for an
    /// empty slot. A nonzero id clears the column, returns the piece to stock and sends the negated
    /// stat; the refresh event is sent in every case.
    /// </summary>
    public void TakeOffEq(int type, int eqId)
    {
        EquipmentInfo info = Singleton<Game>.Instance.StaticData.EquipmentInfo[eqId];
        //传入的eqid是0的话代表未穿戴装备
        if (eqId != 0)
        {
            string whichEq;
            int num = 0;
            int[] tag = new int[4];
            switch (type)
            {
                case 1:
                    whichEq = "arms";
                    num = info.attack;
                    tag = new int[] { 0, -num,0, 0 };
                    break;
                case 2:
                    whichEq = "clothes";
                    num = info.hp;
                    tag = new int[] { -num,0, 0, 0 };
                    break;
                case 3:
                    whichEq = "shoes";
                    num = info.hp;
                    tag = new int[] { -num,0, 0, 0 };
                    break;
                default:
                    whichEq = "ring";
                    num = info.attack;
                    tag = new int[] { 0, -num,0, 0 };
                    break;
            }
            Singleton<Game>.Instance.Create.ModifySQL("Hero", new string[] { whichEq }, new string[] { string.Empty + 0 }, "ID", "=", string.Empty + Singleton<Game>.Instance.Create.SQLhero[id].ID);

            //修改装备
            int snum = Singleton<Game>.Instance.Create.SQLequipment[eqId].num;

          Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { (snum + 1) + string.Empty }, "ID", "=", string.Empty + eqId);
        
            MVC.SendEvent("E_HeroUPLvEffect", tag);
        }

        MVC.SendEvent("EB_HeroUpdMsg", new int[] { this.type, id });
    }

    /// <summary>
    /// 替换装备的操作
    /// </summary>
    /// <param name="type"></param>
    /// <param name="eqId"></param>
    public void ReplaceEq(int type, int eqId)
    {

        // Replace path: the backpack list opens for this slot and worn id, its selection goes to
        // ShowEq, and ShowEq's put-on button calls PutOnEq.
        GameObject go = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject ss = PrefabsKey.Load(PrefabsKey.UIBackPageEq);
        UIBackPageEq chaoss = ss.GetComponent<UIBackPageEq>();
        chaoss.Close = new Delegate.FuncClose(go.GetComponent<UIAlertDialog>().Close);
        chaoss.Init(type, eqId, ShowEq);
        go.GetComponent<UIAlertDialog>().ShowWindow(590, 430, "背包装备", ss,this.ComeIn);
        // As in OnClickEq, closing the dialog clears the list's items.
        go.GetComponent<UIAlertDialog>().CloseCallBack = new Delegate.FuncClose(chaoss.ClearItem);
        if (!go.activeSelf)
        {
            go.SetActive(true);
        }
        if (!ss.activeSelf)
        {
            ss.SetActive(true);
        }
    }

    /// <summary>
    /// Type 1 restarts leveUp and any other value restarts leveJie. Turning the object off before
    /// on re-runs OnDisable and OnEnable on its components, even if it was already showing.
    /// </summary>
    IEnumerator PlayLeve(int type)
    {
        if (type == 1)
        {
            if (leveUp.activeSelf)
            {
                leveUp.SetActive(false);
            }
            leveUp.SetActive(true);
        }
        else
        {
            if (leveJie.activeSelf)
            {
                leveJie.SetActive(false);
            }
            leveJie.SetActive(true);
        }
        yield return new WaitForSeconds(0.2f);

    }
}
