/*
 * Loads the game's comma-separated text tables from Unity Resources into static two-level
 * dictionaries (row id, then column header, to cell text) and offers typed getters and parsers
 * over them. Init loads the general tables, each guarded by a null check, and must run before a
 * getter touches them. InitMap and InitMapPlot swap in the per-map tables for a given map name,
 * and ReleaseData nulls a fixed set of caches so a later Init reloads them. The plain getters turn
 * an id into text and parse the cell with int.Parse or float.Parse. The larger parsers unpack
 * cells packed with '_', '|', '&' and '-' into reward, monster and building argument objects,
 * reading the reward and map animation tables along the way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using UnityEngine;
//---------------------------------------
public class DataTools
{
    public static List<string> totalCanCorssLockNum = new List<string>();
    //
    static mapObjDes m_ObjDes;
    /// <summary>
    /// 存储地图标记点的描述
    /// </summary>
    public static mapObjDes saveObjDes
    {
        get { return m_ObjDes; }
        set { m_ObjDes = value; }
    }

    // 加载过的Data   字典<type,字典<编号id,字典<属性，值>>>
    public static Dictionary<string, Dictionary<string, string>> dataMapDesInfoInfo = null; // 地图说明对应信息 
    public static Dictionary<string, Dictionary<string, string>> dataTipsInfo = null; // 每日提示对应信息 
    /// <summary>
    /// Loaded once by InitMapPlot and read by GetMapBuff; it stays cached across map changes until
    /// ReleaseData clears it.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> dataMapBuffInfo = null; // 地图buff对应信息
    public static Dictionary<string, Dictionary<string, string>> dataBossInfo = null; // boss对应信息
    /// <summary>
    /// Read by mapName, MapId and mapPos, and through mapName by getMapDes. ReleaseData does not
    /// clear it, so it outlives a release.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> dataMapPosInfo = null; // 每个地图坐标对应信息
    /// <summary>
    /// Loaded once by InitMapPlot; getTreasureId picks a row id from it and GetAboutTreasure
    /// expands that row.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> dataTreasureInfo = null; // 宝物地图对应信息
    /// <summary>
    /// Replaced by every InitMapPlot call with the search award table of the map passed in, and
    /// read by GetSearchAward.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> dataSearchAwardInfo = null; // 各个地图搜索奖励对应信息
    /// <summary>
    /// Replaced by every InitMap call with the resource table of the map passed in, and read by
    /// GetmapResources.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> dataMapResourcesInfo = null; // 各个地图资源对应信息
    /// <summary>
    /// The lookup target for every award parser in this class: a reward id inside a packed award
    /// cell selects a row here, whose kinds column and id-range column are then read.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> dataRewardInfo = null; // 各个奖励种类对应信息
    public static Dictionary<string, Dictionary<string, string>> dataMonTypeInfo = null; // 各怪物类型战斗类型对应信息
    public static Dictionary<string, Dictionary<string, string>> dataMonsterInfo = null; // 每个怪物对应信息
    /// <summary>
    /// Replaced by every InitMap call with the building table of the map passed in, and read by
    /// GetMapBuilding.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> datamapBuildingInfo = null; // 地图上的Building对应信息
    /// <summary>
    /// Keyed by a mode or object name rather than a number; GetmapResources, mapMonster and
    /// GetMapBuilding copy animation, event, prefab and point values from it.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> dataresMapAnimInfo = null; // 地图动画表对应信息
    public static Dictionary<string, Dictionary<string, string>> dataDestroyInfo = null; // 英雄拆解对应信息
    public static Dictionary<string, Dictionary<string, string>> dataCampInfo = null; // 阵营表对应信息
    /// <summary>
    /// Its row "1" supplies the column list AboutHeroDeslist, so this table fixes which columns
    /// GetAboutHeroDes reads for both heroes and bosses.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> dataAboutHeroInfo = null; // 英雄相关对应信息
    /// <summary>
    /// Read by the getHeroUpRes methods, which return 0 or null for an unknown id instead of
    /// throwing.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> dataHeroUpResInfo = null; // 升阶，升级，升星对应信息
    public static Dictionary<string, Dictionary<string, string>> dataEquipmentInfo = null; // 装备表
    public static Dictionary<string, Dictionary<string, string>> dataClutterInfo = null; // 材料表
    public static Dictionary<string, Dictionary<string, string>> dataHeroesPiecesInfo = null; // 英雄碎片表
    public static Dictionary<string, Dictionary<string, string>> dataResourcesInfo = null; // 资源物品表
    public static Dictionary<string, Dictionary<string, string>> dataSuitInfo = null; // 套装表
    public static Dictionary<string, Dictionary<string, string>> dataAchievementInfo = null; // 成就表
    public static Dictionary<string, Dictionary<string, string>> dataHeroInfo = null; // 英雄表
    public static Dictionary<string, Dictionary<string, string>> dataCollegeInfo = null; //  研究院表
    public static Dictionary<string, Dictionary<string, string>> dataTerritoryInfo = null; // 矿厂表
    public static Dictionary<string, Dictionary<string, string>> dataSignInInfo = null; // 签到表
    public static Dictionary<string, Dictionary<string, string>> dataConsumeInfo = null; // 消耗表
    public static Dictionary<string, Dictionary<string, string>> dataActivityInfo = null; // 活动表
    public static Dictionary<string, Dictionary<string, string>> dataGeneralActivitiesInfo = null; // 通用活动表
    public static Dictionary<string, Dictionary<string, string>> dateTaskLineInfo = null; // 任务表
    public static Dictionary<string, Dictionary<string, string>> dateGiftInfo = null; // 每日礼包表
    public static Dictionary<string, Dictionary<string, string>> dataOfficeInfo = null; // 官府表
    public static Dictionary<string, Dictionary<string, string>> dataOffice1Info = null; // 官府建筑表
    public static Dictionary<string, Dictionary<string, string>> dataHelpInfo = null; // 帮助表
    public static Dictionary<string, Dictionary<string, string>> dataBuilding1Info = null; // 建造表
    public static Dictionary<string, Dictionary<string, string>> dataChallengeInfo = null; // 挑战顶部表
    public static Dictionary<string, Dictionary<string, string>> dataTowerInfo = null; // 爬塔
    public static Dictionary<string, Dictionary<string, string>> dataLuckyInfo = null; // 幸运商店表
    public static Dictionary<string, Dictionary<string, string>> dataBazaarInfo = null; //  集市
    public static Dictionary<string, Dictionary<string, string>> dataAltarBazaarInfo = null; // 祭坛物品表
    public static Dictionary<string, Dictionary<string, string>> dataMapBazaarInfo = null; // 地图商店
    public static Dictionary<string, Dictionary<string, string>> dataDreamlandtowerInfo = null; // 幻梦塔
    /// <summary>
    /// Holds the plot table of the last non-maze map passed to InitMapPlot; ReleaseData leaves it
    /// in place.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> dataPlotInfo = null; // 剧情
    public static Dictionary<string, Dictionary<string, string>> dataChallengeGoldInfo = null; //   挑战金币boss表
    public static Dictionary<string, Dictionary<string, string>> dataChallengeBraveInfo = null; // 挑战勇气boss表
    public static Dictionary<string, Dictionary<string, string>> dataChallengeHeroInfo = null; //  英雄boss表
    public static Dictionary<string, Dictionary<string, string>> dataVipInfo = null; // vip表
    public static Dictionary<string, Dictionary<string, string>> dataMonthCardInfo = null; //  月卡表
    public static Dictionary<string, Dictionary<string, string>> dataMissionInfo = null; // 联盟任务表
    public static Dictionary<string, Dictionary<string, string>> dataStoreInfo = null; //  商店
    public static Dictionary<string, Dictionary<string, string>> dataOnlineRewardInfo = null; // 在线奖励表
    public static Dictionary<string, Dictionary<string, string>> dataBeginGuideInfo = null; //  指导
    public static Dictionary<string, Dictionary<string, string>> dataOpenAnimInfo = null; //  开场动画
    public static Dictionary<string, Dictionary<string, string>> dataGemInfo = null; //  宝石表
    /// <summary>
    /// Filled by loadDataByFileName through LoadDataByPath, so its outer keys are row positions
    /// "0", "1", ... rather than first-cell ids.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> dataInfo = null; // 其它
    /// <summary>
    /// Read by GetLangAge: each row is found by a text key and each column holds one language
    /// variant, matched against the system language name.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> langage = null; //语言表
    public static Dictionary<string, Dictionary<string, string>> HeroExperienceInfo = null; //经验表
    public static Dictionary<string, Dictionary<string, string>> BuyProduct = null; //产品信息表

    public static string oldMusicName;
    public static List<HeroFight> hero; // 英雄战斗设置
    public static List<List<int[]>> monster; // 怪物设置
    public static Dictionary<int, int> monsterHP; // 怪物血量
    // 战斗奖励表
    public static List<List<fAward>> reward;

    public static int custom;
    public static int custom2;
    public static int fightIndex;

    const string path = "Assets/Game/Resources/Data/"; //最初路径
    /// <summary>
    /// Column headers of the AboutHeroInfo row whose id is "1", captured by Init; GetAboutHeroDes
    /// walks these names in order, so the hero and boss tables are read through the same set of
    /// columns.
    /// </summary>
    static ArrayList AboutHeroDeslist;
    /// <summary>
    /// init
    /// </summary>
    public DataTools()
    {
    }

    /// <summary>
    /// Loads every general table that is still null and then rebuilds AboutHeroDeslist, so a second
    /// call reloads only what ReleaseData cleared. Tables load in statement order. A missing asset
    /// makes LoadData throw at that table, and every table after it in this method stays null. The
    /// AboutHeroDeslist step needs AboutHeroInfo to have a row with id "1"; otherwise the indexer
    /// throws KeyNotFoundException and the tables loaded after it (OpenAnimInfo, OnlineRewardInfo,
    /// BeginGuideInfo, GemInfo, GiftInfo) stay null.
    /// </summary>
    public static void Init()
    {
        if (langage == null)
        {
            langage = LoadData(path, "Language");
        }
        if (HeroExperienceInfo == null)
        {
            HeroExperienceInfo = LoadData(path, "HeroExperienceInfo");
        }
        if (dataActivityInfo == null)
        {
            dataActivityInfo = LoadData(path, "ActivityInfo");
        }
        if (dataGeneralActivitiesInfo == null)
        {
            dataGeneralActivitiesInfo = LoadData(path, "GeneralActivities");
        }
        // 加载任务表
        if (dateTaskLineInfo == null)
        {
            dateTaskLineInfo = LoadData(path, "TaskLineInfo");
        }
        if (BuyProduct == null)
        {
            BuyProduct = LoadData(path, "BuyProduct");
        }
        if (dataMapDesInfoInfo == null)
        {
            // mapDesInfo rows are turned into objects by getMapDes, which also needs mapPosInfo,
            // loaded just below, to resolve a map id to its name.
            dataMapDesInfoInfo = LoadData(path, "mapDesInfo");
        }
        if (dataTipsInfo == null)
        {
            dataTipsInfo = LoadData(path, "TipsInfo");
        }
        if (dataMapPosInfo == null)
        {
            // Sub-folder names go straight into the Resources path, so this reads
            // Resources/Data/mapData/mapPosInfo.
            dataMapPosInfo = LoadData(path, "mapData/mapPosInfo");
        }

        if (dataRewardInfo == null)
        {
            // Loaded before any map table is parsed; GetAboutTreasure, GetSearchAward,
            // GetmapResources, mapMonster and GetMapBuilding all index it while they parse award
            // cells.
            dataRewardInfo = LoadData(path, "mapData/rewardInfo");
        }
        if (dataMonTypeInfo == null)
        {
            dataMonTypeInfo = LoadData(path, "mapData/monTypeInfo");
        }
        if (dataMonsterInfo == null)
        {
            dataMonsterInfo = LoadData(path, "mapData/monsterInfo");
        }
        if (dataresMapAnimInfo == null)
        {
            // Needed by GetmapResources, mapMonster and GetMapBuilding, which turn a mode or name
            // cell into animation, event, prefab and point values, so Init must run before those.
            dataresMapAnimInfo = LoadData(path, "mapData/resMapAnimInfo");
        }
        if (dataDestroyInfo == null)
        {
            dataDestroyInfo = LoadData(path, "HeroDestroyInfo");
        }
        if (dataCampInfo == null)
        {
            dataCampInfo = LoadData(path, "CampInfo");
        }
        if (dataBossInfo == null)
        {
            // Read by GetAboutHeroDes in place of AboutHeroInfo; it is indexed with the
            // AboutHeroInfo column names, so its rows need those columns.
            dataBossInfo = LoadData(path, "BossInfo");
        }
        if (dataAboutHeroInfo == null)
        {
            dataAboutHeroInfo = LoadData(path, "AboutHeroInfo");
        }
        if (dataHeroUpResInfo == null)
        {
            dataHeroUpResInfo = LoadData(path, "HeroUpResInfo");
        }
        if (dataEquipmentInfo == null )
        {
            dataEquipmentInfo = LoadData(path, "EquipmentInfo");
        }
        if (dataClutterInfo == null)
        {
            dataClutterInfo = LoadData(path, "ClutterInfo");
        }
        if (dataHeroesPiecesInfo == null)
        {
            dataHeroesPiecesInfo = LoadData(path, "HeroesPiecesInfo");
        }
        if (dataResourcesInfo == null)
        {
            dataResourcesInfo = LoadData(path, "ResourcesInfo");
        }
        if (dataSuitInfo == null)
        {
            dataSuitInfo = LoadData(path, "SuitInfo");
        }
        if (dataAchievementInfo == null)
        {
            dataAchievementInfo = LoadData(path, "AchievementInfo");
        }
        if (dataHeroInfo == null)
        {
            dataHeroInfo = LoadData(path, "HeroInfo");
        }
        if (dataCollegeInfo == null)
        {
            dataCollegeInfo = LoadData(path, "CollegeInfo");
        }
        if (dataTerritoryInfo == null)
        {
            dataTerritoryInfo = LoadData(path, "TerritoryInfo");
        }
        if (dataConsumeInfo == null)
        {
            dataConsumeInfo = LoadData(path, "ConsumeInfo");
        }
        if (dataSignInInfo == null)
        {
            dataSignInInfo = LoadData(path, "SignInInfo");
        }
        if (dataOfficeInfo == null)
        {
            dataOfficeInfo = LoadData(path, "OfficeInfo");
        }
        if (dataHelpInfo == null)
        {
            dataHelpInfo = LoadData(path, "HelpInfo");
        }
        if (dataOffice1Info == null)
        {
            dataOffice1Info = LoadData(path, "OfficeInfo1");
        }
        if (dataBuilding1Info == null)
        {
            dataBuilding1Info = LoadData(path, "BuildingInfo1");
        }
        if (dataChallengeInfo == null)
        {
            dataChallengeInfo = LoadData(path, "ChallengeInfo");
        }
        if (dataTowerInfo == null)
        {
            dataTowerInfo = LoadData(path, "TowerInfo");
        }
        if (dataLuckyInfo == null)
        {
            // The asset name LuckyArgs differs from the field name; the GetLucky getters read this
            // table.
            dataLuckyInfo = LoadData(path, "LuckyArgs");
        }
        if (dataBazaarInfo == null)
        {
            dataBazaarInfo = LoadData(path, "BazaarInfo");
        }
        if (dataAltarBazaarInfo == null)
        {
            dataAltarBazaarInfo = LoadData(path, "AltarBazaarInfo");
        }
        if (dataMapBazaarInfo == null)
        {
            dataMapBazaarInfo = LoadData(path, "MapBazaarInfo");
        }
        if (dataDreamlandtowerInfo == null)
        {
            dataDreamlandtowerInfo = LoadData(path, "Dreamlandtower");
        }
        if (dataChallengeGoldInfo == null)
        {
            dataChallengeGoldInfo = LoadData(path, "ChallengeGoldInfo");
        }
        if (dataChallengeBraveInfo == null)
        {
            dataChallengeBraveInfo = LoadData(path, "ChallengeBraveInfo");
        }
        if (dataChallengeHeroInfo == null)
        {
            dataChallengeHeroInfo = LoadData(path, "ChallengeHeroInfo");
        }
        if (dataVipInfo == null)
        {
            dataVipInfo = LoadData(path, "VipInfo");
        }
        if (dataMonthCardInfo == null)
        {
            dataMonthCardInfo = LoadData(path, "MonthCardInfo");
        }
        if (dataMissionInfo == null)
        {
            dataMissionInfo = LoadData(path, "MissionInfo");
        }
        if (dataStoreInfo == null)
        {
            dataStoreInfo = LoadData(path, "StoreInfo");
        }
        // Placed after AboutHeroInfo is certain to be non-null. The column order here is the
        // dictionary's enumeration order for row "1", which is the order GetAboutHeroDes visits
        // columns in.
        AboutHeroDeslist = new ArrayList(dataAboutHeroInfo["1"].Keys);
        if (dataOpenAnimInfo == null)
        {
            dataOpenAnimInfo = LoadData(path, "OpenAnimInfo");
        }
        if (dataOnlineRewardInfo == null)
        {
            dataOnlineRewardInfo = LoadData(path, "OnlineRewardInfo");
        }
        if (dataBeginGuideInfo == null)
        {
            dataBeginGuideInfo = LoadData(path, "BeginGuideInfo");
        }
        if (dataGemInfo == null)
        {
            dataGemInfo = LoadData(path, "GemInfo");
        }
        if (dateGiftInfo == null)
        {
            dateGiftInfo = LoadData(path, "GiftInfo");
        }
    }
    /// <summary>
    /// Prepares the plot and search tables for map i. The buff and treasure tables load once and
    /// then stay cached. The search award table is reloaded from mapData/searchAward{i}Info on
    /// every call, so i = "2" reads mapData/searchAward2Info. When i is "maze", the plot reload and
    /// the StaticData refresh are both skipped, so dataPlotInfo keeps whatever an earlier map
    /// loaded, or stays null.
    /// </summary>
    public static void InitMapPlot(string i)
    {
        if (dataMapBuffInfo == null)
        {
            dataMapBuffInfo = LoadData(path, "mapData/mapBuffInfo");
        }
        if (dataTreasureInfo == null)
        {
            dataTreasureInfo = LoadData(path, "mapData/TreasureInfo");
        }
        if (dataSearchAwardInfo == null)
        {
            dataSearchAwardInfo = LoadData(path, "mapData/searchAward" + i + "Info");
        }
        else
        {
            // Clear empties the old dictionary object before the field is replaced, so any
            // reference to it taken earlier now sees no rows rather than the previous map's rows.
            dataSearchAwardInfo.Clear();
            dataSearchAwardInfo = LoadData(path, "mapData/searchAward" + i + "Info");
        }
        if (dataPlotInfo == null)
        {
            if (i != "maze")
            {
                dataPlotInfo = LoadData(path, "mapData/Plot" + i + "Info");
            }
        }
        else
        {
            if (i != "maze")
            {
                // Same clearing of the old plot table; this runs only for non-maze maps, matching
                // the reload beside it.
                dataPlotInfo.Clear();
                dataPlotInfo = LoadData(path, "mapData/Plot" + i + "Info");
            }
        }
        if (i != "maze")
        {
            // Called only after dataPlotInfo has been replaced for this map, and only under the
            // same non-maze condition that guards the reload.
            Singleton<Game>.Instance.StaticData.InitPlotInfo();
        }
    }
    /// <summary>
    /// Swaps in the resource and building tables of one map, read from mapData/map{i}ResourcesInfo
    /// and mapData/map{i}BuildingInfo; i = "1" gives mapData/map1BuildingInfo. Both are reloaded on
    /// every call, so GetmapResources and GetMapBuilding read the map passed most recently.
    /// </summary>
    public static void InitMap(string i)
    {
        if (dataMapResourcesInfo == null)
        {
            dataMapResourcesInfo = LoadData(path, "mapData/map" + i + "ResourcesInfo");
        }
        else
        {
            dataMapResourcesInfo.Clear();
            dataMapResourcesInfo = LoadData(path, "mapData/map" + i + "ResourcesInfo");
        }

        if (datamapBuildingInfo == null)
        {
            datamapBuildingInfo = LoadData(path, "mapData/map" + i + "BuildingInfo");
        }
        else
        {
            datamapBuildingInfo.Clear();
            datamapBuildingInfo = LoadData(path, "mapData/map" + i + "BuildingInfo");
        }

    }

    /// <summary>
    /// Nulls the listed caches so the next Init, InitMap or InitMapPlot reloads them from
    /// Resources. Tables not listed keep their rows: langage, HeroExperienceInfo, BuyProduct,
    /// dataActivityInfo, dataGeneralActivitiesInfo, dateTaskLineInfo, dataMapPosInfo and
    /// dataPlotInfo. AboutHeroDeslist also keeps its column names. A getter over a nulled table
    /// throws NullReferenceException until that table is loaded again.
    /// </summary>
    public static void ReleaseData()
    {
        dataMapDesInfoInfo = null;
        dataTipsInfo = null;
        dataMapBuffInfo = null;
        dataCampInfo = null;
        dataTreasureInfo = null;
        dataMapResourcesInfo = null;
        dataSearchAwardInfo = null;
        dataRewardInfo = null;
        dataMonTypeInfo = null;
        dataMonsterInfo = null;
        datamapBuildingInfo = null;
        dataresMapAnimInfo = null;
        dataDestroyInfo = null;
        dataAboutHeroInfo = null;
        dataBossInfo = null;
        dataHeroUpResInfo = null;
        dataEquipmentInfo = null;
        dataClutterInfo = null;
        dataHeroesPiecesInfo = null;
        dataResourcesInfo = null;
        dataSuitInfo = null;
        dataAchievementInfo = null;
        dataHeroInfo = null;
        dataCollegeInfo = null;
        dateGiftInfo = null;
        dataTerritoryInfo = null;
        dataSignInInfo = null;
        dataOfficeInfo = null;
        dataHelpInfo = null;
        dataOffice1Info = null;
        dataBuilding1Info = null;
        dataChallengeInfo = null;
        dataTowerInfo = null;
        dataLuckyInfo = null;
        dataBazaarInfo = null;
        dataMapBazaarInfo = null;
        dataAltarBazaarInfo = null;
        dataDreamlandtowerInfo = null;
        dataChallengeBraveInfo = null;
        dataChallengeHeroInfo = null;
        dataChallengeGoldInfo = null;
        dataVipInfo = null;
        dataMonthCardInfo = null;
        dataMissionInfo = null;
        dataInfo = null;
        dataStoreInfo = null;
        dataOpenAnimInfo = null;
        dataOnlineRewardInfo = null;
        dataBeginGuideInfo = null;
        dataGemInfo = null;
    }

    /// <summary>
    /// 按系统语言获取对应文本
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string GetLangAge(string key)
    {
        // There are three outcomes. With no language table loaded, the result is the bare system
        // language name. With the table loaded but no row for key, it is "无" followed by the key.
        // Otherwise a placeholder naming the language and key is set first, then replaced by the
        // cell of the first column, in the row's enumeration order, whose header contains the
        // system language name.
        string s = string.Empty;
        if (langage != null)
        {
            if (langage.ContainsKey(key))
            {
                Dictionary<string, string> dir = langage[key];
                // SystemLanguage.ToString gives the enum name, for example English or
                // ChineseSimplified. Because matching uses Contains, the name Chinese also matches
                // a header ChineseSimplified or ChineseTraditional, and whichever comes first in
                // the row wins.
                string language = Application.systemLanguage.ToString();
                s = "无langage:" + language + ",key=" + key;
                foreach (string keys in dir.Keys)
                {
                    if (keys.Contains(language))
                    {
                        s = dir[keys];
                        break;
                    }
                }

            }
            else
            {
                // Returns at once, so a missing key yields "无" plus the key, while a key whose row
                // lacks this language yields the longer placeholder set above.
                return "无" + key;
            }
        }
        else
        {
            // Without the table there is no lookup at all; the language enum name stands in for
            // the text.
            s = Application.systemLanguage.ToString();
        }
        return s;
    }

    /// <summary>
    /// 默认加载所有给定路径下的某个文件
    /// </summary>
    /// <param name="sPath"></param>
    /// <param name="sName"></param>
    /// <returns></returns>
    public static Dictionary<string, Dictionary<string, string>> LoadData(string sPath, string sName)
    {
        Dictionary<string, Dictionary<string, string>> data = new Dictionary<string, Dictionary<string, string>>();
        string text = string.Empty;
        // Resources.Load returns null for a missing asset and the cast keeps it null, so the
        // ToString call below throws NullReferenceException.
        TextAsset txt = Resources.Load("Data/" + sName, typeof(TextAsset)) as TextAsset;
        text = txt.ToString();
        // Splitting on '\n' alone leaves a '\r' at the end of each line of a CRLF file, which is
        // why headers and cells are cleaned one by one below.
        string[] str = text.Split('\n');//初始是按行划分的 此时是行的数组

        string temp;
        string[] keys = null;
        Dictionary<string, string> tem = null;
        for (int i = 0; i < str.Length; i++)
        {
            temp = str[i];
            // Blank lines, the empty piece after a final newline and any line shorter than 3
            // characters are skipped; a CRLF blank line is "\r", length 1, and is caught by the
            // length test.
            if (temp == null || temp == string.Empty || temp.Length < 3)
            {
                continue; //中止此次执行
            }
            // The header test uses the raw line index, so the header must be the file's very first
            // line.
            if (i == 0)  //如果是str的第一个值 
            {
                // Headers keep any trailing '\r' here; it is removed only when they become
                // dictionary keys below.
                int keyslen = temp.Split(',').Length;    //按照，划分字符串 获取划分后的长度
                keys = new string[keyslen];
                for (int j = 0; j < keyslen; j++)
                {
                    keys[j] = temp.Split(',')[j];    //重写keys 重写为类似id，ext
                }
            }
            else if (i >= 1)
            {
                // This row's own cell count bounds the loop, not the header count. A row with more
                // cells than headers throws IndexOutOfRangeException. A row with fewer cells lacks
                // the trailing keys, and a getter that asks for one of them throws
                // KeyNotFoundException.
                int valuelen = temp.Split(',').Length;
                tem = new Dictionary<string, string>();
                for (int k = 0; k < valuelen; k++)
                {
                    // Two identical headers make Add throw ArgumentException on the first data
                    // row.
                    tem.Add(keys[k].Replace("\r", string.Empty), temp.Split(',')[k].Replace("\r", string.Empty));    //重写给字典赋值 第一个为关键字后面为 对应描述											
                }

                // The row key is the first cell, so getters that pass index.ToString() match this
                // id text, not a position; two rows with the same first cell make Add throw
                // ArgumentException.
                data.Add(temp.Split(',')[0].Replace("\r", string.Empty), tem);
            }
        }
        return data;
    }
    /// <summary>
    /// 通过移动至文件的路径 加载到内存
    /// </summary>
    /// <param name="sPath">sPath 路径</param>
    /// <param name="sName">sName 文件名</param>
    /// <returns>这里的字典是二维字典</returns>
    public static Dictionary<string, Dictionary<string, string>> LoadDataByPath(string sPath, string sName)
    {
        // Reads CSV the same way as LoadData, with two differences: carriage returns are stripped
        // from the whole line before the length check, and rows are keyed by a running counter
        // instead of their first cell. The counter advances only for data rows that are kept, so
        // the third kept row gets key "2" even if blank lines sit between rows, and duplicate
        // first cells are accepted.
        Dictionary<string, Dictionary<string, string>> data = new Dictionary<string, Dictionary<string, string>>();
        string text = string.Empty;
        TextAsset txt = Resources.Load("Data/" + sName, typeof(TextAsset)) as TextAsset;
        text = txt.ToString();
        string[] str = text.Split('\n');
        string temp;
        string[] keys = null;
        Dictionary<string, string> tem = null;
        int index = 0;
        for (int i = 0; i < str.Length; i++)
        {
            temp = str[i];
            // Stripping first turns a CRLF blank line into an empty string so the check below
            // skips it, and leaves the headers free of '\r'.
            temp = temp.Replace("\r", string.Empty);
            if (temp == null || temp == string.Empty || temp.Length < 3)
            {
                continue;
            }
            // Split once per line for its length; both branches reuse that length, so a data row
            // longer than the header throws IndexOutOfRangeException at keys[k].
            int len = temp.Split(',').Length;
            if (i == 0)
            {
                keys = new string[len];
                for (int j = 0; j < len; j++)
                {
                    keys[j] = temp.Split(',')[j];
                }
            }
            else if (i >= 1)
            {
                tem = new Dictionary<string, string>(); //在内存中创建字典
                for (int k = 0; k < len; k++)
                {
                    tem.Add(keys[k], temp.Split(',')[k]);
                }
                data.Add(index.ToString(), tem); //字典添加
                index++;
            }
        }
        return data;
    }
    /// <summary>
    /// Reads a grid of integers, one list per line, for callers that need a layout rather than
    /// keyed rows. There is no header line and no length filter, unlike the table loaders.
    /// </summary>
    public static List<List<int>> LoadMap(string sPath, string sName) //加载地图就加载地图数组
    {
        List<List<int>> data = new List<List<int>>();
        string text = string.Empty;
        TextAsset txt = Resources.Load("Data/" + sName, typeof(TextAsset)) as TextAsset;
        text = txt.ToString();
        string[] str = text.Split('\n');
        for (int i = 0; i < str.Length; i++)
        {
            // A CRLF blank line is "\r", which passes this test. It splits into one field, and
            // once the last field is dropped it adds an empty list.
            if (str[i] == string.Empty || str[i] == null)
            {
                continue;
            }
            string[] mapData = str[i].Split(',');
            List<int> c = new List<int>();
            // The bound Length - 1 drops the last field of every line, which on a row ending in a
            // comma is the empty or "\r" remainder. So "1,2,3,\r" gives [1, 2, 3], while "1,2,3"
            // with no trailing comma gives only [1, 2].
            for (int j = 0; j < mapData.Length - 1; j++)
            {
                // Empty cells and cells holding only the full-width space are skipped rather than
                // parsed, so "4,,5,\r" yields [4, 5] and column positions are not kept.
                if (mapData[j] == string.Empty || mapData[j] == null || mapData[j] == "　")
                {
                    continue;
                }
                // Convert.ToInt32 throws FormatException on any other non-numeric cell, which
                // aborts the whole grid.
                c.Add(Convert.ToInt32(mapData[j]));
            }
            data.Add(c);
        }
        return data;
    }

    /// <summary>
    /// map is a mapPosInfo id such as "3", matched against the first cell; an unknown id throws
    /// KeyNotFoundException. This table survives ReleaseData, so these three lookups work after a
    /// release.
    /// </summary>
    public static string mapName(string map)
    {
        string name = dataMapPosInfo[map]["mapName"];
        return name;
    }

    //地图id
    public static string MapId(string map)
    {
        string id = dataMapPosInfo[map]["Id"];
        return id;
    }

    /// <summary>
    /// 地图坐标
    /// </summary>
    /// <param name="map"></param>
    /// <returns></returns>
    public static Vector2 mapPos(string map)
    {
        // Both cells go through float.Parse, which reads them with the current culture's number
        // format; a missing posX or posY header throws KeyNotFoundException.
        Vector2 pos = new Vector2(float.Parse(dataMapPosInfo[map]["posX"]), float.Parse(dataMapPosInfo[map]["posY"]));
        return pos;
    }

    //获取爬塔表总长度
    public static int GetTowerInfoLength()
    {
        // Returns how many rows the tower table holds. The index-taking getters here and in the
        // other tables turn index into its decimal text and look up the row whose first cell
        // equals it. A loop from 0 or 1 up to this count therefore reaches every row only if the
        // ids form exactly that consecutive run.
        return dataTowerInfo.Count;
    }

    //获取层数
    public static int GetTowerNum(int index)
    {
        // The header must match the CSV header exactly. ToString on a string cell returns the same
        // text, and int.Parse then throws FormatException on an empty or fractional cell.
        return int.Parse(dataTowerInfo[index.ToString()]["层数"].ToString());
    }
    /// <summary>
    /// The equipment getters all read dataEquipmentInfo, which Init loads and ReleaseData clears.
    /// Each one throws KeyNotFoundException when the id or the exact header is missing, and the int
    /// ones throw FormatException on an empty cell.
    /// </summary>
    public static int GetEquipmentListLength()
    {
        return dataEquipmentInfo.Count;
    }

    //获取装备ID
    public static int GetEquipmentID(int index)
    {
        return int.Parse(dataEquipmentInfo[index.ToString()]["ID"].ToString());
    }

    //获取血量
    public static int GetEquipmentHp(int index)
    {
        return int.Parse(dataEquipmentInfo[index.ToString()]["血量"].ToString());
    }

    //获取攻击
    public static int GetEquipmentAttack(int index)
    {
        return int.Parse(dataEquipmentInfo[index.ToString()]["攻击"].ToString());
    }

    //获取套装ID
    public static int GetEquipmentSuitID(int index)
    {
        return int.Parse(dataEquipmentInfo[index.ToString()]["套装ID"].ToString());
    }

    //获取星级
    public static int GetEquipmentStar(int index)
    {
        return int.Parse(dataEquipmentInfo[index.ToString()]["星级"].ToString());
    }

    //获取颜色
    public static int GetEquipmentColor(int index)
    {
        // The whole header, parenthetical text included, is the lookup key, so the CSV header must
        // keep exactly this text for the lookup to succeed.
        return int.Parse(dataEquipmentInfo[index.ToString()]["颜色(1白，2绿，3蓝，4紫，5橙)"].ToString());
    }

    //获取图片
    public static string GetEquipmentPicture(int index)
    {
        // The string getters return the cell as stored, with '\r' already removed by LoadData;
        // they do no parsing or trimming.
        return dataEquipmentInfo[index.ToString()]["图片名"].ToString();
    }

    //获取名字
    public static string GetEquipmentName(int index)
    {
        return dataEquipmentInfo[index.ToString()]["名字"].ToString();
    }

    //获取装备介绍
    public static string GetEquipmentIntroduce(int index)
    {
        return dataEquipmentInfo[index.ToString()]["介绍"].ToString();
    }

    //获取类型
    public static int GetEquipmentType(int index)
    {
        return int.Parse(dataEquipmentInfo[index.ToString()]["类型"].ToString());
    }

    //获取合成需要
    public static int GetEquipmentSynthesisDemand(int index)
    {
        return int.Parse(dataEquipmentInfo[index.ToString()]["合成需要"].ToString());
    }

    //获取合成价格
    public static int GetEquipmentSynthesisPrice(int index)
    {
        // Prices parse as whole numbers, so a cell such as "1.5" throws FormatException rather
        // than rounding.
        return int.Parse(dataEquipmentInfo[index.ToString()]["合成价格"].ToString());
    }

    //获取售价
    public static int GetEquipmentPrice(int index)
    {
        return int.Parse(dataEquipmentInfo[index.ToString()]["售价"].ToString());
    }
    /// <summary>
    /// The material getters use the same id-text lookup. The picture column here is headed "图片",
    /// while the equipment table uses "图片名", so the two picture getters read differently named
    /// columns.
    /// </summary>
    public static int GetClutterListLength()
    {
        return dataClutterInfo.Count;
    }

    //获取材料ID
    public static int GetClutterID(int index)
    {
        return int.Parse(dataClutterInfo[index.ToString()]["ID"].ToString());
    }

    //获取介绍
    public static string GetClutterIntroduce(int index)
    {
        return dataClutterInfo[index.ToString()]["介绍"].ToString();
    }

    //获取类型
    public static int GetClutterType(int index)
    {
        return int.Parse(dataClutterInfo[index.ToString()]["类型"].ToString());
    }

    //获取出售
    public static int GetClutterSell(int index)
    {
        return int.Parse(dataClutterInfo[index.ToString()]["出售"].ToString());
    }

    //获取图片
    public static string GetClutterPicture(int index)
    {
        // Returns the picture cell as plain text; an empty cell comes back as an empty string
        // rather than failing.
        return dataClutterInfo[index.ToString()]["图片"].ToString();
    }

    //获取材料名字
    public static string GetClutterName(int index)
    {
        return dataClutterInfo[index.ToString()]["名字"].ToString();
    }
    /// <summary>
    /// The hero fragment getters read dataHeroesPiecesInfo by id text; the hero id column links a
    /// fragment row to a hero id that is stored as a plain int.
    /// </summary>
    public static int GetHeroesPiecesListLength()
    {
        return dataHeroesPiecesInfo.Count;
    }

    //获取碎片ID
    public static int GetHeroesPiecesID(int index)
    {
        return int.Parse(dataHeroesPiecesInfo[index.ToString()]["ID"].ToString());
    }

    //获取名字
    public static string GetHeroesPiecesName(int index)
    {
        return dataHeroesPiecesInfo[index.ToString()]["名字"].ToString();
    }

    //获取类型
    public static int GetHeroesPiecesType(int index)
    {
        return int.Parse(dataHeroesPiecesInfo[index.ToString()]["类型"].ToString());
    }

    //获取英雄ID
    public static int GetHeroesPiecesHeroID(int index)
    {
        return int.Parse(dataHeroesPiecesInfo[index.ToString()]["英雄ID"].ToString());
    }

    //获取图片
    public static string GetHeroesPiecesPicture(int index)
    {
        return dataHeroesPiecesInfo[index.ToString()]["图片"].ToString();
    }

    //获取星级
    public static int GetHeroesPiecesStar(int index)
    {
        return int.Parse(dataHeroesPiecesInfo[index.ToString()]["星级"].ToString());
    }

    //获取英雄碎片介绍
    public static string GetHeroesPiecesIntroduce(int index)
    {
        return dataHeroesPiecesInfo[index.ToString()]["介绍"].ToString();
    }
    /// <summary>
    /// Scans every column of the row and parses each one whose header contains "camp". The last
    /// such column in enumeration order wins, and a row with none returns 0. With headers campA and
    /// camp2 holding 3 and 7 in that order, the result is 7.
    /// </summary>
    public static int GetHeroesPiecesPriceCamp(int index)
    {
        int num = 0;
        foreach (string d in dataHeroesPiecesInfo[index.ToString()].Keys)
        {
            if (d.Contains("camp"))
            {
                num = int.Parse(dataHeroesPiecesInfo[index.ToString()][d].ToString());
            }

        }
        return num;
    }
    /// <summary>
    /// The resource item getters read dataResourcesInfo. GetResourcesColor returns its column as
    /// text, while the hero table's column of the same header is parsed to int by
    /// GetHeroRareDegree.
    /// </summary>
    public static int GetResourcesLength()
    {
        return dataResourcesInfo.Count;
    }

    //获取资源ID
    public static int GetResourcesID(int index)
    {
        return int.Parse(dataResourcesInfo[index.ToString()]["ID"].ToString());
    }

    //获取资源英文名
    public static string GetResourcesEnglishName(int index)
    {
        return dataResourcesInfo[index.ToString()]["英文名"].ToString();
    }

    //获取资源名字
    public static string GetResourcesName(int index)
    {
        return dataResourcesInfo[index.ToString()]["名字"].ToString();
    }

    //获取资源介绍
    public static string GetResourcesIntroduce(int index)
    {
        return dataResourcesInfo[index.ToString()]["介绍"].ToString();
    }

    //获取类型
    public static int GetResourcesType(int index)
    {
        return int.Parse(dataResourcesInfo[index.ToString()]["类型"].ToString());
    }

    //获取图片
    public static string GetResourcesPicture(int index)
    {
        return dataResourcesInfo[index.ToString()]["图片"].ToString();
    }

    //获取仓库是否显示
    public static int GetResourcesShowMap(int index)
    {
        return int.Parse(dataResourcesInfo[index.ToString()]["仓库是否显示"].ToString());
    }
    //获取稀有度
    public static string GetResourcesColor(int index)
    {
        // The rarity is returned unparsed, so a caller comparing it numerically must parse it
        // itself.
        return dataResourcesInfo[index.ToString()]["稀有度"].ToString();
    }
    /// <summary>
    /// Suit rows give the set bonus text for 2, 3 and 4 pieces as raw strings; any numbers inside
    /// them are left for the caller to parse.
    /// </summary>
    public static int GetSuitLength()
    {
        return dataSuitInfo.Count;
    }

    public static int GetSuitID(int index)
    {
        return int.Parse(dataSuitInfo[index.ToString()]["ID"].ToString());
    }

    public static string GetSuitName(int index)
    {
        return dataSuitInfo[index.ToString()]["套装名"].ToString();
    }

    public static string Getpieces2(int index)
    {
        return dataSuitInfo[index.ToString()]["2件"].ToString();
    }

    public static string Getpieces3(int index)
    {
        return dataSuitInfo[index.ToString()]["3件"].ToString();
    }

    public static string Getpieces4(int index)
    {
        return dataSuitInfo[index.ToString()]["4件"].ToString();
    }
    /// <summary>
    /// Each achievement has five numbered goal columns and five numbered reward columns, each
    /// parsed separately, so every one must hold a plain integer; there is no packed list form.
    /// </summary>
    public static int GetAchievementLength()
    {
        return dataAchievementInfo.Count;
    }

    public static int GetAchievementID(int index)
    {
        return int.Parse(dataAchievementInfo[index.ToString()]["ID"].ToString());
    }

    public static string GetAchievementName(int index)
    {
        return dataAchievementInfo[index.ToString()]["名字"].ToString();
    }

    public static string GetAchievementIntroduce(int index)
    {
        return dataAchievementInfo[index.ToString()]["介绍"].ToString();
    }

    /// <summary>
    /// The goals are reached one column at a time; asking for a sixth level means adding a column
    /// and a getter, since no loop reads them.
    /// </summary>
    public static int GetAchievement1(int index)
    {
        return int.Parse(dataAchievementInfo[index.ToString()]["成就1"].ToString());
    }

    public static int GetAchievement2(int index)
    {
        return int.Parse(dataAchievementInfo[index.ToString()]["成就2"].ToString());
    }

    public static int GetAchievement3(int index)
    {
        return int.Parse(dataAchievementInfo[index.ToString()]["成就3"].ToString());
    }

    public static int GetAchievement4(int index)
    {
        return int.Parse(dataAchievementInfo[index.ToString()]["成就4"].ToString());
    }

    public static int GetAchievement5(int index)
    {
        return int.Parse(dataAchievementInfo[index.ToString()]["成就5"].ToString());
    }

    public static int GetAchievementReward1(int index)
    {
        return int.Parse(dataAchievementInfo[index.ToString()]["奖励1"].ToString());
    }

    public static int GetAchievementReward2(int index)
    {
        return int.Parse(dataAchievementInfo[index.ToString()]["奖励2"].ToString());
    }

    public static int GetAchievementReward3(int index)
    {
        return int.Parse(dataAchievementInfo[index.ToString()]["奖励3"].ToString());
    }

    public static int GetAchievementReward4(int index)
    {
        return int.Parse(dataAchievementInfo[index.ToString()]["奖励4"].ToString());
    }

    public static int GetAchievementReward5(int index)
    {
        return int.Parse(dataAchievementInfo[index.ToString()]["奖励5"].ToString());
    }

    public static string GetAchievementPicture(int index)
    {
        return dataAchievementInfo[index.ToString()]["图片"].ToString();
    }
    /// <summary>
    /// The hero getters read dataHeroInfo, which differs from the AboutHeroInfo table read by
    /// GetAboutHeroDes; camp, rarity and star are parsed to int here.
    /// </summary>
    public static int GetHeroLength()
    {
        return dataHeroInfo.Count;
    }

    public static int GetHeroID(int index)
    {
        return int.Parse(dataHeroInfo[index.ToString()]["ID"].ToString());
    }
    public static int GetHeroCamp(int index)
    {
        return int.Parse(dataHeroInfo[index.ToString()]["阵营"].ToString());
    }
    public static string GetHeroPicture(int index)
    {
        return dataHeroInfo[index.ToString()]["图片"].ToString();
    }
    /// <summary>
    /// The rarity here is parsed, unlike the resource table's rarity, which is kept as text.
    /// </summary>
    public static int GetHeroRareDegree(int index)
    {
        return int.Parse(dataHeroInfo[index.ToString()]["稀有度"].ToString());
    }
    public static int GetHeroStar(int index)
    {
        return int.Parse(dataHeroInfo[index.ToString()]["星"].ToString());
    }
    /// <summary>
    /// The consume getters use lowercase English headers (id, num, price, otherId, type) rather
    /// than the Chinese headers of the tables above, so header renames in this CSV must follow
    /// those names.
    /// </summary>
    public static int GetConsumeLength()
    {
        return dataConsumeInfo.Count;
    }

    // 通过索引获取其中Id
    public static int GetConsumeID(int index)
    {
        return int.Parse(dataConsumeInfo[index.ToString()]["id"].ToString());
    }

    // 通过索引获取其中数量
    public static int GetCount(int index)
    {
        return int.Parse(dataConsumeInfo[index.ToString()]["num"].ToString());
    }

    // 通过索引获取其中价格
    public static int GetPrice(int index)
    {
        return int.Parse(dataConsumeInfo[index.ToString()]["price"].ToString());
    }

    // 通过索引获取其中物品 
    public static string GetOtherId(int index)
    {
        return dataConsumeInfo[index.ToString()]["otherId"].ToString();
    }

    // 通过索引获取其中类型
    public static int GetType(int index)
    {
        // This static GetType(int) overloads the inherited parameterless object.GetType(); calls
        // that pass an int resolve here.
        return int.Parse(dataConsumeInfo[index.ToString()]["type"].ToString());
    }
    /// <summary>
    /// The college getters read dataCollegeInfo by id text. Level, unlock, added attribute, job,
    /// type and fate stone are parsed, while time, price, earnings and parent id are returned raw.
    /// </summary>
    public static int GetCollegeLength()
    {
        return dataCollegeInfo.Count;
    }

    //获得研究院ID
    public static int GetCollegeID(int index)
    {
        return int.Parse(dataCollegeInfo[index.ToString()]["ID"].ToString());
    }

    //获取研究院名字
    public static string GetCollegeName(int index)
    {
        return dataCollegeInfo[index.ToString()]["名字"].ToString();
    }

    //获取研究院介绍
    public static string GetCollegeIntroduce(int index)
    {
        return dataCollegeInfo[index.ToString()]["介绍"].ToString();
    }

    //获取研究院研究时间
    public static string GetCollegeStudyTime(int index)
    {
        // The study time is returned as raw text, so its format is up to the caller that reads it.
        return dataCollegeInfo[index.ToString()]["研究时间"].ToString();
    }

    //获取研究院最大等级
    public static int GetCollegeMaxLv(int index)
    {
        return int.Parse(dataCollegeInfo[index.ToString()]["最大等级"].ToString());
    }

    //获取研究院解锁条件
    public static int GetCollegeUnlock(int index)
    {
        return int.Parse(dataCollegeInfo[index.ToString()]["解锁条件"].ToString());
    }

    //获取研究院增加属性
    public static int GetCollegeInfoAddType(int index)
    {
        return int.Parse(dataCollegeInfo[index.ToString()]["增加属性"].ToString());
    }

    //获取研究院job
    public static int GetCollegeInfoJob(int index)
    {
        return int.Parse(dataCollegeInfo[index.ToString()]["job"].ToString());
    }

    //获取研究院类型
    public static int GetCollegeType(int index)
    {
        return int.Parse(dataCollegeInfo[index.ToString()]["科技类型"].ToString());
    }

    //获取研究院图片
    public static string GetCollegePicture(int index)
    {
        return dataCollegeInfo[index.ToString()]["图片"].ToString();
    }

    //获取研究院价格
    public static string GetCollegePrice(int index)
    {
        return dataCollegeInfo[index.ToString()]["价格"].ToString();
    }

    //获取研究院收益
    public static string GetCollegeEarnings(int index)
    {
        // The lookup key is the full header, parenthetical included, and the cell is returned
        // unparsed.
        return dataCollegeInfo[index.ToString()]["收益（id14-43的收益全是百分比收益）"].ToString();
    }

    //获取研究院命运石
    public static int GetCollegeFateStone(int index)
    {
        return int.Parse(dataCollegeInfo[index.ToString()]["命运石"].ToString());
    }

    //获得研究院上级id
    public static string GetCollegeColumn(int index)
    {
        return dataCollegeInfo[index.ToString()]["上级id"].ToString();
    }
    //获取任务表长度
    public static int GetTaskLineLength()
    {
        // ReleaseData does not clear the task table, so these getters keep working between a
        // release and the next Init. The id cell is parsed without the ToString step used
        // elsewhere, to the same effect.
        return dateTaskLineInfo.Count;
    }

    //获取ID
    public static int GetTaskLineID(int index)
    {
        return int.Parse(dateTaskLineInfo[index.ToString()]["ID"]);
    }

    //获得描述
    public static string GetTaskLineDescribe(int index)
    {
        return dateTaskLineInfo[index.ToString()]["Describe"];
    }

    //获取奖励
    public static string GetTaskLineAward(int index)
    {
        return dateTaskLineInfo[index.ToString()]["奖励，res表"];
    }

    //获取目标点
    public static string GetTaskLinePoint(int index)
    {
        return dateTaskLineInfo[index.ToString()]["Point"];
    }

    //获取目标点的地图
    public static string GetTaskLineMap(int index)
    {
        return dateTaskLineInfo[index.ToString()]["Map"];
    }
    //获取活动表长度
    public static int GetActivityLength()
    {
        // The activity table is also left loaded by ReleaseData. Its getters use lowercase
        // headers, and the reward cells are returned as raw text.
        return dataActivityInfo.Count;
    }

    //获取ID
    public static int GetActivityID(int index)
    {
        return int.Parse(dataActivityInfo[index.ToString()]["id"]);
    }
    //获取名字
    public static string GetActivityName(int index)
    {
        return dataActivityInfo[index.ToString()]["name"].ToString();
    }

    //获取天数
    public static int GetActivityDay(int index)
    {
        return int.Parse(dataActivityInfo[index.ToString()]["day"]);
    }

    //获取类型
    public static int GetActivityType(int index)
    {
        return int.Parse(dataActivityInfo[index.ToString()]["type"].ToString());
    }

    //获取数量
    public static int GetActivityRequirement(int index)
    {
        return int.Parse(dataActivityInfo[index.ToString()]["requirement"].ToString());
    }
    /// <summary>
    /// The catch turns any failure into 0: a missing row, a table without requirement1, an empty or
    /// non-numeric cell, or a null table all give 0. A real value of 0 therefore looks the same as
    /// an absent one.
    /// </summary>
    public static int GetActivityRequirement1(int index)
    {
        try
        {
            return int.Parse(dataActivityInfo[index.ToString()]["requirement1"].ToString());

        }
        catch (Exception)
        {
            return 0;
        }
    }
    //获取具体描述
    public static string GetActivityDesc(int index)
    {
        return dataActivityInfo[index.ToString()]["desc"].ToString();
    }

    //获取奖励1
    public static string GetActivityReward_1(int index)
    {
        return dataActivityInfo[index.ToString()]["reward_1"].ToString();
    }

    //获取奖励2
    public static string GetActivityReward_2(int index)
    {
        return dataActivityInfo[index.ToString()]["reward_2"].ToString();
    }

    //获取奖励3
    public static string GetActivityReward_3(int index)
    {
        return dataActivityInfo[index.ToString()]["reward_3"].ToString();
    }

    //获取奖励4
    public static string GetActivityReward_4(int index)
    {
        return dataActivityInfo[index.ToString()]["reward_4"].ToString();
    }
    //获取通用活动表长度
    public static int GetGeneralActivitiesLegth()
    {
        // These getters take the id as a string, for example "12"; calling ToString on a string
        // returns the same text, so the id is matched as given.
        return dataGeneralActivitiesInfo.Count;
    }

    //获取ID
    public static int GetGeneralActivitiesID(string index)
    {
        return int.Parse(dataGeneralActivitiesInfo[index.ToString()]["id"]);
    }


    //获取名字
    public static string GetGeneralActivitiesName(string index)
    {
        return dataGeneralActivitiesInfo[index.ToString()]["name"];
    }

    //获取开始时间
    public static string GetGeneralActivitiesStartTime(string index)
    {
        return dataGeneralActivitiesInfo[index.ToString()]["startTime"];
    }

    //获取结束时间
    public static string GetGeneralActivitiesEndTime(string index)
    {
        return dataGeneralActivitiesInfo[index.ToString()]["endTime"];
    }

    //获取类型
    public static int GetGeneralActivitiesType(string index)
    {
        return int.Parse(dataGeneralActivitiesInfo[index.ToString()]["type"]);
    }

    //获取数量
    public static int GetGeneralActivitiesRequirement(string index)
    {
        // Any lookup or parse failure returns 0 here too, so an activity without a requirement
        // column behaves like one requiring 0.
        try
        {
            return int.Parse(dataGeneralActivitiesInfo[index.ToString()]["requirement"]);
        }
        catch (Exception)
        {
            return 0;
        }
    }
    public static int GetGeneralActivitiesRequirement1(string index)
    {
        try
        {
            return int.Parse(dataGeneralActivitiesInfo[index.ToString()]["requirement1"]);
        }
        catch (Exception)
        {
            return 0;
        }
    }
    //获取具体描述
    public static string GetGeneralActivitiesDesc(string index)
    {
        return dataGeneralActivitiesInfo[index.ToString()]["desc"];
    }

    //获取奖励1
    public static string GetGeneralActivitiesReward_1(string index)
    {
        return dataGeneralActivitiesInfo[index.ToString()]["reward_1"].ToString();
    }

    //获取奖励2
    public static string GetGeneralActivitiesReward_2(string index)
    {
        return dataGeneralActivitiesInfo[index.ToString()]["reward_2"].ToString();
    }

    //获取奖励3
    public static string GetGeneralActivitiesReward_3(string index)
    {
        // Reward slots 3 to 5 fall back to an empty string on any failure, while slots 1 and 2
        // throw. Here an empty cell and a missing column both come back as "".
        try
        {
            return dataGeneralActivitiesInfo[index.ToString()]["reward_3"].ToString();
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    //获取奖励4
    public static string GetGeneralActivitiesReward_4(string index)
    {
        try
        {
            return dataGeneralActivitiesInfo[index.ToString()]["reward_4"].ToString();
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    //获取奖励5
    public static string GetGeneralActivitiesReward_5(string index)
    {
        try
        {
            return dataGeneralActivitiesInfo[index.ToString()]["reward_5"].ToString();
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    //获取icon
    public static int GetGeneralActivitiesIcon(string index)
    {
        // icon, bg and wheel are parsed without a catch, so an empty cell in any of them throws
        // FormatException.
        return int.Parse(dataGeneralActivitiesInfo[index.ToString()]["icon"]);
    }
    //获取bg
    public static int GetaGeneralActivitiesBg(string index)
    {
        return int.Parse(dataGeneralActivitiesInfo[index.ToString()]["bg"]);
    }

    //获取wheel
    public static int GetGeneralActivitesWheel(string index)
    {
        return int.Parse(dataGeneralActivitiesInfo[index.ToString()]["wheel"]);
    }
    /// <summary>
    /// The territory getters read dataTerritoryInfo by id text. The worker and output columns hold
    /// several numbers, which the two list getters extract with a regex.
    /// </summary>
    public static int GetTerritoryLength()
    {
        return dataTerritoryInfo.Count;
    }

    //获取矿厂ID
    public static int GetTerritoryID(int index)
    {
        return int.Parse(dataTerritoryInfo[index.ToString()]["ID"].ToString());
    }


    //获取名字
    public static string GetTerritoryName(int index)
    {
        return dataTerritoryInfo[index.ToString()]["名字"].ToString();
    }
    //获取工人上限
    public static List<int> GetTerritoryWorkers(int index)
    {
        // Pulls every run of decimal digits out of the cell and ignores whatever separates them.
        // So "3|5|8" gives [3, 5, 8] and "Lv2:10" gives [2, 10]. A minus sign is dropped, so "-4"
        // gives [4], and a cell with no digits gives an empty list.
        List<int> heroid = new List<int>();
        foreach (Match item in Regex.Matches(dataTerritoryInfo[index.ToString()]["工人上限"].ToString(), "[0-9]+"))
        {
            heroid.Add(Convert.ToInt32(item.Value));
        }

        return heroid;
    }

    public static int GetTerritoryProductionTime(int index)
    {
        return int.Parse(dataTerritoryInfo[index.ToString()]["生产时间"].ToString());
    }

    /// <summary>
    /// Uses the same digit extraction for output amounts; "100_200" gives [100, 200], and the
    /// separator used in the CSV does not matter.
    /// </summary>
    public static List<int> GetTerritorypProduction(int index)
    {
        List<int> goda = new List<int>();
        foreach (Match item in Regex.Matches(dataTerritoryInfo[index.ToString()]["产量"].ToString(), "[0-9]+"))
        {
            goda.Add(Convert.ToInt32(item.Value));
        }
        return goda;
    }

    public static string GetTerritoryPicture(int index)
    {
        return dataTerritoryInfo[index.ToString()]["图片"].ToString();
    }

    public static string GetTerritoryResourcesPicture(int index)
    {
        return dataTerritoryInfo[index.ToString()]["资源图片"].ToString();
    }

    public static int GetTerritoryResourcesID(int index)
    {
        return int.Parse(dataTerritoryInfo[index.ToString()]["对应资源ID"].ToString());
    }
    /// <summary>
    /// Counts the rows of the monster table, whose rows mapMonster reads by string id.
    /// </summary>
    public static int GetMonsterLength()
    {
        return dataMonsterInfo.Count;
    }
    ///////////////////////签到表
    public static int GetSignInLength()
    {
        // The sign-in getters read dataSignInInfo by id text; the round column is returned as raw
        // text, while count and type are parsed.
        return dataSignInInfo.Count;
    }

    //获取ID
    public static int GetSignInID(int index)
    {
        return int.Parse(dataSignInInfo[index.ToString()]["ID"].ToString());
    }

    //获取名字
    public static string GetSignInName(int index)
    {
        return dataSignInInfo[index.ToString()]["名字"].ToString();
    }

    //获取数量
    public static int GetSignInNum(int index)
    {
        return int.Parse(dataSignInInfo[index.ToString()]["数量"].ToString());
    }

    //获取第几轮
    public static string GetSignInWheel(int index)
    {
        return dataSignInInfo[index.ToString()]["第几轮"].ToString();
    }

    //获取类型
    public static int GetSignInType(int index)
    {
        return int.Parse(dataSignInInfo[index.ToString()]["类型"].ToString());
    }

    //获取在表中ID
    public static int GetSignInPicture(int index)
    {
        // Reads the column headed 表中ID and parses it as an int.
        return int.Parse(dataSignInInfo[index.ToString()]["表中ID"].ToString());
    }
    //获取长度
    public static int GetDreamlandtowerLength()
    {
        // The Bazaar-named getters below read dataDreamlandtowerInfo, not dataBazaarInfo, so the
        // index they take is a dream tower row id.
        return dataDreamlandtowerInfo.Count;
    }
    //通过索引获取ID
    public static int GetDreamlandtowerID(int index)
    {
        return int.Parse(dataDreamlandtowerInfo[index.ToString()]["ID"].ToString());
    }
    //通过索引获英雄编号
    public static string GetBazaarRandomHeroGroup(int index)
    {
        return dataDreamlandtowerInfo[index.ToString()]["英雄编号"].ToString();
    }
    //通过索引获取英雄等级
    public static int GetBazaarRandomHeroLv(int index)
    {
        return int.Parse(dataDreamlandtowerInfo[index.ToString()]["英雄等级"].ToString());
    }
    //奖励类型(1金币、2矿产2、3英雄碎片、4装备）
    public static string GetBazaarRandomRewardType(int index)
    {
        // The header, with its bracketed text, must match the CSV header character for character;
        // the reward type cell is returned unparsed.
        return dataDreamlandtowerInfo[index.ToString()]["奖励类型(1金币、2矿产2、3英雄碎片、4装备）"].ToString();
    }
    //奖励数量
    public static string GetBazaarRandomRewardNnm(int index)
    {
        return dataDreamlandtowerInfo[index.ToString()]["奖励数量"].ToString();
    }
    //---------------------------------------   剧情表
    // 表中总Id数
    public static int GetPlotLength()
    {
        // dataPlotInfo holds whichever map InitMapPlot loaded last. Before the first non-maze
        // InitMapPlot it is null, and every plot getter throws NullReferenceException.
        return dataPlotInfo.Count;
    }

    // 通过索引获取其中Id
    public static int GetPlotID(int index)
    {
        return int.Parse(dataPlotInfo[index.ToString()]["ID"].ToString());
    }

    // 通过索引获取其中对话
    public static string GetPlotDialogue(int index)
    {
        return dataPlotInfo[index.ToString()]["对话内容"].ToString();
    }

    // 通过索引获取其中剧情编号
    public static int GetPlotSerialNumber(int index)
    {
        return int.Parse(dataPlotInfo[index.ToString()]["剧情编号"].ToString());
    }

    // 通过索引获取其中胜利前后
    public static int GetPlotVictory(int index)
    {
        return int.Parse(dataPlotInfo[index.ToString()]["胜利前后"].ToString());
    }
    /// <summary>
    /// The office building getters read the OfficeInfo1 asset, loaded into dataOffice1Info, using
    /// lowercase headers.
    /// </summary>
    public static int GetOffice1ListLength()
    {
        return dataOffice1Info.Count;
    }

    //获取官府建筑id
    public static int GetOffice1ID(int index)
    {
        return int.Parse(dataOffice1Info[index.ToString()]["id"].ToString());
    }

    //获取建筑的类型（1生产建筑，2研究建筑，3招募）
    public static int GetOffice1Type(int index)
    {
        return int.Parse(dataOffice1Info[index.ToString()]["type"].ToString());
    }

    //获取建筑名字
    public static string GetOffice1Name(int index)
    {
        return dataOffice1Info[index.ToString()]["name"].ToString();
    }

    //获取建筑解锁条件
    public static int GetOffice1Unlock(int index)
    {
        return int.Parse(dataOffice1Info[index.ToString()]["unlock"].ToString());
    }

    //获取建筑最大等级
    public static int GetOffice1Maxlv(int index)
    {
        return int.Parse(dataOffice1Info[index.ToString()]["maxlv"].ToString());
    }

    //获取建筑图片
    public static string GetOffice1Picture(int index)
    {
        return dataOffice1Info[index.ToString()]["picture"].ToString();
    }
    /// <summary>
    /// These read the separate OfficeInfo table, whose rows hold the experience needed per office
    /// step under the header OfficeUpExp.
    /// </summary>
    public static int GetOfficeListLength()
    {
        return dataOfficeInfo.Count;
    }

    //获取官府建筑ID
    public static int GetOfficeID(int index)
    {
        return int.Parse(dataOfficeInfo[index.ToString()]["ID"].ToString());
    }

    //获取经验
    public static int GetOfficeExp_OfficeUp(int index)
    {
        return int.Parse(dataOfficeInfo[index.ToString()]["OfficeUpExp"].ToString());
    }
    //获取Building1长度
    public static int GetBuilding1ListLength()
    {
        // The construction getters each parse one column of the same row, so gold, stone, iron,
        // food and exp for one id come from five separate lookups.
        return dataBuilding1Info.Count;
    }

    //获取建筑ID
    public static int GetBuilding1ID(int index)
    {
        return int.Parse(dataBuilding1Info[index.ToString()]["id"].ToString());
    }

    //获取建筑数量
    public static string GetBuilding1Num(int index)
    {
        // num is returned as raw text, unlike the other construction columns, which are parsed.
        return dataBuilding1Info[index.ToString()]["num"].ToString();
    }

    //获取建筑类型
    public static int GetBuilding1Type(int index)
    {
        return int.Parse(dataBuilding1Info[index.ToString()]["type"].ToString());
    }

    //获取建筑等级
    public static int GetBuilding1LV(int index)
    {
        return int.Parse(dataBuilding1Info[index.ToString()]["lv"].ToString());
    }

    //获取建筑金币
    public static int GetBuilding1Gold(int index)
    {
        return int.Parse(dataBuilding1Info[index.ToString()]["golds"].ToString());
    }

    //获取建筑石材
    public static int GetBuilding1Stone(int index)
    {
        return int.Parse(dataBuilding1Info[index.ToString()]["stone"].ToString());
    }

    //获取建筑金属
    public static int GetBuilding1Iron(int index)
    {
        return int.Parse(dataBuilding1Info[index.ToString()]["iron"].ToString());
    }

    //获取建筑食物
    public static int GetBuilding1Food(int index)
    {
        return int.Parse(dataBuilding1Info[index.ToString()]["food"].ToString());
    }

    //获取建筑经验
    public static int GetBuilding1Exp(int index)
    {
        return int.Parse(dataBuilding1Info[index.ToString()]["exp"].ToString());
    }

    //获取解锁条件
    public static int GetBuilding1Unlock(int index)
    {
        return int.Parse(dataBuilding1Info[index.ToString()]["unlock"].ToString());
    }

    //获取建筑等级说明
    public static string GetBuilding1currentLvIntro(int index)
    {
        return dataBuilding1Info[index.ToString()]["currentLvIntro"].ToString();
    }
    /// <summary>
    /// Replaces dataInfo with any named table using positional keys and drops the previous one. The
    /// getters below then address rows by zero-based data row position rather than by id.
    /// </summary>
    public static void loadDataByFileName(string fileName)
    {
        dataInfo = LoadDataByPath(path, fileName);
    }

    // 表中id长度
    public static int GetDataListLength()
    {
        // Counts the rows of whatever table loadDataByFileName loaded last; dataInfo is null
        // before the first call and after ReleaseData.
        return dataInfo.Count;
    }

    // 通过索引获取其中属性为key的值，从0开始
    public static int getIntByIndexAndKey(int index, string key)
    {
        // Parses the same cell that getStringByIndexAndKey returns; for the first data row of the
        // loaded file, index is 0.
        return int.Parse(getStringByIndexAndKey(index, key));
    }

    // 通过索引获取其中属性为key的值，从0开始
    public static string getStringByIndexAndKey(int index, string key)
    {
        // Throws KeyNotFoundException when index reaches the row count or key is not a header of
        // that file.
        return dataInfo[index.ToString()][key].ToString();
    }
    /// <summary>
    /// The help getters read dataHelpInfo, one explanation per building name, looked up by id text.
    /// </summary>
    public static int GetHelpListLength()
    {
        return dataHelpInfo.Count;
    }

    //帮助的ID
    public static int GetHelpID(int index)
    {
        return int.Parse(dataHelpInfo[index.ToString()]["id"].ToString());
    }

    //建筑的名称
    public static string GetHelpName(int index)
    {
        return dataHelpInfo[index.ToString()]["建筑"].ToString();
    }

    //帮助的介绍
    public static string GetHelpInfo(int index)
    {
        return dataHelpInfo[index.ToString()]["说明"].ToString();
    }
    /// <summary>
    /// The tip getters read dataTipsInfo, which Init loads and ReleaseData clears.
    /// </summary>
    public static int GetTipsListLength()
    {
        return dataTipsInfo.Count;
    }

    //提示的ID
    public static int GetTipsID(int index)
    {
        return int.Parse(dataTipsInfo[index.ToString()]["id"].ToString());
    }

    //提示说明
    public static string GetTipsInfo(int index)
    {
        return dataTipsInfo[index.ToString()]["提示说明"].ToString();
    }
    /// <summary>
    /// The challenge getters each parse one lowercase column of dataChallengeInfo; the gold,
    /// resource and hero columns each pair with a power and an unlock value.
    /// </summary>
    public static int GetChallengeListLength()
    {
        return dataChallengeInfo.Count;
    }

    //获取挑战顶部id
    public static int GetChallengeID(int index)
    {
        return int.Parse(dataChallengeInfo[index.ToString()]["id"].ToString());
    }

    //第一阵位金币攻占数量
    public static int GetChallengeGold1(int index)
    {
        return int.Parse(dataChallengeInfo[index.ToString()]["gold1"].ToString());
    }

    //第二阵位金币攻占数量
    public static int GetChallengeGold2(int index)
    {
        return int.Parse(dataChallengeInfo[index.ToString()]["gold2"].ToString());
    }

    //金币增益战力
    public static int GetChallengeG_Power(int index)
    {
        return int.Parse(dataChallengeInfo[index.ToString()]["g_power"].ToString());
    }

    //金币解锁条件
    public static int GetChallengeG_Unlock(int index)
    {
        return int.Parse(dataChallengeInfo[index.ToString()]["g_unlock"].ToString());
    }

    //矿产1数量
    public static int GetChallengeResources1(int index)
    {
        return int.Parse(dataChallengeInfo[index.ToString()]["resources1"].ToString());
    }

    //矿产2数量
    public static int GetChallengeResources2(int index)
    {
        return int.Parse(dataChallengeInfo[index.ToString()]["resources2"].ToString());
    }

    //矿产收益战力
    public static int GetChallengeB_Power(int index)
    {
        return int.Parse(dataChallengeInfo[index.ToString()]["b_power"].ToString());
    }

    //矿产解锁条件
    public static int GetChallengeB_Unlock(int index)
    {
        return int.Parse(dataChallengeInfo[index.ToString()]["b_unlock"].ToString());
    }

    //第一阵位英雄数量
    public static int GetChallengeHero1(int index)
    {
        return int.Parse(dataChallengeInfo[index.ToString()]["hero1"].ToString());
    }

    //第二阵位英雄数量
    public static int GetChallengeHero2(int index)
    {
        return int.Parse(dataChallengeInfo[index.ToString()]["hero2"].ToString());
    }

    //英雄增益战力
    public static int GetChallengeH_Power(int index)
    {
        return int.Parse(dataChallengeInfo[index.ToString()]["h_power"].ToString());
    }

    //英雄解锁条件
    public static int GetChallengeH_Unlock(int index)
    {
        return int.Parse(dataChallengeInfo[index.ToString()]["h_unlock"].ToString());
    }
    /// <summary>
    /// The lucky shop getters read the LuckyArgs table. Item id, count and castle level come back
    /// as text, and type, multiple, weight and the repeat flag are parsed.
    /// </summary>
    public static int GetLuckyListLength()
    {
        return dataLuckyInfo.Count;
    }

    //获取幸运商店id
    public static int GetLuckyID(int index)
    {
        return int.Parse(dataLuckyInfo[index.ToString()]["id"].ToString());
    }

    //获取资源类型
    public static int GetLuckyResType(int index)
    {
        return int.Parse(dataLuckyInfo[index.ToString()]["物品类型"].ToString());
    }

    //获取资源物品ID
    public static string GetLuckyResId(int index)
    {
        return dataLuckyInfo[index.ToString()]["物品id"].ToString();
    }


    //获取资源数量
    public static string GetLuckyResCounts(int index)
    {
        return dataLuckyInfo[index.ToString()]["数量"].ToString();
    }


    //获取资源几倍
    public static int GetLuckyResMultiple(int index)
    {
        return int.Parse(dataLuckyInfo[index.ToString()]["倍数"].ToString());
    }

    //获取城堡等级
    public static string GetLuckyOfficeReachLv(int index)
    {
        return dataLuckyInfo[index.ToString()]["城堡等级"].ToString();
    }

    //获取抽取几率
    public static int GetLuckyResRandom(int index)
    {
        // The draw weight is parsed as an int; how weights are combined into a draw is left to the
        // caller.
        return int.Parse(dataLuckyInfo[index.ToString()]["抽取权重"].ToString());
    }

    //获取可否重复抽取
    public static int GetLuckyGetNum(int index)
    {
        return int.Parse(dataLuckyInfo[index.ToString()]["可否重复抽取"].ToString());
    }
    /// <summary>
    /// The bazaar getters read dataBazaarInfo by id text; the item id and castle level stay text,
    /// while counts, prices and chance are parsed.
    /// </summary>
    public static int GetBazaarListLength()
    {
        return dataBazaarInfo.Count;
    }

    //集市id
    public static int GetBazaarID(int index)
    {
        return int.Parse(dataBazaarInfo[index.ToString()]["ID"].ToString());
    }

    //资源类型
    public static int GetBazaarResType(int index)
    {
        return int.Parse(dataBazaarInfo[index.ToString()]["物品类型"].ToString());
    }

    //资源数量
    public static int GetBazaarResCount(int index)
    {
        return int.Parse(dataBazaarInfo[index.ToString()]["数量"].ToString());
    }

    //资源物品ID
    public static string GetBazaarResId(int index)
    {
        return dataBazaarInfo[index.ToString()]["物品id"].ToString();
    }

    //获取金币数量
    public static int GetBazaarResGolds(int index)
    {
        return int.Parse(dataBazaarInfo[index.ToString()]["金币"].ToString());
    }

    //获取钻石数量
    public static int GetBazaarResDiams(int index)
    {
        return int.Parse(dataBazaarInfo[index.ToString()]["钻石"].ToString());
    }

    //获取城堡等级
    public static string GetBazaarNeedOffLv(int index)
    {
        return dataBazaarInfo[index.ToString()]["城堡等级"].ToString();
    }

    //获取抽取几率
    public static int GetBazaarResRandom(int index)
    {
        // The chance column is parsed as an int; its scale is whatever the table uses.
        return int.Parse(dataBazaarInfo[index.ToString()]["几率"].ToString());
    }
    /// <summary>
    /// The altar shop getters parse every column, so each altar row needs numeric fragment id,
    /// count and price.
    /// </summary>
    public static int GetAltarBazaarListLength()
    {
        return dataAltarBazaarInfo.Count;
    }

    //祭坛id
    public static int GetAltarBazaarID(int index)
    {
        return int.Parse(dataAltarBazaarInfo[index.ToString()]["id"].ToString());
    }

    //碎片id
    public static int GetAltarBazaarResId(int index)
    {
        return int.Parse(dataAltarBazaarInfo[index.ToString()]["碎片id"].ToString());
    }

    //碎片数量
    public static int GetAltarBazaarResCount(int index)
    {
        return int.Parse(dataAltarBazaarInfo[index.ToString()]["数量"].ToString());
    }

    //碎片售价
    public static int GetAltarBazaarPrice(int index)
    {
        return int.Parse(dataAltarBazaarInfo[index.ToString()]["售价"].ToString());
    }
    /// <summary>
    /// The opening animation rows hold three story text columns, returned raw.
    /// </summary>
    public static int GetOpenAnimListLength()
    {
        return dataOpenAnimInfo.Count;
    }
    public static int GetOpenAnimID(int index)
    {
        return int.Parse(dataOpenAnimInfo[index.ToString()]["ID"].ToString());
    }
    public static string GetOpenAnimInfo1(int index)
    {
        return dataOpenAnimInfo[index.ToString()]["剧情1"].ToString();
    }
    public static string GetOpenAnimInfo2(int index)
    {
        return dataOpenAnimInfo[index.ToString()]["剧情2"].ToString();
    }
    public static string GetOpenAnimInfo3(int index)
    {
        return dataOpenAnimInfo[index.ToString()]["剧情3"].ToString();
    }
    /// <summary>
    /// The map shop getters read dataMapBazaarInfo; GetMapNum returns the map column as text for
    /// comparison with map names.
    /// </summary>
    public static int GetMapBazaarListLength()
    {
        return dataMapBazaarInfo.Count;
    }

    //地图商店id
    public static int GetMapBazaarID(int index)
    {
        return int.Parse(dataMapBazaarInfo[index.ToString()]["id"].ToString());
    }

    //获取类型
    public static int GetMapBazaarResType(int index)
    {
        return int.Parse(dataMapBazaarInfo[index.ToString()]["物品类型"].ToString());
    }

    //资源物品ID
    public static string GetMapBazaarResId(int index)
    {
        return dataMapBazaarInfo[index.ToString()]["物品id"].ToString();
    }

    //获取数量
    public static int GetMapBazaarResCount(int index)
    {
        return int.Parse(dataMapBazaarInfo[index.ToString()]["数量"].ToString());
    }

    //获取货币类型
    public static int GetMapBazaarCoinsType(int index)
    {
        return int.Parse(dataMapBazaarInfo[index.ToString()]["货币类型"].ToString());
    }

    //获取售价
    public static int GetMapBazaarPrice(int index)
    {
        return int.Parse(dataMapBazaarInfo[index.ToString()]["售价"].ToString());
    }

    //获取几率
    public static int GetMapBazaarRandom(int index)
    {
        return int.Parse(dataMapBazaarInfo[index.ToString()]["几率"].ToString());
    }

    //获取地图
    public static string GetMapNum(int index)
    {
        // Returned as text, so a caller can compare it directly with the map id strings used by
        // InitMap.
        return dataMapBazaarInfo[index.ToString()]["地图"].ToString();
    }
    /// <summary>
    /// The gold challenge getters keep the hero group as raw text and parse the hero level.
    /// </summary>
    public static int GetChallengeGoldListLength()
    {
        return dataChallengeGoldInfo.Count;
    }

    //获取金币挑战Id
    public static int GetChallengeGoldID(int index)
    {
        return int.Parse(dataChallengeGoldInfo[index.ToString()]["ID"].ToString());
    }

    //英雄编号
    public static string GetChallengeGoldHeroGroup(int index)
    {
        return dataChallengeGoldInfo[index.ToString()]["HeroGroup"].ToString();
    }

    //英雄等级
    public static int GetChallengeGoldHeroLv(int index)
    {
        return int.Parse(dataChallengeGoldInfo[index.ToString()]["HeroLv"].ToString());
    }
    /// <summary>
    /// The courage challenge table has the same three columns as the gold one: ID, HeroGroup and
    /// HeroLv.
    /// </summary>
    public static int GetChallengeBraveListLength()
    {
        return dataChallengeBraveInfo.Count;
    }

    //获取勇气挑战Id
    public static int GetChallengeBraveID(int index)
    {
        return int.Parse(dataChallengeBraveInfo[index.ToString()]["ID"].ToString());
    }

    //英雄编号
    public static string GetChallengeBraveHeroGroup(int index)
    {
        return dataChallengeBraveInfo[index.ToString()]["HeroGroup"].ToString();
    }

    //英雄等级
    public static int GetChallengeBraveHeroLv(int index)
    {
        return int.Parse(dataChallengeBraveInfo[index.ToString()]["HeroLv"].ToString());
    }
    /// <summary>
    /// The hero challenge table shares those three column names, so the three challenge getter
    /// groups differ only in the table they read.
    /// </summary>
    public static int GetChallengeHeroListLength()
    {
        return dataChallengeHeroInfo.Count;
    }

    //获取英雄挑战Id
    public static int GetChallengeHeroID(int index)
    {
        return int.Parse(dataChallengeHeroInfo[index.ToString()]["ID"].ToString());
    }

    //英雄编号
    public static string GetChallengeHeroHeroGroup(int index)
    {
        return dataChallengeHeroInfo[index.ToString()]["HeroGroup"].ToString();
    }

    //英雄等级
    public static int GetChallengeHeroHeroLv(int index)
    {
        return int.Parse(dataChallengeHeroInfo[index.ToString()]["HeroLv"].ToString());
    }
    /// <summary>
    /// The VIP getters read one row per VIP step by id text. Resource time, extra gold and college
    /// time parse as float; the gift pack stays text.
    /// </summary>
    public static int GetVipListLength()
    {
        return dataVipInfo.Count;
    }

    //vipId
    public static int GetVipID(int index)
    {
        return int.Parse(dataVipInfo[index.ToString()]["id"].ToString());
    }

    //Viplv
    public static int GetVipLv(int index)
    {
        return int.Parse(dataVipInfo[index.ToString()]["vipLv"].ToString());
    }

    //Vip经验
    public static int GetVipExp(int index)
    {
        return int.Parse(dataVipInfo[index.ToString()]["vipExp"].ToString());
    }

    //获取资源时间
    public static float GetResTime(int index)
    {
        // float.Parse accepts fractional values such as "0.5", unlike the int getters around it,
        // and uses the current culture's number format.
        return float.Parse(dataVipInfo[index.ToString()]["resTime"].ToString());
    }

    //获取金币点击次数
    public static int GetGoldClickCount(int index)
    {
        return int.Parse(dataVipInfo[index.ToString()]["goldNum"].ToString());
    }

    //获取额外增加的金币率
    public static float GetAddGold(int index)
    {
        return float.Parse(dataVipInfo[index.ToString()]["goldExtraNum"].ToString());
    }

    //获取研究院加速能持续的时间
    public static float GetCollegeTime(int index)
    {
        return float.Parse(dataVipInfo[index.ToString()]["collegeTime"].ToString());
    }

    //开启体力上限
    public static int GetPowreUpperLimit(int index)
    {
        return int.Parse(dataVipInfo[index.ToString()]["physical"].ToString());
    }

    //开启英雄仓库格子
    public static int GetHeroSpace(int index)
    {
        return int.Parse(dataVipInfo[index.ToString()]["backpackNum"].ToString());
    }

    //获取额外增加的免费挑战次数
    public static int GetAddFreeChallengCount(int index)
    {
        return int.Parse(dataVipInfo[index.ToString()]["copyFreeNum"].ToString());
    }

    //获取额外增加的挑战购买次数
    public static int GetAddChallengBuyCount(int index)
    {
        return int.Parse(dataVipInfo[index.ToString()]["copyBuyNum"].ToString());
    }

    //获取战斗几倍速
    public static int GetCombatDoubleSpeed(int index)
    {
        return int.Parse(dataVipInfo[index.ToString()]["combatNumber"].ToString());
    }

    //获取十连抽卡替代
    public static int GetTenEven(int index)
    {
        return int.Parse(dataVipInfo[index.ToString()]["wishing"].ToString());
    }

    //获取跳过战斗
    public static int GetSkipTheBattle(int index)
    {
        return int.Parse(dataVipInfo[index.ToString()]["skipFight"].ToString());
    }

    //获取礼包
    public static string GetSkipGiftBag(int index)
    {
        // The gift pack cell is returned raw for the caller to split.
        return dataVipInfo[index.ToString()]["giftPack"].ToString();
    }

    //地图布阵人数上限
    public static int GetMapPeopleLimit(int index)
    {
        return int.Parse(dataVipInfo[index.ToString()]["expedition"].ToString());
    }
    /// <summary>
    /// The month card getters read dataMonthCardInfo. Several headers carry bracketed notes that
    /// are part of the key and must match the CSV exactly.
    /// </summary>
    public static int GetMonthCardListLength()
    {
        return dataMonthCardInfo.Count;
    }

    //月卡Id
    public static int GetMonthCardId(int index)
    {
        return int.Parse(dataMonthCardInfo[index.ToString()]["id"].ToString());
    }

    //月卡名称
    public static string GetMonthCardName(int index)
    {
        return dataMonthCardInfo[index.ToString()]["name"].ToString();
    }

    //获取RMB
    public static int GetMonthCardRmb(int index)
    {
        return int.Parse(dataMonthCardInfo[index.ToString()]["rmb"].ToString());
    }

    //获取类型(1资源 2英雄碎片)
    public static string GetMonthCarType(int index)
    {
        // The header itself contains a '|' and bracketed text; the whole string is the key, and
        // the returned cell is raw text that the caller splits.
        return dataMonthCardInfo[index.ToString()]["类型：（1资源 2随机英雄碎片)|类型ID"].ToString();
    }

    //获取钻石数量
    public static int GetMonthCardDiamNum(int index)
    {
        return int.Parse(dataMonthCardInfo[index.ToString()]["diamNum(立刻赠送数量）"].ToString());
    }

    //获取VIP经验
    public static int GetMonthCardVipExp(int index)
    {
        return int.Parse(dataMonthCardInfo[index.ToString()]["vipExp（立刻赠送VIP经验）"].ToString());
    }

    //获取首充额外赠送钻石数量
    public static int GetMonthCardFirstPresent(int index)
    {
        return int.Parse(dataMonthCardInfo[index.ToString()]["首充额外赠送钻石"].ToString());
    }

    //获取每日赠送钻石数量
    public static int GetMonthCardDailyPresent(int index)
    {
        return int.Parse(dataMonthCardInfo[index.ToString()]["每日赠送数量"].ToString());
    }


    //获取月卡说明
    public static string GetMonthCardInfo(int index)
    {
        return dataMonthCardInfo[index.ToString()]["info"].ToString();
    }

    //获取月卡图片
    public static string GetMonthCardPicture(int index)
    {
        return dataMonthCardInfo[index.ToString()]["picture"].ToString();
    }
    /// <summary>
    /// The alliance mission getters parse every column except the description.
    /// </summary>
    public static int GetMissionListLength()
    {
        return dataMissionInfo.Count;
    }

    //获取联盟任务Id
    public static int GetMissionID(int index)
    {
        return int.Parse(dataMissionInfo[index.ToString()]["id"].ToString());
    }

    //获取任务描述
    public static string GetMissionDescribe(int index)
    {
        return dataMissionInfo[index.ToString()]["任务描述"].ToString();
    }

    //获取任务次数
    public static int GetMissionNum(int index)
    {
        return int.Parse(dataMissionInfo[index.ToString()]["任务次数"].ToString());
    }

    //获取资源
    public static int GetMissionResType(int index)
    {
        return int.Parse(dataMissionInfo[index.ToString()]["奖励物品编号"].ToString());
    }

    //获取数量
    public static int GetMissionResCount(int index)
    {
        return int.Parse(dataMissionInfo[index.ToString()]["奖励物品数量"].ToString());
    }

    //获取解锁条件
    public static int GetMissionUnlock(int index)
    {
        return int.Parse(dataMissionInfo[index.ToString()]["解锁等级"].ToString());
    }
    /// <summary>
    /// The store getters return name, description, picture and item as text, and parse id, the
    /// repeat flag and price.
    /// </summary>
    public static int GetStoreListLength()
    {
        return dataStoreInfo.Count;
    }
    public static int GetStoreID(int index)
    {
        return int.Parse(dataStoreInfo[index.ToString()]["id"].ToString());
    }

    //商店道具名
    public static string GetStoreName(int index)
    {
        return dataStoreInfo[index.ToString()]["道具名"].ToString();
    }
    public static string GetStoreInfo(int index)
    {
        return dataStoreInfo[index.ToString()]["道具描述"].ToString();
    }

    //判断是否可重复购买
    public static int GetStoreBuyRepeat(int index)
    {
        return int.Parse(dataStoreInfo[index.ToString()]["是否可重复购买"].ToString());
    }

    //道具价格（金币）
    public static int GetStorePrice(int index)
    {
        return int.Parse(dataStoreInfo[index.ToString()]["价格"].ToString());
    }

    //道具图片
    public static string GetStorePicture(int index)
    {
        return dataStoreInfo[index.ToString()]["图片"].ToString();
    }

    //具体道具
    public static string GetStoreProp(int index)
    {
        return dataStoreInfo[index.ToString()]["道具"].ToString();
    }
    /// <summary>
    /// The online reward getters: the item type cell is returned as text, and the time is parsed as
    /// an int.
    /// </summary>
    public static int GetOnlineRewardListLength()
    {
        return dataOnlineRewardInfo.Count;
    }

    //获取在线奖励Id
    public static int GetOnlineRewardID(int index)
    {
        return int.Parse(dataOnlineRewardInfo[index.ToString()]["id"].ToString());
    }

    //获取资源类型
    public static string GetORResType(int index)
    {
        // The bracketed text is part of the header key.
        return dataOnlineRewardInfo[index.ToString()]["物品类型（1指定2非指定3装备4资源）"].ToString();
    }

    //获取时间
    public static int GetORTime(int index)
    {
        return int.Parse(dataOnlineRewardInfo[index.ToString()]["时间"].ToString());
    }
    /// <summary>
    /// The gift getters read dateGiftInfo. Type and count are returned as text, while price and
    /// daily limit are parsed.
    /// </summary>
    public static int GetGiftInfoLength()
    {
        return dateGiftInfo.Count;
    }

    //获取礼包ID
    public static int GetGiftInfoID(int index)
    {
        return int.Parse(dateGiftInfo[index.ToString()]["id"].ToString());
    }

    //获取名称
    public static string GetGiftInfoName(int index)
    {
        return dateGiftInfo[index.ToString()]["名称"].ToString();
    }

    //获取类型
    public static string GetGiftInfoType(int index)
    {
        return dateGiftInfo[index.ToString()]["类型（1资源、2英雄、3vip经验）"].ToString();
    }

    //获取数量
    public static string GetGiftInfoNum(int index)
    {
        return dateGiftInfo[index.ToString()]["数量"].ToString();
    }

    //获取售价
    public static int GetGiftInfoPice(int index)
    {
        // Parsed directly, without ToString, since the string indexer already returns a string.
        return int.Parse(dateGiftInfo[index.ToString()]["售价"]);
    }

    //获取每日购买上限次数  
    public static int GetGiftInfoRestrict(int index)
    {
        return int.Parse(dateGiftInfo[index.ToString()]["每日购买上限次数"]);
    }

    //奖励描述
    public static string GetGiftInfoDescribe(int index)
    {
        return dateGiftInfo[index.ToString()]["奖励描述"];
    }

    //限购描述
    public static string GetGiftInfoBuyDes(int index)
    {
        return dateGiftInfo[index.ToString()]["限购描述"];
    }
    /// <summary>
    /// The beginner guide getters read one step per row. Coordinates, UI state and skip target stay
    /// text, while type, hand direction and continue flag are parsed.
    /// </summary>
    public static int GetGuideListLength()
    {
        return dataBeginGuideInfo.Count;
    }
    public static int GetGuideID(int index)
    {
        return int.Parse(dataBeginGuideInfo[index.ToString()]["ID"].ToString());
    }
    public static string GetGuideTitle(int index)
    {
        return dataBeginGuideInfo[index.ToString()]["title"].ToString();
    }
    public static int GetBeginGuideType(int index)
    {
        return int.Parse(dataBeginGuideInfo[index.ToString()]["type"].ToString());
    }

    //对话内容
    public static string GetGuideDialogue(int index)
    {
        return dataBeginGuideInfo[index.ToString()]["对话"].ToString();
    }

    //点击位置坐标
    public static string GetCilckCoord(int index)
    {
        // The click coordinate is returned as raw text; splitting it into numbers is left to the
        // caller.
        return dataBeginGuideInfo[index.ToString()]["点击坐标"].ToString();
    }

    //高亮坐标
    public static string GetBrightCoord(int index)
    {
        return dataBeginGuideInfo[index.ToString()]["高亮坐标"].ToString();
    }

    //手指朝向
    public static int GetHandOrientation(int index)
    {
        return int.Parse(dataBeginGuideInfo[index.ToString()]["手指朝向"].ToString());
    }

    //显示界面状态
    public static string GetGuideShowUI(int index)
    {
        return dataBeginGuideInfo[index.ToString()]["界面状态"].ToString();
    }

    //中断跳转
    public static string GetGuideSkip(int index)
    {
        return dataBeginGuideInfo[index.ToString()]["中断跳转"].ToString();
    }

    //是否继续
    public static int GetGuideGoOn(int index)
    {
        return int.Parse(dataBeginGuideInfo[index.ToString()]["是否继续"].ToString());
    }

    //播放延迟时间
    public static float GetGuideDelay(int index)
    {
        // The delay parses as float, so fractional seconds such as "0.5" are accepted.
        return float.Parse(dataBeginGuideInfo[index.ToString()]["播放延迟时间"].ToString());
    }
    /// <summary>
    /// The gem getters parse id and level; the attribute cell is returned raw.
    /// </summary>
    public static int GetGemListLength()
    {
        return dataGemInfo.Count;
    }

    //获取宝石Id
    public static int GetGemID(int index)
    {
        return int.Parse(dataGemInfo[index.ToString()]["id"].ToString());
    }

    //获取宝石等级
    public static int GetGemLv(int index)
    {
        return int.Parse(dataGemInfo[index.ToString()]["等级"].ToString());
    }
    public static string GetGemAttribute(int index)
    {
        // The header includes the bracketed attribute list as part of the key.
        return dataGemInfo[index.ToString()]["属性（1攻击，2血量，3命中，4暴击，5破甲）"].ToString();
    }

    //获取英雄描述长度
    public static int GetAboutHeroDesLength()
    {
        // Counts rows of AboutHeroInfo, which excludes the boss rows that GetAboutHeroDes reads
        // for negative ids.
        return dataAboutHeroInfo.Count;
    }
    //获取阵营加成数量
    public static int CampNum()
    {
        // Counts camp rows, which equals the number of arrays CampDes returns.
        return dataCampInfo.Count;
    }
    //获取阵营组合详情
    public static List<int[]> CampDes()
    {  //阵营表对应信息
        // One count array is built per camp row, in the dictionary's key enumeration order, so
        // position i in the result follows row order, not a camp id.
        List<int[]> camp = new List<int[]>();

        foreach (string id in dataCampInfo.Keys)
        {
            // The combination lists camp numbers starting at 1, and the result counts how many of
            // each appear. For example, "1|1|3" gives [2, 0, 1]. The array length is the larger
            // of the entry count and the highest camp number.
            int[] camps = Array.ConvertAll(dataCampInfo[id]["阵营组合"].Split('|'), StrToInt);

            // LINQ Max needs at least one element, which Split provides. An empty cell throws
            // FormatException in StrToInt, and a camp number of 0 makes the increment below use
            // index -1 and throw IndexOutOfRangeException.
            int[] campsingle = new int[Math.Max(camps.Length, camps.Max())];


            for (int i = 0; i < camps.Length; i++)
            {
                campsingle[camps[i] - 1]++;
            }



            camp.Add(campsingle);
        }

        return camp;
    }
    //通过Id号判断属于那种阵营  根据id号获阵营收益
    public static string CampBuff(int index)
    {
        // 0 returns null without a lookup; any other id missing from the camp table throws
        // KeyNotFoundException.
        if (index == 0)
        {
            return null;
        }
        return dataCampInfo[index.ToString()]["阵营收益"];
    }

    //根据id号 获取阵营名
    public static string CampName(int index)
    {
        if (index == 0)
        {
            return null;
        }
        return dataCampInfo[index.ToString()]["阵营名"];
    }
    //组合描述1-5
    public static string[] CampDesString(int index)
    {
        if (index == 0)
        {
            return null;
        }

        // Collects, in the row's column enumeration order, every cell whose header contains
        // "组合描述", then copies them into an array of the same length. A row without such columns
        // yields an empty array, not null.
        List<string> Des = new List<string>();
        foreach (string s in dataCampInfo[index.ToString()].Keys)
        {
            if (s.Contains("组合描述"))
            {
                Des.Add(dataCampInfo[index.ToString()][s]);
            }
        }

        string[] resBasic = new string[Des.Count];
        for (int i = 0; i < Des.Count; i++)
        {
            resBasic[i] = Des[i];
        }
        return resBasic;
    }

    //组合描述1-5 表格2 字段
    public static string[] CampDesDString(int index)
    {
        if (index == 0)
        {
            return null;
        }

        // Same collection as CampDesString, but for headers containing "具体描述".
        List<string> DesD = new List<string>();
        foreach (string s in dataCampInfo[index.ToString()].Keys)
        {
            if (s.Contains("具体描述"))
            {
                DesD.Add(dataCampInfo[index.ToString()][s]);
            }
        }
        string[] resBassic = new string[DesD.Count];
        for (int i = 0; i < DesD.Count; i++)
        {
            resBassic[i] = DesD[i];
        }
        return resBassic;
    }

    /// <summary>
    /// 通过等级获取宝藏地图
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int getTreasureId(int lv)
    {
        // Gathers every treasure row that has a column whose header contains mapLv and whose value
        // equals lv, then returns one at random. A row with two matching mapLv columns is listed
        // twice and so is twice as likely. Every mapLv cell is parsed, so an empty one throws
        // FormatException even in rows that would not match.
        List<string> idList = new List<string>();
        foreach (string id in dataTreasureInfo.Keys)
        {
            foreach (string lvs in dataTreasureInfo[id].Keys)
            {
                if (lvs.Contains("mapLv") && int.Parse(dataTreasureInfo[id][lvs]) == lv)
                {
                    idList.Add(id);
                }
            }
        }
        // Random.Range with int arguments excludes the upper bound, so r spans the list. When
        // nothing matched, Range(0, 0) returns 0 and idList[0] throws ArgumentOutOfRangeException.
        int r = UnityEngine.Random.Range(0, idList.Count);
        return int.Parse(idList[r]);
    }

    public static mapBuffArgs GetMapBuff(int id)
    {//mapBuff表对应信息
        // Fills a mapBuffArgs from one buff row by header substring, tested with else-if in the
        // order kind, num, des, percent, so a header containing two of these words is handled by
        // the first. The num cell is a '_' list in which a value with '%' becomes a fraction:
        // "10%_5" gives buffNum [0.1, 5].
        mapBuffArgs buffArg = new mapBuffArgs();
        //对应属性的值
        Dictionary<string, string> buffInfo = dataMapBuffInfo[id.ToString()];
        foreach (string key in buffInfo.Keys)
        {
            if (key.Contains("kind"))
            {
                buffArg.buffKind = int.Parse(buffInfo[key]);
            }
            else if (key.Contains("num"))
            {
                string tempStr = buffInfo[key];

                string[] t = tempStr.Split('_');
                buffArg.buffNum = new float[t.Length];
                for (int i = 0; i < t.Length; i++)
                {
                    string[] t2 = t[i].Split('%');

                    if (t2.Length > 1)
                    {
                        // The part before '%' goes through int.Parse and is divided by 100.0f, so
                        // "25%" gives 0.25; that part must be an integer.
                        buffArg.buffNum[i] = ((int.Parse(t2[0]) / 100.0f));
                    }
                    else
                        buffArg.buffNum[i] = int.Parse(t2[0]);

                }
            }
            else if (key.Contains("des"))
            {
                buffArg.buffDes = buffInfo[key];
            }
            else if (key.Contains("percent"))
            {
                buffArg.percent = int.Parse(buffInfo[key]);
            }
        }
        return buffArg;
    }
    /// <summary>
    /// Expands one treasure row into monster fight ids, level rates and award tables. Ids and rates
    /// come from '_' groups of '|'-separated "a-b" ranges, with one output list per group that
    /// yields anything. Awards come from the award and rate columns in key order. These share one
    /// grid of fAward objects indexed by '_' group and '|' alternative: the first such column
    /// creates the grid, and later ones fill other fields of the same objects.
    /// </summary>
    public static treasureMapArgs GetAboutTreasure(int id)//解析宝藏地图表中对应id的数据
    {
        // Counts the award and rate columns handled so far. At 0 the next such column creates the
        // grid; above 0 it reuses it, so every later column must have no more groups or
        // alternatives than the first, or the indexers throw ArgumentOutOfRangeException.
        int tt = 0;                                                 //用tt判断是不是第一次new
        treasureMapArgs mapArgs = new treasureMapArgs();            //创建treasureMap中的属性参数
        mapArgs.mosterFightId = new List<List<int>>();
        mapArgs.lvRate = new List<List<float>>();
        mapArgs.fightAward = new List<List<fAward>>();
        Dictionary<string, string> treaValue = dataTreasureInfo[id.ToString()];
        foreach (string key in treaValue.Keys)                      //宝藏的属性为mapLv,fightId,fightLvRate,fightAward,awardRate
        {

            if (key.Contains("fightId") || key.Contains("fightLvRate"))
            {
                // Example: "1-3|6-5_7-8" in a fightId column splits into the groups "1-3|6-5" and
                // "7-8". The first expands to [1, 2, 3, 5, 6], with the reversed range put in
                // order, and the second to [7, 8].
                string[] keyValue = treaValue[key].Split('_');              //首先以下划线分割

                for (int i = 0; i < keyValue.Length; i++)
                {
                    string[] keyValue2 = keyValue[i].Split('|');           //以|符号为准进行字符分割
                    if (keyValue2.Length < 1)
                    {
                        keyValue2 = new string[1] { treaValue[key] };     //如果无分割符，取原值
                    }
                    List<int> mappMosterFight = new List<int>();
                    List<float> maplvRate = new List<float>();
                    for (int j = 0; j < keyValue2.Length; j++)
                    {
                        // Parts without '-' are skipped, so a lone id such as "4" adds nothing;
                        // "4-4" is the form that adds a single id.
                        if (!keyValue2[j].Contains("-"))
                        {
                            continue;
                        }
                        int[] tempKeyValue = Array.ConvertAll(keyValue2[j].Split('-'), StrToInt);

                        int f = tempKeyValue[0];
                        int e = tempKeyValue[0];

                        if (tempKeyValue[0] > tempKeyValue[1])
                        {
                            f = tempKeyValue[1];
                            e = tempKeyValue[0];
                        }
                        else
                        {
                            f = tempKeyValue[0];
                            e = tempKeyValue[1];
                        }
                        //f为区间较小值 e为区间较大值

                        for (int n = f; n <= e; n++)
                        {
                            if (key.Contains("fightId"))
                            {
                                mappMosterFight.Add(n);
                            }

                            if (key.Contains("fightLvRate"))
                            {
                                // The divisor is the text between "fightLvRate_" and "_end" in the
                                // header itself, so the header must contain "_end". A column
                                // fightLvRate_10_end with cell "5-7" yields [0.5, 0.6, 0.7].
                                int fightLevelRateIndexStart = key.IndexOf("fightLvRate_");
                                int fightLevelRateIndexEnd = key.IndexOf("_end");

                                string temp = key.Substring(fightLevelRateIndexStart + "fightLvRate_".Length, fightLevelRateIndexEnd - fightLevelRateIndexStart - "fightLvRate_".Length);

                                maplvRate.Add(n / float.Parse(temp));
                            }
                        }
                    }
                    // Empty groups are dropped rather than stored, so once a group is skipped,
                    // positions in mosterFightId and lvRate no longer match '_' group positions in
                    // the cell.
                    if (mappMosterFight.Count != 0)
                    {
                        mapArgs.mosterFightId.Add(mappMosterFight);
                    }
                    if (maplvRate.Count != 0)
                    {
                        mapArgs.lvRate.Add(maplvRate);
                    }
                }
            }
            if (key.Contains("fightAward") || key.Contains("awardRate"))
            {
                string[] keyValue = treaValue[key].Split('_');

                for (int i = 0; i < keyValue.Length; i++)
                {
                    List<fAward> temptFawd;
                    if (tt == 0)    //第一次执行时新建列表，之后沿用之前存储的值
                    {
                        temptFawd = new List<fAward>();
                    }
                    else
                    {
                        // Reuses the list made for this group by the first award column; the
                        // fAward objects are shared, so fields set by the other column type stay
                        // in place.
                        temptFawd = mapArgs.fightAward[i];
                    }
                    string[] keyValue2 = keyValue[i].Split('|');
                    //如果无分割符 取原值	
                    if (keyValue2.Length < 1)
                    {
                        keyValue2 = new string[1] { treaValue[key] };
                    }
                    for (int j = 0; j < keyValue2.Length; j++)
                    {
                        if (tt == 0)
                        {
                            temptFawd.Add(new fAward());
                        }
                        string[] kValue = keyValue2[j].Split('&');

                        if (kValue.Length < 1)
                        {
                            kValue = new string[1] { keyValue2[j] };
                        }
                        // An award column replaces kind, kindId and rand, and a rate column
                        // replaces num and numRate. Each column type therefore resets only its own
                        // fields on the shared fAward, and a second column of the same type
                        // overwrites the first.
                        if (key.Contains("fightAward"))
                        {
                            temptFawd[j].kind = new List<int>();
                            temptFawd[j].kindId = new List<List<int>>();
                            temptFawd[j].rand = new List<int>();
                        }
                        else
                        {
                            temptFawd[j].num = new List<int[]>();
                            temptFawd[j].numRate = new List<float[]>();
                        }
                        for (int k = 0; k < kValue.Length; k++)
                        {
                            int[] tempFAward = Array.ConvertAll(kValue[k].Split('-'), StrToInt);//tempFAward[0]为掉落种类 tempFAward[1]为随机值
                            if (key.Contains("fightAward"))
                            {
                                // The reward id indexes dataRewardInfo as text, and its kinds
                                // column gives the kind. Id 0 still needs a row "0" there, because
                                // this lookup comes before the zero check.
                                temptFawd[j].kind.Add(int.Parse(dataRewardInfo[tempFAward[0].ToString()]["种类kinds"]));
                                temptFawd[j].kindId.Add(new List<int>());

                                temptFawd[j].rand.Add(tempFAward[1]);      //随机数
                                // For id 0 the kind and rand are still recorded and kindId gets an
                                // empty list, so kind, rand and kindId stay the same length with
                                // position k matching the '&' entry.
                                if (tempFAward[0] == 0)
                                {
                                    continue;
                                }

                                // The reward row's id column is a '|' list of single ids or
                                // ranges: "101-103|200" expands to [101, 102, 103, 200]. Reversed
                                // ranges are reordered and empty parts are skipped.
                                string[] kindId = dataRewardInfo[tempFAward[0].ToString()]["表对应"].Split('|');

                                for (int i2 = 0; i2 < kindId.Length; i2++)
                                {
                                    if (kindId[i2] == null || kindId[i2] == string.Empty)
                                    {
                                        continue;
                                    }
                                    int[] idValue = Array.ConvertAll(kindId[i2].Split('-'), StrToInt);
                                    int ba = idValue[0];

                                    int bl = idValue[0];

                                    if (idValue.Length > 1)
                                    {
                                        if (idValue[0] > idValue[1])
                                        {
                                            ba = idValue[1];

                                            bl = idValue[0];
                                        }
                                        else
                                        {
                                            ba = idValue[0];

                                            bl = idValue[1];
                                        }
                                    }
                                    for (int ak = ba; ak <= bl; ak++)
                                    {
                                        temptFawd[j].kindId[k].Add(ak);//物品掉落id
                                    }
                                }
                            }
                            else if (key.Contains("awardRate"))//添加相关的物品掉落率
                            {
                                int mIndexs = key.IndexOf("awardRate_");
                                int mIndexe = key.IndexOf("_end");
                                string temps = key.Substring(mIndexs + "awardRate_".Length, mIndexe - mIndexs - "awardRate_".Length);
                                int[] number = new int[2];

                                // Rate pairs are stored second value first, so "3-50" gives the
                                // num entry [50, 3]. The award number parsers below store min then
                                // max instead.
                                number[0] = tempFAward[1];
                                number[1] = tempFAward[0];

                                temptFawd[j].num.Add(number);
                            }

                            else
                            {
                                continue;

                            }
                        }
                    }
                    if (tt == 0)
                    {
                        // The first column appends the list so that fightAward[i] exists for later
                        // columns; later columns write the same list back to that slot.
                        mapArgs.fightAward.Add(temptFawd);
                    }
                    else
                    {
                        mapArgs.fightAward[i] = temptFawd;

                    }
                }
                tt++;
            }
        }

        return mapArgs;
    }

    /// <summary>
    /// Reads one map description row by header substring, with else-if in the order id, monsterLv,
    /// mapDes, awardShow, forceNum, storyDes. The id cell goes to mapName, so it must be an id
    /// present in mapPosInfo. awardShow "1_20|2_5" becomes [[1, 20], [2, 5]]: '|' separates entries
    /// and '_' separates the numbers within one.
    /// </summary>
    public static mapDesArgs getMapDes(string index)
    {

        mapDesArgs arg = new mapDesArgs();
        Dictionary<string, string> datas = dataMapDesInfoInfo[index.ToString()];
        foreach (string key in datas.Keys)
        {
            if (key.Contains("id"))
            {
                arg.mapName = mapName(datas[key]);
            }
            else if (key.Contains("monsterLv"))
            {
                arg.monsterLv = datas[key];
            }
            else if (key.Contains("mapDes"))
            {
                arg.mapDes = datas[key];
            }
            else if (key.Contains("awardShow"))
            {
                // A new list is made each time an awardShow column is met, so a second such column
                // would replace the first rather than add to it.
                arg.awardShow = new List<int[]>();
                string[] awardShows = datas[key].Split('|');
                for (int i = 0; i < awardShows.Length; i++)
                {
                    arg.awardShow.Add(Array.ConvertAll(awardShows[i].Split('_'), StrToInt));
                }
            }
            else if (key.Contains("forceNum"))
            {
                arg.forceNum = datas[key];
            }
            else if (key.Contains("storyDes"))
            {
                arg.storyDes = datas[key];
            }
        }
        return arg;
    }

    /// <summary>
    /// Builds a mapResourcesArgs holding only fightAward from one row of the search award table
    /// that InitMapPlot loaded for the current map. The awardType and awardNum columns share one
    /// fAward grid, as in GetAboutTreasure: the first such column creates it per '_' group and '|'
    /// alternative, and later ones reuse it and must not have more groups or alternatives.
    /// </summary>
    public static mapResourcesArgs GetSearchAward(int index)        //对应各个地图中的搜索奖励 
    {
        mapResourcesArgs resAward = new mapResourcesArgs();
        resAward.fightAward = new List<List<fAward>>();     //初始化为集合
        int tt = 0;
        // string.Empty + index converts the int id to its decimal text, the same as
        // index.ToString().
        Dictionary<string, string> datas = dataSearchAwardInfo[string.Empty + index];
        foreach (string key in datas.Keys)
        {
            if (key.Contains("awardType") || key.Contains("awardNum"))             //对应属性值的解析    如1-4_2-3_3-3      1-45-1|1-50-2|1-55-3 
            {
                string[] keyValue = datas[key].Split('_');

                for (int i = 0; i < keyValue.Length; i++)
                {
                    List<fAward> temptFawd;
                    if (tt == 0)
                    {
                        temptFawd = new List<fAward>();
                    }
                    else
                    {
                        temptFawd = resAward.fightAward[i];
                    }

                    string[] keyValue2 = keyValue[i].Split('|');

                    //如果无分割符 取原值	
                    if (keyValue2.Length < 1)
                    {
                        keyValue2 = new string[1] { datas[key] };
                    }

                    for (int j = 0; j < keyValue2.Length; j++)
                    {
                        if (tt == 0)
                        {
                            temptFawd.Add(new fAward());
                        }

                        string[] kValue = keyValue2[j].Split('&');
                        if (kValue.Length < 1)
                        {
                            kValue = new string[1] { keyValue2[j] };
                        }

                        if (key.Contains("awardType"))
                        {
                            temptFawd[j].kind = new List<int>();
                            temptFawd[j].kindId = new List<List<int>>();
                            temptFawd[j].rand = new List<int>();
                        }
                        else
                        {
                            temptFawd[j].num = new List<int[]>();
                        }

                        for (int k = 0; k < kValue.Length; k++)
                        {
                            // Each '&' entry is a reward id, a dash and a random value:
                            // "3-40&4-60" adds kinds from reward rows 3 and 4, with rand 40 and
                            // 60, to the same alternative. There is no '-' check here, so an entry
                            // without a dash throws IndexOutOfRangeException at tempFAward[1].
                            int[] tempFAward = Array.ConvertAll(kValue[k].Split('-'), StrToInt);
                            if (key.Contains("awardType"))
                            {
                                temptFawd[j].kind.Add(int.Parse(dataRewardInfo[tempFAward[0].ToString()]["种类kinds"]));    // 种类奖励

                                temptFawd[j].rand.Add(tempFAward[1]);      //随机数
                                temptFawd[j].kindId.Add(new List<int>());    //物品掉落的项目
                                // Id 0 keeps its kind, rand and empty kindId entry but skips the
                                // id expansion, and it still needs a row "0" in the reward table.
                                if (tempFAward[0] == 0)
                                {
                                    continue;
                                }

                                string[] kindId = dataRewardInfo[tempFAward[0].ToString()]["表对应"].Split('|');


                                for (int i2 = 0; i2 < kindId.Length; i2++)
                                {
                                    if (kindId[i2] == null || kindId[i2] == string.Empty)
                                    {
                                        continue;
                                    }
                                    int[] idValue = Array.ConvertAll(kindId[i2].Split('-'), StrToInt);
                                    int mIndexa = idValue[0];
                                    int mIndexl = idValue[0];
                                    if (idValue.Length > 1)
                                    {
                                        if (idValue[0] > idValue[1])
                                        {
                                            mIndexa = idValue[1];
                                            mIndexl = idValue[0];
                                        }
                                        else
                                        {
                                            mIndexa = idValue[0];
                                            mIndexl = idValue[1];
                                        }
                                    }
                                    for (int id = mIndexa; id <= mIndexl; id++)
                                    {
                                        temptFawd[j].kindId[k].Add(id);
                                    }
                                }
                            }
                            else if (key.Contains("awardNum"))
                            {
                                // The array is added before it is filled; the list holds that same
                                // array object, so the assignments below land in it. Ranges are
                                // stored min then max: "5-2" gives [2, 5].
                                int[] number = new int[2];
                                temptFawd[j].num.Add(number);
                                if (tempFAward[0] > tempFAward[1])               //确保获取数量的顺序
                                {
                                    number[0] = tempFAward[1];
                                    number[1] = tempFAward[0];
                                }
                                else
                                {
                                    number[0] = tempFAward[0];
                                    number[1] = tempFAward[1];
                                }
                            }
                        }
                    }
                    if (tt == 0)
                    {
                        resAward.fightAward.Add(temptFawd);
                    }
                    else
                    {
                        resAward.fightAward[i] = temptFawd;
                    }
                }
                tt++;
            }
        }
        return resAward;
    }

    //地图奖励表
    public static mapResourcesArgs GetmapResources(int index)
    {
        // Uses the same award grid parsing as GetSearchAward over the current map's resource
        // table, plus two scalar columns. resNum sets the amount, and modeType names a row of
        // resMapAnimInfo whose animation, event, prefab path and point are copied in. The tests
        // are separate ifs, so one header can trigger more than one of them.
        mapResourcesArgs resArg = new mapResourcesArgs();
        resArg.fightAward = new List<List<fAward>>();
        int tt = 0;
        Dictionary<string, string> datas = dataMapResourcesInfo[index.ToString()];
        foreach (string key in datas.Keys)
        {
            if (key.Contains("resNum"))
            {
                resArg.resourcesNum = int.Parse(datas[key]);
            }
            if (key.Contains("modeType"))
            {
                resArg.name = datas[key];
                // A modeType value absent from resMapAnimInfo throws KeyNotFoundException, so Init
                // must have loaded that table before this runs.
                resArg.AnimalName = dataresMapAnimInfo[resArg.name]["anmalName"];
                resArg.eventName = dataresMapAnimInfo[resArg.name]["eventName"];
                resArg.prefabName = dataresMapAnimInfo[resArg.name]["prefabsPath"];

                resArg.point = int.Parse(dataresMapAnimInfo[resArg.name]["point"]);
            }

            if (key.Contains("awardType") || key.Contains("awardNum"))
            {
                string[] keyValue = datas[key].Split('_');

                for (int i = 0; i < keyValue.Length; i++)
                {
                    List<fAward> temptFawd;
                    if (tt == 0)
                    {
                        temptFawd = new List<fAward>();
                    }
                    else
                    {
                        temptFawd = resArg.fightAward[i];
                    }

                    string[] keyValue2 = keyValue[i].Split('|');

                    //如果无分割符 取原值	
                    if (keyValue2.Length < 1)
                    {
                        keyValue2 = new string[1] { datas[key] };
                    }

                    for (int j = 0; j < keyValue2.Length; j++)
                    {
                        if (tt == 0)
                        {
                            temptFawd.Add(new fAward());
                        }

                        string[] kValue = keyValue2[j].Split('&');
                        if (kValue.Length < 1)
                        {
                            kValue = new string[1] { keyValue2[j] };
                        }


                        if (key.Contains("awardType"))
                        {
                            temptFawd[j].kind = new List<int>();
                            temptFawd[j].kindId = new List<List<int>>();
                            temptFawd[j].rand = new List<int>();
                        }
                        else
                        {
                            temptFawd[j].num = new List<int[]>();
                        }

                        for (int k = 0; k < kValue.Length; k++)
                        {
                            // As in GetSearchAward, each '&' entry must contain a dash; awardType
                            // entries become kind, rand and expanded ids, and awardNum entries
                            // become ordered min and max pairs.
                            int[] tempFAward = Array.ConvertAll(kValue[k].Split('-'), StrToInt);
                            if (key.Contains("awardType"))
                            {

                                temptFawd[j].kind.Add(int.Parse(dataRewardInfo[tempFAward[0].ToString()]["种类kinds"]));    // 种类奖励

                                temptFawd[j].rand.Add(tempFAward[1]);      //随机数
                                temptFawd[j].kindId.Add(new List<int>());    //物品掉落的项目
                                if (tempFAward[0] == 0)
                                {
                                    continue;
                                }

                                string[] kindId = dataRewardInfo[tempFAward[0].ToString()]["表对应"].Split('|');


                                for (int i2 = 0; i2 < kindId.Length; i2++)
                                {
                                    if (kindId[i2] == null || kindId[i2] == string.Empty)
                                    {
                                        continue;
                                    }
                                    int[] idValue = Array.ConvertAll(kindId[i2].Split('-'), StrToInt);
                                    int mIndexa = idValue[0];
                                    int mIndexl = idValue[0];
                                    if (idValue.Length > 1)
                                    {
                                        if (idValue[0] > idValue[1])
                                        {
                                            mIndexa = idValue[1];
                                            mIndexl = idValue[0];
                                        }
                                        else
                                        {
                                            mIndexa = idValue[0];
                                            mIndexl = idValue[1];
                                        }
                                    }
                                    for (int id = mIndexa; id <= mIndexl; id++)
                                    {
                                        temptFawd[j].kindId[k].Add(id);
                                    }
                                }
                            }
                            else if (key.Contains("awardNum"))
                            {
                                int[] number = new int[2];
                                temptFawd[j].num.Add(number);
                                if (tempFAward[0] > tempFAward[1])
                                {
                                    number[0] = tempFAward[1];
                                    number[1] = tempFAward[0];
                                }
                                else
                                {
                                    number[0] = tempFAward[0];
                                    number[1] = tempFAward[1];
                                }
                            }
                        }
                    }
                    if (tt == 0)
                    {
                        resArg.fightAward.Add(temptFawd);
                    }
                    else
                    {
                        resArg.fightAward[i] = temptFawd;
                    }
                }
                tt++;
            }
        }
        return resArg;
    }

    /// <summary>
    /// Parses one monster row by its string id. monsterMode and mosterFightId ranges from all '_'
    /// groups are flattened into single lists, while monsterLv keeps one list per group, including
    /// empty ones, so monsterLv[i] matches the i-th group of its cell. The fightAward and awardNum
    /// columns share an fAward grid, as in the other parsers.
    /// </summary>
    public static mapMonsterArgs mapMonster(string index)
    {
        mapMonsterArgs monsterArgs = new mapMonsterArgs();
        monsterArgs.monsterMode = new List<int>();
        monsterArgs.mosterFightId = new List<int>();
        monsterArgs.monsterLv = new List<List<int>>();
        monsterArgs.fightAward = new List<List<fAward>>();
        Dictionary<string, string> mksFirst = dataMonsterInfo[index];
        int tt = 0;
        foreach (string key3 in mksFirst.Keys)
        {
            if (key3.Contains("point"))
            {
                // The point cell names a resMapAnimInfo row, and the stored point comes from that
                // row's point column, not from the monster table.
                monsterArgs.monsterPoint = int.Parse(dataresMapAnimInfo[mksFirst[key3]]["point"]);
            }
            if (key3.Contains("monsterName"))
            {
                monsterArgs.name = mksFirst[key3];
            }
            if (key3.Contains("mapName"))
            {
                monsterArgs.mapName = mksFirst[key3];
            }
            if (key3.Contains("monsterNum"))
            {
                monsterArgs.monsterNum = int.Parse(mksFirst[key3]);
            }
            // Example: monsterLv "1-3_5-5" gives monsterLv [[1, 2, 3], [5]], while the same text
            // in monsterMode gives the flat list [1, 2, 3, 5].
            if (key3.Contains("monsterMode") || key3.Contains("mosterFightId") || key3.Contains("monsterLv"))
            {
                string[] keyValue = mksFirst[key3].Split('_');
                for (int i = 0; i < keyValue.Length; i++)
                {
                    List<int> valueList = new List<int>();
                    string[] keyValue2 = keyValue[i].Split('|');
                    if (keyValue2.Length < 1)
                    {
                        keyValue2 = new string[1] { mksFirst[key3] };
                    }
                    for (int j = 0; j < keyValue2.Length; j++)
                    {
                        if (!keyValue2[j].Contains("-"))
                        {
                            continue;
                        }

                        int[] tempKeyValue = Array.ConvertAll(keyValue2[j].Split('-'), StrToInt);
                        int index1 = tempKeyValue[0];
                        int index2 = tempKeyValue[0];
                        if (tempKeyValue[0] > tempKeyValue[1])
                        {
                            index1 = tempKeyValue[1];
                            index2 = tempKeyValue[0];
                        }
                        else
                        {
                            index1 = tempKeyValue[0];
                            index2 = tempKeyValue[1];
                        }
                        for (int k = index1; k <= index2; k++)
                        {
                            if (key3.Contains("monsterMode"))
                            {
                                monsterArgs.monsterMode.Add(k);
                            }

                            if (key3.Contains("mosterFightId"))
                            {
                                monsterArgs.mosterFightId.Add(k);
                            }
                            if (key3.Contains("monsterLv"))
                            {
                                valueList.Add(k);
                            }
                        }
                    }
                    // The list is added even when the group was empty or had no dashed parts,
                    // which keeps one entry per '_' group.
                    if (key3.Contains("monsterLv"))
                    {
                        monsterArgs.monsterLv.Add(valueList);
                    }
                }
            }
            if (key3.Contains("fightAward") || key3.Contains("awardNum"))
            {
                string[] keyValue = mksFirst[key3].Split('_');

                for (int i = 0; i < keyValue.Length; i++)
                {
                    List<fAward> temptFawd;
                    if (tt == 0)
                    {
                        temptFawd = new List<fAward>();
                    }
                    else
                    {
                        temptFawd = monsterArgs.fightAward[i];
                    }
                    string[] keyValue2 = keyValue[i].Split('|');

                    //如果无分割符 取原值	
                    if (keyValue2.Length < 1)
                    {
                        keyValue2 = new string[1] { mksFirst[key3] };
                    }

                    for (int j = 0; j < keyValue2.Length; j++)
                    {
                        if (tt == 0)
                        {
                            temptFawd.Add(new fAward());
                        }
                        string[] kValue = keyValue2[j].Split('&');
                        if (kValue.Length < 1)
                        {
                            kValue = new string[1] { keyValue2[j] };
                        }


                        if (key3.Contains("fightAward"))
                        {
                            temptFawd[j].kind = new List<int>();
                            temptFawd[j].kindId = new List<List<int>>();
                            temptFawd[j].rand = new List<int>();
                        }
                        else
                        {
                            temptFawd[j].num = new List<int[]>();
                        }

                        for (int k = 0; k < kValue.Length; k++)
                        {
                            // Unlike GetSearchAward, entries without '-' are skipped here, so
                            // kind, rand and kindId grow only for dashed entries.
                            if (!kValue[k].Contains("-"))
                            {
                                continue;
                            }
                            int[] tempFAward = Array.ConvertAll(kValue[k].Split('-'), StrToInt);

                            if (key3.Contains("fightAward"))
                            {
                                temptFawd[j].kind.Add(int.Parse(dataRewardInfo[tempFAward[0].ToString()]["种类kinds"]));    // 种类奖励

                                temptFawd[j].rand.Add(tempFAward[1]);      //随机数
                                temptFawd[j].kindId.Add(new List<int>());    //物品掉落的项目
                                if (tempFAward[0] == 0)
                                {
                                    continue;
                                }

                                string[] kindId = dataRewardInfo[tempFAward[0].ToString()]["表对应"].Split('|');


                                for (int i2 = 0; i2 < kindId.Length; i2++)
                                {
                                    if (kindId[i2] == null || kindId[i2] == string.Empty)
                                    {
                                        continue;
                                    }
                                    int[] idValue = Array.ConvertAll(kindId[i2].Split('-'), StrToInt);
                                    int mIndexa = idValue[0];
                                    int mIndexl = idValue[0];
                                    if (idValue.Length > 1)
                                    {
                                        if (idValue[0] > idValue[1])
                                        {
                                            mIndexa = idValue[1];
                                            mIndexl = idValue[0];
                                        }
                                        else
                                        {
                                            mIndexa = idValue[0];
                                            mIndexl = idValue[1];
                                        }
                                    }
                                    for (int id = mIndexa; id <= mIndexl; id++)
                                    {
                                        temptFawd[j].kindId[k].Add(id);
                                    }
                                }
                            }
                            else if (key3.Contains("awardNum"))
                            {
                                int[] number = new int[2];
                                temptFawd[j].num.Add(number);
                                if (tempFAward[0] > tempFAward[1])
                                {
                                    number[0] = tempFAward[1];
                                    number[1] = tempFAward[0];
                                }
                                else
                                {
                                    number[0] = tempFAward[0];
                                    number[1] = tempFAward[1];
                                }
                            }
                        }
                    }
                    if (tt == 0)
                    {
                        monsterArgs.fightAward.Add(temptFawd);
                    }
                    else
                    {
                        monsterArgs.fightAward[i] = temptFawd;
                    }
                }
                tt++;
            }
        }
        return monsterArgs;
    }
    /// <summary>
    /// 获取建筑的属性
    /// </summary>
    /// <param name="index"></param>
    /// <param name="buildingMapArgs"></param>
    /// <returns></returns>
    public static mapBuildingArgs GetMapBuilding(int index, Dictionary<string, mapBuildingArgs> buildingMapArgs = null)
    {
        // Builds a mapBuildingArgs from one row of the current map's building table, then picks
        // its position at random among the posx/posy pairs. Monster ranges keep one list per
        // non-empty '_' group, awards use the shared fAward grid, and name resolves through
        // resMapAnimInfo. When buildingMapArgs is given and the row has a diffId, the candidate
        // positions are filtered against that other building's position before the pick.
        mapBuildingArgs bArg = new mapBuildingArgs();
        bArg.monsterMode = new List<List<int>>();
        bArg.mosterFightId = new List<List<int>>();
        bArg.monsterLv = new List<List<int>>();
        bArg.fightAward = new List<List<fAward>>();           //地图建筑物中的掉落物品
        Dictionary<string, string> datas = datamapBuildingInfo[index.ToString()];
        int tt2 = 0;
        string[] xarry = null;
        string[] yarry = null;
        string diffid = null;
        foreach (string key in datas.Keys)
        {
            // The tests use substring matching, so any header containing "id" sets bArg.id, and
            // int.Parse throws if such a column holds text.
            if (key.Contains("id"))
            {
                bArg.id = int.Parse(datas[key]);
            }
            if (key.Contains("diffId"))
            {
                // diffId is kept only when non-empty; an empty cell leaves diffid null, which
                // turns off the position filter below.
                if (datas[key] != string.Empty && datas[key] != null)
                {
                    diffid = datas[key];
                }

            }
            if (key.Contains("time"))
            {
                // Empty time, addNum, addType and order cells leave those fields at their defaults
                // instead of going through int.Parse.
                if (datas[key] != string.Empty && datas[key] != null)
                {
                    bArg.time = int.Parse(datas[key]);         //获取建筑物完成任务需要的时间  
                }
            }
            if (key.Contains("addNum"))
            {
                if (datas[key] != string.Empty && datas[key] != null)
                {
                    bArg.addNum = int.Parse(datas[key]);            //获取这个建筑物攻占时可以获得探索度       
                }
            }
            if (key.Contains("addType"))
            {
                if (datas[key] != string.Empty && datas[key] != null)
                {
                    bArg.addType = int.Parse(datas[key]);
                }
            }
            if (key.Contains("showName"))
            {
                bArg.showName = datas[key];                     //获取这个建筑物在地图显示的图标名
            }
            if (key.Contains("name"))
            {
                bArg.name = datas[key];                         //获取对应建筑素材图片的名字
                // name must be a row of resMapAnimInfo; its animation, event, prefab and point
                // values are copied onto the building.
                bArg.AnimalName = dataresMapAnimInfo[bArg.name]["anmalName"];
                bArg.eventName = dataresMapAnimInfo[bArg.name]["eventName"];
                bArg.prefabName = dataresMapAnimInfo[bArg.name]["prefabsPath"];

                bArg.point = int.Parse(dataresMapAnimInfo[bArg.name]["point"]);
            }

            if (key.Contains("posx"))
            {
                // posx and posy are parallel '|' lists: "10|30" and "5|8" give the candidates (10,
                // 5) and (30, 8). Both columns must exist, and posy needs at least as many entries
                // as posx.
                xarry = datas[key].Split('|');      //解析横坐标
            }
            if (key.Contains("posy"))
            {
                yarry = datas[key].Split('|');      //解析纵坐标
            }
            if (key.Contains("order"))
            {
                if (datas[key] == null || datas[key] == string.Empty)
                {
                }
                else
                {
                    bArg.order = int.Parse(datas[key]);
                }

            }
            #region 分割地图怪物信息


            if (key.Contains("monsterMode") || key.Contains("fightId")
                || key.Contains("fightLv"))
            {
                // Example: fightId "1-2_4-6" gives mosterFightId [[1, 2], [4, 5, 6]]. A group
                // without a range adds nothing, so list positions follow only the non-empty
                // groups.
                string[] keyValue = datas[key].Split('_');

                for (int i = 0; i < keyValue.Length; i++)
                {
                    string[] keyValue2 = keyValue[i].Split('|');
                    if (keyValue2.Length < 1)
                    {
                        keyValue2 = new string[1] { datas[key] };
                    }
                    List<int> valueList = new List<int>();
                    List<int> valueList2 = new List<int>();
                    List<int> valueList3 = new List<int>();
                    for (int j = 0; j < keyValue2.Length; j++)
                    {
                        if (!keyValue2[j].Contains("-"))
                        {
                            continue;
                        }

                        int[] tempKeyValue = Array.ConvertAll(keyValue2[j].Split('-'), StrToInt);
                        int index1 = tempKeyValue[0];
                        int index2 = tempKeyValue[0];

                        if (tempKeyValue[0] > tempKeyValue[1])  //设定区间范围最小值index1   区间范围最大值index2
                        {
                            index1 = tempKeyValue[1];
                            index2 = tempKeyValue[0];
                        }
                        else
                        {
                            index1 = tempKeyValue[0];
                            index2 = tempKeyValue[1];
                        }

                        for (int k = index1; k <= index2; k++)
                        {
                            if (key.Contains("monsterMode"))
                            {
                                valueList.Add(k);
                            }
                            if (key.Contains("fightId"))
                            {
                                valueList2.Add(k);
                            }
                            if (key.Contains("fightLv"))
                            {
                                valueList3.Add(k);
                            }
                        }
                    }
                    if (valueList.Count != 0)
                    {
                        bArg.monsterMode.Add(valueList);
                    }
                    if (valueList2.Count != 0)
                    {
                        bArg.mosterFightId.Add(valueList2);
                    }
                    if (valueList3.Count != 0)
                    {
                        bArg.monsterLv.Add(valueList3);
                    }
                }
            }
            #endregion


            #region 分割地图中物品奖励属性等等信息
            if (key.Contains("fightAward") || key.Contains("awardNum"))
            {
                string[] keyValue = datas[key].Split('_');

                for (int i = 0; i < keyValue.Length; i++)
                {
                    string[] keyValue2 = keyValue[i].Split('|');
                    if (keyValue2.Length < 1)
                    {
                        keyValue2 = new string[1] { datas[key] };
                    }

                    List<fAward> temptFawd;
                    if (tt2 == 0)                             //第一次执行时新建奖励列表
                    {
                        temptFawd = new List<fAward>();
                    }
                    else
                    {
                        temptFawd = bArg.fightAward[i];
                    }

                    for (int j = 0; j < keyValue2.Length; j++)
                    {
                        if (tt2 == 0)
                        {
                            temptFawd.Add(new fAward());
                        }

                        string[] keyValue3 = keyValue2[j].Split('&');//以&分割 说明可以奖励多个道具
                        if (keyValue3.Length < 1)
                        {
                            keyValue3 = new string[1] { keyValue2[j] };
                        }

                        if (key.Contains("fightAward"))
                        {
                            temptFawd[j].kind = new List<int>();
                            temptFawd[j].kindId = new List<List<int>>();
                            temptFawd[j].rand = new List<int>();
                        }
                        else
                        {
                            temptFawd[j].num = new List<int[]>();
                        }

                        for (int k = 0; k < keyValue3.Length; k++)
                        {
                            // Entries without '-' are skipped, as in mapMonster, before kind, rand
                            // and kindId are extended.
                            if (!keyValue3[k].Contains("-"))
                            {
                                continue;
                            }
                            int[] tempFAward = Array.ConvertAll(keyValue3[k].Split('-'), StrToInt);

                            if (key.Contains("fightAward"))
                            {
                                temptFawd[j].kind.Add(int.Parse(dataRewardInfo[tempFAward[0].ToString()]["种类kinds"]));    // 种类奖励

                                temptFawd[j].rand.Add(tempFAward[1]);      //随机数
                                temptFawd[j].kindId.Add(new List<int>());    //物品掉落的项目
                                if (tempFAward[0] == 0)
                                {
                                    continue;
                                }

                                string[] kindId = dataRewardInfo[tempFAward[0].ToString()]["表对应"].Split('|');

                                for (int i2 = 0; i2 < kindId.Length; i2++)
                                {
                                    if (kindId[i2] == null || kindId[i2] == string.Empty)
                                    {
                                        continue;
                                    }
                                    int[] idValue = Array.ConvertAll(kindId[i2].Split('-'), StrToInt);
                                    int mIndexa = idValue[0];
                                    int mIndexl = idValue[0];
                                    if (idValue.Length > 1)
                                    {
                                        if (idValue[0] > idValue[1])
                                        {
                                            mIndexa = idValue[1];
                                            mIndexl = idValue[0];
                                        }
                                        else
                                        {
                                            mIndexa = idValue[0];
                                            mIndexl = idValue[1];
                                        }
                                    }
                                    for (int id = mIndexa; id <= mIndexl; id++)
                                    {
                                        temptFawd[j].kindId[k].Add(id);
                                    }

                                }
                            }
                            else if (key.Contains("awardNum"))
                            {
                                int[] number = new int[2];
                                temptFawd[j].num.Add(number);
                                if (tempFAward[0] > tempFAward[1])
                                {
                                    number[0] = tempFAward[1];
                                    number[1] = tempFAward[0];
                                }
                                else
                                {
                                    number[0] = tempFAward[0];
                                    number[1] = tempFAward[1];
                                }
                            }
                        }
                    }
                    if (tt2 == 0)
                    {
                        bArg.fightAward.Add(temptFawd);
                    }
                    else
                    {
                        bArg.fightAward[i] = temptFawd;
                    }
                }

                tt2++;
            }

            #endregion
        }

        // Pairs are read by the x index. With the filter active, a pair is kept only when its x
        // differs from, and its y also differs from, the other building's pos, so a candidate that
        // shares either coordinate is dropped.
        List<Vector2> pos = new List<Vector2>();
        for (int k = 0; k < xarry.Length; k++)
        {
            if (diffid != null && buildingMapArgs != null)
            {
                // buildingMapArgs must contain diffid as a key, or the indexer throws
                // KeyNotFoundException.
                if (int.Parse(xarry[k]) != buildingMapArgs[diffid].pos.x && int.Parse(yarry[k]) != buildingMapArgs[diffid].pos.y)
                {
                    pos.Add(new Vector2(int.Parse(xarry[k]), int.Parse(yarry[k])));      //将地图建筑物的位置存储到pos中
                }

            }
            else
            {
                pos.Add(new Vector2(int.Parse(xarry[k]), int.Parse(yarry[k])));
            }

        }
        // A new System.Random is made per call, and Next(0, Count) excludes Count. With no
        // candidates left, Next returns 0 and pos[0] throws ArgumentOutOfRangeException.
        System.Random r = new System.Random();
        bArg.pos = pos[r.Next(0, pos.Count)];   //随机选取一个位置

        return bArg;
    }

    //通过识别相关key 对应赋值类型 获取参数
    public static HeroDestroyInfo GetHeroDestroy(int index)
    {
        // Maps the dismantling columns by header substring with independent ifs: two ore amounts
        // and a soul-stone amount parse as int, and two conversion ratios parse as float.
        // Unmatched columns are ignored, and fields with no matching column keep their defaults.
        HeroDestroyInfo arg = new HeroDestroyInfo();
        Dictionary<string, string> DestoroyValue = dataDestroyInfo[index.ToString()];
        foreach (string key in DestoroyValue.Keys)
        {
            if (key.Contains("矿1"))
            {
                arg.war1 = int.Parse(DestoroyValue[key]);
            }
            if (key.Contains("矿2"))
            {
                arg.war2 = int.Parse(DestoroyValue[key]);
            }
            if (key.Contains("灵魂石"))
            {
                arg.ghost = int.Parse(DestoroyValue[key]);
            }
            if (key.Contains("英魂换算比例"))           //将值转换为float型
            {
                arg.getWar1 = float.Parse(DestoroyValue[key]);
            }
            if (key.Contains("升阶石换算比例"))
            {
                arg.getWar2 = float.Parse(DestoroyValue[key]);
            }
        }
        return arg;
    }

    /// <summary>
    /// Builds AboutHeroArgs by walking the column names in AboutHeroDeslist and matching each by
    /// substring, so Init must have built that list. Boss rows are read through the same names and
    /// need every one of those columns, or the indexer throws KeyNotFoundException. The row key is
    /// the id's text, so -3 reads row "-3".
    /// </summary>
    public static AboutHeroArgs GetAboutHeroDes(int index)      //根据id获取英雄的数据，负数取boss表
    {
        Dictionary<string, Dictionary<string, string>> temp;
        if (index < 0)
            temp = dataBossInfo;
        else
            temp = dataAboutHeroInfo;
        AboutHeroArgs AHArgs = new AboutHeroArgs();
        // The slot counts are fixed: 9 advance steps, 10 level-up steps, 6 passive skills and 6
        // states, 4 skill names, 7 skill descriptions and 5 star-up steps. Slots whose column is
        // empty stay null.
        AHArgs.m_heroAdcance = new int[9][];
        AHArgs.m_heroLvUp = new int[10][];
        AHArgs.m_heroPassiveSkill = new string[6];
        AHArgs.m_heroPassiveState = new string[6];
        AHArgs.SkillName = new string[4];
        AHArgs.SkillDescribe = new string[7];
        AHArgs.m_heroStarUp = new string[5][];

        foreach (string key in AboutHeroDeslist)
        {

            if (key.Contains("imagePic"))
            {
                AHArgs.imagePic = int.Parse(temp[index.ToString()][key]);
            }
            if (key.Contains("ID"))
            {

                AHArgs.m_id = int.Parse(temp[index.ToString()][key]);
            }
            if (key.Contains("HeroName"))
            {
                AHArgs.m_heroName = temp[index.ToString()][key];  //英雄名字
            }
            if (key.Contains("HeroStar"))
            {
                AHArgs.m_star = int.Parse(temp[index.ToString()][key]);
            }
            if (key.Contains("HeroCamp"))
            {
                AHArgs.m_camp = int.Parse(temp[index.ToString()][key]);
            }
            if (key.Contains("HeroKind"))
            {
                AHArgs.m_kind = int.Parse(temp[index.ToString()][key]);
            }
            if (key.Contains("Heroproperty"))
            {
                // continue skips the remaining tests for this column, so an empty property cell
                // leaves m_heroProperty unset instead of failing in StrToInt.
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                // Example: "120|35|8" becomes [120, 35, 8].
                AHArgs.m_heroProperty = Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt);
            }
            if (key.Contains("HeroSkillNum"))
            {
                AHArgs.m_skillNum = int.Parse(temp[index.ToString()][key]);
            }
            if (key.Contains("HeroAdvance1"))
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }

                // Each advance column fills its own slot, HeroAdvance1 into slot 0 through
                // HeroAdvance9 into slot 8, and the copy loop leaves an array equal to temp2.
                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroAdcance[0] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroAdcance[0][i] = temp2[i];
                }
            }
            if (key.Contains("HeroAdvance2"))
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }

                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroAdcance[1] = new int[temp2.Length];
                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroAdcance[1][i] = temp2[i];
                }
            }
            if (key.Contains("HeroAdvance3"))
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroAdcance[2] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroAdcance[2][i] = temp2[i];
                }
            }

            if (key.Contains("HeroAdvance4"))
            {

                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroAdcance[3] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroAdcance[3][i] = temp2[i];
                }
            }
            if (key.Contains("HeroAdvance5"))
            {

                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroAdcance[4] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroAdcance[4][i] = temp2[i];
                }
            }
            if (key.Contains("HeroAdvance6"))
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }

                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroAdcance[5] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroAdcance[5][i] = temp2[i];
                }
            }
            if (key.Contains("HeroAdvance7"))
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroAdcance[6] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroAdcance[6][i] = temp2[i];
                }
            }

            if (key.Contains("HeroAdvance8"))
            {

                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroAdcance[7] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroAdcance[7][i] = temp2[i];
                }
            }
            if (key.Contains("HeroAdvance9"))
            {

                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }

                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroAdcance[8] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroAdcance[8][i] = temp2[i];
                }
            }
            if (key.Contains("HeroLvUp1"))
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroLvUp[0] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)                //决定获取数据的长度
                {
                    AHArgs.m_heroLvUp[0][i] = temp2[i];               //将分割好的数组逐一赋值
                }
            }
            if (key.Contains("HeroLvUp2"))
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }

                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroLvUp[1] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroLvUp[1][i] = temp2[i];
                }
            }
            if (key.Contains("HeroLvUp3"))
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroLvUp[2] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroLvUp[2][i] = temp2[i];
                }
            }
            if (key.Contains("HeroLvUp4"))
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }

                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroLvUp[3] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroLvUp[3][i] = temp2[i];
                }
            }
            if (key.Contains("HeroLvUp5"))
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }

                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroLvUp[4] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroLvUp[4][i] = temp2[i];
                }
            }
            if (key.Contains("HeroLvUp6"))
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }

                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroLvUp[5] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroLvUp[5][i] = temp2[i];
                }
            }
            if (key.Contains("HeroLvUp7"))
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }

                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroLvUp[6] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroLvUp[6][i] = temp2[i];
                }
            }

            if (key.Contains("HeroLvUp8"))
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }

                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroLvUp[7] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroLvUp[7][i] = temp2[i];
                }
            }
            if (key.Contains("HeroLvUp9"))
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }

                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroLvUp[8] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroLvUp[8][i] = temp2[i];
                }
            }
            // HeroLvUps1 fills slot 9. It is not caught by the HeroLvUp1 test above, because the
            // character after HeroLvUp is 's' rather than '1'.
            if (key.Contains("HeroLvUps1"))
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }

                int[] temp2 = (Array.ConvertAll(temp[index.ToString()][key].Split('|'), StrToInt));

                AHArgs.m_heroLvUp[9] = new int[temp2.Length];

                for (int i = 0; i < temp2.Length; i++)
                {
                    AHArgs.m_heroLvUp[9][i] = temp2[i];
                }
            }
            // The active skill is kept as raw text for the caller to interpret.
            if (key.Contains("HeroActiveSkill0"))   //获取主动技能的ID
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.m_heroActiveSkill = temp[index.ToString()][key];

            }

            if (key.Contains("HeroPassiveSkill1"))   //获取被动技能
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.m_heroPassiveSkill[0] = temp[index.ToString()][key];

            }
            if (key.Contains("HeroPassiveSkill2"))   //获取被动技能
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.m_heroPassiveSkill[1] = temp[index.ToString()][key];
            }
            if (key.Contains("HeroPassiveSkill3"))   //获取被动技能
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.m_heroPassiveSkill[2] = temp[index.ToString()][key];

            }
            if (key.Contains("HeroPassiveSkill4"))   //获取被动技能
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.m_heroPassiveSkill[3] = temp[index.ToString()][key];

            }
            if (key.Contains("HeroPassiveSkill5"))   //获取被动技能
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.m_heroPassiveSkill[4] = temp[index.ToString()][key];

            }
            if (key.Contains("HeroPassiveSkill6"))   //获取被动技能
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.m_heroPassiveSkill[5] = temp[index.ToString()][key];

            }
            if (key.Contains("HeroPassiveState1"))   //获取被动状态
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.m_heroPassiveState[0] = temp[index.ToString()][key];

            }
            if (key.Contains("HeroPassiveState2"))   //获取被动状态
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.m_heroPassiveState[1] = temp[index.ToString()][key];
            }
            if (key.Contains("HeroPassiveState3"))   //获取被动状态
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.m_heroPassiveState[2] = temp[index.ToString()][key];

            }
            if (key.Contains("HeroPassiveState4"))   //获取被动状态
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.m_heroPassiveState[3] = temp[index.ToString()][key];

            }
            if (key.Contains("HeroPassiveState5"))   //获取被动状态
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.m_heroPassiveState[4] = temp[index.ToString()][key];

            }
            if (key.Contains("HeroPassiveState6"))   //获取被动状态
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.m_heroPassiveState[5] = temp[index.ToString()][key];

            }
            // Star-up cells are neither checked for empty nor parsed: an empty cell becomes an
            // array holding one empty string, and "a|b" becomes ["a", "b"].
            if (key.Contains("Hero4StarUp5"))         //四星升五星
            {
                string[] temp4 = temp[index.ToString()][key].Split('|');

                AHArgs.m_heroStarUp[0] = new string[temp4.Length];

                for (int i = 0; i < temp4.Length; i++)
                {
                    AHArgs.m_heroStarUp[0][i] = temp4[i];
                }
            }
            if (key.Contains("Hero5StarUp6"))         //五星升六星
            {
                string[] temp4 = temp[index.ToString()][key].Split('|');

                AHArgs.m_heroStarUp[1] = new string[temp4.Length];

                for (int i = 0; i < temp4.Length; i++)
                {
                    AHArgs.m_heroStarUp[1][i] = temp4[i];
                }
            }
            if (key.Contains("Hero6StarUp7"))         //六星升七星
            {
                string[] temp4 = temp[index.ToString()][key].Split('|');

                AHArgs.m_heroStarUp[2] = new string[temp4.Length];

                for (int i = 0; i < temp4.Length; i++)
                {
                    AHArgs.m_heroStarUp[2][i] = temp4[i];
                }
            }
            if (key.Contains("Hero7StarUp8"))         //七星升八星
            {
                string[] temp4 = temp[index.ToString()][key].Split('|');

                AHArgs.m_heroStarUp[3] = new string[temp4.Length];

                for (int i = 0; i < temp4.Length; i++)
                {
                    AHArgs.m_heroStarUp[3][i] = temp4[i];
                }
            }
            if (key.Contains("Hero8StarUp9"))         //八星升九星
            {
                string[] temp4 = temp[index.ToString()][key].Split('|');

                AHArgs.m_heroStarUp[4] = new string[temp4.Length];

                for (int i = 0; i < temp4.Length; i++)
                {
                    AHArgs.m_heroStarUp[4][i] = temp4[i];
                }
            }
            // Probability, substitution and the turn and skill id columns below are parsed only
            // when non-empty, so an empty cell leaves the field at 0.
            if (key.Contains("probability"))   //概率
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.probability = int.Parse(temp[index.ToString()][key]);
            }
            if (key.Contains("substitution"))   //替代英雄标记
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.substitution = int.Parse(temp[index.ToString()][key]);
            }
            if (key.Contains("SkillsFigure"))   //英雄技能图片
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.SkillsFigure = temp[index.ToString()][key].Split('|');
            }
            // Skill names and descriptions are copied even when empty, so an empty cell stores ""
            // rather than leaving null.
            if (key.Contains("SkillName1"))
            {
                AHArgs.SkillName[0] = temp[index.ToString()][key];
            }
            if (key.Contains("SkillName2"))
            {
                AHArgs.SkillName[1] = temp[index.ToString()][key];
            }
            if (key.Contains("SkillName3"))
            {
                AHArgs.SkillName[2] = temp[index.ToString()][key];
            }
            if (key.Contains("SkillName4"))
            {
                AHArgs.SkillName[3] = temp[index.ToString()][key];
            }
            if (key.Contains("SkillDescribe1"))
            {
                AHArgs.SkillDescribe[0] = temp[index.ToString()][key];
            }
            if (key.Contains("SkillDescribe2"))
            {
                AHArgs.SkillDescribe[1] = temp[index.ToString()][key];
            }
            if (key.Contains("SkillDescribe3"))
            {
                AHArgs.SkillDescribe[2] = temp[index.ToString()][key];
            }
            if (key.Contains("SkillDescribe4"))
            {
                AHArgs.SkillDescribe[3] = temp[index.ToString()][key];
            }
            if (key.Contains("SkillDescribe5"))
            {
                AHArgs.SkillDescribe[4] = temp[index.ToString()][key];
            }
            if (key.Contains("SkillDescribe6"))
            {
                AHArgs.SkillDescribe[5] = temp[index.ToString()][key];
            }
            if (key.Contains("SkillDescribe7"))
            {
                AHArgs.SkillDescribe[6] = temp[index.ToString()][key];
            }
            // Turn counts and skill ids are plain ints; a value with text in it throws
            // FormatException.
            if (key.Contains("ChangeHero"))   //替换技能回合数
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.ChangeHero = int.Parse(temp[index.ToString()][key]);
            }
            if (key.Contains("SkillTuro"))   //buff技能回合数
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.SkillTuro = int.Parse(temp[index.ToString()][key]);
            }
            if (key.Contains("SkillId"))   //buff技能ID
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.SkillId = int.Parse(temp[index.ToString()][key]);
            }
            if (key.Contains("NormalTuro"))   //普通技能回合数
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.NormalTuro = int.Parse(temp[index.ToString()][key]);
            }
            if (key.Contains("NormalId"))   //普通技能ID
            {
                if (temp[index.ToString()][key] == string.Empty)
                {
                    continue;
                }
                AHArgs.NormalId = int.Parse(temp[index.ToString()][key]);
            }
            // The sound names are copied without an empty check, so an empty cell stores "".
            if (key.Contains("MusicNormal"))         //普通攻击音效
            {

                AHArgs.MusicNormal = temp[index.ToString()][key];
            }
            if (key.Contains("MusicSkill"))         //攻击技能音效
            {
                AHArgs.MusicSkill = temp[index.ToString()][key];
            }
        }

        return AHArgs;
    }

    /// <summary>
    /// str相关类型转换
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static int StrToInt(string str)
    {
        // Used as the Converter for Array.ConvertAll throughout. int.Parse rejects empty strings
        // and decimals with FormatException, but accepts surrounding whitespace such as a leftover
        // '\r'.
        return int.Parse(str);
    }
    //升阶、升级、升星 消耗信息
    public static int getHeroUpResKindNum()
    {
        // Counts rows of the upgrade cost table.
        return dataHeroUpResInfo.Count;
    }
    public static int getHeroUpResCoin(string index)
    {
        // An unknown id returns 0 instead of throwing. A value with K is read as thousands: "12K"
        // gives 12000 and "800" gives 800. Only the text before the first K is parsed, so "1K5"
        // gives 1000.
        if (!dataHeroUpResInfo.ContainsKey(index))
        {
            return 0;
        }

        if (dataHeroUpResInfo[index]["金币|icon_gold"].Contains("K"))
        {
            string[] strs = dataHeroUpResInfo[index]["金币|icon_gold"].Split('K');
            return int.Parse(strs[0]) * 1000;
        }
        else
            return int.Parse(dataHeroUpResInfo[index]["金币|icon_gold"]);
    }
    #region heroupdata
    /// <summary>
    /// Same K-suffix rule as getHeroUpResCoin, applied to the soul column.
    /// </summary>
    public static int getHeroUpResGhost(string index)
    {
        if (!dataHeroUpResInfo.ContainsKey(index)) { return 0; }

        if (dataHeroUpResInfo[index]["英魂|icon_hun1"].Contains("K"))
        {
            string[] strs = dataHeroUpResInfo[index]["英魂|icon_hun1"].Split('K');
            return int.Parse(strs[0]) * 1000;
        }
        else
            return int.Parse(dataHeroUpResInfo[index]["英魂|icon_hun1"]);
    }
    /// <summary>
    /// Same K-suffix rule, applied to the advance stone column.
    /// </summary>
    public static int getHeroUpResStone(string index)
    {
        if (!dataHeroUpResInfo.ContainsKey(index)) { return 0; }

        if (dataHeroUpResInfo[index]["进阶石|icon_hun2"].Contains("K"))
        {
            string[] strs = dataHeroUpResInfo[index]["进阶石|icon_hun2"].Split('K');
            return int.Parse(strs[0]) * 1000;
        }
        else
            return int.Parse(dataHeroUpResInfo[index]["进阶石|icon_hun2"]);
    }

    /// <summary>
    /// Returns the cached row dictionary itself, not a copy, so changes made by the caller alter
    /// the table for every later reader; an unknown key gives null.
    /// </summary>
    public static Dictionary<string, string> GetHeroUpRes(string key)
    {
        if (dataHeroUpResInfo.ContainsKey(key))
        {
            return dataHeroUpResInfo[key];
        }
        return null;
    }
    #endregion

}
