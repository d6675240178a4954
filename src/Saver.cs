/*
 * Helper methods shared across the game cover four areas: weighted random draws of heroes, rewards
 * and map buffs; lookups that turn a reward's kind code and id into a name, icon, count and frame;
 * hero stat and combat figures; and reading and writing player state in PlayerPrefs under string
 * keys. Composite values are stored as delimited strings using '|', ',', '_' or the worker format,
 * and parsed back with Split plus DataTools.StrToInt or with regular expressions. Several per-map
 * properties append the static Checkpoint to their keys, so whatever Checkpoint holds when they
 * run decides which map's data is touched. Rewards are applied either through MVC events or
 * through Game.Instance.Create.ModifySQL, which is given a total computed from the cached rows.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System;
using System.Collections.Generic;
using System.Linq;

public static class Saver
{
    /// <summary>
    /// Returns loop hero ids drawn by weight. type is either "min_max_camp" (a star range and a
    /// camp, where camp 0 means any) or a single hero id. Each matching hero's probability is added
    /// to a running total, so each entry's scope is the upper end of its slice.
    /// </summary>
    public static int[] RandomHero(string type,int loop)
    {
        // Example: "3_5_0" becomes {3, 5, 0}, while a plain "17" becomes {17} and takes the
        // single-id branch.
        int[] group = System.Array.ConvertAll<string, int>(type.Split('_'), DataTools.StrToInt);
        int sum = 0;
        List<CardRandArgs> randArg = new List<CardRandArgs>();
        // The range branch reads group[2], so a split type needs three parts.
        if (group.Length > 1)
        {
            // Hero ids are visited from 1 up to the table's count, with one GetAboutHeroDes call
            // each.
            for (int i = 1; i <= DataTools.dataAboutHeroInfo.Count;i++ )
            {
                AboutHeroArgs arg = DataTools.GetAboutHeroDes(i);
                if (arg.m_star <= group[1]&&arg.m_star >= group[0])
                {
                    // Camp 0 admits every hero in the star range, and any other value admits only
                    // heroes of that camp. Both branches append the same cumulative entry.
                    if (group[2] == 0)
                    {
                        // Weights 10, 30 and 60 give scopes 10, 40 and 100 and a final sum of 100.
                        sum += arg.probability;
                        CardRandArgs cardArg = new CardRandArgs();
                        cardArg.id = arg.m_id;
                        cardArg.scope = sum;
                        randArg.Add(cardArg);
                    }
                    else if (arg.m_camp == group[2])
                    {
                        sum += arg.probability;
                        CardRandArgs cardArg = new CardRandArgs();
                        cardArg.id = arg.m_id;
                        cardArg.scope = sum;
                        randArg.Add(cardArg);
                    }
                }
            }
        }
        else
        {
            // With a single id the list has one entry whose scope equals its probability, so any
            // draw that finds a match returns that id.
            AboutHeroArgs arg = DataTools.GetAboutHeroDes(int.Parse(type));
            sum += arg.probability;
            CardRandArgs cardArg = new CardRandArgs();
            cardArg.id = arg.m_id;
            cardArg.scope = sum;
            randArg.Add(cardArg);
        }
        // A slot stays 0 if no entry's scope reaches the drawn value.
        int[] resultID = new int[loop];
        System.Random rand = new System.Random();
        for (int j = 0; j < loop; j++)
        {
            // Next(1, sum) yields 1 through sum - 1, and the first entry whose scope is at least
            // the value wins. With scopes 10, 40 and 100, a value of 25 picks the second hero and
            // 7 picks the first.
            int value = rand.Next(1, sum);
            for (int i = 0; i < randArg.Count; i++)
            {
                if (randArg[i].scope >= value ){
                    resultID[j] = randArg[i].id;
                    break;
                }
            }   
        }
        return resultID;
    }
    /// <summary>
    /// Compares the type my with the type he. Types 1 to 4 form a cycle (1 beats 2, 2 beats 3, 3
    /// beats 4, 4 beats 1), while 5 and 6 beat each other.
    /// </summary>
    public static float isRestain(int my, int he, int whichType)
    {
        int beatType = 0;
        float resRestain = 0;
        // A my outside 1 to 6 leaves beatType at 0, so only a he of 0 would count as beaten.
        switch(my)
        {
            case 1: beatType = 2; break;
            case 2: beatType = 3; break;
            case 3: beatType = 4; break;
            case 4: beatType = 1; break;
            case 5: beatType = 6; break;
            case 6: beatType = 5; break;
        }
        // whichType 1 returns 1.3 when he is beaten and 1 otherwise; any other whichType returns
        // 15 or 0.
        if (he == beatType)
        {
            if (whichType == 1)
            {
                resRestain = 1.3f;
            }
            else
            {
                resRestain = 15;
            }
        }
        else
        {
            if (whichType == 1)
            {
                resRestain = 1;
            }
            else
            {
                resRestain = 0;
            }
        }
        return resRestain;
    }

    /// <summary>
    /// Returns how many hero slots remain free, never below 0.
    /// </summary>
    public static int FreeSpace()
    {
        int vipLv = PlayerPrefs.GetInt("VipLv", 0);
        // Capacity is purchases times 5 plus the HeroSpace of VipInfo at vipLv + 1, so VIP level 0
        // reads entry 1. Example: 2 purchases and HeroSpace 20 give 30; with 27 heroes stored the
        // result is 3, and with 30 or more it is 0.
        int space = PlayerPrefs.GetInt("BuySpeaceNum", 0) * 5 + Game.Instance.StaticData.VipInfo[vipLv + 1].HeroSpace;
        if (Game.Instance.Create.SQLhero.Count < space)
        {
            space -= Game.Instance.Create.SQLhero.Count;
            return space;
        }
        return 0;
    }


	/// <summary>
	/// Cache for the material behind grepMat; it stays null until the getter first runs.
	/// </summary>
	private static Material m_grepMat ;
	public static Material grepMat
	{
		get
		{
			// Unity's == null override is also true for a destroyed object, so a destroyed cached
			// material is loaded again from Resources.
			if(m_grepMat == null)
			{
				m_grepMat = Resources.Load("Prefabs/materials/grepMat", typeof(Material)) as Material ;
			}
			return m_grepMat ;
		}
	}


    /// <summary>
    /// Collects monster ids from the monster type row keyed by id as a string. The dictionary
    /// indexer throws KeyNotFoundException for an absent id.
    /// </summary>
    public static List<int> monsterFightId(int id)
    {
        Dictionary<string, string> idArg = DataTools.dataMonTypeInfo[id.ToString()];
        List<int> retListID = new List<int>();
        foreach (string key in idArg.Keys)
        {
            // Every column whose name contains "fight" is read in the dictionary's key order, and
            // its '|'-separated ids are appended.
            if (key.Contains("fight"))
            {
                int[] fightID = System.Array.ConvertAll<string, int>(idArg[key].Split('|'), DataTools.StrToInt);
                for(int i = 0 ; i < fightID.Length;i++)
                {
                    // Zero ids are dropped, so "12|0|7" contributes 12 and 7.
                    if (fightID[i] != 0)
                    {
                        retListID.Add(fightID[i]);
                    }
                }
            }
        }
        return retListID ; 
    } 
    /// <summary>
    /// Places a treasure only when the HaveTreasure flag is 0, then sets the flag so later calls
    /// skip the placement. The map is chosen uniformly among SQLMap's keys.
    /// </summary>
    public static void setTreasureIndex( int lv,string saveString = null)
    {
        if (PlayerPrefs.GetInt("HaveTreasure") == 0)
        {
            PlayerPrefs.SetInt("HaveTreasure", 1);
            // Random.Range with ints excludes the upper bound, so ceiling is an index from 0 to
            // Count - 1. It is matched against the position while walking the keys.
            int ceiling = UnityEngine.Random.Range(0, Game.Instance.Create.SQLMap.Count);
            int num = 0;
            string mapName = null;
            foreach (string name in Game.Instance.Create.SQLMap.Keys)
            {
                if (ceiling == num)
                {
                    mapName = Game.Instance.Create.SQLMap[name].mapName;
                    break;
                }
                else
                {
                    num++; ;
                }
            }
            // lv 0 clears the stored map name and sets to 0 the PlayerPrefs int whose key is the
            // saveString stored earlier. Any other lv stores saveString, the level and the chosen
            // map name.
            if (lv == 0)
            {
                PlayerPrefs.SetString("treasureIndex", null);
                Saver.SetRes(PlayerPrefs.GetString("saveString"), 0);
            }
            else
            {
                PlayerPrefs.SetString("saveString", saveString);
                PlayerPrefs.SetInt("treasureLv", lv);
                PlayerPrefs.SetString("treasureIndex", mapName);
            }
        }
        // Runs on every call, including when the flag was already set; with its defaults it clears
        // treasureDes.
        Saver.setTreasureDes();
    }
    public static string getTreasureIndex()
    {
        return PlayerPrefs.GetString("treasureIndex", null);
    }
    /// <summary>
    /// Stores a treasure position as "selectIndex_x_y". For example, 3, 4 and 5 become "3_4_5",
    /// which getTreasureDes splits back into {3, 4, 5}. A selectIndex of 0 clears the entry.
    /// </summary>
    public static void setTreasureDes( int selectIndex = 0, int x = 0, int y = 0 )
    {
        if (selectIndex == 0)
        {
            PlayerPrefs.SetString("treasureDes", null);
        }
        else
        {
            PlayerPrefs.SetString("treasureDes", selectIndex + "_" + x + "_" + y);
            
        }
    }
    public static int[] getTreasureDes()
    {
        string des = PlayerPrefs.GetString("treasureDes", null);
       
        // A missing key and a cleared entry both return null, so callers must check before
        // indexing.
        if (des != null && des != string.Empty)
        {
            return System.Array.ConvertAll<string, int>(des.Split('_'), DataTools.StrToInt);
        }
        return null; 
    }
    public static int getCombat(int i)
    {
        // Combat power is 0.5·att + 0.3·hp + 0.2·def + 0.05·speed, truncated, with i indexing
        // SQLhero. Example: att 100, hp 1000, def 50 and speed 40 give 50 + 300 + 10 + 2 = 362.
        int fighting = (int)( Game.Instance.Create.SQLhero[i].att * 0.5f + Game.Instance.Create.SQLhero[i].hp * 0.3f + Game.Instance.Create.SQLhero[i].def * 0.2f+Game.Instance.Create.SQLhero[i].speed*0.05f);
        return fighting ; 
    }
    /// <summary>
    /// 计算角度
    /// </summary>
    /// <returns>The angle.</returns>
    public static float getAngle(Vector3 fromPoint, Vector2 toPoint)
    {
        // x holds the vertical difference and y the horizontal one, so angTemp below is |dy| /
        // |dx|. Only the x and y of fromPoint are used.
        double x = toPoint.y - fromPoint.y;
        double y = toPoint.x - fromPoint.x;
        // Equal horizontal positions return directly: 0 when the target is level with or above the
        // start, and 180 when it is below.
        if (y == 0 && fromPoint.y <= toPoint.y)
        {
            return 0;
        }
        else if (y == 0 && fromPoint.y > toPoint.y)
        {
            return 180;
        }
        double angle = 0;
        double angTemp = Math.Abs(x) / Math.Abs(y);
        // Each quadrant maps Atan in degrees to a bearing where 0 is straight up. From (0,0) to
        // (1,1) gives 90 - 45 = 45, returned as -45; to (-1,1) gives 45 - 90 = -45, returned as
        // 45.
        if (x >= 0 && y < 0)
        {
            angle = Math.Atan(angTemp) * 180 / Math.PI - 90;
        }
        else if (x >= 0 && y > 0)
        {
            angle = 90 - Math.Atan(angTemp) * 180 / Math.PI;
        }
        else if (x < 0 && y < 0)
        {
            angle = -1 * Math.Atan(angTemp) * 180 / Math.PI - 90;
        }
        else if (x < 0 && y > 0)
        {
             angle = Math.Atan(angTemp) * 180 / Math.PI + 90 ;
        }
        // The angle is negated before it is returned. A zero vertical difference with a non-zero
        // horizontal one gives -90 or 90 before negation.
        return (float)-angle;
    }

    /// <summary>
    /// Turns reward tiers into {kind, kindId, num} triples. Each fAward entry holds parallel
    /// per-option lists: optional rand weights choose an option index, then kindId, kind and num
    /// are read at that index. Entries whose chosen kind is 0 produce no triple.
    /// </summary>
    public static List<int[]>  getKindDes(List<List<fAward>> reward, int getLv = -1)
    {
        System.Random randRes = new System.Random();  
        List<int[]> retResArg = new List<int[]>();
        // num lives outside the loops, so an entry without a num list reuses the amount from the
        // previous entry, starting from 0.
        int num = 0;
        // Without getLv only tier 0 is read. With getLv of 0 or more and more than one tier, tiers
        // 0 to getLv - 1 are read, so getLv must not exceed reward.Count.
        int count = 1 ;
        if (getLv > -1)
        {
            if (reward.Count == 1)
            {
                count = 1;
            }
            else
            {
                count = getLv;
            }
        }
        for (int i = 0; i < count; i++)
        {
            for (int j = 0; j < reward[i].Count; j++)//遍历列表 每一项是一个列表
            {
                int rate = 0;
                int randNum = 0;
                // Without weights, randNum stays 0 and the first option is used.
                if (reward[i][j].rand != null)
                {
                    List<CardRandArgs> scoArg = new List<CardRandArgs>();
                    // Weights become cumulative scopes keyed by option index. Weights 5 and 15
                    // give scopes 5 and 20; Next(1, 20) then yields 1 to 19, so values up to 5
                    // pick option 0 and the rest pick option 1.
                    for (int k = 0; k < reward[i][j].rand.Count; k++)
                    {
                        rate += reward[i][j].rand[k];
                        CardRandArgs ra = new CardRandArgs();
                        ra.id = k;
                        ra.scope = rate;
                        scoArg.Add(ra);
                    }
                    // When every weight is 0 the draw stays 0, and the first scope, also 0,
                    // selects option 0.
                    if (rate > 0)
                    {
                        randNum = randRes.Next(1, rate);
                    }
                    for (int a = 0; a < scoArg.Count; a++)
                    {
                        if (scoArg[a].scope >= randNum)
                        {
                            // randNum is reused: it held the drawn value and from here on holds
                            // the chosen option index.
                            randNum = scoArg[a].id;
                            break;
                        }
                    }
                }
                int kindId = 0;
                // One id is picked uniformly from the option's id list; Next(0, n) returns 0 to n
                // - 1.
                if (reward[i][j].kindId != null && reward[i][j].kindId[randNum].Count != 0)
                {
                    kindId = reward[i][j].kindId[randNum][randRes.Next(0, reward[i][j].kindId[randNum].Count)];
                }

                int kind = 0;
                if (reward[i][j].kind != null && reward[i][j].kind.Count != 0)
                {
                    kind = reward[i][j].kind[randNum];
                }
                if (kind != 0)
                {
                    if (reward[i][j].num != null)
                    {
                        if (reward[i][j].num.Count != 0)
                        {
                            // Next excludes its upper bound, and the pair may come in either
                            // order: {2, 5} and {5, 2} both yield 2, 3 or 4.
                            if (reward[i][j].num[randNum][0] <= reward[i][j].num[randNum][1])
                            {
                                num = randRes.Next(reward[i][j].num[randNum][0], reward[i][j].num[randNum][1]);
                            }
                            else
                            {
                                num = randRes.Next(reward[i][j].num[randNum][1], reward[i][j].num[randNum][0]);
                            }
                        }
                    }

                    retResArg.Add(new int[3] { kind, kindId, num });

                }
            }
        }
        return retResArg;
    }
    /// <summary>
    /// Gives the name for a reward: kind 1 from ResourcesInfo, 8 from EquipmentInfo, 9 from
    /// HeroesPiecesInfo and 10 from the hero description. Other kinds give null.
    /// </summary>
    public static string getKindName(int kind, int kindId)
    {
        string kindName = null;
        switch (kind)
        {
            case 1: kindName =  Game.Instance.StaticData.ResourcesInfo[kindId].name; break;
            case 8: kindName = Game.Instance.StaticData.EquipmentInfo[kindId].name; break;
            case 9: kindName = Game.Instance.StaticData.HeroesPiecesInfo[kindId].name; break;
            case 10: kindName = DataTools.GetAboutHeroDes(kindId).m_heroName; break;
        }
        return kindName ; 
    }

    /// <summary>
    /// Builds the icon, count text, star and colour for one reward, using the same kind codes as
    /// getKindName. kindNum defaults to -1, which ends up as a null count so no number is shown.
    /// </summary>
    public static UIComItemArgs GetUIComItemArgs(int kind, int kindId, int kindNum = -1)
    {
        UIComItemArgs quaArg = new UIComItemArgs();
        switch (kind)
        {
            case 1:
                {
                    quaArg.icon = Resources.Load("Atlas/" + Game.Instance.StaticData.ResourcesInfo[kindId].picture, typeof(Sprite)) as Sprite;
                    // Only resources format the count through scienceNum. With -1 it returns "-1"
                    // under either known language, which the check at the end turns into null.
                    quaArg.btnNum = string.Empty + scienceNum(kindNum);
                    // A resource's colour is its own rarity, when the table gives one.
                    if (Game.Instance.StaticData.ResourcesInfo[kindId].color != null && !Game.Instance.StaticData.ResourcesInfo[kindId].color.Equals(string.Empty))
                    {
                        // int.Parse throws on a colour string that is not numeric.
                        quaArg.color = int.Parse(Game.Instance.StaticData.ResourcesInfo[kindId].color);
                    }
                    break;
                }
            case 8:
                {
                    quaArg.icon = Resources.Load("Atlas/" + Game.Instance.StaticData.EquipmentInfo[kindId].picture, typeof(Sprite)) as Sprite;
                    quaArg.btnNum = string.Empty + kindNum;
                    quaArg.star = Game.Instance.StaticData.EquipmentInfo[kindId].star;
                    quaArg.color = Game.Instance.StaticData.EquipmentInfo[kindId].color;
                    break;
                }
            case 9:
                {
                    // Hero pieces and heroes load their sprites under a different folder root than
                    // resources and equipment.
                    quaArg.icon = Resources.Load("Atals_new/" + Game.Instance.StaticData.HeroesPiecesInfo[kindId].picture, typeof(Sprite)) as Sprite;
                    quaArg.btnNum = string.Empty + kindNum;
                    quaArg.color = Game.Instance.StaticData.EquipmentInfo[kindId].color;
                    break;
                }
            case 10:
                {
                    quaArg.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(kindId).imagePic, typeof(Sprite)) as Sprite;
                    quaArg.btnNum = string.Empty + kindNum;
                    quaArg.star = DataTools.GetAboutHeroDes(kindId).m_star;
                    quaArg.color = Game.Instance.StaticData.EquipmentInfo[kindId].color;
                    break;
                }
        }
        // "-1" is the text of the default kindNum; clearing it keeps the count empty.
        if (quaArg.btnNum == "-1")
        {
            quaArg.btnNum = null;
        }
        return quaArg ; 
    }
    /// <summary>
    /// Performs the same lookup as GetUIComItemArgs but fills ImageBoxArgs. Counts are not
    /// shortened, stars are given as text, and a frame sprite named after the colour is loaded when
    /// one is set.
    /// </summary>
    public static ImageBoxArgs getImgArgs(int kind, int kindId, int kindNum = -1)
    {
        ImageBoxArgs imgArgs = new ImageBoxArgs();
        switch (kind)
        {
            case 1:
                {
                    imgArgs.img = Resources.Load("Atlas/" + Game.Instance.StaticData.ResourcesInfo[kindId].picture, typeof(Sprite)) as Sprite;
                    imgArgs.num = string.Empty + kindNum;
                    if (Game.Instance.StaticData.ResourcesInfo[kindId].color != null && !Game.Instance.StaticData.ResourcesInfo[kindId].color.Equals(string.Empty))
                    {
                        imgArgs.imgBox = Resources.Load("Atlas/Warehouse/color" + Game.Instance.StaticData.ResourcesInfo[kindId].color, typeof(Sprite)) as Sprite;
                    }          
                    break;
                }
            case 8:
                {
                    imgArgs.img = Resources.Load("Atlas/" + Game.Instance.StaticData.EquipmentInfo[kindId].picture, typeof(Sprite)) as Sprite;
                    imgArgs.num = string.Empty + kindNum;
                    imgArgs.star = Game.Instance.StaticData.EquipmentInfo[kindId].star + string.Empty;
                    // Equipment gets a frame only for a colour above 0, while resources get one
                    // only for a non-empty colour string.
                    if (Game.Instance.StaticData.EquipmentInfo[kindId].color > 0)
                    {
                        imgArgs.imgBox = Resources.Load("Atlas/Warehouse/color" + Game.Instance.StaticData.EquipmentInfo[kindId].color, typeof(Sprite)) as Sprite;
                    }          
                    break;
                }
            case 9:
                {
                    imgArgs.img = Resources.Load("Atals_new/" + Game.Instance.StaticData.HeroesPiecesInfo[kindId].picture, typeof(Sprite)) as Sprite;
                    imgArgs.num = string.Empty + kindNum;
                    break;
                }
            case 10:
                {
                    imgArgs.img = Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(kindId).imagePic, typeof(Sprite)) as Sprite;
                    imgArgs.num = string.Empty + kindNum;
                    imgArgs.star = DataTools.GetAboutHeroDes(kindId).m_star + string.Empty;
                    break;
                }
        }
        // The default kindNum hides the count here as well.
        if (imgArgs.num == "-1")
        {
            imgArgs.num = null;
        }
        return imgArgs ;  
    }
    /// <summary>
    /// Grants kindNum of a reward. isMap selects the per-map columns; within that, dontDrop selects
    /// MapDNum (the second resId key for resources) instead of MapNum (the first key). Outside the
    /// map, the plain num column or the resource's English name is used.
    /// </summary>
    public static void getKindAdd(int kind,int kindId,int kindNum,bool isMap = true,bool dontDrop = false)
    {
        ReduceResourceArgs reduceArgs = new ReduceResourceArgs();
        // id -1 and an empty eventName accompany the resource amounts in the event.
        reduceArgs.id = -1 ; 
        reduceArgs.eventName = string.Empty;
        switch (kind)
        {
            case 1:
                {
                    reduceArgs.resNum = new Dictionary<string, int>();
                    // resId maps a resource's English name to a pair of keys: index 0 for a normal
                    // map gain and index 1 for dontDrop.
                    string whichRes = Game.Instance.StaticData.resId[Game.Instance.StaticData.ResourcesInfo[kindId].englishName][0];
                    string  dontDropRes = Game.Instance.StaticData.resId[Game.Instance.StaticData.ResourcesInfo[kindId].englishName][1];
                    if (isMap)
                    {
                        if (dontDrop)
                        {
                            // The amount is negated because it is sent through the
                            // E_ReduceResource event, so kindNum 50 becomes -50.
                            reduceArgs.resNum.Add(dontDropRes, -1 * kindNum);
                        }
                        else
                        {
                            reduceArgs.resNum.Add(whichRes, -1 * kindNum); 
                        }
                    }
                    else
                    {
                        reduceArgs.resNum.Add(Game.Instance.StaticData.ResourcesInfo[kindId].englishName, -1 * kindNum); 
                    }
                    MVC.SendEvent("E_ReduceResource", reduceArgs);
                    break;
                }
            case 8:
                {
                    if (isMap)
                    {
                        if (dontDrop)
                        {
                            // The new total is the cached row's current value plus kindNum,
                            // written to the row whose ID is kindId. Equipment rows are read at
                            // index kindId itself.
                            Game.Instance.Create.ModifySQL("equipment", new string[] { "MapDNum" }, new string[] { string.Empty + (Game.Instance.Create.SQLequipment[kindId].MapDNum + kindNum) },
                              "ID", "=", string.Empty + kindId);
                        }
                        else
                        {
                            Game.Instance.Create.ModifySQL("equipment", new string[] { "MapNum" }, new string[] { string.Empty + (Game.Instance.Create.SQLequipment[kindId].MapNum + kindNum) },
                                "ID", "=", string.Empty + kindId);
                        }
                    }
                    else
                    {
                        Game.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { string.Empty + (Game.Instance.Create.SQLequipment[kindId].num + kindNum) },
                                "ID", "=", string.Empty + kindId);
                    }
                    break;
                }
            case 9:
                {
                    if (isMap)
                    {
                        if (dontDrop)
                        {
                            Game.Instance.Create.ModifySQL("HeroesPieces", new string[] { "MapDNum" }, new string[] { string.Empty + (Game.Instance.Create.SQLHeroesPieces[kindId - 1].MapDNum + kindNum) },
                                  "ID", "=", string.Empty + kindId);
                        }
                        else
                        {
                            Game.Instance.Create.ModifySQL("HeroesPieces", new string[] { "MapNum" }, new string[] { string.Empty + (Game.Instance.Create.SQLHeroesPieces[kindId - 1].MapNum + kindNum) },
                                  "ID", "=", string.Empty + kindId);
                        }
                    }
                    else
                    {
                        // For kinds 9 and 10 every branch reads the row at kindId - 1, the row
                        // whose ID is kindId, which the write targets.
                        Game.Instance.Create.ModifySQL("HeroesPieces", new string[] { "num" }, new string[] { string.Empty + (Game.Instance.Create.SQLHeroesPieces[kindId - 1].num + kindNum) },
                              "ID", "=", string.Empty + kindId);
                    }
           
                    break;
                }
            case 10:
                {
                    if (isMap)
                    {
                        if (dontDrop)
                        {
                            Game.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "MapDNum" }, new string[] { string.Empty + (Game.Instance.Create.SQLSureHeroesPieces[kindId - 1].MapDNum + kindNum) },
                               "ID", "=", string.Empty + kindId);
                        }
                        else
                        {
                            Game.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "MapNum" }, new string[] { string.Empty + (Game.Instance.Create.SQLSureHeroesPieces[kindId - 1].MapNum + kindNum) },
                               "ID", "=", string.Empty + kindId);
                        }
                    }
                    else
                    {
                        Game.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "num" }, new string[] { string.Empty + (Game.Instance.Create.SQLSureHeroesPieces[kindId - 1].num + kindNum) },
                               "ID", "=", string.Empty + kindId);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Returns a hero's maximum hp: base hp plus the hp of each equipped item, raised by a suit
    /// percentage when two or more items share a suit. An item id of 0 marks an empty slot.
    /// </summary>
    public static int equipmentHP(int subscript)
    {
        int hp = 0;
        List<int> suitList = new List<int>();
        if (Game.Instance.Create.SQLhero[subscript].shoes != 0)
        {
            suitList.Add(Game.Instance.StaticData.EquipmentInfo[Game.Instance.Create.SQLhero[subscript].shoes].suitID);
            hp += Game.Instance.StaticData.EquipmentInfo[Game.Instance.Create.SQLhero[subscript].shoes].hp;
        }
        if (Game.Instance.Create.SQLhero[subscript].ring != 0)
        {
            suitList.Add(Game.Instance.StaticData.EquipmentInfo[Game.Instance.Create.SQLhero[subscript].ring].suitID);
            hp += Game.Instance.StaticData.EquipmentInfo[Game.Instance.Create.SQLhero[subscript].ring].hp;
        }
        if (Game.Instance.Create.SQLhero[subscript].clothes != 0)
        {
            suitList.Add(Game.Instance.StaticData.EquipmentInfo[Game.Instance.Create.SQLhero[subscript].clothes].suitID);
            hp += Game.Instance.StaticData.EquipmentInfo[Game.Instance.Create.SQLhero[subscript].clothes].hp;
        }
        if (Game.Instance.Create.SQLhero[subscript].arms != 0)
        {
            suitList.Add(Game.Instance.StaticData.EquipmentInfo[Game.Instance.Create.SQLhero[subscript].arms].suitID);
            hp += Game.Instance.StaticData.EquipmentInfo[Game.Instance.Create.SQLhero[subscript].arms].hp;
        }
        // pieces receives the first field of a suit's "hp|att" bonus string and is treated as a
        // percentage in the return.
        int pieces = 0;
        int attack = 0;
         for (int i = 0; i < suitList.Count; i++)
         {
             int count = 0;
             // Only later entries are compared, so count is the number of copies minus one, and
             // suit 0 never counts. Slots with suits 4, 4, 4, 0 give count 2 at i = 0, which reads
             // pieces3.
             for (int j = i+1 ; j < suitList.Count; j++)
             {
                 if (suitList[i] == suitList[j]&& suitList[i] != 0)
                 {
                     count++;
                 }
             }
             if (count != 0)
             {
                 if (count == 1)
                 {
                     string[] hpAtt = Game.Instance.StaticData.SuitInfo[suitList[i]].pieces2.Split('|');
                     pieces = int.Parse(hpAtt[0]);
                     attack = int.Parse(hpAtt[1]);
                 }
                 if (count == 2)
                 {
                     string[] hpAtt = Game.Instance.StaticData.SuitInfo[suitList[i]].pieces3.Split('|');
                     pieces = int.Parse(hpAtt[0]);
                     attack = int.Parse(hpAtt[1]);
                 }
                 if (count == 3)
                 {
                     string[] hpAtt = Game.Instance.StaticData.SuitInfo[suitList[i]].pieces4.Split('|');
                     pieces = int.Parse(hpAtt[0]);
                     attack = int.Parse(hpAtt[1]);
                 }
                 // Removes every entry of that suit id and steps back, so the duplicates are not
                 // counted again. pieces keeps whichever bonus was assigned last.
                 int suitId = suitList[i];
                 suitList.RemoveAll(s => s == suitId);
                 i--; 
             }
         }
         // Multiplication happens before the integer division. For example, base 950 + equipment
         // 100 with 10% gives 1050·110/100 = 1155.
         return pieces > 0 ? ((Game.Instance.Create.SQLhero[subscript].hp + hp ) * ( 100 + pieces )) / 100 : Game.Instance.Create.SQLhero[subscript].hp + hp; 
    }


    /// <summary>
    /// Holds the key that saveHero reads and writes. LoadWitch and SaveWitch set it before touching
    /// the property, and they are the property's only callers.
    /// </summary>
    private static string needLoadWitch = string.Empty ; 
    public static Dictionary< int , int[]> LoadWitch(string s)
    {
        needLoadWitch = s;
        return saveHero; 
    }
    public static void SaveWitch(string s, Dictionary<int, int[]> ss)
    {
        needLoadWitch = s;
        saveHero = ss;
    }
    /// <summary>
    /// Hero battle state is stored as "id|hp|value" entries joined by ','. Reading returns null
    /// when the key is empty and otherwise a dictionary from id to {hp, value}; a repeated id
    /// throws on Add.
    /// </summary>
    static private Dictionary<int, int[]> saveHero
    {
        get
        {
            string fightWitchSave = PlayerPrefs.GetString(needLoadWitch, string.Empty);
            if (fightWitchSave == string.Empty)
            {
                return null;
            }
            else
            {
                Dictionary<int, int[]> fightWitch = new Dictionary<int, int[]>();
                string[] res = fightWitchSave.Split(',');
                for (int i = 0; i < res.Length; i++)
                {
                    int[] needTemp = System.Array.ConvertAll<string, int>(res[i].Split('|'), DataTools.StrToInt);
                    fightWitch.Add(needTemp[0], new int[2] { needTemp[1], needTemp[2] });
                   
                }
                return fightWitch;
            }
        }
        set
        {
            string fightWitchSave = string.Empty;
            int i = 0;
            foreach (int j in value.Keys)
            {
                int attMax = 0;
                // An hp of -1 is replaced at save time by Util.GetHeroHp. Example: {5: {-1, 2}}
                // with GetHeroHp(5) = 800 saves "5|800|2".
                if(value[j][0] == -1)
                {
                    attMax = Util.GetHeroHp(j);
                }
                else
                {
                    attMax = value[j][0];
                }
                // The counter i puts a ',' after every entry except the last.
                if (i < value.Count - 1)
                {
                    fightWitchSave += j + "|" + attMax + "|" + value[j][1] + ",";
                }
                else
                {
                    fightWitchSave += j + "|" + attMax + "|" + value[j][1] ;
                }
                i++;
            }
            PlayerPrefs.SetString(needLoadWitch, fightWitchSave);
        }
    }
    /// <summary>
    /// 拥有英雄的总量
    /// </summary>
    static public int ceiling
    {
        get 
        {
            // The hero limit is 6, plus the map people limit of VipInfo at VIP level + 1, plus
            // college bonus 5. The setter is empty, so assignments change nothing.
            return 6 + Game.Instance.StaticData.VipInfo[PlayerPrefs.GetInt("VipLv", 0)+1].mapPeopleLimit + Util.GetCollegeInfo(5);
        }
        set
        {
        }
    }
    /// <summary>
    /// 上阵英雄的上限
    /// </summary>
    static public int fightceiling
    {
        get
        {
            // Fighting slots start at 1 and grow with college bonus 1.
            return 1+ Util.GetCollegeInfo(1); 
        }
    }
    /// <summary>
    /// 减少用的mp
    /// </summary>
    static public float reduceMp
    {
        get
        {
         
            // Converts college bonus 4 from a percentage to a factor with float division, so 20
            // gives 0.8.
            return 1 - Util.GetCollegeInfo(4) / 100f ; 
        }
    }
    /// <summary>
    /// 能看到的格子
    /// </summary>
    static public int rectFog
    {
        get
        {
           // Visible cells start at 1 and grow with college bonus 3.
           return 1 + Util.GetCollegeInfo(3);
        }
    }
    public static int GetCollegeTime(int StudyTime)
    {
        int VipLv = PlayerPrefs.GetInt("VipLv", 0);
        float percent = Game.Instance.StaticData.VipInfo[VipLv + 1].CollegeTime;
        // Study time is scaled by the VIP CollegeTime factor and truncated, so 3600 with 0.9 gives
        // 3240.
        StudyTime =(int)( StudyTime * percent);
        return StudyTime ; 
    }
    public static int GetVipResTime(int productionTime)
    {
        int VipLv = PlayerPrefs.GetInt("VipLv", 0);
        float costTime = Game.Instance.StaticData.VipInfo[VipLv + 1].resTime;
        // The VIP resTime is subtracted rather than multiplied, so 600 with 30 gives 570.
        productionTime = (int)(productionTime - costTime);
        return productionTime ; 
    }
    public static int CollegeHero(int attribute, string HeroType, string bonusType)
    {
        int type = 0;
        switch (HeroType)
        {
            case "刺客" :
                type = 3; break;
            case "法师":
                type = 2; break;
            case "牧师":
                type = 5; break;
            case "游侠":
                type = 4; break;
            case "战士":
                type = 1; break;
        }
        
        return 0; 
    }
    /// <summary>
    /// Returns attribute, plus college bonus type, plus the addNum of every war-time entry whose
    /// addType matches. Types 6 to 10 map to addType 1, 3, 4, 5 and 6; any other type maps to 0.
    /// </summary>
    public static int CollegeData( int attribute ,int type)
    {
        int reType = 0;
        switch (type)
        {
            case 6: reType = 1; break;
            case 7: reType = 3; break;
            case 8: reType = 4; break;
            case 9: reType = 5; break;
            case 10: reType = 6; break;
        }
        int num = Util.GetCollegeInfo(type);
        int summv = 0;
        // A null war list contributes 0.
        if (Game.Instance.ResourcesTime.allMapWarTime != null)
        {
            for (int i = Game.Instance.ResourcesTime.allMapWarTime.Count - 1; i >= 0; i--)
            {
                if (reType == Game.Instance.ResourcesTime.allMapWarTime[i].addType)
                {
                    summv += Game.Instance.ResourcesTime.allMapWarTime[i].addNum;
                }
            }
        }
        return num + attribute + summv ; 
    }

    /// <summary>
    /// 获知语言
    /// </summary>
    public static string getLanguage()
    {
        // "中文" is the default; it and "英文" are the keys that scienceNum and the unit table
        // recognise.
        string language = PlayerPrefs.GetString("language" , "中文");
        return language ; 
    }

    /// <summary>
    /// 查看是否有新版本替换旧版本
    /// </summary>
    public static bool isNewVersion( bool isHas)
    {
        // With isHas false, the stored version is reset to "0" and true is returned.
        if (!isHas)
        {
            PlayerPrefs.SetString("nowVersion", "0");
            return true ; 
        }
        bool ret = false ;  
        TextAsset[] dataText = Resources.LoadAll<TextAsset>("ddl");
        List<int> allVersion = new List<int>(); 
        for (int i = 0; i < dataText.Length; i++)
        {
            // Unity's TextAsset name has no file extension. The last '.' part is dropped and the
            // rest concatenated without dots, so "1.2.3" becomes 12. Every name must therefore be
            // numeric, and at least one asset must exist for the last index below.
            string[] returnRes = dataText[i].name.Split('.');
            string v = string.Empty ; 
            for (int j = 0; j < returnRes.Length - 1; j++)
			{
			    v += returnRes[j] ; 
			}
            allVersion.Add(int.Parse(v));
        }
        // Sorting ascending makes the last element the highest version; true means the stored
        // version is lower.
        allVersion = allVersion.OrderBy(vv => vv).ToList() ;
        if(int.Parse(PlayerPrefs.GetString("nowVersion", "0")) < allVersion[allVersion.Count - 1])
        {
            ret = true;
        }
        return ret ; 
    }

    /// <summary>
    /// 拥有量是否足够
    /// </summary>
    public static Color enoughRes( string type , int num)
    {
        Color ret = Color.white;
        // Returns red when the stored amount of type is below num, and white otherwise, including
        // an exact match.
        if (Saver.GetRes(type) < num)
        {
            ret = Color.red;
        }
        return ret ;    
    }

    /// <summary>
    /// 数值科学技术法
    /// </summary>
    public static string scienceNum( int num)
    {
        // Shortens a count with the suffixes in unit for the current language; any other language
        // returns an empty string.
        string doneString = string.Empty;
        int i = 0;
        int j = 0;
        switch (getLanguage())
        {
            case "中文":
                {
                    // "中文" divides by 10000 per step and keeps the thousands digit of the last
                    // remainder as one decimal. For example, 123456 gives j 3 and num 12, so
                    // "12.3" plus the first suffix.
                    for (; num >= 10000 && i < unit[Saver.getLanguage()].Length; i++)
                    {
                        j = (num % 10000) / 1000 ;
                        num /= 10000;
                    }
                    string xiao = j > 0 ? "." + j : string.Empty;
                    doneString = num + xiao + unit[Saver.getLanguage()][i];
                    break;
                }
            case "英文":
                {
                    // "英文" divides by 1000 while the value is at least 10000: 1234567 becomes 1234
                    // with "k", and 12345 becomes 12 with "k". Values below 10000 keep the empty
                    // suffix.
                    for (; num >= 10000 && i < unit[Saver.getLanguage()].Length; i++)
                    {
                       num /= 1000;
                    }
                    doneString = num + unit[Saver.getLanguage()][i];
                    break;
                }
        }
        return doneString ; 
    }
    /// <summary>
    /// 阵营羁绊判断
    /// </summary>
    public static int buffJudge( int[] camp)
    {
        // Returns the 1-based index of the last camp rule that matches the team, or 0 when none
        // does. Each camp value must lie between 0 and 6 to index sumCamp.
        int duiYingIndex = 0 ; 
        List<int[]> allCampRule = DataTools.CampDes();
         int[] sumCamp = new int[7];
         for (int i = 0; i < camp.Length; i++)
         {
             sumCamp[camp[i]] += 1;
         }
        
         for (int i = 0; i < allCampRule.Count ; i++)
         { 
             int countzy = 0;
             // Rule entry j is compared with the count of camp j + 1, and the first mismatch stops
             // that rule. Rule {2, 0, 1} matches two heroes of camp 1, none of camp 2 and one of
             // camp 3, whatever the other camps hold; an empty rule never matches.
             for (int j = 0; j < allCampRule[i].Length; j++)
             {
                 if (sumCamp[j + 1] == allCampRule[i][j])
                 {
                     countzy++;
                 }
                 else
                 {
                     break;
                 }
                 if (countzy == allCampRule[i].Length)
                 {
                     duiYingIndex = i + 1;
                 }
             }
         }
         return duiYingIndex ; 
    }
    /// <summary>
    /// Builds one HeroFight per key of index, in the dictionary's key order. A key is an SQLhero
    /// index whose value holds current hp first. A key of 0 or below yields a null entry, so slot
    /// positions stay aligned.
    /// </summary>
    public static List<HeroFight> GetHeroData(Dictionary<int, int[]> index)
    {
        List<HeroFight> heroFight = new List<HeroFight>();
        int m = 0;
        foreach (int i in index.Keys)
        {
            if (i <= 0)
            {
                heroFight.Add(null);
                m++;
                continue;
            }
            AboutHeroArgs aha = DataTools.GetAboutHeroDes(Game.Instance.Create.SQLhero[i].tableID);
            HeroFight hf = new HeroFight();
            // Activity is the 1-based position in the list, counting null slots.
            hf.Activity = m + 1;
            hf.HP = index[i][0];
            // MaxHp is recomputed with equipment and suit bonuses, while HP comes from the saved
            // state.
            hf.MaxHp = equipmentHP(i);
            hf.Attract = Game.Instance.Create.SQLhero[i].att;
            hf.Def = Game.Instance.Create.SQLhero[i].def;
            hf.Speed = Game.Instance.Create.SQLhero[i].speed;
            hf.Skill = aha.m_heroActiveSkill;
            hf.HeroLv = Game.Instance.Create.SQLhero[i].lv;
            hf.id = aha.m_id;
            hf.sqlId = i;
            hf.advance = Game.Instance.Create.SQLhero[i].advance;
            #region 是否触发技能效果
            hf.skillId = aha.SkillId;
            hf.skillTuro = aha.SkillTuro;
            hf.normalId = aha.NormalId;
            hf.normalTuro = aha.NormalTuro;
            #endregion
            Dictionary<string, string> passive = new Dictionary<string, string>();
            for (int k = 0; k < 3; k++)
            {
                if (aha.m_heroPassiveState[k] == string.Empty || aha.m_heroPassiveState[k] == null)
                {
                    continue;
                }
                // The level for passive slot k is checked as skill number k + 2, using advance
                // when it is below 6 and the star count otherwise.
                int skillState = SkillLv(k + 2,aha, Game.Instance.Create.SQLhero[i].advance < 6 ? Game.Instance.Create.SQLhero[i].advance : Game.Instance.Create.SQLhero[i].star);
                if (skillState != 0)
                {
                    // The key joins the passive state with k, so each slot adds one unique key.
                    // The skill comes from m_heroPassiveSkill at k times the level, so k 2 at
                    // level 2 reads index 4.
                    passive.Add(aha.m_heroPassiveState[k] + "_" + k.ToString(), aha.m_heroPassiveSkill[k * skillState]);
                }
            }
            hf.PassiveSkill = passive;
            heroFight.Add(hf);
            m++;
        }
        return heroFight;
    }

    /// <summary>
    /// Returns 0 when the hero has fewer than i skills. For m_star 1 to 6 it returns 1 when one of
    /// the first m_star advance rows names skill i in column 4. For 7, 8 and 9 it gives level 2 to
    /// skills up to 1, 2 and 3 respectively and level 1 to the rest; other values give 0. Example:
    /// m_star 8 gives 2 for i 2 and 1 for i 3.
    /// </summary>
    public static int SkillLv(int i, AboutHeroArgs haa,int m_star)
    {
        int skillState = 0;
        if (haa.m_skillNum >= i)
        {
            switch (m_star)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    {
                        // m_heroAdcance must hold at least m_star rows.
                        for (int j = 0; j < m_star; j++)
                        {
                            if (haa.m_heroAdcance[j][4] == i)
                            {
                                skillState = 1;
                                break;
                            }
                        }
                        break;
                    }
                case 7:
                    {
                        if (i == 1 && i != 0)
                        {
                            skillState = 2;
                        }
                        else
                        {
                            skillState = 1;
                        }
                        break;
                    }
                case 8:
                    {
                        if (i <= 2 && i != 0)
                        {
                            skillState = 2;
                        }
                        else
                        {
                            skillState = 1;
                        }
                        break;
                    }
                case 9:
                    {
                        if (i <= 3 && i != 0)
                        {
                            skillState = 2;
                        }
                        else
                        {
                            skillState = 1;
                        }
                        break;
                    }
            }
        }

        return skillState;
    }
    #region 七日活动
    /// <summary>
    /// 获取七日活动的达成进度
    /// </summary>
    public static int GetStar5Prog() 
    {
        // Progress is stored under "E_TBuyStar5" and is 0 when unset.
        return PlayerPrefs.GetInt("E_TBuyStar5", 0);
    }
    /// <summary>
    /// 设置七日活动的达成进度
    /// </summary>
    public static void SetStar5Prog(int num)
    {
        PlayerPrefs.SetInt("E_TBuyStar5",num) ;
    }
    #endregion
    /// <summary>
    /// Computes the remaining time of a NeedMin-minute timer started at the stamp saved by
    /// SetTimerStamp under ConstsStr. Element 0 is the seconds as text, and element 1 is the time
    /// as "HH:MM:SS".
    /// </summary>
    public static string[] GetTimeFormatAndComplete(string ConstsStr, int NeedMin)
    {
        string[] returnArray = new string[] { string.Empty , string.Empty} ;
        int lastTime = GetTimerLast(ConstsStr);
        long nowTime = Game.Instance.ResourcesTime.GameResourcesTime;
        // Minutes become seconds, and time past the end is clamped to 0. Example: 30 minutes with
        // 100 seconds elapsed leave 1700, shown as "00:28:20".
        long resTime = NeedMin * 60 - (System.Int64)(nowTime - lastTime);
        if (resTime < 0)
        {
            resTime = 0;
        }
        returnArray[0] = resTime + string.Empty ; 
        string hour = (resTime / 3600).ToString();
        string minute = ((resTime % 3600) / 60).ToString();
        string second = (resTime % 60).ToString();
        // Each part is split into two digits, with a single-digit value getting a leading 0.
        returnArray[1] = string.Format("{0}{1}:{2}{3}:{4}{5}", hour.Length == 2 ? int.Parse(hour.Substring(0, 1)) : 0, hour.Length == 2 ? int.Parse(hour.Substring(1, 1)) : int.Parse(hour.Substring(0, 1)),
                                            minute.Length == 2 ? int.Parse(minute.Substring(0, 1)) : 0, minute.Length == 2 ? int.Parse(minute.Substring(1, 1)) : int.Parse(minute.Substring(0, 1)),
                                            second.Length == 2 ? int.Parse(second.Substring(0, 1)) : 0, second.Length == 2 ? int.Parse(second.Substring(1, 1)) : int.Parse(second.Substring(0, 1)));
        return returnArray;
    }
    /// <summary>
    /// When mapName is set, appends a new war entry starting at the current game time to the global
    /// list and sends EB_Colleget_hide. The warDes list passed in is then saved under "warTime".
    /// </summary>
    public static void SetWarTime(List<warCdDes> warDes, string mapName = null, int x = 0 , int y = 0 , int time = 0 , int kind = 0 , int addNum = 0)
    {
        if (mapName != null)
        {
            warCdDes des = new warCdDes();
            des.mapName = mapName;
            des.x = x;
            des.y = y;
            des.startCd = Game.Instance.ResourcesTime.GameResourcesTime;
            des.time = time;
            des.addType = kind;
            des.addNum = addNum;
            Game.Instance.ResourcesTime.allMapWarTime.Add(des);
            MVC.SendEvent("EB_Colleget_hide",0 ) ;
        }

        string save = null;
        int i = 0;
        foreach (warCdDes des in warDes )
        {
            if (i == 0)
            {
                // Entries are joined by '|', with fields as
                // "mapName_x_y_startCd_time_addType_addNum". GetWarTime splits on the same
                // characters, so a map name must contain neither '_' nor '|'. An empty list leaves
                // save null.
                save = des.mapName + "_" + des.x + "_" + des.y + "_" + des.startCd + "_" + des.time + "_" + des.addType + "_" + des.addNum;
            }
            else
            {
                save += "|" + des.mapName + "_" + des.x + "_" + des.y + "_" + des.startCd + "_" + des.time + "_" + des.addType + "_" + des.addNum;
            }
            i++;
        }
        PlayerPrefs.SetString("warTime" , save);
    }
    public static List<warCdDes> GetWarTime(List<warCdDes> warDes)
    {
        // Parsed entries are appended to the list passed in, which is not cleared first.
        string warString = PlayerPrefs.GetString("warTime", null);
        if (warString != null && warString != string.Empty)
        {
            string[] warList = warString.Split('|');
            for (int i = 0; i < warList.Length; i++)
            {
                string[] needDes = warList[i].Split('_');
                warCdDes des = new warCdDes();
                des.mapName = needDes[0];
                des.x = int.Parse(needDes[1] );
                des.y = int.Parse(needDes[2]);
                des.startCd = long.Parse(needDes[3]);
                des.time = int.Parse(needDes[4]);
                des.addType = int.Parse(needDes[5]);
                des.addNum = int.Parse(needDes[6]);
                warDes.Add(des);
            }
        }
        return warDes;
    }
    public static string[] GetTimeFormatAndMapComplete(long startCD, int NeedMin)
    {
        string[] returnArray = new string[] { string.Empty, string.Empty };
        long lastTime = startCD;
        long nowTime = Game.Instance.ResourcesTime.GameResourcesTime;
        // Unlike GetTimeFormatAndComplete, NeedMin is used as seconds and the start comes from the
        // caller. Example: 600 with 90 elapsed leaves 510, shown as "00:08:30".
        long angle = NeedMin - (System.Int64)(nowTime - lastTime);
        if (angle < 0)
        {
            angle = 0;
        }
        returnArray[0] = angle + string.Empty;
        string hour = (angle / 3600).ToString();
        string minute = ((angle % 3600) / 60).ToString();
        string second = (angle % 60).ToString();
        returnArray[1] = string.Format("{0}{1}:{2}{3}:{4}{5}", hour.Length == 2 ? int.Parse(hour.Substring(0, 1)) : 0, hour.Length == 2 ? int.Parse(hour.Substring(1, 1)) : int.Parse(hour.Substring(0, 1)),
                                            minute.Length == 2 ? int.Parse(minute.Substring(0, 1)) : 0, minute.Length == 2 ? int.Parse(minute.Substring(1, 1)) : int.Parse(minute.Substring(0, 1)),
                                            second.Length == 2 ? int.Parse(second.Substring(0, 1)) : 0, second.Length == 2 ? int.Parse(second.Substring(1, 1)) : int.Parse(second.Substring(0, 1)));
        return returnArray;
    }

    public static string[] GetTimeFixedUpdate()
    {
        string[] returnArray = new string[] { string.Empty, string.Empty };
        long TimeInterval = 86400;
        long nowTime = Game.Instance.ResourcesTime.GameResourcesTime;
        int timeStamp = GetTime(nowTime);
        // Remaining time is 86400 minus the game time itself, so it is positive only while that
        // time is below 86400. Example: 80000 leaves 6400, shown as "01:46:40".
        long angle = TimeInterval - nowTime;
        if (angle < 0)
        {
            angle = 0;
        }
        returnArray[0] = angle + string.Empty;
        string hour = (angle / 3600).ToString();
        string minute = ((angle % 3600) / 60).ToString();
        string second = (angle % 60).ToString();
        returnArray[1] = string.Format("{0}{1}:{2}{3}:{4}{5}", hour.Length == 2 ? int.Parse(hour.Substring(0, 1)) : 0, hour.Length == 2 ? int.Parse(hour.Substring(1, 1)) : int.Parse(hour.Substring(0, 1)),
                                            minute.Length == 2 ? int.Parse(minute.Substring(0, 1)) : 0, minute.Length == 2 ? int.Parse(minute.Substring(1, 1)) : int.Parse(minute.Substring(0, 1)),
                                            second.Length == 2 ? int.Parse(second.Substring(0, 1)) : 0, second.Length == 2 ? int.Parse(second.Substring(1, 1)) : int.Parse(second.Substring(0, 1)));
        return returnArray;
    }
    public static int GetTime(long nowTime)
    {
        // Converts via text, so a value outside the int range makes int.Parse throw
        // OverflowException.
        int timeStamp = int.Parse(nowTime.ToString());
        return timeStamp;
    }
    public static int GetNowTime()
    {
        int timeStamp = int.Parse(GetTimeStamp());
        return timeStamp;
    }
    public static string GetTimeStamp()
    {
        // Gives seconds since the Unix epoch in UTC, with Convert.ToInt64 rounding fractional
        // seconds to the nearest integer.
        TimeSpan ts = DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return Convert.ToInt64(ts.TotalSeconds).ToString();
    }
    public static void SetTimerStamp( string s)
    {
        // Saves the current game time under key s as an int; GetTimerLast reads it back, returning
        // 0 when unset.
        PlayerPrefs.SetInt(s, GetTime(Game.Instance.ResourcesTime.GameResourcesTime));
    }
    public static int GetTimerLast(string s)
    {
        return PlayerPrefs.GetInt(s, 0);
    }
    public static int GetProgress()
    {
        return 0;
    }
    public static void SetProgress( int index )
    {
        
    }
    public static int GetTowerSave()
    {
        // The tower count is 1 when nothing has been saved.
        return PlayerPrefs.GetInt("S_TowerNum", 1);
    }
    public static void SetTowerSave(int num)
    {
        PlayerPrefs.SetInt("S_TowerNum", num);
    }

    public static int GetRole()
    {
        return PlayerPrefs.GetInt("S_Role", 1);
    }
    /// <summary>
    /// 角色皮肤
    /// </summary>
    public static void SetRole(int num)
    {
        PlayerPrefs.SetInt("S_Role", num);
    }


    /// <summary>
    /// 是否拥有该角色
    /// </summary>
    public static bool GetRoleOwn( int id , string name )
    {
        // Role 1 always counts as owned. Any other role is owned once SetRoleOwn has stored the
        // flag under "Role_" + id + "_" + name.
        if (id == 1)
        {
            return true ; 
        }
        if (PlayerPrefs.GetInt("Role_"+id.ToString()+"_"+name, 0) == 0)
        {
            return false;
        }
        return true ; 
    }

    /// <summary>
    /// 设置该角色被拥有
    /// </summary>
    public static void SetRoleOwn(int id,string name)
    {
        PlayerPrefs.SetInt("Role_" + id.ToString() + "_" + name, 1);
    }

    /// <summary>
    /// 是否拥有所有角色
    /// </summary>
    public static bool GetOwnAllRoles()
    {
        if (PlayerPrefs.GetInt("S_OwnAllRoles", 0) == 0)
        {
            return false ; 
        }
        return true ; 
    }
    /// <summary>
    /// 设置拥有所有角色
    /// </summary>
    public static void SetOwnAllRole()
    {
        PlayerPrefs.SetInt("S_OwnAllRoles", 1);
    }
    

    public static void SetTimer()
    {
        // Stores the local clock parts as four separate ints, which GetTimer returns by letter.
        PlayerPrefs.SetInt("Timer_D", DateTime.Now.Day);
        PlayerPrefs.SetInt("Timer_H", DateTime.Now.Hour);
        PlayerPrefs.SetInt("Timer_M", DateTime.Now.Minute);
        PlayerPrefs.SetInt("Timer_S", DateTime.Now.Second);
    }


    public static int GetTimer( string timeType )
    {
       switch(timeType)
        {
           case "D":
             return PlayerPrefs.GetInt("Timer_D");
           case "H":
             return PlayerPrefs.GetInt("Timer_H");
           case "M":
             return PlayerPrefs.GetInt("Timer_M");
           case "S":
             return PlayerPrefs.GetInt("Timer_S");
        // An unknown letter returns -1, and an unset key returns 0.
        default:
            return -1 ; 
       }
        
    }


    
    public static List<int> GetExistingResources()
    {
        // Every run of digits becomes one value, so separators do not matter and a '-' sign is
        // dropped. The default yields five zeros.
        string s = PlayerPrefs.GetString("S_ExistingResources", "0,0,0,0,0,");
        List<int> needList = new List<int>();
        foreach (Match loopMatch in Regex.Matches(s, "[0-9]+"))
        {
            needList.Add(Convert.ToInt32(loopMatch.Value));
        }
        return needList;   
    }
    public static void SetExistingResources(string num)
    {
        PlayerPrefs.SetString("S_ExistingResources", num);
    }

    public static List<long> GetExitTerritoryTime()
    {
        string s = PlayerPrefs.GetString("S_ExitTerritoryTime", "0,0,0,0,0");
        List<long> needList = new List<long>();
        foreach (Match loopMatch in Regex.Matches(s, "[0-9]+"))
        {
            needList.Add(Convert.ToInt64(loopMatch.Value));
        }
        return needList;  
    }
    public static void SetExitTerritoryTime( string num )
    {
        PlayerPrefs.SetString("S_ExitTerritoryTime", num);
    }

    /// <summary>
    ///  0-1+0,0*  玩法类型-等级+基础值,减慢耗时*
    /// 1*  属性类型-多少属性加成*
    /// </summary>
    public static List<int> GetWorkersworkers( string ID )
    {
       // The regex takes each digit run followed by ','. For "2-3+40,15*" this method gives 40,
       // while GetWorkersIncome takes runs before '*' (15), GetWorkersLV before '+' (3) and
       // GetWorkersTime before '-' (2). The default string gives 0, 0, 1 and 0 in that same order.
       string s = PlayerPrefs.GetString("S_Workers" + ID.ToString(), "0-1+0,0*");
       List<int> needList = new List<int>();
       foreach (Match loopMatch in Regex.Matches(s, "[0-9]+,"))
       {
           foreach (Match normalMatch in Regex.Matches(Convert.ToString(loopMatch), "[0-9]+"))
           {
               needList.Add(Convert.ToInt32(normalMatch.Value));
           }
       }
        return needList; 
    }






    public static List<int> GetWorkersIncome(string ID)
    {
        string s = PlayerPrefs.GetString("S_Workers" + ID.ToString(), "0-1+0,0*");
        List<int> needList = new List<int>();
        foreach (Match loopMatch in Regex.Matches(s, "[0-9]+[*]"))
        {
            foreach (Match normalMatch in Regex.Matches(Convert.ToString(loopMatch), "[0-9]+"))
            {
                needList.Add(Convert.ToInt32(normalMatch.Value));
            }
        }
        return needList;  
    }
    public static List<int> GetWorkersLV(string ID)
    {
        string s = PlayerPrefs.GetString("S_Workers" + ID.ToString(), "0-1+0,0*");
        List<int> needList = new List<int>();
        foreach (Match loopMatch in Regex.Matches(s, "[0-9]+[+]"))
        {
            foreach (Match normalMatch in Regex.Matches(Convert.ToString(loopMatch), "[0-9]+"))
            {
                needList.Add(Convert.ToInt32(normalMatch.Value));
            }
        }
        return needList;  
    }
    public static List<int> GetWorkersTime(string ID)
    {
        string s = PlayerPrefs.GetString("S_Workers" + ID.ToString(), "0-1+0,0*");
        List<int> needList = new List<int>();
        foreach (Match loopMatch in Regex.Matches(s, "[0-9]+-"))
        {
            foreach (Match normalMatch in Regex.Matches(Convert.ToString(loopMatch), "[0-9]+"))
            {
                needList.Add(Convert.ToInt32(normalMatch.Value));
            }
        }
        return needList;  
    }
   public static string GetWorkersString(string ID)
    {
        string s = PlayerPrefs.GetString("S_Workers" + ID.ToString(), "0-1+0,0*");
        return s ; 
    }
    public static void SetWorkers(string ID ,string num)
    {
        PlayerPrefs.SetString("S_Workers" + ID.ToString(), num);
    }



    public static List<long> GetResearchStartTime(int cellId = 0)
    {
        // Each cellId has its own key, and the default "0,0" gives two zeros. Values pass through
        // Convert.ToInt32 before widening to long, so a digit run beyond the int range throws.
        string s = PlayerPrefs.GetString("S_StartTime"+cellId.ToString(), "0,0");
        List<long> needList = new List<long>();
        foreach (Match loopMatch in Regex.Matches(s, "[0-9]+"))
        {
            needList.Add((long)Convert.ToInt32(loopMatch.Value));
        }
        return needList;
    }
    public static void SetResearchStartTime(string num,int cellId = 0)
    {
        PlayerPrefs.DeleteKey("S_StartTime" + cellId.ToString());
        PlayerPrefs.SetString("S_StartTime" + cellId.ToString(), num);
    }



    public static bool GetFirstJoin()
    {
        // Returns true only on the first call ever, setting the flag as it does so.
        int firstJoin = PlayerPrefs.GetInt("S_FirstJoin", 0);
        if (firstJoin == 0)
        {
            PlayerPrefs.SetInt("S_FirstJoin", 1);

            return true;
        }

        return false;
    }
    
	public static int GetRes( string sName )
	{
        // Resources are PlayerPrefs ints keyed by name, 0 when unset.
        return PlayerPrefs.GetInt(sName, 0);
	}
    public static void SetRes(string sName, int num)
    {
        PlayerPrefs.SetInt(sName, num);
    }

    public static bool DeductRes( string key, int num)
    {
        // Deducts only when the stored amount covers num. Spending diamonds with a positive num
        // also adds num to ConsumeDiamond of SevenActivity row 1: 100 diamonds minus 30 leaves 70
        // and adds 30. A negative num always passes and raises the amount.
        if (GetRes(key) >= num)
        {
            SetRes(key, GetRes(key) - num);
            if (key == "S_Diamond" && num > 0)
            {
                SQLSevenActivity sql = Game.Instance.Create.SQLSevenActivity[1]; 
                Game.Instance.Create.ModifySQL("SevenActivity", new string[] { "ConsumeDiamond" }, new string[] { string.Empty + (sql.consumeDiamond + num) },
                         "ID", "=", string.Empty +  1);
            }
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Held only in memory. The setter mirrors it into "checkpointMap", but Checkpoint's getter
    /// returns just this field, so it is null until assigned and per-map keys then get nothing
    /// appended.
    /// </summary>
    private static string m_Checkpoint ;
    public static void saveCheckpointMap(string s)
    {
        PlayerPrefs.SetString("checkpointMap", s);
    }
    public static string getCheckpointMap()
    {
        // Returns "1" when no checkpoint map has been saved.
        return PlayerPrefs.GetString("checkpointMap", "1");
    }
    public static string Checkpoint
    {
        get
        {
            return m_Checkpoint;
        }
        set
        {
            m_Checkpoint = value;
            saveCheckpointMap(value);
        }
    }
   
    /// <summary>
    /// With refresh, draws three different buffs by percent and saves them as "a_b_c" under "map" +
    /// Checkpoint + "Buff". Without refresh, reads that string back, which must already exist.
    /// </summary>
    public static int[] getMapBuff( bool refresh = false )
    {
        int[] selectBuffId = new int[3];
        int sum = 0;
        if (refresh)
        {
            Dictionary<int, int[]> awardDes = new Dictionary<int, int[]>();
            foreach (string chec in DataTools.dataMapBuffInfo.Keys)
            {
                int buff = 0;
                int.TryParse(chec, out buff);
                // Keys that do not parse to a non-zero number are skipped.
                if (buff != 0)
                {
                    mapBuffArgs arg = DataTools.GetMapBuff(buff);
                    awardDes.Add(buff, new int[] { 0, arg.percent });
                    sum += arg.percent;
                }
            }
            for (int i = 0; i < selectBuffId.Length; i++)
            {
                // Buffs occupy consecutive ranges (num, num + percent] in key order. Percents 10
                // and 30 give (0,10] and (10,40], so a value of 25 picks the second buff. A value
                // covered by no range, such as 0, leaves that slot 0.
                int value = UnityEngine.Random.Range(0, sum);
                int num = 0;
                foreach (int j in awardDes.Keys)
                {
                    if (value > awardDes[j][0] + num && value <= awardDes[j][1] + num)
                    {
                        selectBuffId[i] = j;
                    }
                    num += awardDes[j][1];
                }
                // Removing the chosen buff keeps it from being drawn again for the next slot.
                awardDes.Remove(selectBuffId[i]);
            }
            // The save is handed to Loom.QueueOnMainThread as a lambda that captures selectBuffId.
            Loom.QueueOnMainThread(() => { PlayerPrefs.SetString("map" + Checkpoint + "Buff", selectBuffId[0] + "_" + selectBuffId[1] + "_" + selectBuffId[2]); });
        }
        else
        {
            string list = PlayerPrefs.GetString("map" + Checkpoint + "Buff", null);
            selectBuffId = System.Array.ConvertAll<string, int>(list.Split('_'), DataTools.StrToInt);
        }
        return selectBuffId;
    }
    public static List<int[]> getAward
    {
        set
        {
            // Arrays are saved with ',' between values and '|' between arrays, so
            // {{1,2,3},{8,5,1}} becomes "1,2,3|8,5,1".
            string des = string.Empty;
            for (int i = 0; i < value.Count; i++)
            {
                for (int j = 0; j < value[i].Length; j++)
                {
                    des += value[i][j];
                    if (j < value[i].Length - 1)
                    {
                        des += ",";
                    }
                }
                if (i < value.Count - 1)
                {
                    des += "|";
                }
            }
            PlayerPrefs.SetString("mapAward" + Checkpoint, des);
        }
        get
        {
            List<int[]> allAward = new List<int[]>();
            // With nothing stored, Split returns one empty string, so the list gets one
            // single-element array.
            string[] allDes = PlayerPrefs.GetString("mapAward" + Checkpoint, string.Empty).Split('|');
            for (int i = 0; i < allDes.Length; i++)
            {
                int[] des = System.Array.ConvertAll<string, int>(allDes[i].Split(','), DataTools.StrToInt);
                allAward.Add(des);
            }
            return allAward;
        }
    }
    public static int alreadyAward
    {
        get
        {
            // The count is kept per checkpoint and is 0 when unset.
            return PlayerPrefs.GetInt("alreadyAward" + Checkpoint, 0);
        }
        set
        {
            PlayerPrefs.SetInt("alreadyAward" + Checkpoint, value);
        }
    }
    /// <summary>
    /// 存档的传送点
    /// </summary>
    static public int savePortal
    {
        get
        {
            // The key "map" + Checkpoint is separate from the buff key, which adds the "Buff"
            // suffix.
            return PlayerPrefs.GetInt("map" + Checkpoint, 1);
        }
        set
        {
            PlayerPrefs.SetInt("map" + Checkpoint, value);
        }
    }

    /// <summary>
    /// 存档的区域
    /// </summary>
    static public int saveCurrPlot
    {
        get 
        {
            return PlayerPrefs.GetInt("mapCurrPlot" + Checkpoint, 1);
        }
        set
        {
            PlayerPrefs.SetInt("mapCurrPlot" + Checkpoint, value);
        }
    }

    /// <summary>
    /// 存档的战斗
    /// </summary>

    static public int savePlot
    {
        get
        {
            return PlayerPrefs.GetInt("mapPlot" +Checkpoint , 1);
        }
        set { PlayerPrefs.SetInt("mapPlot" + Checkpoint, value);
        }
    }
    /// <summary>
    /// 存档的进度
    /// </summary>
    static public int saveMapProg
    {
        get
        {
            // Returns -1 when the map has no saved progress.
            return PlayerPrefs.GetInt("mapProg" + Checkpoint, -1);
        }
        set
        {
            // Only non-negative values send E_updateProg, and the event carries the current
            // saveMapMaxProg, so the maximum should be stored first.
            PlayerPrefs.SetInt("mapProg" + Checkpoint, value);
            if (value >= 0)
            {
                MVC.SendEvent("E_updateProg", new int[] { value, Saver.saveMapMaxProg });
            }
        }
    }
    /// <summary>
    /// 存档的进度总值
    /// </summary>
    static public int saveMapMaxProg
    {
        get
        {
            return PlayerPrefs.GetInt("mapMaxProg" + Checkpoint, 0);
        }
        set
        {
            PlayerPrefs.SetInt("mapMaxProg" + Checkpoint, value);
        }
    }
   
	public static int GetTrial()
	{
        return PlayerPrefs.GetInt("S_Trial", 1);
	}
    public static void SetTrial( int num)
    {
        PlayerPrefs.SetInt("S_Trial",num);
    }




    public static int GetSignInTime()
    {
        return PlayerPrefs.GetInt("S_SignInTime", 0);
    }
    public static void SetSignInTime(int num)
    {
        PlayerPrefs.SetInt("S_SignInTime", num);
    }




    public static int GetFightSpeed()
    {
        return PlayerPrefs.GetInt("S_FightSpeed", 1);
    }
    public static void SetFightSpeed()
    {
        // Toggles between 1 and 2; any stored value other than 1 becomes 1.
        if (PlayerPrefs.GetInt("S_FightSpeed", 1) == 1)
        {
            PlayerPrefs.SetInt("S_FightSpeed", 2);
        }
        else
        {
            PlayerPrefs.SetInt("S_FightSpeed", 1);
        }
    }


    /// <summary>
    /// Holds suffixes by language. Index 0 is empty for unshortened numbers, and index i follows i
    /// division steps in scienceNum.
    /// </summary>
    private static Dictionary<string, string[]> unit = new Dictionary<string, string[]>()
    {
        {"中文",new string[]{string.Empty,"万","亿"}},
        {"英文",new string[]{string.Empty,"k","m","b","aa","bb","cc","dd","ee","ff","gg","hh","ii","jj","kk","ll","mm","nn","oo","pp","qq","rr","ss","tt","uu","vv","ww","xx","yy","zz"}}
    };
   
}
