/*
 * Builds in-memory lookup tables of game configuration when the component wakes. DataTools.Init
 * prepares the source data, then each Init method reads one table's rows through DataTools
 * accessors, wraps each row in an info object and stores it in a dictionary, mostly keyed by the
 * row's id. Read-only properties hand those dictionaries out by reference, so a caller that edits
 * one changes the copy every other caller sees. Most tables are read by 1-based row index, hero
 * experience by string keys starting at "0", and marketing titles by indices starting at 0.
 * StrToInt and StrToInt2 turn '|'-separated numeric cells into int arrays, and InitPlotInfo is the
 * only loader that Awake does not call.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// Unity will not add a second StaticData to the same GameObject, so one GameObject carries at most
/// one copy of these tables.
/// </summary>
[DisallowMultipleComponent]
public class StaticData : Singleton<StaticData>
{
    #region 字段

    /// <summary>
    /// Each of these fields is only returned by its matching Get...Lock or ...Lock method; none of
    /// the loaders below reads or writes them, since they fill only the dictionaries.
    /// </summary>
    private TipsInfo m_TipsLock;
    private EquipmentInfo m_equipmentLock;
    private ClutterInfo m_clutterLock;
    private HeroesPiecesInfo m_heroesPiecesLock;
    private ResourcesInfo m_resourcesLock;
    private SuitInfo m_suitLock;
    private AchievementInfo m_achievementLock;
    private HeroInfo m_heroLock;
    private CollegeInfo m_collegeLock;
    private TerritoryInfo m_territoryLock;
    private MapInfo m_mapLock;
    private MonsterComInfo m_monsterComLock;
    private MonsterInfo m_monsterLock;
    private SignInInfo m_SignInLock;
    private MarketingTitleInfo m_MarketingTitleLock;
    private OfficeInfo m_OfficeLock;
    private OfficeInfo1 m_OfficeLock1;
    private HelpInfo m_HelpLock;
    private BuildingInfo1 m_BuildingLock1;
    private ChallengeInfo m_ChallengeLock;
    private LuckyInfo m_LuckyLock;
    private BazaarInfo m_BazaarLock;
    private AltarBazaarInfo m_AltarBazaarLock;
    private MapBazaarInfo m_MapBazaarLock;
    private DreamlandtowerInfo m_DreamlandtowerLock;
    private ChallengeGoldInfo m_ChallengeGoldLock;
    private ChallengeBraveInfo m_ChallengeBraveLock;
    private ChallengeHeroInfo m_ChallengeHeroLock;
    private VipInfo m_VipLock;
    private MonthCardInfo m_MonthCardLock;
    private MissionInfo m_MissionLock;
    private StoreInfo m_StoreLock;
    private OpenAnimInfo m_OpenAnimLock;
    private OnlineRewardInfo m_OnlineRewardLock;
    private BeginGuideInfo m_BeginGuideLock;
    private GemInfo m_GemLock;

    /// <summary>
    /// One dictionary per table, created empty here so each loader can Add at once. Dictionary.Add
    /// throws ArgumentException on a repeated key, so two rows with the same id stop that loader,
    /// and Awake with it, at the second row.
    /// </summary>
    private Dictionary<int, TipsInfo> m_TipsInfo = new Dictionary<int, TipsInfo>();
    private Dictionary<int, EquipmentInfo> m_equipmentInfo = new Dictionary<int, EquipmentInfo>();
    private Dictionary<int, ClutterInfo> m_clutterInfo = new Dictionary<int, ClutterInfo>();
    private Dictionary<int, HeroesPiecesInfo> m_heroesPiecesInfo = new Dictionary<int, HeroesPiecesInfo>();
    private Dictionary<int, ResourcesInfo> m_resourcesInfo = new Dictionary<int, ResourcesInfo>();
    private Dictionary<int, SuitInfo> m_suitInfo = new Dictionary<int, SuitInfo>();
    private Dictionary<int, AchievementInfo> m_achievementInfo = new Dictionary<int, AchievementInfo>();
    private Dictionary<int, HeroInfo> m_heroInfo = new Dictionary<int, HeroInfo>();
    private Dictionary<int, CollegeInfo> m_collegeInfo = new Dictionary<int, CollegeInfo>();
    private Dictionary<int, TerritoryInfo> m_territoryInfo = new Dictionary<int, TerritoryInfo>();
    private Dictionary<int, MapInfo> m_mapInfo = new Dictionary<int, MapInfo>();
    private Dictionary<int, MonsterComInfo> m_monsterComInfo = new Dictionary<int, MonsterComInfo>();
    private Dictionary<int, MonsterInfo> m_monsterInfo = new Dictionary<int, MonsterInfo>();
    private Dictionary<int, SignInInfo> m_SignInInfo = new Dictionary<int, SignInInfo>();
    private Dictionary<int, MarketingTitleInfo> m_MarketingTitleInfo = new Dictionary<int, MarketingTitleInfo>();
    private Dictionary<int, OfficeInfo> m_OfficeInfo = new Dictionary<int, OfficeInfo>();
    private Dictionary<int, OfficeInfo1> m_OfficeInfo1 = new Dictionary<int, OfficeInfo1>();
    private Dictionary<int, HelpInfo> m_HelpInfo = new Dictionary<int, HelpInfo>();
    /// <summary>
    /// Keyed by the building row's num string rather than its numeric id, so lookups need that
    /// string and two rows sharing a num cannot both load.
    /// </summary>
    private Dictionary<string, BuildingInfo1> m_BuildingInfo1 = new Dictionary<string, BuildingInfo1>();
    private Dictionary<int, ChallengeInfo> m_ChallengeInfo = new Dictionary<int, ChallengeInfo>();
    private Dictionary<int, LuckyInfo> m_LuckyInfo = new Dictionary<int, LuckyInfo>();
    private Dictionary<int, BazaarInfo> m_BazaarInfo = new Dictionary<int, BazaarInfo>();
    private Dictionary<int, AltarBazaarInfo> m_AltarBazaarInfo = new Dictionary<int, AltarBazaarInfo>();
    private Dictionary<int, MapBazaarInfo> m_MapBazaarInfo = new Dictionary<int, MapBazaarInfo>();
    private Dictionary<int, DreamlandtowerInfo> m_DreamlandtowerInfo = new Dictionary<int, DreamlandtowerInfo>();
    private Dictionary<int, ChallengeGoldInfo> m_ChallengeGoldInfo = new Dictionary<int, ChallengeGoldInfo>();
    private Dictionary<int, ChallengeBraveInfo> m_ChallengeBraveInfo = new Dictionary<int, ChallengeBraveInfo>();
    private Dictionary<int, ChallengeHeroInfo> m_ChallengeHeroInfo = new Dictionary<int, ChallengeHeroInfo>();
    private Dictionary<int, VipInfo> m_VipInfo = new Dictionary<int, VipInfo>();
    private Dictionary<int, MonthCardInfo> m_MonthCardInfo = new Dictionary<int, MonthCardInfo>();
    private Dictionary<int, MissionInfo> m_MissionInfo = new Dictionary<int, MissionInfo>();
    private Dictionary<int, StoreInfo> m_StoreInfo = new Dictionary<int, StoreInfo>();
    private Dictionary<int, OpenAnimInfo> m_OpenAnimInfo = new Dictionary<int, OpenAnimInfo>();
    private Dictionary<int, OnlineRewardInfo> m_OnlineRewardInfo = new Dictionary<int, OnlineRewardInfo>();
    private Dictionary<int, BeginGuideInfo> m_BeginGuideInfo = new Dictionary<int, BeginGuideInfo>();
    /// <summary>
    /// Second index over the same guide rows, keyed by title instead of id; InitBeginGuideInfo
    /// fills both, so titles must be unique as well as ids.
    /// </summary>
    private Dictionary<string, BeginGuideInfo> m_BeginGuideInfo1 = new Dictionary<string, BeginGuideInfo>();
    private Dictionary<int, GemInfo> m_GemInfo = new Dictionary<int, GemInfo>();
    /// <summary>
    /// Stays empty until something calls InitPlotInfo, because Awake never loads it.
    /// </summary>
    private Dictionary<int, PlotInfo> m_PlotInfo = new Dictionary<int, PlotInfo>();
    /// <summary>
    /// Keyed by hero level, with one entry per single level even when the source row covers a level
    /// range.
    /// </summary>
    private Dictionary<int, HeroExperienceInfo> _ExperienceInfo = new Dictionary<int, HeroExperienceInfo>();
    /// <summary>
    /// Two-level grouping: activity day, then activity type, then the rows with that day and type
    /// in table order.
    /// </summary>
    private Dictionary<int, Dictionary<int, List<ActivityInfo>>> _ActivityInfos = new Dictionary<int, Dictionary<int, List<ActivityInfo>>>();
    /// <summary>
    /// Groups general activity rows by their type value; each list keeps rows in the order the
    /// source keys were enumerated.
    /// </summary>
    private Dictionary<int, List<GeneralActivitiesInfo>> _GeneralActivitiesInfos = new Dictionary<int, List<GeneralActivitiesInfo>>();
    private Dictionary<int, TaskLineInfo> _TaskLineInfo = new Dictionary<int, TaskLineInfo>();
    private Dictionary<int, GiftInfo> _GiftInfo = new Dictionary<int, GiftInfo>();
    /// <summary>
    /// Public and keyed by a resource's English name; each value holds two derived map names built
    /// in InitResourcesInfo.
    /// </summary>
    public Dictionary<string, string[]> resId = new Dictionary<string, string[]>();
    private Dictionary<int, ConsumeInfo> _ConsumeInfo = new Dictionary<int, ConsumeInfo>();
    #endregion

    /// <summary>
    /// base.Awake runs first, then DataTools.Init, which must come before every loader because each
    /// loader reads its rows from DataTools. The loaders run one after another with no error
    /// handling, so a bad numeric cell or a duplicate key in any table throws and leaves every
    /// table later in this list empty. No loader reads another loader's dictionary, so their
    /// relative order matters only through DataTools itself.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        DataTools.Init();
        InitTipsInfo();
        InitEquipmentInfo();
        InitClutterInfo();
        InitHeroesPiecesInfo();
        InitResourcesInfo();
        InitSuitInfo();
        InitAchievementInfo();
        InitHeroInfo();
        InitCollegeInfo();
        InitTerritoryInfo();
        InitSignInInfo();
        InitOfficeInfo();
        InitHelpInfo();
        InitOfficeInfo1();
        InitBuildingInfo1();
        InitChallengeInfo();
        InitLuckyInfo();
        InitBazaarInfo();
        InitAltarBazaarInfo();
        InitMapBazaarInfo();
        InitDreamlandtowerInfo();
        InitChallengeGoldInfo();
        InitChallengeBraveInfo();
        InitChallengeHeroInfo();
        InitVipInfo();
        InitMonthCardInfo();
        InitMissionInfo();
        IniStoreInfo();
        InitOpenAnimInfo();
        InitOnlineRewardInfo();
        InitBeginGuideInfo();
        InitGemInfo();
        InitMarketingTitleInfo();
        InitHeroExperienceInfo();
        InitActivityInfo();
        InitGeneralActivitiesInfo();
        InitTaskLineInfo();
        InitGiftInfo();
        InitConsume();
    }
    /// <summary>
    /// Returns the live dictionary, not a copy; an entry added or removed by a caller is visible to
    /// every other reader.
    /// </summary>
    public Dictionary<int, HeroExperienceInfo> HeroExperienceInfo
    {
        get { return _ExperienceInfo; }
    }

    /// <summary>
    /// Expands each experience row's level range into one entry per level, all carrying the row's
    /// id, experience value and original range text. Rows are fetched by string key, so
    /// DataTools.HeroExperienceInfo must hold keys "0" through Count-1, and a gap in those keys
    /// makes the indexer throw.
    /// </summary>
    void InitHeroExperienceInfo()
    {
        int count = DataTools.HeroExperienceInfo.Count;
        for (int i = 0; i < count; i++)
        {
            // Concatenating string.Empty turns the index into its decimal text, so rows are looked
            // up as "0", "1", "2" and so on, starting at zero unlike most tables here.
            Dictionary<string, string> data = DataTools.HeroExperienceInfo[i + string.Empty];
            int id = int.Parse(data["id"]);
            string lvDesc = data["英雄等级"];
            int exp = int.Parse(data["英雄经验"]);
            // A level cell such as "3_5" splits into "3" and "5", and the loop then writes levels
            // 3, 4 and 5, each with this row's exp. Parts after the second are ignored, and
            // non-numeric parts make int.Parse throw.
            string[] lv = lvDesc.Split('_');
            // A cell without '_' splits into a single part, so a row naming one level adds no
            // entry at all.
            if (lv.Length > 1)
            {
                int lvMin = int.Parse(lv[0]);
                int lvMax = int.Parse(lv[1]);
                for (int lx = lvMin; lx <= lvMax; lx++)
                {
                    HeroExperienceInfo expInfo = new HeroExperienceInfo();
                    expInfo.id = id;
                    expInfo.exp = exp;
                    expInfo.LvDesc = lvDesc;
                    expInfo.Lv = lx;
                    // When two rows cover the same level, the row read first wins and later rows
                    // are silently skipped for that level instead of throwing.
                    if (!_ExperienceInfo.ContainsKey(lx))
                    {
                        _ExperienceInfo.Add(lx, expInfo);
                    }
                }
            }
        }
    }

    #region 装备信息
    /// <summary>
    /// Copies every equipment row's stats, synthesis costs, price and display text into
    /// EquipmentInfo objects keyed by id.
    /// </summary>
    void InitEquipmentInfo()
    {
        int listLength = DataTools.GetEquipmentListLength();
        // The loop runs from 0 through listLength inclusive and skips 0, so rows 1 through
        // listLength are read. With listLength 3 it reads rows 1, 2 and 3; with 0 or less it reads
        // nothing. Every loader written this way follows the same rule.
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetEquipmentID(i);
            int hp = DataTools.GetEquipmentHp(i);
            int attack = DataTools.GetEquipmentAttack(i);
            int suitID = DataTools.GetEquipmentSuitID(i);
            int star = DataTools.GetEquipmentStar(i);
            int color = DataTools.GetEquipmentColor(i);
            string picture = DataTools.GetEquipmentPicture(i);
            string name = DataTools.GetEquipmentName(i);
            string introduce = DataTools.GetEquipmentIntroduce(i);
            int type = DataTools.GetEquipmentType(i);
            int SynthesisDemand = DataTools.GetEquipmentSynthesisDemand(i);
            int SynthesisPrice = DataTools.GetEquipmentSynthesisPrice(i);
            int price = DataTools.GetEquipmentPrice(i);
            // A second row with the same id throws here and ends loading, because Add does not
            // overwrite.
            m_equipmentInfo.Add(id, new EquipmentInfo() { id = id, hp = hp, attack = attack, suitID = suitID, star = star, color = color, picture = picture, name = name, introduce = introduce, type = type, SynthesisDemand = SynthesisDemand, SynthesisPrice = SynthesisPrice, price = price });
        }
    }
    public EquipmentInfo GetEquipmentLock()
    {
        return m_equipmentLock;
    }
    /// <summary>
    /// Returns the stored dictionary itself, so callers share and can change the loaded equipment
    /// data.
    /// </summary>
    public Dictionary<int, EquipmentInfo> EquipmentInfo
    {
        get { return m_equipmentInfo; }
    }
    #endregion

    #region 杂物信息
    /// <summary>
    /// Loads clutter item rows (name, description, type, sell value, picture) keyed by id, reading
    /// rows 1 through the reported length.
    /// </summary>
    void InitClutterInfo()
    {
        int listLength = DataTools.GetClutterListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetClutterID(i);
            string name = DataTools.GetClutterName(i);
            string introduce = DataTools.GetClutterIntroduce(i);
            int type = DataTools.GetClutterType(i);
            int sell = DataTools.GetClutterSell(i);
            string picture = DataTools.GetClutterPicture(i);
            m_clutterInfo.Add(id, new ClutterInfo() { id = id, name = name, introduce = introduce, type = type, sell = sell, picture = picture });
        }
    }
    public ClutterInfo GetClutterLock()
    {
        return m_clutterLock;
    }
    public Dictionary<int, ClutterInfo> ClutterInfo
    {
        get { return m_clutterInfo; }
    }
    #endregion

    #region 英雄碎片信息
    /// <summary>
    /// Loads hero fragment rows keyed by fragment id; heroID links each fragment to a hero entry by
    /// value only and is not checked against m_heroInfo.
    /// </summary>
    void InitHeroesPiecesInfo()
    {
        int listLength = DataTools.GetHeroesPiecesListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetHeroesPiecesID(i);
            int type = DataTools.GetHeroesPiecesType(i);
            string name = DataTools.GetHeroesPiecesName(i);
            int heroID = DataTools.GetHeroesPiecesHeroID(i);
            string picture = DataTools.GetHeroesPiecesPicture(i);
            int star = DataTools.GetHeroesPiecesStar(i);
            string introduce = DataTools.GetHeroesPiecesIntroduce(i);
            // camp is filled from GetHeroesPiecesPriceCamp, the accessor this table uses for that
            // column.
            int camp = DataTools.GetHeroesPiecesPriceCamp(i);
            m_heroesPiecesInfo.Add(id, new HeroesPiecesInfo() { id = id, type = type, name = name, heroID = heroID, picture = picture, star = star, introduce = introduce, camp = camp });
        }
    }
    
    public HeroesPiecesInfo GetHeroesPiecesLock()
    {
        return m_heroesPiecesLock;
    }
    public Dictionary<int, HeroesPiecesInfo> HeroesPiecesInfo
    {
        get { return m_heroesPiecesInfo; }
    }
    #endregion
   
    #region 资源信息
    /// <summary>
    /// Loads resource rows keyed by id and also records two derived map names per English name in
    /// the public resId dictionary.
    /// </summary>
    void InitResourcesInfo()
    {
        int listLength = DataTools.GetResourcesLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;

            int id = DataTools.GetResourcesID(i);
            string englishName = DataTools.GetResourcesEnglishName(i);
            // The split stops at the first '_', so "Res_Gold_Big" gives "Res" and "Gold_Big". A
            // name with no '_' yields one part, and names[1] on the next lines then throws
            // IndexOutOfRangeException, so every English name needs at least one '_'.
            string[] names = englishName.Split(new char[] { '_' }, 2);
            string[] showMaps = new string[2];
            // The two names insert "_Map" and "_MapD" after the first segment: "Res_Gold" becomes
            // "Res_MapGold" and "Res_MapDGold".
            showMaps[0] = names[0] + "_Map" + names[1];
            showMaps[1] = names[0] + "_MapD" + names[1];
            // resId is filled before m_resourcesInfo. A repeated English name throws here, and a
            // repeated id with a new English name leaves its resId entry in place when the Add
            // below throws.
            resId.Add(englishName, showMaps);
            string name = DataTools.GetResourcesName(i);
            string introduce = DataTools.GetResourcesIntroduce(i);
            int type = DataTools.GetResourcesType(i);
            string picture = DataTools.GetResourcesPicture(i);
            int isShowMap = DataTools.GetResourcesShowMap(i);
            string color = DataTools.GetResourcesColor(i);
            m_resourcesInfo.Add(id, new ResourcesInfo() { id = id, englishName = englishName, name = name, introduce = introduce, type = type, picture = picture, isShowMap = isShowMap, color = color });
        }
    }
    public ResourcesInfo GetResourcesLock()
    {
        return m_resourcesLock;
    }
    public Dictionary<int, ResourcesInfo> ResourcesInfo
    {
        get { return m_resourcesInfo; }
    }
    #endregion

    #region 套装信息
    /// <summary>
    /// Loads suit rows keyed by id; the 2-, 3- and 4-piece bonus cells stay as raw strings and are
    /// not parsed here.
    /// </summary>
    void InitSuitInfo()
    {
        int listLength = DataTools.GetSuitLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetSuitID(i);
            string name = DataTools.GetSuitName(i);
            string pieces2 = DataTools.Getpieces2(i);
            string pieces3 = DataTools.Getpieces3(i);
            string pieces4 = DataTools.Getpieces4(i);
            m_suitInfo.Add(id, new SuitInfo() { id = id, name = name, pieces2 = pieces2, pieces3 = pieces3, pieces4 = pieces4 });
        }
    }
    public SuitInfo GetSuitLock()
    {
        return m_suitLock;
    }
    public Dictionary<int, SuitInfo> SuitInfo
    {
        get { return m_suitInfo; }
    }
    #endregion

    #region 成就信息
    /// <summary>
    /// Loads achievement rows keyed by id, copying five threshold values and five reward values
    /// exactly as DataTools returns them.
    /// </summary>
    void InitAchievementInfo()
    {
        int listLength = DataTools.GetAchievementLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetAchievementID(i);
            string name = DataTools.GetAchievementName(i);
            string introduce = DataTools.GetAchievementIntroduce(i);
            int achievement1 = DataTools.GetAchievement1(i);
            int achievement2 = DataTools.GetAchievement2(i);
            int achievement3 = DataTools.GetAchievement3(i);
            int achievement4 = DataTools.GetAchievement4(i);
            int achievement5 = DataTools.GetAchievement5(i);
            int reward1 = DataTools.GetAchievementReward1(i);
            int reward2 = DataTools.GetAchievementReward2(i);
            int reward3 = DataTools.GetAchievementReward3(i);
            int reward4 = DataTools.GetAchievementReward4(i);
            int reward5 = DataTools.GetAchievementReward5(i);
            string picture = DataTools.GetAchievementPicture(i);
            m_achievementInfo.Add(id, new AchievementInfo()
            {
                id = id,
                name = name,
                introduce = introduce,
                achievement1 = achievement1,
                achievement2 = achievement2,
                achievement3 = achievement3,
                achievement4 = achievement4,
                achievement5 = achievement5,
                reward1 = reward1,
                reward2 = reward2,
                reward3 = reward3,
                reward4 = reward4,
                reward5 = reward5,
                Picture = picture
            });
        }
    }
    public AchievementInfo GetAchievementLock()
    {
        return m_achievementLock;
    }
    public Dictionary<int, AchievementInfo> AchievementInfo
    {
        get { return m_achievementInfo; }
    }
    #endregion

    #region 人物信息
    /// <summary>
    /// Keeps only id, camp, picture, rarity and star for each hero row; no other hero columns are
    /// read.
    /// </summary>
    void InitHeroInfo()
    {
        int listLength = DataTools.GetHeroLength();

        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetHeroID(i);
            int camp = DataTools.GetHeroCamp(i);
            string picture = DataTools.GetHeroPicture(i);
            int rareDegree = DataTools.GetHeroRareDegree(i);
            int star = DataTools.GetHeroStar(i);
            m_heroInfo.Add(id, new HeroInfo() { id = id, camp = camp, picture = picture, rareDegree = rareDegree, star = star });
        
        }
    }
    public HeroInfo GetHeroLock()
    {
        return m_heroLock;
    }
    public Dictionary<int, HeroInfo> HeroInfo
    {
        get { return m_heroInfo; }
    }
    #endregion

    #region 大学信息
    /// <summary>
    /// Loads college rows keyed by id, turning the study time, price, column and earnings cells
    /// into int arrays through StrToInt.
    /// </summary>
    void InitCollegeInfo()
    {
        int listLength = DataTools.GetCollegeLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetCollegeID(i);
            string name = DataTools.GetCollegeName(i);
            string introduce = DataTools.GetCollegeIntroduce(i);
            int maxLv = DataTools.GetCollegeMaxLv(i);
            string studyTime = DataTools.GetCollegeStudyTime(i);
            int Unlock = DataTools.GetCollegeUnlock(i);
            int type = DataTools.GetCollegeType(i);
            string picture = DataTools.GetCollegePicture(i);
            string price = DataTools.GetCollegePrice(i);
            string earnings = DataTools.GetCollegeEarnings(i);
            int fateStone = DataTools.GetCollegeFateStone(i);
            string column = DataTools.GetCollegeColumn(i);
            int addType = DataTools.GetCollegeInfoAddType(i);
            int job = DataTools.GetCollegeInfoJob(i);
            // Each cell is '|'-separated, one value per entry: "30|60|90" becomes {30, 60, 90}.
            int[] time = StrToInt(studyTime);
            int[] pri = StrToInt(price);
            int[] col = StrToInt(column);
            // Percent signs are stripped before parsing, so "5%|10%" becomes "5|10" and then {5,
            // 10}; any other non-numeric text still makes int.Parse throw.
            string fe = earnings.Replace("%", string.Empty);
            int[] bas = StrToInt(fe);
            m_collegeInfo.Add(id, new CollegeInfo() { id = id, name = name, introduce = introduce, maxLv = maxLv, StudyTime = time, Unlock = Unlock, type = type, picture = picture, price = pri, earnings = bas, fateStone = fateStone, column = col, addType = addType, job = job });
        }
    }

    /// <summary>
    /// Returns the live consume dictionary that InitConsume fills last in Awake.
    /// </summary>
    public Dictionary<int, ConsumeInfo> ConsumeInfo
    {
        get { return _ConsumeInfo; }
    }

    /// <summary>
    /// Loads consume rows keyed by id, with otherId kept as unparsed text.
    /// </summary>
    void InitConsume()
    {
        int listLength = DataTools.GetConsumeLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetConsumeID(i);
            int count = DataTools.GetCount(i);
            int price = DataTools.GetPrice(i);
            string otherId = DataTools.GetOtherId(i);
            // This is DataTools' own static GetType taking a row index, not object.GetType; it
            // returns the row's type as an int.
            int type = DataTools.GetType(i);
            _ConsumeInfo.Add(id, new ConsumeInfo() { id = id, count = count, price = price, otherId = otherId, type = type });
        }
    }
    /// <summary>
    /// Splits on '|' and parses each part in order. The array is sized to the part count, and the
    /// first empty part returns it early, leaving that slot and the rest at 0: "4||7" gives {4, 0,
    /// 0}, "1|2|" gives {1, 2, 0}, and an empty string gives {0}. A null string throws.
    /// </summary>
    public int[] StrToInt(string str)
    {
        string[] stdun1 = str.Split(new char[] { '|' });
        int[] bas = new int[stdun1.Length];
        for (int b = 0; b < stdun1.Length; b++)
        {
            // Stopping at the first empty part means values after a gap are dropped rather than
            // parsed.
            if (stdun1[b] == string.Empty)
            {
                return bas;
            }
            else
            {
                bas[b] = int.Parse(stdun1[b]);
            }
        }
        return bas;
    }

    /// <summary>
    /// Splits on '|', then splits each part on '_', but only the last part's split survives the
    /// loop. "1_2|3_4" gives {3, 4}, and empty parts behave as in StrToInt: the first one ends
    /// parsing and leaves zeros.
    /// </summary>
    public int[] StrToInt2(string str)
    {
        string[] stdun1 = str.Split(new char[] { '|' });
        string[] stdun2 = new string[0];
        for (int i = 0; i < stdun1.Length; i++)
        {
            // stdun2 is replaced on every pass, which is why only the final '|' segment reaches
            // the parsing loop below.
            stdun2 = stdun1[i].Split(new char[] { '_' });
        }
        int[] bas = new int[stdun2.Length];
        for (int b = 0; b < stdun2.Length; b++)
        {
            if (stdun2[b] == string.Empty)
            {
                return bas;
            }
            else
            {
                bas[b] = int.Parse(stdun2[b]);
            }
        }
        return bas;
    }
    public CollegeInfo GetCollegeLock()
    {
        return m_collegeLock;
    }
    public Dictionary<int, CollegeInfo> CollegeInfo
    {
        get { return m_collegeInfo; }
    }
    #endregion

    /// <summary>
    /// Read as ActivityInfo[day][type]; the Dictionary indexer throws KeyNotFoundException for a
    /// day, or a type within that day, that no row defined, so callers needing safety should use
    /// TryGetValue.
    /// </summary>
    public Dictionary<int, Dictionary<int, List<ActivityInfo>>> ActivityInfo
    {

        get { return _ActivityInfos; }
    }

    /// <summary>
    /// Loads activity rows grouped by day and type, with each of the four reward cells parsed by
    /// StrToInt into an int array.
    /// </summary>
    void InitActivityInfo()
    {
        int listLength = DataTools.GetActivityLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;

            int id = DataTools.GetActivityID(i);
            string name = DataTools.GetActivityName(i);
            int day = DataTools.GetActivityDay(i);
            int type = DataTools.GetActivityType(i);
            int requirement = DataTools.GetActivityRequirement(i);
            int requirement1 = DataTools.GetActivityRequirement1(i);
            string desc = DataTools.GetActivityDesc(i);
            string reward_1 = DataTools.GetActivityReward_1(i);
            string reward_2 = DataTools.GetActivityReward_2(i);
            string reward_3 = DataTools.GetActivityReward_3(i);
            string reward_4 = DataTools.GetActivityReward_4(i);
            int[] reward_11 = StrToInt(reward_1);
            int[] reward_12 = StrToInt(reward_2);
            int[] reward_13 = StrToInt(reward_3);
            int[] reward_14 = StrToInt(reward_4);
            // The inner dictionary for a day is created the first time that day appears, so only
            // days present in the table exist as keys.
            if (!_ActivityInfos.ContainsKey(day))
            {
                _ActivityInfos.Add(day, new Dictionary<int, List<ActivityInfo>>());
            }

            // The same lazy creation applies to each type within a day.
            if (!_ActivityInfos[day].ContainsKey(type))
            {
                _ActivityInfos[day].Add(type, new List<ActivityInfo>());
            }

            // Rows are appended, not keyed, so repeated ids within one day and type are all kept
            // in table order.
            _ActivityInfos[day][type].Add(new ActivityInfo()
            {
                id = id,
                name = name,
                day = day,
                type = type,
                requirement = requirement,
                requirement1 = requirement1,
                desc = desc,
                reward_1 = reward_11,
                reward_2 = reward_12,
                reward_3 = reward_13,
                reward_4 = reward_14
            });
        }
    }


    /// <summary>
    /// Returns the live type-to-list dictionary; a type with no rows has no key at all.
    /// </summary>
    public Dictionary<int, List<GeneralActivitiesInfo>> GeneralActivitiesInfo
    {
        get { return _GeneralActivitiesInfos; }
    }

    /// <summary>
    /// Reads general activity rows by the keys of DataTools.dataGeneralActivitiesInfo rather than
    /// by index, so no row is skipped and none needs a numeric position.
    /// </summary>
    void InitGeneralActivitiesInfo()
    {
        // Each list below keeps rows in the order this Keys collection enumerates them, which is
        // the only ordering this method applies.
        foreach (string key in DataTools.dataGeneralActivitiesInfo.Keys)
        {

            int id = DataTools.GetGeneralActivitiesID(key);
            string name = DataTools.GetGeneralActivitiesName(key);
            string startTime = DataTools.GetGeneralActivitiesStartTime(key);
            string endTime = DataTools.GetGeneralActivitiesEndTime(key);
            int type = DataTools.GetGeneralActivitiesType(key);
            int requirement = DataTools.GetGeneralActivitiesRequirement(key);
            int requirement1 = DataTools.GetGeneralActivitiesRequirement1(key);
            string desc = DataTools.GetGeneralActivitiesDesc(key);
            string reward_1 = DataTools.GetGeneralActivitiesReward_1(key);
            string reward_2 = DataTools.GetGeneralActivitiesReward_2(key);
            string reward_3 = DataTools.GetGeneralActivitiesReward_3(key);
            string reward_4 = DataTools.GetGeneralActivitiesReward_4(key);
            string reward_5 = DataTools.GetGeneralActivitiesReward_5(key);
            int icon = DataTools.GetGeneralActivitiesIcon(key);
            int bg = DataTools.GetaGeneralActivitiesBg(key);
            int wheel = DataTools.GetGeneralActivitesWheel(key);
            // Five reward cells are parsed the same way as in InitActivityInfo: "101|5" becomes
            // {101, 5}.
            int[] reward_11 = StrToInt(reward_1);
            int[] reward_12 = StrToInt(reward_2);
            int[] reward_13 = StrToInt(reward_3);
            int[] reward_14 = StrToInt(reward_4);
            int[] reward_15 = StrToInt(reward_5);
            // The list for a type is created on first use; rows are then appended without any
            // duplicate-id check.
            if (!_GeneralActivitiesInfos.ContainsKey(type))
            {
                _GeneralActivitiesInfos.Add(type, new List<GeneralActivitiesInfo>());
            }

            _GeneralActivitiesInfos[type].Add(new GeneralActivitiesInfo()
            {
                id = id,
                name = name,
                startTime = startTime,
                endTime = endTime,
                type = type,
                requirement = requirement,
                requirement1 = requirement1,
                desc = desc,
                reward_1 = reward_11,
                reward_2 = reward_12,
                reward_3 = reward_13,
                reward_4 = reward_14,
                reward_5 = reward_15,
                icon = icon,
                bg = bg,
                wheel = wheel
            });


        }

    }

    /// <summary>
    /// Returns the live task line dictionary keyed by id.
    /// </summary>
    public Dictionary<int, TaskLineInfo> TaskLineInfo
    {

        get { return _TaskLineInfo; }
    }

    /// <summary>
    /// Loads task line rows keyed by id; the award, point and map cells stay as raw strings.
    /// </summary>
    void InitTaskLineInfo()
    {
        int listLength = DataTools.GetTaskLineLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;

            int id = DataTools.GetTaskLineID(i);
            string describe = DataTools.GetTaskLineDescribe(i);
            string award = DataTools.GetTaskLineAward(i);
            string point = DataTools.GetTaskLinePoint(i);
            string map = DataTools.GetTaskLineMap(i);
            _TaskLineInfo.Add(id, new TaskLineInfo()
            {
                id = id,
                describe = describe,
                award = award,
                point = point,
                map = map
            });
        }
    }
    public Dictionary<int, GiftInfo> GiftInfo
    {

        get { return _GiftInfo; }
    }
    /// <summary>
    /// Loads gift rows keyed by id, parsing the count cell into the Num array with StrToInt while
    /// type stays a string.
    /// </summary>
    void InitGiftInfo()
    {
        int listLength = DataTools.GetGiftInfoLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;

            int id = DataTools.GetGiftInfoID(i);
            string name = DataTools.GetGiftInfoName(i);
            string type = DataTools.GetGiftInfoType(i);
            string count = DataTools.GetGiftInfoNum(i);
            int price = DataTools.GetGiftInfoPice(i);
            int restrict = DataTools.GetGiftInfoRestrict(i);
            string describe = DataTools.GetGiftInfoDescribe(i);
            string buyDes = DataTools.GetGiftInfoBuyDes(i);
            // A count cell such as "10|20" becomes {10, 20}; an empty cell becomes {0}.
            int[] cunt = StrToInt(count);
            _GiftInfo.Add(id, new GiftInfo()
            {
                id = id,
                name = name,
                type = type,
                Num = cunt,
                pice = price,
                restrict = restrict,
                describe = describe,
                buyDes = buyDes
            });
        }
    }

    #region 领地信息
    /// <summary>
    /// Loads territory rows keyed by id; worker ceilings and production arrive from DataTools
    /// already as List&lt;int&gt; and are stored without copying.
    /// </summary>
    void InitTerritoryInfo()
    {
        int listLength = DataTools.GetTerritoryLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetTerritoryID(i);
            string name = DataTools.GetTerritoryName(i);
            List<int> workerSceiling = DataTools.GetTerritoryWorkers(i);
            int productionTime = DataTools.GetTerritoryProductionTime(i);
            List<int> production = DataTools.GetTerritorypProduction(i);
            string picture = DataTools.GetTerritoryPicture(i);
            string resourcesPicture = DataTools.GetTerritoryResourcesPicture(i);
            int resourcesID = DataTools.GetTerritoryResourcesID(i);
            m_territoryInfo.Add(id, new TerritoryInfo() { id = id, name = name, workerSceiling = workerSceiling, productionTime = productionTime, 
                production = production, picture = picture, resourcesPicture = resourcesPicture, resourcesID = resourcesID });
        }
    }
    public TerritoryInfo GetTerritoryLock()
    {
        return m_territoryLock;
    }
    public Dictionary<int, TerritoryInfo> territoryInfo
    {
        get { return m_territoryInfo; }
    }
    #endregion

    /// <summary>
    /// Loads sign-in rows keyed by id; wheel stays a raw string.
    /// </summary>
    void InitSignInInfo()
    {
        int listLength = DataTools.GetSignInLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetSignInID(i);
            string name = DataTools.GetSignInName(i);
            int num = DataTools.GetSignInNum(i);
            string wheel = DataTools.GetSignInWheel(i);
            int type = DataTools.GetSignInType(i);
            // tableID receives the int that GetSignInPicture returns for this row.
            int tableID = DataTools.GetSignInPicture(i);
            m_SignInInfo.Add(id, new SignInInfo() { id = id, name = name, num = num, wheel = wheel, type = type, tableID = tableID });
        }
    }
    public SignInInfo GetSignInLock()
    {
        return m_SignInLock;
    }
    public Dictionary<int, SignInInfo> SignInInfo
    {
        get { return m_SignInInfo; }
    }

    #region 梦境塔信息
    /// <summary>
    /// Loads tower rows keyed by the id from GetDreamlandtowerID; the hero group, level and reward
    /// fields come from the GetBazaarRandom accessors at the same row index.
    /// </summary>
    void InitDreamlandtowerInfo()
    {
        int listLength = DataTools.GetDreamlandtowerLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;

            int id = DataTools.GetDreamlandtowerID(i);
            string HeroGroup = DataTools.GetBazaarRandomHeroGroup(i);
            int HeroLv = DataTools.GetBazaarRandomHeroLv(i);
            string RewardType = DataTools.GetBazaarRandomRewardType(i);
            string RewardNnm = DataTools.GetBazaarRandomRewardNnm(i);

            m_DreamlandtowerInfo.Add(id, new DreamlandtowerInfo()
            {
                id = id,
                HeroGroup = HeroGroup,
                HeroLv = HeroLv,
                RewardType = RewardType,
                RewardNnm = RewardNnm
            });
        }
    }
    public DreamlandtowerInfo GetDreamlandtowerLock()
    {
        return m_DreamlandtowerLock;
    }
    public Dictionary<int, DreamlandtowerInfo> DreamlandtowerInfo
    {
        get { return m_DreamlandtowerInfo; }
    }
    #endregion


    /// <summary>
    /// Public and absent from Awake, so plot data exists only after some caller runs it. Clearing
    /// first lets it be called again without duplicate-key exceptions; each call rebuilds the table
    /// from the current DataTools rows.
    /// </summary>
    public void InitPlotInfo()
    {
        // Without this Clear, a second call would throw on the first id that the previous call
        // already added.
        m_PlotInfo.Clear();
        int listLength = DataTools.GetPlotLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;

            int id = DataTools.GetPlotID(i);
            string Dialogue = DataTools.GetPlotDialogue(i);
            int SerialNumber = DataTools.GetPlotSerialNumber(i);
            int Victory = DataTools.GetPlotVictory(i);

            m_PlotInfo.Add(id, new PlotInfo()
            {
                id = id,
                Dialogue = Dialogue,
                SerialNumber = SerialNumber,
                Victory = Victory
            });
        }
    }
    public Dictionary<int, PlotInfo> PlotInfo
    {
        get { return m_PlotInfo; }
    }

    #region 公会信息
    /// <summary>
    /// Starts the loop at 1 instead of skipping 0, which reads the same rows 1 through listLength
    /// as the other loaders.
    /// </summary>
    void InitOfficeInfo1()
    {
        int listLength = DataTools.GetOffice1ListLength();
        for (int i =1; i <= listLength; i++)
        {
            int id = DataTools.GetOffice1ID(i);
            int type = DataTools.GetOffice1Type(i);
            string name = DataTools.GetOffice1Name(i);
            int unlock = DataTools.GetOffice1Unlock(i);
            int maxlv = DataTools.GetOffice1Maxlv(i);
            string picture = DataTools.GetOffice1Picture(i);
            m_OfficeInfo1.Add(id, new OfficeInfo1() { id = id, type = type, name = name, unlock = unlock, maxlv = maxlv, picture = picture});
        }
    }
    public OfficeInfo1 GetOfficeLock1()
    {
        return m_OfficeLock1;
    }
    /// <summary>
    /// 公会信息全局字段
    /// </summary>
    public Dictionary<int, OfficeInfo1> OfficeInfo1
    {
        get { return m_OfficeInfo1; }
    }

    /// <summary>
    /// Loads office rows keyed by id, keeping only the level-up experience value for each.
    /// </summary>
    void InitOfficeInfo()
    {
        int listLength = DataTools.GetOfficeListLength();
        for (int i = 1; i <= listLength; i++)
        {
            int id = DataTools.GetOfficeID(i);
            int exp_OfficeUp = DataTools.GetOfficeExp_OfficeUp(i);
            m_OfficeInfo.Add(id, new OfficeInfo() { id = id, exp_OfficeUp = exp_OfficeUp });
        }
    }
    public OfficeInfo GetOfficeLock()
    {
        return m_OfficeLock;
    }
    /// <summary>
    /// 公会信息全局字段
    /// </summary>
    public Dictionary<int, OfficeInfo> OfficeInfo
    {
        get { return m_OfficeInfo; }
    }
   #endregion

    /// <summary>
    /// Loads building rows keyed by their num string; the numeric id is stored in each object but
    /// is not the key.
    /// </summary>
    void InitBuildingInfo1()
    {
        int listLength = DataTools.GetBuilding1ListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetBuilding1ID(i);
            string num = DataTools.GetBuilding1Num(i);
            int type = DataTools.GetBuilding1Type(i);
            int lv = DataTools.GetBuilding1LV(i);
            int gold = DataTools.GetBuilding1Gold(i);
            int stone = DataTools.GetBuilding1Stone(i);
            int iron = DataTools.GetBuilding1Iron(i);
            int food = DataTools.GetBuilding1Food(i);
            int exp = DataTools.GetBuilding1Exp(i);
            int unlock = DataTools.GetBuilding1Unlock(i);
            string currentLvIntro = DataTools.GetBuilding1currentLvIntro(i);
            // A repeated num throws here even when the ids differ; the gold value lands in the
            // field named golds.
            m_BuildingInfo1.Add(num, new BuildingInfo1() { id = id, num = num, type = type, lv = lv, golds = gold, stone = stone, iron = iron, food = food, exp = exp , unlock = unlock, currentLvIntro = currentLvIntro });
        }
    }
    public BuildingInfo1 GetBuildingLock1()
    {
        return m_BuildingLock1;
    }
    /// <summary>
    /// 建筑信息全局字段
    /// </summary>
    public Dictionary<string, BuildingInfo1> BuildingInfo1
    {
        get { return m_BuildingInfo1; }
    }

    /// <summary>
    /// Loads help entries (name and text) keyed by id.
    /// </summary>
    void InitHelpInfo()
    {
        int listLength = DataTools.GetHelpListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetHelpID(i);
            string name = DataTools.GetHelpName(i);
            string info = DataTools.GetHelpInfo(i);
            m_HelpInfo.Add(id, new HelpInfo() { id = id, name = name, info = info });
        }
    }
    public HelpInfo GetHelpLock()
    {
        return m_HelpLock;
    }
    /// <summary>
    /// 帮助信息全局字段
    /// </summary>
    public Dictionary<int, HelpInfo> HelpInfo
    {
        get { return m_HelpInfo; }
    }

    /// <summary>
    /// First loader Awake calls, so a failure here leaves every other table empty.
    /// </summary>
    void InitTipsInfo()
    {
        int listLength = DataTools.GetTipsListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetTipsID(i);
            string tipsInfo = DataTools.GetTipsInfo(i);
            m_TipsInfo.Add(id, new TipsInfo() { id = id, tipsInfo = tipsInfo });
        }
    }
    public TipsInfo GetTipsLock()
    {
        return m_TipsLock;
    }
    /// <summary>
    /// Tips信息全局字段
    /// </summary>
    public Dictionary<int, TipsInfo> TipsInfo
    {
        get { return m_TipsInfo; }
    }

    /// <summary>
    /// Uses a different DataTools path from the other loaders: it loads the "MarketingTitle" data
    /// by file name, then reads columns by key from the currently loaded list.
    /// </summary>
    void InitMarketingTitleInfo()
    {
        // This must run before GetDataListLength and the getters below, which read whatever data
        // this call loaded.
        DataTools.loadDataByFileName("MarketingTitle");
        int length = DataTools.GetDataListLength();
        // Rows are read from index 0 through length-1, unlike the 1-based loops elsewhere in this
        // class.
        for (int i = 0; i < length; i++)
        {
            MarketingTitleInfo info = new MarketingTitleInfo();
            info.id = DataTools.getIntByIndexAndKey(i, "id");
            info.name = DataTools.getStringByIndexAndKey(i, "name");
            info.type = DataTools.getIntByIndexAndKey(i, "type");
            info.order = DataTools.getIntByIndexAndKey(i, "order");
            info.desc = DataTools.getStringByIndexAndKey(i, "desc");
            info.startTime = DataTools.getIntByIndexAndKey(i, "startTime");
            info.needTime = DataTools.getIntByIndexAndKey(i, "needTime");
            info.intervalTime = DataTools.getIntByIndexAndKey(i, "intervalTime");
            info.iconId = DataTools.getIntByIndexAndKey(i, "iconId");
            info.bgId = DataTools.getIntByIndexAndKey(i, "bgId");
            m_MarketingTitleInfo.Add(info.id, info);
        }
    }
    /// <summary>
    /// 营销通知信息全局字段
    /// </summary>
    public MarketingTitleInfo GetMarketingTitleLock()
    {
        return m_MarketingTitleLock;
    }
    public Dictionary<int, MarketingTitleInfo> MarketingTitle
    {
        get { return m_MarketingTitleInfo; }
    }

    /// <summary>
    /// Loads challenge rows keyed by id, copying three groups of values (two rewards, a power cost
    /// and an unlock value each) as plain ints.
    /// </summary>
    void InitChallengeInfo()
    {
        int listLength = DataTools.GetChallengeListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetChallengeID(i);
            int gold1 = DataTools.GetChallengeGold1(i);
            int gold2 = DataTools.GetChallengeGold2(i);
            int g_power = DataTools.GetChallengeG_Power(i);
            int g_unlock = DataTools.GetChallengeG_Unlock(i);
            int resources1 = DataTools.GetChallengeResources1(i);
            int resources2 = DataTools.GetChallengeResources2(i);
            int b_power = DataTools.GetChallengeB_Power(i);
            int b_unlock = DataTools.GetChallengeB_Unlock(i);
            int hero1 = DataTools.GetChallengeHero1(i);
            int hero2 = DataTools.GetChallengeHero2(i);
            int h_power = DataTools.GetChallengeH_Power(i);
            int h_unlock = DataTools.GetChallengeH_Unlock(i);
            m_ChallengeInfo.Add(id, new ChallengeInfo() { id = id, gold1 = gold1, gold2 = gold2, g_power = g_power, g_unlock = g_unlock, resources1 = resources1, resources2 = resources2, b_power = b_power, b_unlock = b_unlock, hero1 = hero1, hero2 = hero2, h_power = h_power, h_unlock = h_unlock });
        }
    }
    public ChallengeInfo GetChallengeLock()
    {
        return m_ChallengeLock;
    }
    /// <summary>
    /// 副本信息全局字段
    /// </summary>
    public Dictionary<int, ChallengeInfo> ChallengeInfo
    {
        get { return m_ChallengeInfo; }
    }

    /// <summary>
    /// Loads lucky rows keyed by id; resId, resCounts and OfficeReachLv stay as raw strings.
    /// </summary>
    void InitLuckyInfo()
    {
        int listLength = DataTools.GetLuckyListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetLuckyID(i);
            int resType = DataTools.GetLuckyResType(i);
            // This local resId hides the public resId dictionary field inside this method, so
            // resId here means the row's string, not the map-name dictionary.
            string resId = DataTools.GetLuckyResId(i);
            string resCounts = DataTools.GetLuckyResCounts(i);
            int resMultiple = DataTools.GetLuckyResMultiple(i);
            string OfficeReachLv = DataTools.GetLuckyOfficeReachLv(i);
            int resRandom = DataTools.GetLuckyResRandom(i);
            int getNum = DataTools.GetLuckyGetNum(i);
            m_LuckyInfo.Add(id, new LuckyInfo() { id = id, resType = resType, resId = resId, resCounts = resCounts, resMultiple = resMultiple, OfficeReachLv = OfficeReachLv, resRandom = resRandom,getNum = getNum });
        }
    }
    public LuckyInfo GetLuckyLock()
    {
        return m_LuckyLock;
    }
    public Dictionary<int, LuckyInfo> LuckyInfo
    {
        get { return m_LuckyInfo; }
    }

    #region 商人名录信息
    /// <summary>
    /// Loads merchant rows keyed by id (stored in the ID field); resId and needOffLv stay unparsed
    /// strings.
    /// </summary>
    void InitBazaarInfo()
    {
        int listLength = DataTools.GetBazaarListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetBazaarID(i);
            int resType = DataTools.GetBazaarResType(i);
            int resCount = DataTools.GetBazaarResCount(i);
            string resId = DataTools.GetBazaarResId(i);
            int resGolds = DataTools.GetBazaarResGolds(i);
            int resDiams = DataTools.GetBazaarResDiams(i);
            string needOffLv = DataTools.GetBazaarNeedOffLv(i);
            int resRandom = DataTools.GetBazaarResRandom(i);
            m_BazaarInfo.Add(id, new BazaarInfo() { ID = id, resType = resType, resCount = resCount, resId = resId, resGolds = resGolds, resDiams = resDiams, needOffLv = needOffLv, resRandom = resRandom });

        }
    }
    public BazaarInfo GetBazaarLock()
    {
        return m_BazaarLock;
    }
    /// <summary>
    /// 商人名录信息全局字段
    /// </summary>
    public Dictionary<int, BazaarInfo> BazaarInfo
    {
        get { return m_BazaarInfo; }
    }
    #endregion

    /// <summary>
    /// Loads altar merchant rows keyed by id; unlike the other merchant tables, resId is an int
    /// here.
    /// </summary>
    void InitAltarBazaarInfo()
    {
        int listLength = DataTools.GetAltarBazaarListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetAltarBazaarID(i);
            int resCount = DataTools.GetAltarBazaarResCount(i);
            int resId = DataTools.GetAltarBazaarResId(i);
            int price = DataTools.GetAltarBazaarPrice(i);
            m_AltarBazaarInfo.Add(id, new AltarBazaarInfo() { ID = id, resCount = resCount, resId = resId, price = price });
        }
    }
    public AltarBazaarInfo GetAltarBazaarLock()
    {
        return m_AltarBazaarLock;
    }
    /// <summary>
    /// 祭坛商人信息全局字段
    /// </summary>
    public Dictionary<int, AltarBazaarInfo> AltarBazaarInfo
    {
        get { return m_AltarBazaarInfo; }
    }

    /// <summary>
    /// Loads map merchant rows keyed by id; resId and mapNum remain strings.
    /// </summary>
    void InitMapBazaarInfo()
    {
        int listLength = DataTools.GetMapBazaarListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetMapBazaarID(i);
            int resType = DataTools.GetMapBazaarResType(i);
            string resId = DataTools.GetMapBazaarResId(i);
            int resCount = DataTools.GetMapBazaarResCount(i);
            int coinsType = DataTools.GetMapBazaarCoinsType(i);
            int price = DataTools.GetMapBazaarPrice(i);
            int random = DataTools.GetMapBazaarRandom(i);
            string mapNum = DataTools.GetMapNum(i);
            m_MapBazaarInfo.Add(id, new MapBazaarInfo() { id = id, resType = resType, resId = resId, resCount = resCount, coinsType = coinsType, price = price, random = random, mapNum = mapNum });
        }
    }
    public MapBazaarInfo GetMapBazaarLock()
    {
        return m_MapBazaarLock;
    }
    /// <summary>
    /// 地图商人信息全局字段
    /// </summary>
    public Dictionary<int, MapBazaarInfo> MapBazaarInfo
    {
        get { return m_MapBazaarInfo; }
    }

    #region 副本-黄金信息

    /// <summary>
    /// Loads gold challenge stages keyed by id, each with a hero group string and a hero level.
    /// </summary>
    void InitChallengeGoldInfo()
    {
        int listLength = DataTools.GetChallengeGoldListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetChallengeGoldID(i);
            string HeroGroup = DataTools.GetChallengeGoldHeroGroup(i);
            int HeroLv = DataTools.GetChallengeGoldHeroLv(i);

            m_ChallengeGoldInfo.Add(id, new ChallengeGoldInfo()
            {
                ID = id,
                HeroGroup = HeroGroup,
                HeroLv = HeroLv
            });
        } 
    }
    public ChallengeGoldInfo GetChallengeGoldLock()
    {
        return m_ChallengeGoldLock;
    }
    public Dictionary<int, ChallengeGoldInfo> ChallengeGoldInfo
    {
        get { return m_ChallengeGoldInfo; }
    }
    #endregion

    #region 副本-兵营信息

    /// <summary>
    /// Same shape as the gold challenge loader, filled from the brave challenge accessors.
    /// </summary>
    void InitChallengeBraveInfo()
    {
        int listLength = DataTools.GetChallengeBraveListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetChallengeBraveID(i);
            string HeroGroup = DataTools.GetChallengeBraveHeroGroup(i);
            int HeroLv = DataTools.GetChallengeBraveHeroLv(i);

            m_ChallengeBraveInfo.Add(id, new ChallengeBraveInfo()
            {
                ID = id,
                HeroGroup = HeroGroup,
                HeroLv = HeroLv
            });
        }
    }
    public ChallengeBraveInfo GetChallengeBraveLock()
    {
        return m_ChallengeBraveLock;
    }
    public Dictionary<int, ChallengeBraveInfo> ChallengeBraveInfo
    {
        get { return m_ChallengeBraveInfo; }
    }
    #endregion

    #region 副本-英雄信息

    /// <summary>
    /// Same shape again, filled from the hero challenge accessors.
    /// </summary>
    void InitChallengeHeroInfo()
    {
        int listLength = DataTools.GetChallengeHeroListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetChallengeHeroID(i);
            string HeroGroup = DataTools.GetChallengeHeroHeroGroup(i);
            int HeroLv = DataTools.GetChallengeHeroHeroLv(i);

            m_ChallengeHeroInfo.Add(id, new ChallengeHeroInfo()
            {
                ID = id,
                HeroGroup = HeroGroup,
                HeroLv = HeroLv
            });
        }
    }
    public ChallengeHeroInfo GetChallengeHeroLock()
    {
        return m_ChallengeHeroLock;
    }
    public Dictionary<int, ChallengeHeroInfo> ChallengeHeroInfo
    {
        get { return m_ChallengeHeroInfo; }
    }
    #endregion

    #region VIP信息
    /// <summary>
    /// Loads VIP rows keyed by id; resTime, AddGold and CollegeTime are floats while the other
    /// values are ints or, for giftBag, a string.
    /// </summary>
    void InitVipInfo()
    {
        int listLength = DataTools.GetVipListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetVipID(i);
            int vipLv = DataTools.GetVipLv(i);
            int vipExp = DataTools.GetVipExp(i);
            float resTime = DataTools.GetResTime(i);
            int GoldClickCount = DataTools.GetGoldClickCount(i);
            float AddGold = DataTools.GetAddGold(i);
            float CollegeTime = DataTools.GetCollegeTime(i);
            int PowreUpperLimit = DataTools.GetPowreUpperLimit(i);
            int HeroSpace = DataTools.GetHeroSpace(i);
            int AddFreeChallengCount = DataTools.GetAddFreeChallengCount(i);
            int AddChallengBuyCount = DataTools.GetAddChallengBuyCount(i);
            int DoubleSpeed = DataTools.GetCombatDoubleSpeed(i);
            int TenEven = DataTools.GetTenEven(i);
            int SkipTheBattle = DataTools.GetSkipTheBattle(i);
            string giftBag = DataTools.GetSkipGiftBag(i);
            int mapPeopleLimit = DataTools.GetMapPeopleLimit(i);
            m_VipInfo.Add(id, new VipInfo()
            {
                id = id,
                vipLv = vipLv,
                vipExp = vipExp,
                resTime = resTime,
                GoldClickCount = GoldClickCount,
                AddGold = AddGold,
                CollegeTime = CollegeTime,
                PowreUpperLimit = PowreUpperLimit,
                HeroSpace = HeroSpace,
                AddFreeChallengCount = AddFreeChallengCount,
                AddChallengBuyCount = AddChallengBuyCount,
                DoubleSpeed = DoubleSpeed,
                TenEven = TenEven,
                SkipTheBattle = SkipTheBattle,
                giftBag = giftBag,
                mapPeopleLimit = mapPeopleLimit
            });
        }
    }
    public VipInfo GetVipLock()
    {
        return m_VipLock;
    }
    public Dictionary<int, VipInfo> VipInfo
    {
        get { return m_VipInfo; }
    }
    #endregion

    #region 月卡
    /// <summary>
    /// Loads month card rows keyed by id; type is kept as a string, and price and bonus amounts as
    /// ints.
    /// </summary>
    void InitMonthCardInfo()
    {
        int listLength = DataTools.GetMonthCardListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetMonthCardId(i);
            string name = DataTools.GetMonthCardName(i);
            int rmb = DataTools.GetMonthCardRmb(i);
            string type = DataTools.GetMonthCarType(i);
            int diamNum = DataTools.GetMonthCardDiamNum(i);
            int vipExp = DataTools.GetMonthCardVipExp(i);
            int FirstPresent = DataTools.GetMonthCardFirstPresent(i);
            int DailyPresent = DataTools.GetMonthCardDailyPresent(i);
            string info = DataTools.GetMonthCardInfo(i);
            string picture = DataTools.GetMonthCardPicture(i);

            m_MonthCardInfo.Add(id, new MonthCardInfo()
            {
                id = id,
                name = name,
                rmb = rmb,
                type = type,
                diamNum = diamNum,
                vipExp = vipExp,
                FirstPresent = FirstPresent,
                DailyPresent = DailyPresent,
                info = info,
                picture = picture
            });
        }
    }
    public MonthCardInfo GetMonthCardLock()
    {
        return m_MonthCardLock;
    }
    public Dictionary<int, MonthCardInfo> MonthCardInfo
    {
        get { return m_MonthCardInfo; }
    }
    #endregion

    #region 任务系统
    /// <summary>
    /// Loads mission rows keyed by id with their target count, reward type, reward count and unlock
    /// value.
    /// </summary>
    void InitMissionInfo()
    {
        int listLength = DataTools.GetMissionListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetMissionID(i);
            string describe = DataTools.GetMissionDescribe(i);
            int num = DataTools.GetMissionNum(i);
            int resType = DataTools.GetMissionResType(i);
            int resCount = DataTools.GetMissionResCount(i);
            int unlock = DataTools.GetMissionUnlock(i);
            m_MissionInfo.Add(id, new MissionInfo()
            {
                id = id,
                describe = describe,
                num = num,
                resType = resType,
                resCount = resCount,
                unlock = unlock
            });
        }
    }
    public MissionInfo MissionLock()
    {
        return m_MissionLock;
    }
    public Dictionary<int, MissionInfo> MissionInfo
    {
        get { return m_MissionInfo; }
    }
    #endregion

    #region 商城系统
    /// <summary>
    /// Loads store rows keyed by id; Prop stays a raw string. Awake calls it by this exact name.
    /// </summary>
    void IniStoreInfo()
    {
        int listLength = DataTools.GetStoreListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetStoreID(i);
            string name = DataTools.GetStoreName(i);
            string info = DataTools.GetStoreInfo(i);
            int repeat = DataTools.GetStoreBuyRepeat(i);
            int price = DataTools.GetStorePrice(i);
            string picture = DataTools.GetStorePicture(i);
            string Prop = DataTools.GetStoreProp(i);
            m_StoreInfo.Add(id, new StoreInfo
            {
                id = id,
                name = name,
                info = info,
                repeat = repeat,
                price = price,
                picture = picture,
                Prop = Prop
            });
        }
    }
    public StoreInfo StoreLock()
    {
        return m_StoreLock;
    }
    public Dictionary<int, StoreInfo> StoreInfo
    {
        get { return m_StoreInfo; }
    }
    #endregion

    #region 开场动画
    /// <summary>
    /// Loads the opening animation rows keyed by id, three text fields each.
    /// </summary>
    void InitOpenAnimInfo()
    {
        int listLength = DataTools.GetOpenAnimListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetOpenAnimID(i);
            string info1 = DataTools.GetOpenAnimInfo1(i);
            string info2 = DataTools.GetOpenAnimInfo2(i);
            string info3 = DataTools.GetOpenAnimInfo3(i);
            m_OpenAnimInfo.Add(id, new OpenAnimInfo
            {
                id = id,
                info1 = info1,
                info2 = info2,
                info3 = info3
            });
        }
    }
    public OpenAnimInfo OpenAnimLock()
    {
        return m_OpenAnimLock;
    }
    public Dictionary<int, OpenAnimInfo> OpenAnimInfo
    {
        get { return m_OpenAnimInfo; }
    }
    #endregion

    /// <summary>
    /// Loads online reward rows keyed by id; resType is kept as a string and time as an int.
    /// </summary>
    void InitOnlineRewardInfo()
    {
        int listLength = DataTools.GetOnlineRewardListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetOnlineRewardID(i);
            string resType = DataTools.GetORResType(i);
            int time = DataTools.GetORTime(i);

            m_OnlineRewardInfo.Add(id, new OnlineRewardInfo
            {
                id = id,
                resType = resType,
                time = time
            });
        }
    }
    public OnlineRewardInfo OnlineRewardLock()
    {
        return m_OnlineRewardLock;
    }
    public Dictionary<int, OnlineRewardInfo> OnlineRewardInfo
    {
        get { return m_OnlineRewardInfo; }
    }

    #region 新手指引信息
    /// <summary>
    /// Loads guide steps into two dictionaries at once, by id and by title, so a repeated id or a
    /// repeated title throws.
    /// </summary>
    void InitBeginGuideInfo()
    {
        int listLength = DataTools.GetGuideListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetGuideID(i);
            string title = DataTools.GetGuideTitle(i);
            int type = DataTools.GetBeginGuideType(i);
            string dialogue = DataTools.GetGuideDialogue(i);
            string cilckCoord = DataTools.GetCilckCoord(i);
            string brightCoord = DataTools.GetBrightCoord(i);
            int handOrientation = DataTools.GetHandOrientation(i);
            string showUI = DataTools.GetGuideShowUI(i);
            string skip = DataTools.GetGuideSkip(i);
            int goOn = DataTools.GetGuideGoOn(i);
            float time = DataTools.GetGuideDelay(i);
            // Separate objects with the same values go into each dictionary, so a change made
            // through one lookup is not seen through the other.
            m_BeginGuideInfo.Add(id, new BeginGuideInfo() { id = id, title = title, type = type, dialogue = dialogue, cilckCoord = cilckCoord, brightCoord = brightCoord, handOrientation = handOrientation, showUI = showUI, skip = skip, goOn = goOn, time = time });
            // If this title Add throws, the entry already added by id above stays in
            // m_BeginGuideInfo.
            m_BeginGuideInfo1.Add(title, new BeginGuideInfo() { id = id, title = title, type = type, dialogue = dialogue, cilckCoord = cilckCoord, brightCoord = brightCoord, handOrientation = handOrientation, showUI = showUI, skip = skip, goOn = goOn, time = time });
        }
    }
    public BeginGuideInfo BeginGuideLock()
    {
        return m_BeginGuideLock;
    }
    public Dictionary<int, BeginGuideInfo> BeginGuideInfo
    {
        get { return m_BeginGuideInfo; }
    }
    /// <summary>
    /// Title-keyed view of the guide steps; its objects are distinct instances from those in
    /// BeginGuideInfo.
    /// </summary>
    public Dictionary<string, BeginGuideInfo> BeginGuideInfo1
    {
        get { return m_BeginGuideInfo1; }
    }
    #endregion

    #region 宝石信息
    /// <summary>
    /// Loads gem rows keyed by id with an attribute string and a level; it is the last table-driven
    /// loader in this class.
    /// </summary>
    void InitGemInfo()
    {
        int listLength = DataTools.GetGemListLength();
        for (int i = 0; i <= listLength; i++)
        {
            if (i == 0)
                continue;
            int id = DataTools.GetGemID(i);
            string attribute = DataTools.GetGemAttribute(i);
            int lv = DataTools.GetGemLv(i);

            m_GemInfo.Add(id, new GemInfo
            {
                id = id,
                attribute = attribute,
                lv = lv
            });
        }
    }
    public GemInfo GemLock()
    {
        return m_GemLock;
    }
    public Dictionary<int, GemInfo> GemInfo
    {
        get { return m_GemInfo; }
    }
    #endregion
}
