/*
 * Fills one VIP level's privilege panel. Init(i) reads that level's row from the static VIP table,
 * writes a numbered list of its perks into one text field, rebuilds the gift items under
 * GiftBagParent and sets the claim button from values stored in PlayerPrefs. Each gift item is a
 * cloned ImageBox prefab whose click handler is chosen by item type; the handler builds a
 * showWindowsArgs description and sends it as the "EB_Buy" event. Claiming sends "EB_GetGiftBag"
 * with the level number. Calling Init again for another level replaces the text, the items and the
 * button listeners.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// VIP特权信息
/// </summary>
public class VipPrivilegeInfo : MonoBehaviour {
    /// <summary>
    /// 等级
    /// </summary>
    [SerializeField]
    private Text txt_Lv;
    /// <summary>
    /// 信息显示
    /// </summary>
    [SerializeField]
    private Text txt_TextInfo;
    /// <summary>
    /// 礼包等级
    /// </summary>
    [SerializeField]
    private Text txt_GiftBagLv;
    /// <summary>
    /// 领取按钮
    /// </summary>
    [SerializeField]
    private Button Btn_Get;
    /// <summary>
    /// 礼包领取按钮上下文本
    /// </summary>
    [SerializeField]
    private Text txt_GetBtn;
    /// <summary>
    /// 礼包显示
    /// </summary>
    [SerializeField]
    private Transform GiftBagParent;
    /// <summary>
    /// 红点
    /// </summary>
    [SerializeField]
    private GameObject redTips;
    /// <summary>
    /// Holds the on/off label for the current feature line; only Init uses it, and each branch sets
    /// it before reading it.
    /// </summary>
    string open;
    /// <summary>
    /// Level i's perks are in table row i + 1, so both row i and row i + 1 must exist. The old gift
    /// children are removed with Destroy, which in Unity takes effect at the end of the frame, so
    /// childCount stays fixed while the removal loop indexes them.
    /// </summary>
    public void Init(int i) {
        float ResTime = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].resTime;
        int ClickCount = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].GoldClickCount;
        float AddGold = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].AddGold;
        int DoubleSpeed = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].DoubleSpeed;
        int TenEven = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].TenEven;
        int SkipBat = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].SkipTheBattle;
        float CollegeTime = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].CollegeTime;
        int Power = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].PowreUpperLimit;
        int CurHeroSpace = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].HeroSpace;
        int LastHeroSpace = Singleton<Game>.Instance.StaticData.VipInfo[i].HeroSpace;
        // Shows the gain over the previous row, not the total: a HeroSpace of 60 in row i + 1 and
        // 50 in row i displays 10.
        int HeroSpace = CurHeroSpace - LastHeroSpace;
        int challengFreeCount = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].AddFreeChallengCount;
        int challengBuyCount = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].AddChallengBuyCount;
        int mapPeopleLimit = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].mapPeopleLimit;
        txt_Lv.text = "VIP" + i + " 特权说明";
        txt_GiftBagLv.text = "VIP" + i + " 特权礼包";
        txt_TextInfo.text = "1.资源生产时间减少" + ResTime + "秒\n";
        txt_TextInfo.text += "2.点金次数增加" + ClickCount + "次\n";
        txt_TextInfo.text += "3.点金倍率增加" + AddGold + "倍\n";
        // Each flag counts as on only when it equals 1. Any other value prints the off label plus
        // a red note naming the level that unlocks it, and that note carries the line break.
        if(DoubleSpeed==1)
        {
            open = "开启";
            txt_TextInfo.text += "4.双倍战斗速度"+open+"\n";
        }
        else
        {
            open = "关闭";
            txt_TextInfo.text += "4.双倍战斗速度" + open;
            txt_TextInfo.text += "<color=#FB2929FF> [Vip2开启]</color>\n"; 
        }
        if(TenEven==1)
        {
            open = "开启";
            txt_TextInfo.text += "5.许愿池十连抽" + open + "\n";
        }
        else
        {
            open = "关闭";
            txt_TextInfo.text += "5.许愿池十连抽" + open;
            txt_TextInfo.text += "<color=#FB2929FF> [Vip3开启]</color>\n"; 
        }
        if(SkipBat==1)
        {
            open = "开启";
            txt_TextInfo.text += "6.跳过战斗" + open + "\n";
        }
        else
        {
            open = "关闭";
            txt_TextInfo.text += "6.跳过战斗" + open;
            txt_TextInfo.text += "<color=#FB2929FF> [Vip4开启]</color>\n";
        }
        // CollegeTime is a fraction, so 0.8 prints as 80%.
        txt_TextInfo.text += "7.学院研究时间缩短至" + CollegeTime*100 + "%\n";
        // A zero power bonus gets the red VIP5 note instead of a plain line; the free challenge
        // count below follows the same pattern with VIP8.
        if (Power == 0)
        {
            txt_TextInfo.text += "8.体力上限增加" + Power;
            txt_TextInfo.text += "<color=#FB2929FF> [Vip5开始增加]</color>\n";   
        }
        else
        {
            txt_TextInfo.text += "8.体力上限增加" + Power + "\n";
        }
        txt_TextInfo.text += "9.英雄背包上限增加" + HeroSpace + "\n";
        if (challengFreeCount == 0)
        {
            txt_TextInfo.text += "10.寻宝挑战免费次数增加" + challengFreeCount;
            txt_TextInfo.text += "<color=#FB2929FF> [Vip8开始增加]</color>\n";
        }
        else 
        {
            txt_TextInfo.text += "10.寻宝挑战免费次数增加" + challengFreeCount + "\n";
        }
        txt_TextInfo.text += "11.寻宝挑战购买次数增加" + challengBuyCount + "\n";
        txt_TextInfo.text += "12.出阵人数上限" + mapPeopleLimit;

        //删除上一次显示礼包物品
        for (int j = 0; j < GiftBagParent.transform.childCount; j++)
            Destroy(GiftBagParent.transform.GetChild(j).gameObject);

        //获取当前vip等级礼包信息
        string pieces = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].giftBag;
        // giftBag lists items separated by '_', each written as type|resId|num. For example,
        // "2|5|100_1|3|10" makes a resource 5 box showing 100 and a hero piece 3 box showing 10.
        // Every item needs three integer fields for the parsing below to succeed.
        string[] allPieces = pieces.Split('_');
        for (int j = 0; j < allPieces.Length; j++)
        {
            //礼包里面每个物品
            string[] giftPieces = allPieces[j].Split('|');
            int type = int.Parse(giftPieces[0]);
            int resId = int.Parse(giftPieces[1]);
            int num = int.Parse(giftPieces[2]);
            GameObject giftBagtPre = Instantiate(Resources.Load("Prefabs/UI/ImageBox", typeof(GameObject))) as GameObject;
            ImageBoxArgs args = new ImageBoxArgs();
            // Type 1 is a hero piece, 2 a resource and 3 equipment. Any other type leaves the
            // image unset and adds no click handler, but the box still shows its count.
            switch (type) {
            case 1:         //碎片
                args.img = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[resId].picture, typeof(Sprite)) as Sprite;
                int camp = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[resId].camp;
                // Only a positive camp adds the camp badge sprite.
                if (camp > 0) {
                    args.campImg = Resources.Load("Atlas/Pub/jiuguan_hero_" + camp,typeof(Sprite)) as Sprite;
                }
                giftBagtPre.GetComponent<Button>().onClick.RemoveAllListeners();
                // resId and giftBagtPre are declared inside the loop body, so each box's handler
                // captures its own item rather than the last one.
                giftBagtPre.GetComponent<Button>().onClick.AddListener(delegate() { OnClick_HeroDebris(resId, giftBagtPre); });
                break;
            case 2:     //资源
                args.img = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[resId].picture, typeof(Sprite)) as Sprite;
                giftBagtPre.GetComponent<Button>().onClick.RemoveAllListeners();
                giftBagtPre.GetComponent<Button>().onClick.AddListener(delegate() { OnClick_resources(resId, giftBagtPre); });
                break;
            case 3:     //装备
                args.img = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].picture, typeof(Sprite)) as Sprite;
                args.imgBox = Resources.Load("Atlas/Warehouse/color" + Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].color, typeof(Sprite)) as Sprite;
                args.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].star + "";
                giftBagtPre.GetComponent<Button>().onClick.RemoveAllListeners();
                giftBagtPre.GetComponent<Button>().onClick.AddListener(delegate () { OnClick_items(resId, giftBagtPre); });
                break;
            }
            args.num = num.ToString();
            giftBagtPre.GetComponent<ImageBox>().Init(args);

            // SetParent with true keeps the world position, so scale and local position are reset
            // right after to place the box inside the parent.
            giftBagtPre.GetComponent<Transform>().SetParent(GiftBagParent, true);
            giftBagtPre.transform.localScale = Vector3.one;
            giftBagtPre.transform.localPosition = Vector3.zero;
        }
        //检验是否可以领取该礼包
        if (PlayerPrefs.GetInt("VipLv", 0) >= i)
        {
            // The gift is claimable when the stored VipLv is at least i. The sprite override is
            // cleared to show the normal button, and the red dot is lit.
            Btn_Get.enabled = true;
            Btn_Get.GetComponent<Image>().overrideSprite = null;
            txt_GetBtn.text = "领取";
            Btn_Get.onClick.RemoveAllListeners();
            // The handler captures the parameter i, so the claim is for the level passed to this
            // Init call.
            Btn_Get.onClick.AddListener(delegate ()
            {
                GetGiftBag(i);
            });
            redTips.SetActive(true);
        }
        else
        {
            // The button stays enabled while locked, so a click can still raise the "EB_Tips"
            // message saying the VIP level is too low.
            Btn_Get.enabled = true;
            Btn_Get.GetComponent<Image>().overrideSprite = Resources.Load("Atlas/Pub/jiuguan_btn_buy_2", typeof(Sprite)) as Sprite;
            txt_GetBtn.text = "<color=#808080FF>领取</color>";
            Btn_Get.onClick.RemoveAllListeners();
            Btn_Get.onClick.AddListener(delegate ()
            {
                TipsArgs args = new TipsArgs();
                args.describe = new string[] { "您当前的VIP等级不足，无法领取!" };
                MVC.SendEvent("EB_Tips", args);
            });
            redTips.SetActive(false);
        }
        //是否已经领取过
        if (PlayerPrefs.GetInt("VipGiftBag" + i, 0) == 3)
        {
            // A stored value of 3 under VipGiftBag plus i marks the bag as claimed. This check
            // runs last, so it overrides either branch above, disabling the button and hiding the
            // red dot.
            Btn_Get.enabled = false;
            Btn_Get.GetComponent<Image>().overrideSprite = Resources.Load("Atlas/Pub/jiuguan_btn_buy_2", typeof(Sprite)) as Sprite;
            txt_GetBtn.text = "<color=#808080FF>已领取</color>";
            redTips.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the detail window for a resource. It clones the clicked box, clears its count and
    /// reloads the resource sprite, then fills in the name, kind and introduce text before sending
    /// "EB_Buy".
    /// </summary>
    public void OnClick_resources(int id,GameObject imgBox) {
        showWindowsArgs Args = new showWindowsArgs();
        ResourcesInfo Info = Singleton<Game>.Instance.StaticData.ResourcesInfo[id];
        Args.id = id;                                                       //从商店调用获得UI的ID，回商店购买需要用到
        GameObject go0 = GameObject.Instantiate<GameObject>(imgBox);        //产生图片
        ImageBoxArgs Args1 = new ImageBoxArgs();
        Args1.num = null;
        Args1.img = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[id].picture, typeof(Sprite)) as Sprite;
        go0.GetComponent<ImageBox>().change(Args1);
        Args.imageBox = go0;
        Args.kind = "资源";                                                 //类型  
        Args.name = Info.name;
        Args.type = "资源\n不可出售";          //描述
        Args.InputPanel = null;
        Args.resTotal = null;
        Args.des=new System.Collections.Generic.List<desContent[]>();
        desContent[] m_des = new desContent[1];
        m_des[0]=new desContent();
        m_des[0].content = Info.introduce;
        m_des[0].m_color = new Color32(50, 50, 50, 255);
        Args.des.Add(m_des);
        MVC.SendEvent("EB_Buy", Args);
    }

    //vip礼包碎片点击事件
    public void OnClick_HeroDebris(int id, GameObject imgBox) {
        // Builds the detail window for a hero piece from HeroesPiecesInfo, with no kind or id set,
        // and sends it as "EB_Buy".
        showWindowsArgs Args = new showWindowsArgs();
        GameObject go0 = GameObject.Instantiate<GameObject>(imgBox);        //产生图片
        ImageBoxArgs Args1 = new ImageBoxArgs();
        Args1.num = null;
        Args1.img = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[id].picture, typeof(Sprite)) as Sprite;
        go0.GetComponent<ImageBox>().change(Args1);
        Args.imageBox = go0;
        Args.name = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[id].name;   //名称
        Args.type = "英雄碎片\n可召唤英雄";       //类型
        int star = 0;
        int callStar = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[id].star;
        // Maps the piece's star to the number of pieces needed: 3 stars needs 20, 4 stars needs
        // 30, and any other star leaves 0. A 4-star piece therefore reads as 30 pieces for a
        // 4-star hero.
        switch (callStar) {
            case 3:
                star = 20;
                break;
            case 4:
                star = 30;
                break;
        }
        Args.InputPanel = null;
        Args.resTotal = null;
        Args.des = new System.Collections.Generic.List<desContent[]>();
        desContent[] m_des = new desContent[1];
        m_des[0] = new desContent();
        m_des[0].content = string.Format("凑齐{0}个碎片可以召唤{1}星英雄", star, callStar);       //描述
        m_des[0].m_color = new Color32(50, 50, 50, 255);
        Args.des.Add(m_des);
        MVC.SendEvent("EB_Buy", Args);
    }

    //vip礼包装备点击事件
    public void OnClick_items(int id,GameObject imgBox) {
        // Builds the equipment detail window. The cloned box keeps the clicked box's sprite, since
        // only the count is cleared.
        showWindowsArgs Args = new showWindowsArgs();
        EquipmentInfo Info = Singleton<Game>.Instance.StaticData.EquipmentInfo[id];
        Args.id = id;
        GameObject go0 = GameObject.Instantiate<GameObject>(imgBox);
        ImageBoxArgs Args1 = new ImageBoxArgs();
        Args1.num = null;
        go0.GetComponent<ImageBox>().change(Args1);
        Args.imageBox = go0;

        Args.InputPanel = null;
        Args.kind = "装备";
        Args.name = Info.name;
        // Types 1, 2 and 3 map to weapon, clothes and shoes; every other value is shown as a ring.
        Args.type = Info.type==1?"武器":Info.type==2?"衣服":Info.type==3?"鞋子":"戒指";
        if (Info.hp != 0) {
            Args.effect = "生命" + Info.hp;
        }
        // When both hp and attack are nonzero, the attack text replaces the hp text, because only
        // one effect string is kept.
        if (Info.attack != 0) {
            Args.effect = "攻击" + Info.attack;
        }
        Args.des = new System.Collections.Generic.List<desContent[]>();
        int suitId = Singleton<Game>.Instance.StaticData.EquipmentInfo[id].suitID;
        if (suitId != 0)
        {
            // Adds four rows. Row 1 is the suit name with (1/4), and rows 2 to 4 give the bonus
            // for that many pieces; row 1 leaves its second entry without content.
            for (int i = 1; i <= 4; i++)
            {//套装效果最多4级
                desContent[] m_des = new desContent[2];
                m_des[0] = new desContent();
                m_des[1] = new desContent();
                if (i == 1)
                {
                    m_des[0].content = string.Format("{0}(1/4)", Singleton<Game>.Instance.StaticData.SuitInfo[suitId].name);   //名称
                    m_des[0].m_color = new Color32(253, 210, 004, 255);
                    m_des[0].isOutLine = true;
                    m_des[0].OutLineColor = new Color32(081, 062, 030, 255);
                }
                else
                {
                    string pieces = "";
                    switch (i)
                    {
                        case 2:
                            pieces = Singleton<Game>.Instance.StaticData.SuitInfo[suitId].pieces2;
                            break;
                        case 3:
                            pieces = Singleton<Game>.Instance.StaticData.SuitInfo[suitId].pieces3;
                            break;
                        default:
                            pieces = Singleton<Game>.Instance.StaticData.SuitInfo[suitId].pieces4;
                            break;
                    }
                    string suitString = string.Empty;
                    System.Collections.Generic.List<long> suitNumList = new System.Collections.Generic.List<long>();
                    // Collects every digit run from the pieces string. The first is read as the hp
                    // percent and the second as the attack percent, so "10|5" becomes
                    // "+10%生命+5%攻击"; the string must hold at least two numbers.
                    foreach (System.Text.RegularExpressions.Match item in System.Text.RegularExpressions.Regex.Matches(pieces, @"[0-9]+"))
                    {
                        suitNumList.Add(Convert.ToInt32(item.Value));
                    }
                    // A zero bonus is left out, so a pieces string holding 0 and 5 shows only the
                    // attack part.
                    if (Convert.ToInt32(suitNumList[0]) > 0)
                    {
                        suitString += "+" + suitNumList[0] + "%生命";
                    }
                    if (Convert.ToInt32(suitNumList[1]) > 0)
                    {
                        suitString += "+" + suitNumList[1] + "%攻击";
                    }
                    m_des[0].content = string.Format("{0}件：", i);   //名称
                    m_des[0].m_color = new Color32(253, 210, 004, 255);
                    m_des[0].isOutLine = true;
                    m_des[0].OutLineColor = new Color32(081, 062, 030, 255);
                    m_des[1].content = suitString;
                    m_des[1].m_color = new Color32(081, 062, 030, 255);
                }
                Args.des.Add(m_des);
            }
        }
        MVC.SendEvent("EB_Buy", Args);
    }

    /// <summary>
    /// Forwards backpack item args unchanged as the same "EB_Buy" event the gift items use.
    /// </summary>
    private void OnClickBackPack_items(BackpackArgs e) {
        MVC.SendEvent("EB_Buy",e);
    }
    /// <summary>
    /// 领取礼包
    /// </summary>
    private void GetGiftBag(int i) {
        // Only raises the event with the level number; the button and PlayerPrefs state set in
        // Init are not changed here.
        MVC.SendEvent("EB_GetGiftBag",i);
        
    }

    
}
