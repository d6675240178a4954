/*
 * Fills one backpack grid cell from the cellDataArgs in DataObject, choosing on typeStr among
 * equipment, resources, hero fragments and clutter. Each branch looks up static data, loads
 * sprites from Resources and passes them to the cell's ImageBox, then rebinds the Button. The
 * three click handlers clone the cell's icon without its count, build a showWindowsArgs describing
 * the item, and send it as EB_Buy to open the detail window. The handlers read the cellArgs field,
 * so configureCellData must have run first. backIsMap hides the sell, summon and compose actions.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
/// <summary>
/// 背包资源
/// </summary>
public class UIBackResCellData : ScrollCell {

    cellDataArgs cellArgs;

    public override void configureCellData()
    {
        // The click delegates below read this field when the click happens, so a cell that is
        // configured again acts on its newest data.
        cellArgs = (cellDataArgs)DataObject; //得到传来的参数

        // Equipment is looked up by backId, while resources and fragments use id.
        if (cellArgs.typeStr == "装备")
        {
            //赋值资源
            ImageBoxArgs arg = new ImageBoxArgs();
            arg.img = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.EquipmentInfo[cellArgs.backId].picture,typeof(Sprite))  as Sprite;
            arg.num = cellArgs.backNum.ToString();
            arg.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[cellArgs.backId].star.ToString();
            arg.imgBox = Resources.Load("Atlas/Warehouse/" + string.Format("color{0}", Singleton<Game>.Instance.StaticData.EquipmentInfo[cellArgs.backId].color), typeof(Sprite)) as Sprite;
            this.GetComponent<ImageBox>().Init(arg);

            //按钮打开相应弹窗
            this.GetComponent<Button>().onClick.RemoveAllListeners();
            this.GetComponent<Button>().onClick.AddListener(
                delegate ()
                {
                    OnClickBackPack_equipment(cellArgs.backId, this.gameObject,"背包装备");
                });
        }
        else if (cellArgs.typeStr == "资源")
        {
            ImageBoxArgs arg = new ImageBoxArgs();
            arg.img = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[cellArgs.id].picture, typeof(Sprite)) as Sprite;
            arg.num = cellArgs.backNum.ToString();
            //star 暂时为底板
            if (Singleton<Game>.Instance.StaticData.ResourcesInfo[cellArgs.id].color != null)
            {
                arg.imgBox = Resources.Load("Atlas/Warehouse/" + string.Format("color{0}", Singleton<Game>.Instance.StaticData.ResourcesInfo[cellArgs.id].color), typeof(Sprite)) as Sprite;
            }
            this.GetComponent<ImageBox>().Init(arg);

            this.GetComponent<Button>().onClick.RemoveAllListeners();
            this.GetComponent<Button>().onClick.AddListener(
                delegate ()
                {
                    OnClickBackPack_resources(cellArgs.id, this.gameObject,"资源");
                });
        }
        else if (cellArgs.typeStr == "碎片")//写入英雄碎片
        {
            ImageBoxArgs arg = new ImageBoxArgs();
            this.GetComponent<Button>().onClick.RemoveAllListeners();
            int camp = 0;
            int star = 0;
 
            // Indices at or past the ordinary fragment count are designated-hero fragments. With
            // Count 10 and id 12, the hero looked up is 12 - 10 + 1 = 3.
            if (cellArgs.backId >= Singleton<Game>.Instance.StaticData.HeroesPiecesInfo.Count)   //写入碎片与数据库可能不一致，因为获取时可能重复获得一种碎片
            {
                AboutHeroArgs hero = DataTools.GetAboutHeroDes(cellArgs.id - Singleton<Game>.Instance.StaticData.HeroesPiecesInfo.Count + 1);
                camp = hero.m_camp;
                arg.img = Resources.Load("Atals_new/Icon/HeroIcon/"+hero.imagePic, typeof(Sprite)) as Sprite;
                arg.star = hero.m_star + "";
                star = hero.m_star;
            }
            else if (Singleton<Game>.Instance.StaticData.HeroesPiecesInfo.ContainsKey(cellArgs.id + 1))
            {
                camp = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[cellArgs.id + 1].camp;
                arg.img = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[(cellArgs.id + 1)].picture, typeof(Sprite)) as Sprite;
                star = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[cellArgs.id + 1].star;
            }
            int needPeice = 0;
            // Pieces needed to summon by star: 3 → 20, 4 → 30, 5 → 50. Any other star leaves 0.
            switch (star)
            {
                case 3:
                    needPeice = 20;
                    break;
                case 4:
                    needPeice = 30;
                    break;
                case 5:
                    needPeice = 50;
                    break;
            }
            // The summon tip appears when enough pieces are held outside map mode. With need 0,
            // any non-negative count qualifies.
            if (needPeice <= cellArgs.backNum && !cellArgs.backIsMap)
            {
                arg.tips = "true";
            }
            arg.campImg = Resources.Load("Atlas/Pub/jiuguan_hero_" + camp, typeof(Sprite)) as Sprite;
            // Shown as held/needed, for example "25/30".
            arg.num = cellArgs.backNum + "/" + needPeice;
            this.GetComponent<ImageBox>().Init(arg);
            this.GetComponent<Button>().onClick.AddListener(
                delegate ()
                {
                    OnClickBackPack_HeroDebris(cellArgs.id, this.gameObject);
                });
        }
        else if (cellArgs.typeStr == "杂物")
        {
            ImageBoxArgs arg = new ImageBoxArgs();
            arg.img = Resources.Load("Atlas/Pub/" + Singleton<Game>.Instance.StaticData.ClutterInfo[cellArgs.backId].picture, typeof(Sprite)) as Sprite;
            arg.num = cellArgs.backNum.ToString();
            this.GetComponent<ImageBox>().Init(arg);
            // Clutter cells end with no click handler, so tapping them does nothing.
            this.GetComponent<Button>().onClick.RemoveAllListeners();
        }
    }
    //点击英雄碎片
    public void OnClickBackPack_HeroDebris(int id, GameObject imgBox)
    {
        showWindowsArgs showWin = new showWindowsArgs();
        // The window gets its own copy of the icon, and change with a null num clears the count on
        // that copy.
        GameObject box = (GameObject)GameObject.Instantiate(imgBox);
        ImageBoxArgs arg = new ImageBoxArgs();
        arg.num = null;
        box.GetComponent<ImageBox>().change(arg);
        showWin.imageBox = box;
        int star;
        int pickNum = 0;
        if (id < Singleton<Game>.Instance.StaticData.HeroesPiecesInfo.Count)
        {
            showWin.id = Singleton<Game>.Instance.Create.SQLHeroesPieces[id].ID;
            showWin.kind = "英雄碎片";
            // The summon button is offered only outside map mode.
            if (!cellArgs.backIsMap)
            {
                showWin.btn = new string[] { "召唤" };
            }
            showWin.type = string.Format("拥有：{0}", Singleton<Game>.Instance.Create.SQLHeroesPieces[id].num);
            showWin.name = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[Singleton<Game>.Instance.Create.SQLHeroesPieces[id].ID].name;
            star = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[Singleton<Game>.Instance.Create.SQLHeroesPieces[id].ID].star;
        }
        else
        {
            int num = id - Singleton<Game>.Instance.StaticData.HeroesPiecesInfo.Count + 1;
            AboutHeroArgs hero = DataTools.GetAboutHeroDes(num);
            showWin.id = hero.m_id;
            showWin.kind = "指定英雄碎片";
            if (!cellArgs.backIsMap)
            {
                showWin.btn = new string[] { "详情", "召唤" };
            }
            else
            {
                showWin.btn = new string[] { "详情" };
            }
            showWin.type = string.Format("拥有：{0}", Singleton<Game>.Instance.Create.SQLSureHeroesPieces[num - 1].num);
            showWin.name = hero.m_heroName;
            star = hero.m_star;
        }
        // Same star-to-pieces table as in configureCellData.
        switch (star)
        {
            case 3:
                pickNum = 20;
                break;
            case 4:
                pickNum = 30;
                break;
            case 5:
                pickNum = 50;
                break;
        }
        showWin.AddresNum = pickNum;
        showWin.InputPanel = null;
        showWin.resTotal = null;
        showWin.des = new List<desContent[]>();
        // The value sent is 100 together with the S_Diamond reduce type, because this assignment
        // comes after the pickNum one.
        showWin.AddresNum = 100;
        showWin.reduceType = "S_Diamond";
        desContent[] des = new desContent[1];
        des[0] = new desContent();
        // For a 4-star hero this reads 凑齐30个碎片可以召唤4星英雄.
        des[0].content = string.Format("凑齐{0}个碎片可以召唤{1}星英雄", pickNum, star);
        des[0].m_color = new Color32(50, 50, 50, 255);
        showWin.des.Add(des);
    
        MVC.SendEvent("EB_Buy", showWin);
    }

    //点击装备
    public void OnClickBackPack_equipment(int id, GameObject imgBox, string kind)
    {
        showWindowsArgs showWin = new showWindowsArgs();
        EquipmentInfo EquipData = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID];
        showWin.id = id;
        //拷贝克隆
        GameObject box = (GameObject)GameObject.Instantiate(imgBox);
        ImageBoxArgs arg = new ImageBoxArgs();
        arg.num = null;
        box.GetComponent<ImageBox>().change(arg);
        showWin.imageBox = box;
        showWin.kind = kind;
        showWin.AddType = "S_Coins";
        showWin.name = EquipData.name;
        // Types 1, 2 and 3 map to weapon, clothes and shoes; every other type is shown as ring.
        showWin.type = EquipData.type == 1 ? "武器" :(EquipData.type == 2 ? "衣服":(EquipData.type == 3 ? "鞋子":"戒指")) ;
        if (Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID].hp != 0)
        {
            showWin.effect = "生命" + Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID].hp;
        }
        // The effect text is assigned, not appended, so when both hp and attack are nonzero only
        // the attack text remains.
        if (Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID].attack != 0)
        {
            showWin.effect = "攻击" + Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID].attack;
        }
        // Total sale value is the owned count times the unit price; 3 items at price 50 give
        // "150".
        showWin.resTotal = Convert.ToString(Singleton<Game>.Instance.Create.SQLequipment[id].num * Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID].price);
        showWin.resPic = Resources.Load ("Atlas/Icon/Resources/icon_gold",typeof(Sprite)) as Sprite;
        // The quantity input and the sell button are added only outside map mode.
        if (!cellArgs.backIsMap)
        {
            showWin.InputPanel = Convert.ToString(Singleton<Game>.Instance.Create.SQLequipment[id].num);
            showWin.btn = new string[] { "出售" };
        }
        //套装说明
        showWin.des = new List<desContent[]>();
        int ID = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID].suitID;
        // A suitID of 0 means no set, and no description rows are added.
        if (ID != 0)
        {
            // Adds four rows. Row 1 is the set name marked (1/4). Rows 2 to 4 show the 2-, 3- and
            // 4-piece bonuses from pieces2, pieces3 and pieces4.
            for (int i = 1; i <= 4; i++)
            {
                desContent[] des = new desContent[2];
                des[0] = new desContent();
                des[1] = new desContent();
                if (i == 1)
                {
                    des[0].content = string.Format("{0}(1/4)", Singleton<Game>.Instance.StaticData.SuitInfo[ID].name);
                    des[0].m_color = new Color32(253, 210, 4, 255);
                    des[0].isOutLine = true;
                    des[0].OutLineColor = new Color32(81, 62, 30, 255);
                }
                else
                {
                    string val;
                    switch (i)
                    {
                        case 2:
                            val = Singleton<Game>.Instance.StaticData.SuitInfo[ID].pieces2;
                            break;
                        case 3:
                            val = Singleton<Game>.Instance.StaticData.SuitInfo[ID].pieces3;
                            break;
                        default:
                            val = Singleton<Game>.Instance.StaticData.SuitInfo[ID].pieces4;
                            break;
                    }
                    string hp = "";
                    List<long> suitEffect = new List<long>();
                    // Pulls every run of digits out of the bonus string. The first number is the
                    // hp percent and the second the attack percent, so the string needs at least
                    // two numbers. "10,5" gives +10%生命+5%攻击.
                    foreach (System.Text.RegularExpressions.Match eff in System.Text.RegularExpressions.Regex.Matches(val, "[0-9]+"))     //半角状态下输入方括号[]  
                    {
                        suitEffect.Add(Convert.ToInt32(eff.Value));
                    }
                    // A zero percent is left out, so a bonus of "0,8" shows only +8%攻击.
                    if (Convert.ToInt32(suitEffect[0]) > 0)
                    {
                        hp += "+" + suitEffect[0] + "%" + "生命";
                    }
                    if (Convert.ToInt32(suitEffect[1]) > 0)
                    {
                        hp += "+" + suitEffect[1] + "%" + "攻击";
                    }
                    des[0].content = string.Format("{0}件：", i);
                    des[0].m_color = new Color32(253, 210, 4, 255);
                    des[0].isOutLine = true;
                    des[0].OutLineColor = new Color32(81, 62, 30, 255);
                    des[1].content = hp;
                    des[1].m_color = new Color32(81, 62, 30, 255);
                }
                showWin.des.Add(des);
            }
        }
        MVC.SendEvent("EB_Buy", showWin);         //打开详细窗口
    }

    //点击资源
    public void OnClickBackPack_resources(int id, GameObject imgBox, string kind)
    {
        showWindowsArgs showWin = new showWindowsArgs();
        ResourcesInfo ResourcesData = Singleton<Game>.Instance.StaticData.ResourcesInfo[id];
        showWin.id = id;
        GameObject box = (GameObject)GameObject.Instantiate(imgBox);
        ImageBoxArgs arg = new ImageBoxArgs();
        arg.num = null;
        box.GetComponent<ImageBox>().change(arg);
        showWin.imageBox = box;
        showWin.kind = kind;
        showWin.name = ResourcesData.name;
        showWin.type = "资源\n不可出售";
        showWin.InputPanel = null;
        showWin.resTotal = null;
        if (Singleton<Game>.Instance.StaticData.ResourcesInfo[id].type == 2)
        {
            //资源类型
            if (Singleton<Game>.Instance.StaticData.ResourcesInfo[id].englishName.Contains("S_TreasurePic"))
            {
                //如果是宝藏合成道具 增加属性不同
                string temp = Singleton<Game>.Instance.StaticData.ResourcesInfo[id].englishName;
                // The add type is the marker plus the one character after it, so an englishName
                // containing S_TreasurePic3 gives S_TreasurePic3 with an amount of 1.
                int i = temp.IndexOf("S_TreasurePic");
                String mapIndex = temp.Substring(i, "S_TreasurePic".Length + 1);
                showWin.AddType = mapIndex;
                showWin.AddresNum = 1;
            }
            showWin.btn = new string[] { "合成" };
        }

        //显示详细
        showWin.des = new List<desContent[]>();
        desContent[] des = new desContent[1];
        des[0] = new desContent();
        // Type 1 treasure items describe the map where the treasure lies, using rich text with the
        // map name in green. Everything else shows its introduce text.
        if (Singleton<Game>.Instance.StaticData.ResourcesInfo[id].type == 1 && Singleton<Game>.Instance.StaticData.ResourcesInfo[id].englishName.Contains("S_TreasurePic"))
        {
            des[0].m_color = new Color(255, 255, 255, 255);
            des[0].content = "<color=#FFFFFFFF>宝藏位于地图</color>" + "<color=#00FF37FF>" + DataTools.mapName(Saver.getTreasureIndex()) + "</color>" + "<color=#FFFFFFFF>中</color>";
        }
        else
        {
            des[0].content = ResourcesData.introduce;
            des[0].m_color = new Color32(50, 50, 50, 255);
        }
        showWin.des.Add(des);
        MVC.SendEvent("EB_Buy", showWin);
    }
}
