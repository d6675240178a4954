    /// <summary>
    /// Holds nothing but compile-time constants: several hundred string keys and a few int and long
    /// numbers, with no methods, state or call order. Most strings repeat their own identifier as
    /// the value. They fall into families by prefix, such as V_ and UI names; E_, EB_, EV_ and
    /// EVENT_ names; S_ keys with S_Map and S_MapD variants; Tag strings; and table field names
    /// like HeroAdvance1 to HeroAdvance9. Every member is const, so the compiler copies each value
    /// into the code that uses it, and a changed value reaches other assemblies only after they are
    /// rebuilt. A match depends on exact, case-sensitive spelling, including the few values that
    /// differ from their identifiers.
    /// </summary>
    public static class Consts
    {
        // UI组件名
        public const string V_UIComTitle = "V_UIComTitle";
        /// <summary>
        /// The value is "EB_SetTitle" in mixed case, while the identifier is all upper case.
        /// Default C# string equality is ordinal and case-sensitive, so text spelled "EB_SETTITLE"
        /// does not equal this constant.
        /// </summary>
        public const string EB_SETTITLE = "EB_SetTitle";
        /// <summary>
        /// V_UIResAndMoney and EB_ResAndMoneyUpd share the ResAndMoney stem. Their prefixes keep
        /// the two strings distinct, so neither can be mistaken for the other in a lookup.
        /// </summary>
        public const string V_UIResAndMoney = "V_UIResAndMoney";
        public const string EB_ResAndMoneyUpd = "EB_ResAndMoneyUpd";
        /// <summary>
        /// EB_ShowHeroNext and EB_ShowHerroBack spell the hero stem differently, and each value
        /// repeats its own spelling. Code that builds these strings from one shared stem would
        /// produce a value matching only one of them.
        /// </summary>
        public const string EB_ShowHeroNext = "EB_ShowHeroNext";
        public const string EB_ShowHerroBack = "EB_ShowHerroBack";

        /// <summary>
        /// One of only two names with the EVENT_ prefix; the other is EVENT_School in the server
        /// region. Its value also keeps the mixed-case "UPd", which must be reproduced exactly.
        /// </summary>
        public const string EVENT_UPdActivityState = "EVENT_UPdActivityState";//更新活动是否开启

        /// <summary>
        /// E_UpdateDay and E_UpdateActivityFirst use the same E_ prefix as the large block further
        /// down. A new E_ value should be checked against both places so that it does not duplicate
        /// an existing string.
        /// </summary>
        public const string E_UpdateDay = "E_UpdateDay";
        public const string E_UpdateActivityFirst = "E_UpdateActivityFirst";
        /// <summary>
        /// An int, so arithmetic with it drops any fraction. For example, 20 * 3 gives 60 and 20 /
        /// 3 gives 6.
        /// </summary>
        public const int buySpaceDiams = 20;

        /// <summary>
        /// 每日任务
        /// </summary>
        public const int Daily_Mission = 11;
        /// <summary>
        /// Altar_Bazaar and Map_Bazaar take 12 and 13, directly after Daily_Mission's 11. Together
        /// with the fight_ values, which run from 1 to 10, the thirteen ints in this area cover 1
        /// to 13 with no repeat.
        /// </summary>
        public const int Altar_Bazaar = 12;
        public const int Map_Bazaar = 13;

        /// <summary>
        /// The fight_ numbers are not declared in order. The ship group holds 4 to 6, the map group
        /// below holds 1, 2 and 7 to 10, and fight_tower holds 3. Sorted, they run 1 to 10 with no
        /// gap, and 11 to 13 are already taken by the ints above.
        /// </summary>
        public const int fight_shipGold = 4;
        public const int fight_shipBrave = 5;
        public const int fight_shipHero = 6;

        /// <summary>
        /// fight_mapMonster holds 1, the lowest fight_ value. The map group then jumps to 7,
        /// because 2 is fight_mapPlot at the end of this group and 3 to 6 belong to fight_tower and
        /// the ship group.
        /// </summary>
        public const int fight_mapMonster = 1;
        /// <summary>
        /// fight_TreanSureText is spelled as it stands, and its 7 sits between fight_shipHero's 6
        /// and fight_mapBuilding's 8.
        /// </summary>
        public const int fight_TreanSureText = 7;
        public const int fight_mapBuilding = 8;
        public const int fight_mapAbattoir = 9;
        public const int fight_mapBox = 10;
        /// <summary>
        /// Declared last in its group but carries 2. The order of const declarations has no effect
        /// on their values, so the number alone identifies the entry.
        /// </summary>
        public const int fight_mapPlot = 2;

        /// <summary>
        /// fight_tower takes 3, the only value between fight_mapPlot's 2 and fight_shipGold's 4.
        /// </summary>
        public const int fight_tower = 3;


        // 画布
        public const string TagUI = "UI";
        /// <summary>
        /// The tag values are short single words compared by exact text, so "Map" would not equal
        /// "map" or "MAP".
        /// </summary>
        public const string TagMap = "Map";
        public const string TagNewUI = "NewUI";
        public const string TagUITop = "UITop";
        public const string TagUnderUI = "UnderUI";
        /// <summary>
        /// MidUI sits with the tag strings but has no Tag prefix in its identifier. Its value
        /// "MidUI" carries no prefix either, so callers refer to it only by this name.
        /// </summary>
        public const string MidUI = "MidUI";

        /// <summary>
        /// Holds -200000, far inside the int range of roughly plus or minus 2.1 billion. Negating
        /// it gives 200000 with no overflow, and adding it to a moderate int stays in range.
        /// </summary>
        public const int ReduceFail = -200000;

        /// <summary>
        /// 游戏初始化时间
        /// </summary>
        public const long initialTime = 1510070400;

        /// <summary>
        /// 150 divides evenly by both this 15 and attractEnergyValue's 50, giving 10 and 3. Whole
        /// multiples of either amount can therefore land exactly on maxEnergyValue.
        /// </summary>
        public const int hurtEnergyValue = 15;

        /// <summary>
        /// At 50, this is more than three times hurtEnergyValue. Two hurt amounts total 30, still
        /// below one attract amount.
        /// </summary>
        public const int attractEnergyValue = 50;

        /// <summary>
        /// The largest of the three energy ints. A sum such as 15 + 50 + 50 + 50 = 165 already
        /// passes 150, and nothing in this class limits a total, so any code that adds these
        /// amounts must compare against 150 itself.
        /// </summary>
        public const int maxEnergyValue = 150;

        #region UI资源配置表
        /// <summary>
        /// The first of nineteen S_ names in this region, and each one's value repeats its
        /// identifier.
        /// </summary>
        public const string S_Coins = "S_Coins";

        public const string S_Diamond = "S_Diamond";

        public const string S_Food = "S_Food";

        public const string S_Iron = "S_Iron";

        /// <summary>
        /// S_War1 to S_War5 are declared in the order 1, 3, 4, 5, 2, with S_War2 last. Position
        /// does not matter to constants, so the digit is what tells them apart.
        /// </summary>
        public const string S_War1 = "S_War1";

        public const string S_War3 = "S_War3";

        public const string S_War4 = "S_War4";

        public const string S_War5 = "S_War5";

        public const string S_War2 = "S_War2";

        public const string S_OrdinaryVolume = "S_OrdinaryVolume";

        public const string S_HighVolume = "S_HighVolume";

        public const string S_Lucky = "S_Lucky";

        public const string S_Wishing = "S_Wishing";

        public const string S_RollBack = "S_RollBack";

        /// <summary>
        /// S_Tent, S_Hun and S_Brave, together with S_War3 to S_War5, have no S_Map or S_MapD
        /// counterpart below. The other thirteen names in this region each have one.
        /// </summary>
        public const string S_Tent = "S_Tent";

        public const string S_Soul = "S_Soul";

        public const string S_Hun = "S_Hun";

        public const string S_Seer = "S_Seer";

        public const string S_Brave = "S_Brave";
        #endregion
        /// <summary>
        /// S_MapCoins continues the S_ naming but lies outside the region above. A #region only
        /// groups lines for the editor and does not affect the constants. The S_Map names list the
        /// same thirteen items, in the same order, as the S_MapD names that follow.
        /// </summary>
        public const string S_MapCoins = "S_MapCoins";

        public const string S_MapDiamond = "S_MapDiamond";

        public const string S_MapFood = "S_MapFood";

        public const string S_MapIron = "S_MapIron";

        /// <summary>
        /// Unlike the region above, the map list holds only War1 and War2, and declares them in
        /// numeric order.
        /// </summary>
        public const string S_MapWar1 = "S_MapWar1";

        public const string S_MapWar2 = "S_MapWar2";

        public const string S_MapOrdinaryVolume = "S_MapOrdinaryVolume";

        public const string S_MapHighVolume = "S_MapHighVolume";

        public const string S_MapLucky = "S_MapLucky";

        public const string S_MapWishing = "S_MapWishing";

        public const string S_MapRollBack = "S_MapRollBack";

        public const string S_MapSoul = "S_MapSoul";

        public const string S_MapSeer = "S_MapSeer";

        /// <summary>
        /// Each S_MapD value adds one D after S_Map; for example, S_MapDCoins sits beside
        /// S_MapCoins. That single letter is the only difference, so adding or dropping the D
        /// addresses the other key.
        /// </summary>
        public const string S_MapDCoins = "S_MapDCoins";

        public const string S_MapDDiamond = "S_MapDDiamond";

        public const string S_MapDFood = "S_MapDFood";

        public const string S_MapDIron = "S_MapDIron";

        public const string S_MapDWar1 = "S_MapDWar1";

        public const string S_MapDWar2 = "S_MapDWar2";

        public const string S_MapDOrdinaryVolume = "S_MapDOrdinaryVolume";

        public const string S_MapDHighVolume = "S_MapDHighVolume";
        public const string S_MapDLucky = "S_MapDLucky";

        public const string S_MapDWishing = "S_MapDWishing";

        public const string S_MapDRollBack = "S_MapDRollBack";

        public const string S_MapDSoul = "S_MapDSoul";

        /// <summary>
        /// S_MapDSeer closes the S_MapD list. To keep the three lists aligned, a new resource name
        /// added to the S_ region needs an S_Map entry and an S_MapD entry as well.
        /// </summary>
        public const string S_MapDSeer = "S_MapDSeer";

        #region Service service_end /**存储数据key value**/
        /// <summary>
        /// The first name in a region whose label marks its contents as stored key/value data. The
        /// label changes nothing in compilation; each value is still its identifier.
        /// </summary>
        public const string S_FightSpeed = "S_FightSpeed";
        //中断游戏后
        public const string S_GameProgress = "S_GameProgress";
        //用于判断
        public const string S_FirstJoin = "S_FirstJoin";

        //角色信息
        public const string S_Role = "S_Role";

        //拥有的角色
        public const string S_OwnAllRoles = "S_OwnAllRoles";

        /// <summary>
        /// S_Achievement, UIAchievemen, V_UIAchievement and EB_Achievement share one stem. Only
        /// their prefixes and spelling keep the four strings distinct.
        /// </summary>
        public const string S_Achievement = "S_Achievement";

        //城民
        public const string S_Workers = "S_Workers";

        //作战开始时间
        public const string S_StartTime = "S_StartTime";
        //地图信息
        public const string S_MapInfo = "S_MapInfo";
        //退出领地的时间
        public const string S_ExitTerritoryTime = "S_ExitTerritoryTime";
        //截止退出领地时的资源量
        public const string S_ExistingResources = "S_ExistingResources";

        //闯关
        public const string S_Checkpoint = "S_Checkpoint";
        //试炼
        public const string S_Trial = "S_Trial";
        //记录宝塔次数
        public const string S_TowerNum = "S_TowerNum";
        //签到
        public const string S_SignInTime = "S_SignInTime";
        /// <summary>
        /// The last key in the storage region. S_ names outside the region, such as S_MapCoins,
        /// share the prefix, so a new S_ key should be checked against both groups for a duplicate
        /// value.
        /// </summary>
        public const string S_UpdateRes = "S_UpdateRes";
        #endregion



        /// <summary>
        /// 快捷按钮
        /// </summary>
        public const string V_UIAllTopBar = "V_UIAllTopBar";

        /// <summary>
        /// V_UpdVIPMap begins with V_ like the view names. V_VIP further down differs from it only
        /// by Upd and Map.
        /// </summary>
        public const string V_UpdVIPMap = "V_UpdVIPMap";
        /// <summary>
        /// M_GameModel and M_RoundModel are the only two names in the class with an M_ prefix.
        /// </summary>
        public const string M_GameModel = "M_GameModel";

        public const string M_RoundModel = "M_RoundModel";




        /// <summary>
        /// 地图主界面组件
        /// </summary>
        public const string V_UIMapSetting = "V_UIMapSetting";

        /// <summary>
        /// V_UIMap is a prefix of V_UIMapDetail, V_UIMapDes, V_UIMapSetting, V_UIMapBotton,
        /// V_UIMapHero, V_UIMapBackPack and V_UIMapBuy. Only whole-string comparison tells them
        /// apart; a StartsWith test on "V_UIMap" matches all of them.
        /// </summary>
        public const string V_UIMap = "V_UIMap";

        public const string V_UIMapDetail = "V_UIMapDetail";

        public const string V_UIMapDes = "V_UIMapDes";
        public const string V_UILoading = "V_UILoading";

        public const string V_UIStart = "V_UIStart";

        public const string V_UILeader = "V_UILeader";


        public const string V_UIWorker = "V_UIWorker";

        public const string V_UITower = "V_UITower";

        public const string V_UIHeroPlay = "V_UIHeroPlay";

        public const string V_UIFight = "V_UIFight";

        public const string V_UIBazaar = "V_UIBazaar";

        /// <summary>
        /// V_UILevel and V_UILeader both begin "V_UILe"; each value spells out its full word.
        /// </summary>
        public const string V_UILevel = "V_UILevel";

        public const string V_UIShopVIP = "V_UIShopVIP";

        public const string V_UIEnd = "V_UIEnd";

        public const string V_UIRun = "V_UIRun";

        public const string V_UIPause = "V_UIPause";

        public const string V_UIGift = "V_UIGift";

        public const string V_UIRole = "V_UIRole";

        public const string V_UIUnlock = "V_UIUnlock";
        public const string V_UIOffice = "V_UIOffice";

        /// <summary>
        /// UIAchievemen, UIBarracks, UICangKu and UILigeance lack the V_ prefix of the names around
        /// them. Their values match their identifiers, so UIAchievemen never equals V_UIAchievement
        /// further down.
        /// </summary>
        public const string UIAchievemen = "UIAchievemen";
        public const string UIBarracks = "UIBarracks";
        public const string UICangKu = "UICangKu";
        public const string UILigeance = "UILigeance";


        /// <summary>
        /// V_BuildingItem begins with V_ but, unlike most V_ names here, has no UI after the
        /// prefix.
        /// </summary>
        public const string V_BuildingItem = "V_BuildingItem";

        public const string V_UITreasureShip = "V_UITreasureShip";

        public const string V_UITopBar = "V_UITopBar";

        public const string V_UIMapBotton = "V_UIMapBotton";
        public const string V_UITreatMent = "V_UITreatMent";
        public const string V_UITrial = "V_UITrial";
        public const string V_UILuckyRoll = "V_UILuckyRoll";
        public const string V_UIDoubtful = "V_UIDoubtful";

        public const string V_UIMapHero = "V_UIMapHero";

        public const string V_UITips = "V_UITips";

        public const string V_UIPrompt = "V_UIPrompt";

        public const string V_UIPlot = "V_UIPlot";
        public const string V_UIHeroDestroy = "V_UIHeroDestroy";
        public const string V_UISeerTemple = "V_UISeerTemple";

        public const string V_UIHelp = "V_UIHelp";
        public const string V_UISet = "V_UISet";

        public const string V_UIWonderfulActivi = "V_UIWonderfulActivi";
        public const string V_UISevenActivity = "V_UISevenActivity";


        public const string V_UIHeroPage = "V_UIHeroPage";
        /// <summary>
        /// EB_UIHeroReflash and EB_UIHeroCloseMask sit beside V_UIHeroPage but use the EB_ prefix,
        /// so none of the three strings contains another.
        /// </summary>
        public const string EB_UIHeroReflash = "EB_UIHeroReflash";//刷新宝石数量
        public const string EB_UIHeroCloseMask = "EB_UIHeroCloseMask";//关闭装备的遮罩

        /// <summary>
        /// V_UIRenWu shares the RenWu stem with E_CloseRenWu, E_OpenRenWu, E_RenWuRefresh and
        /// E_AgainRenWu in the server region.
        /// </summary>
        public const string V_UIRenWu = "V_UIRenWu";
        public const string V_TaskLine = "V_TaskLine";
        public const string V_OpenHand = "V_OpenHand";
        public const string V_VIP = "V_VIP";
        public const string V_Evaluate = "V_Evaluate";
        public const string V_Boss = "V_Boss";
        public const string V_UIGoldPointing = "V_UIGoldPointing";

        /// <summary>
        /// V_UIDailyMission shares its stem with E_UIDailyMission, E_DailyMission and
        /// E_DailyMission1 below. The int Daily_Mission near the top is a separate numeric
        /// constant, 11, and not a string.
        /// </summary>
        public const string V_UIDailyMission = "V_UIDailyMission";

        public const string V_MissionProgress = "V_MissionProgress";

        public const string V_UIShowWindows = "V_UIShowWindows";
        /// <summary>
        /// V_UIgetWindows writes "get" in lower case, while V_UIShowWindows capitalises Show. The
        /// case is part of each value.
        /// </summary>
        public const string V_UIgetWindows = "V_UIgetWindows";
        public const string V_UIShowBag = "V_UIShowBag";
        public const string V_UIWishing = "V_UIWishing";
        /// <summary>
        /// 英雄界面
        /// </summary>
        public const string V_UIHero = "V_UIHero";

        /// <summary>
        /// V_UIHeroDes begins with V_UIHero, which is declared just above. Equality never confuses
        /// the two, but a StartsWith test on "V_UIHero" matches both, as well as V_UIHeroPage,
        /// V_UIHeroPlay, V_UIHeroDestroy and V_UIHeroIntroduce.
        /// </summary>
        public const string V_UIHeroDes = "V_UIHeroDes";

        public const string V_UIPublic = "V_UIPublic";

        /// <summary>
        /// 战志相关
        /// </summary>
        public const string V_UIMarketing = "V_UIMarketing";

        public const string V_UIMarketingShow = "V_UIMarketingShow";

        /// <summary>
        /// 英雄介绍
        /// </summary>
        public const string V_UIHeroIntroduce = "V_UIHeroIntroduce";
        /// <summary>
        /// 装备
        /// </summary>
        public const string V_UIEquipment = "V_UIEquipment";
        /// <summary>
        /// 术员学院
        /// </summary>
        public const string V_UICollege = "V_UICollege";
        /// <summary>
        /// 龙穴
        /// </summary>
        public const string V_UIDragonsDen = "V_UIDragonsDen";
        /// <summary>
        /// 商城
        /// </summary>
        public const string V_UIStore = "V_UIStore";
        /// <summary>
        /// 购买钻石
        /// </summary>
        public const string V_UIBuyDiamond = "V_UIBuyDiamond";

        /// <summary>
        /// 成就的缓存
        /// </summary>
        public const string V_UIAchievement = "V_UIAchievement";

        /// <summary>
        /// 背包
        /// </summary>
        public const string V_UIBackPack = "V_UIBackPack";
        /// <summary>
        /// V_UIMapBackPack differs from V_UIBackPack only by Map, the same pairing the S_ and S_Map
        /// names use.
        /// </summary>
        public const string V_UIMapBackPack = "V_UIMapBackPack";

        /// <summary>
        /// 铁匠铺
        /// </summary>
        public const string V_UIBlacksmith = "V_UIBlacksmith";

        /// <summary>
        /// 签到
        /// </summary>
        public const string V_UISignIn = "V_UISignIn";

        /// <summary>
        /// 购买
        /// </summary>
        public const string V_UIMapBuy = "V_UIMapBuy";

        public const string V_UITerritory = "V_UITerritory";

        public const string V_UICombatResults = "V_UICombatResults";
        /// <summary>
        /// 新手引导Perfab
        /// </summary>
        public const string V_Incoming = "V_Incoming";

        /// <summary>
        /// V_UITuro uses the Turo spelling, as do SkillTuro and NormalTuro further down, and each
        /// value copies it exactly.
        /// </summary>
        public const string V_UITuro = "V_UITuro";

        /// <summary>
        /// 生成
        /// </summary>
        public const string V_Spawner = "V_Spawner";


        /// <summary>
        /// V_BeginnerGuide shares its stem with E_BeginnerGuide. E_NextGuide and E_NextGuideClose
        /// follow E_BeginnerGuide in the E_ block.
        /// </summary>
        public const string V_BeginnerGuide = "V_BeginnerGuide";



        #region 服务器端/管理层

        /// <summary>
        /// Opens the region labelled server/management. Its names mostly start with E_ or EB_, with
        /// EVENT_School as one exception, and the region has no effect on the compiled values.
        /// </summary>
        public const string E_StartUp = "E_StartUp";

        /// <summary>
        /// E_RefreshBazaar, E_UpdateBazaar and EB_BazaarRefresh share the Bazaar stem.
        /// E_BazzarFlush and E_BazzarBuy spell it with zz, so a search for "Bazaar" misses those
        /// two.
        /// </summary>
        public const string E_RefreshBazaar = "E_RefreshBazaar";


        public const string E_CloseRenWu = "E_CloseRenWu";

        public const string E_OpenRenWu = "E_OpenRenWu";

        public const string E_RenWuRefresh = "E_RenWuRefresh";

        public const string E_AgainRenWu = "E_AgainRenWu";

        public const string E_AgainShop = "E_AgainShop";

        public const string E_OfficeRefresh = "E_OfficeRefresh";

        public const string E_WarMap = "E_WarMap";

        public const string E_mapSetting = "E_mapSetting";

        public const string E_reducePlot = "E_reducePlot";

        public const string E_reSetBoss = "E_reSetBoss";

        public const string E_reduceMonster = "E_reduceMonster";

        public const string E_updateProg = "E_updateProg";

        public const string E_updateLocal = "E_updateLocal";
        /// <summary>
        /// E_reduceMp, like E_reducePlot and E_reduceMonster above, keeps a lower-case verb after
        /// E_. E_ReduceResource further down capitalises Reduce.
        /// </summary>
        public const string E_reduceMp = "E_reduceMp";


        /// <summary>
        /// E_abattoir and E_abattoirBack are lower case after the prefix, while E_OpenAbattoir
        /// capitalises Abattoir. The values differ in case and cannot stand in for one another.
        /// </summary>
        public const string E_abattoir = "E_abattoir";
        public const string E_abattoirBack = "E_abattoirBack";

        /// <summary>
        /// Several items come in pairs: E_food with E_foodbuild, E_gold with E_goldbuild, E_iron
        /// with E_ironbuild, and E_mine1 and E_mine2 with E_mine1build and E_mine2build. E_gem has
        /// no build partner.
        /// </summary>
        public const string E_food = "E_food";
        public const string E_equip = "E_equip";
        public const string E_foodbuild = "E_foodbuild";
        public const string E_goldbuild = "E_goldbuild";

        public const string E_gold = "E_gold";
        public const string E_gem = "E_gem";

        public const string E_OpenAbattoir = "E_OpenAbattoir";

        /// <summary>
        /// The value is the bare word "life", without the E_ prefix the identifier carries.
        /// Comparing against the text "E_Life" will not match.
        /// </summary>
        public const string E_Life = "life";

        /// <summary>
        /// Like E_Life, this holds a bare lower-case word, "magic", with no prefix.
        /// </summary>
        public const string E_Magic = "magic";

        public const string E_mine1build = "E_mine1build";
        public const string E_mine2build = "E_mine2build";

        //铁
        public const string E_mine1 = "E_mine1";


        //精
        public const string E_plot = "E_plot";

        /// <summary>
        /// E_plotBack pairs with E_plot, just as E_abattoirBack pairs with E_abattoir.
        /// </summary>
        public const string E_plotBack = "E_plotBack";
        //矿
        public const string E_mine2 = "E_mine2";

        public const string E_portal = "E_portal";

        public const string E_ironbuild = "E_ironbuild";
        /// <summary>
        /// E_BuildingBack uses the same Back suffix as E_plotBack and E_abattoirBack, but with a
        /// capitalised stem.
        /// </summary>
        public const string E_BuildingBack = "E_BuildingBack";

        /// <summary>
        /// E_CDComplete and E_CDReduce share the E_CD prefix and no other constant starts with it.
        /// </summary>
        public const string E_CDComplete = "E_CDComplete";

        public const string E_CDReduce = "E_CDReduce";


        public const string E_iron = "E_iron";

        /// <summary>
        /// E_prophet keeps its prefix in the value. EB_prophet below holds just "prophet", so the
        /// two never compare equal.
        /// </summary>
        public const string E_prophet = "E_prophet";

        //宝箱
        public const string E_box = "E_box";

        /// <summary>
        /// E_TreatOK, V_UITreatMent and EB_Treatment spell the stem in different ways. "TreatMent"
        /// and "Treatment" differ in case, and ordinal comparison treats them as different text.
        /// </summary>
        public const string E_TreatOK = "E_TreatOK";



        /// <summary>
        /// The value drops the EB_ prefix and holds only "prophet", unlike nearly every other EB_
        /// name.
        /// </summary>
        public const string EB_prophet = "prophet";
        //更新地图音乐
        public const string EB_UpdMapMusic = "EB_UpdMapMusic";


        /// <summary>
        /// EB_PlayerAutoMove differs from EB_MapPlayerMove and EB_MapPlayerLockMove near the end of
        /// this region; neither string contains the other.
        /// </summary>
        public const string EB_PlayerAutoMove = "EB_PlayerAutoMove";

        //宝箱
        public const string E_GetWindow = "E_GetWindow";
        //事件加载
        public const string E_GameLine = "E_GameLine";
        //清除线上的对象
        public const string E_GameLineClear = "E_GameLineClear";

        //购买英雄界面
        public const string E_TBuyHeroNormal = "E_TBuyHeroNormal";

        /// <summary>
        /// E_TBuyHeroNormal, E_TBuyHeroHigh and E_TBuyStar5 share the E_TBuy prefix.
        /// </summary>
        public const string E_TBuyHeroHigh = "E_TBuyHeroHigh";

        public const string E_TBuyStar5 = "E_TBuyStar5";

        public const string E_voice = "E_voice";


        //更新市场
        public const string E_BazzarFlush = "E_BazzarFlush";
        //购买成功
        public const string E_BazzarBuy = "E_BazzarBuy";

        public const string E_BlackSmithSyn = "E_BlackSmithSyn";

        public const string E_CollegeSear = "E_CollegeSear";

        public const string E_CollegeGo = "E_CollegeGo";

        public const string E_BuildUpRes = "E_BuildUpRes";
        public const string E_PropBuyOk = "E_PropBuyOk";

        public const string E_BuyHeroSpace = "E_BuyHeroSpace";
        /// <summary>
        /// EVENT_School and EVENT_UPdActivityState are the only two EVENT_ names. They do not start
        /// with "E_", so a prefix test on "E_" skips them.
        /// </summary>
        public const string EVENT_School = "EVENT_School";

        /// <summary>
        /// EB_SchoolAccelerate, EB_SchoolStudyUpd and EB_SchoolUpdLeaderRed are the only names
        /// starting with EB_School.
        /// </summary>
        public const string EB_SchoolAccelerate = "EB_SchoolAccelerate";

        public const string EB_SchoolStudyUpd = "EB_SchoolStudyUpd";

        public const string EB_SchoolUpdLeaderRed = "EB_SchoolUpdLeaderRed";

        public const string E_StartIE = "E_StartIE";

        public const string E_OpenLoading = "E_OpenLoading";

        /// <summary>
        /// E_OpenLoading is a prefix of E_OpenLoadingAdd, so only a whole-string comparison tells
        /// them apart.
        /// </summary>
        public const string E_OpenLoadingAdd = "E_OpenLoadingAdd";

        public const string E_OpenLeader = "E_OpenLeader";

        public const string E_CloseLeader = "E_CloseLeader";

        public const string E_CloseVIP = "E_CloseVIP";

        public const string E_CloseGoldPoint = "E_CloseGoldPoint";

        /// <summary>
        /// E_CloseGoldPoint is a prefix of E_CloseGoldPointAnima. E_OpenGoldPointAnima has no plain
        /// E_OpenGoldPoint partner.
        /// </summary>
        public const string E_CloseGoldPointAnima = "E_CloseGoldPointAnima";

        public const string E_OpenGoldPointAnima = "E_OpenGoldPointAnima";

        public const string E_ReduceResource = "E_ReduceResource";


        //进入界面
        public const string E_UIWorker = "E_UIWorker";

        /// <summary>
        /// The E_UI names mostly mirror view names with E_ in place of V_, for example E_UIOffice
        /// beside V_UIOffice. E_UIShiChang, E_UIXunBaoChuan and E_UIShangCheng have no V_UI name
        /// with the same stem.
        /// </summary>
        public const string E_UIOffice = "E_UIOffice";

        public const string E_UIShiChang = "E_UIShiChang";

        public const string E_UIXunBaoChuan = "E_UIXunBaoChuan";

        public const string E_UIShangCheng = "E_UIShangCheng";

        public const string E_UIHero = "E_UIHero";

        public const string E_UILeader = "E_UILeader";

        public const string E_UILuckyRoll = "E_UILuckyRoll";
        public const string E_UIPublic = "E_UIPublic";
        public const string E_UIGoldPointing = "E_UIGoldPointing";

        /// <summary>
        /// E_UIShopVip writes Vip, while V_UIShopVIP writes VIP. Swapping only the prefix of one
        /// does not produce the other.
        /// </summary>
        public const string E_UIShopVip = "E_UIShopVip";

        public const string E_UIDailyMission = "E_UIDailyMission";



        public const string E_UIStore = "E_UIStore";

        public const string E_UISeerTemple = "E_UISeerTemple";

        public const string E_CloseOpenAnim = "E_CloseOpenAnim";

        public const string E_BeginnerGuide = "E_BeginnerGuide";

        public const string E_NextGuide = "E_NextGuide";

        public const string E_NextGuideClose = "E_NextGuideClose";

        public const string E_Help = "E_Help";

        //剩余时间发送
        public const string E_RedTips = "E_RedTips";

        /// <summary>
        /// E_GetResRedTips ends with the whole of E_RedTips's text after the prefix, but the two
        /// are still distinct strings.
        /// </summary>
        public const string E_GetResRedTips = "E_GetResRedTips";


        public const string EB_SureHero = "EB_SureHero";

        /// <summary>
        /// EB_selectUpStarHero starts its stem in lower case, unlike EB_SureHero beside it.
        /// </summary>
        public const string EB_selectUpStarHero = "EB_selectUpStarHero";

        //升级
        public const string EB_LvUp = "EB_LvUp";

        public const string EB_Share = "EB_Share";

        public const string EB_Rank = "EB_Rank";

        public const string EB_NoAd = "EB_NoAd";

        public const string EB_Rate = "EB_Rate";

        /// <summary>
        /// EB_Gift differs from V_UIGift by its prefix and by the absence of UI.
        /// </summary>
        public const string EB_Gift = "EB_Gift";

        public const string EB_Video = "EB_Video";

        public const string EB_Restore = "EB_Restore";

        public const string EB_RoleClose = "EB_RoleClose";

        public const string EB_ShopClose = "EB_ShopClose";

        public const string EB_OfficeUpgrade = "EB_OfficeUpgrade";

        public const string EB_OfficeLoading = "EB_OfficeLoading";

        /// <summary>
        /// EB_BuildUpgrade and EB_OfficeUpgrade share the Upgrade suffix, while EB_OfficeLoading
        /// shares only the Office stem.
        /// </summary>
        public const string EB_BuildUpgrade = "EB_BuildUpgrade";

        public const string EB_UpdateMission = "EB_UpdateMission";

        public const string EB_GetMission = "EB_GetMission";

        public const string EB_VipPrivilege = "EB_VipPrivilege";

        public const string EB_MissionGoTo = "EB_MissionGoTo";

        public const string EB_AltarGoTo = "EB_AltarGoTo";

        public const string EB_MonthCardBuy = "EB_MonthCardBuy";

        public const string EB_GetGiftBag = "EB_GetGiftBag";

        public const string EB_WishingBuyOk = "EB_WishingBuyOk";
        /// <summary>
        /// EB_GetMission is a prefix of EB_GetMissionAll, so only a whole-string comparison
        /// separates them.
        /// </summary>
        public const string EB_GetMissionAll = "EB_GetMissionAll";
        public const string EB_BuyProp = "EB_BuyProp";

        /// <summary>
        /// EB_BuyPropOK ends in OK, while EB_WishingBuyOk above ends in Ok. The case is part of
        /// each value.
        /// </summary>
        public const string EB_BuyPropOK = "EB_BuyPropOK";

        public const string EB_LuckyRefresh = "EB_LuckyRefresh";

        /// <summary>
        /// EB_LuckyFixedRefresh inserts Fixed into EB_LuckyRefresh. E_UpdatLucky and
        /// E_FixedUpdateLucky further down follow a similar pairing.
        /// </summary>
        public const string EB_LuckyFixedRefresh = "EB_LuckyFixedRefresh";


        /// <summary>
        /// EB_BazaarRefresh, EB_AltarBazaarRefresh and EB_MapBazaarRefresh split into plain, Altar
        /// and Map forms, the same three words as the ints Altar_Bazaar (12) and Map_Bazaar (13)
        /// near the top.
        /// </summary>
        public const string EB_BazaarRefresh = "EB_BazaarRefresh";

        public const string EB_AltarBazaarRefresh = "EB_AltarBazaarRefresh";

        public const string EB_LuckyBazaarRefresh = "EB_LuckyBazaarRefresh";

        public const string EB_MapBazaarRefresh = "EB_MapBazaarRefresh";
         
        /// <summary>
        /// E_RefreshYingHun carries the E_ prefix even though it sits among EB_ names. Its place in
        /// the file has no effect on its value.
        /// </summary>
        public const string E_RefreshYingHun = "E_RefreshYingHun";

        //系统设置
        public const string EB_SysSet = "EB_SysSet";

        /// <summary>
        /// EB_Return capitalises Return. The suffixes EB_Colleget_return, EB_Research_return,
        /// EB_Store_return and EB_BuyDiamond_return are lower case.
        /// </summary>
        public const string EB_Return = "EB_Return";

        //祈愿
        public const string EB_Wishing = "EB_Wishing";

        //选择
        public const string EB_Choose = "EB_Choose";


        public const string EB_Exchange = "EB_Exchange";

        //英雄界面
        public const string EB_Hero = "EB_Hero";
        public const string EB_HeroDes = "EB_HeroDes";
        public const string EB_Hero_hero = "EB_Hero_hero";
        public const string EB_Hero_camp = "EB_Hero_camp";
        /// <summary>
        /// EB_Hero_Tag capitalises its suffix, while EB_Hero_hero and EB_Hero_camp do not.
        /// </summary>
        public const string EB_Hero_Tag = "EB_Hero_Tag";
        //刷新空窗口
        public const string EB_HeroUpdMsg = "EB_HeroUpdMsg";


        //英雄详情
        public const string EB_HeroIntroduce = "EB_HeroIntroduce";

        public const string EB_HeroIntroduce_skill = "EB_HeroIntroduce_skill";

        public const string EB_HeroIntroduce_star = "EB_HeroIntroduce_star";

        public const string EB_HeroIntroduce_lock = "EB_HeroIntroduce_lock";

        public const string EB_HeroIntroduce_exit = "EB_HeroIntroduce_exit";

        //装备
        public const string EB_HeroEquipClose = "EB_HeroEquipClose";
        /// <summary>
        /// EB_Equipment_PutOn is the only EB_Equipment_ suffix written with capitals; exit, unload
        /// and strengthening are lower case.
        /// </summary>
        public const string EB_Equipment = "EB_Equipment";

        public const string EB_Equipment_exit = "EB_Equipment_exit";

        public const string EB_Equipment_unload = "EB_Equipment_unload";

        public const string EB_Equipment_strengthening = "EB_Equipment_strengthening";

        public const string EB_Equipment_PutOn = "EB_Equipment_PutOn";

        //学院
        public const string EB_Colleget = "EB_Colleget";

        public const string EB_Colleget_return = "EB_Colleget_return";

        public const string EB_Articlekey = "EB_Articlekey";

        public const string EB_Colleget_hide = "EB_Colleget_hide";

        public const string EB_Research = "EB_Research";

        public const string EB_Research_return = "EB_Research_return";

        public const string EB_GoldResearch = "EB_GoldResearch";

        public const string EB_DiamondResearch = "EB_DiamondResearch";

        //龙穴
        public const string EB_DragonsDen = "EB_DragonsDen";

        public const string EB_DragonsDen_exit = "EB_DragonsDen_exit";

        public const string EB_DragonsDen_totem = "EB_DragonsDen_totem";

        /// <summary>
        /// EB_DragonsDen_Enter is capitalised, while EB_DragonsDen_exit and EB_DragonsDen_totem are
        /// not.
        /// </summary>
        public const string EB_DragonsDen_Enter = "EB_DragonsDen_Enter";

        //商店
        public const string EB_Store = "EB_Store";

        public const string EB_Store_return = "EB_Store_return";

        public const string EB_Store_items = "EB_Store_items";

        public const string EB_Store_map = "EB_Store_map";

        public const string EB_Store_buy = "EB_Store_buy";

        public const string EB_Store_prompt_exit = "EB_Store_prompt_exit";

        /// <summary>
        /// EB_Store_prompt_exit and EB_Store_prompt_buy share the EB_Store_prompt_ prefix.
        /// </summary>
        public const string EB_Store_prompt_buy = "EB_Store_prompt_buy";

        //购买钻石
        public const string EB_BuyDiamond = "EB_BuyDiamond";

        public const string EB_BuyDiamond_buy = "EB_BuyDiamond_buy";

        public const string EB_BuyDiamond_return = "EB_BuyDiamond_return";

        //成就
        public const string EB_Achievement = "EB_Achievement";

        public const string EB_Achievement_items = "EB_Achievement_items";

        public const string EB_Achievement_buy = "EB_Achievement_buy";

        public const string EB_Achievement_btnState = "EB_Achievement_btnState";

        //背包
        public const string EB_BackPack = "EB_BackPack";
        public const string EB_BackPack_type = "EB_BackPack_type";
        public const string EB_BackPack_rare = "EB_BackPack_rare";
        /// <summary>
        /// EB_BackPack_type, EB_BackPack_rare and EB_BackPack_items each hold a value equal to
        /// their identifier.
        /// </summary>
        public const string EB_BackPack_items = "EB_BackPack_items";

        public const string EB_BackPack_buy = "EB_BackPack_buy";

        public const string EB_BackPack_buy_interface = "EB_BackPack_buy_interface";

        public const string EB_BackPack_buy_add = "EB_BackPack_buy_add";

        public const string EB_BackPack_buy_buy = "EB_BackPack_buy_buy";

        /// <summary>
        /// The value is "EB_BackPack_buy_exit", with a _buy part that the identifier lacks. A
        /// search or comparison must use the value text.
        /// </summary>
        public const string EB_BackPack_exit = "EB_BackPack_buy_exit";

        /// <summary>
        /// EB_Buy_backpack uses the same two words as EB_BackPack_buy in reverse order and with
        /// different case, so the strings are distinct.
        /// </summary>
        public const string EB_Buy_backpack = "EB_Buy_backpack";

        public const string EB_PackRedTips = "EB_PackRedTips";

        //铁匠铺
        public const string EB_Blacksmith = "EB_Blacksmith";

        public const string EB_Blacksmith_subtract = "EB_Blacksmith_subtract";

        public const string EB_Blacksmith_add = "EB_Blacksmith_add";
        public const string EB_Blacksmith_Synthetic = "EB_Blacksmith_Synthetic";

        /// <summary>
        /// EB_OpenTiejiangpu does not share the Blacksmith stem of the EB_Blacksmith names above
        /// it.
        /// </summary>
        public const string EB_OpenTiejiangpu = "EB_OpenTiejiangpu";

        //签到
        public const string EB_SignIn = "EB_SignIn";

        //宝箱
        public const string EB_Bag = "EB_Bag";

        public const string EB_BagSelect = "EB_BagSelect";

        public const string EB_ShowBag = "EB_ShowBag";

        public const string EB_ShowTakeOnEquip = "EB_ShowTakeOnEquip";

        //购买
        public const string EB_Buy = "EB_Buy";

        /// <summary>
        /// EB_Buy_det_buy, EB_Buy_detailed and EB_Buy_buy_detailed all start with EB_Buy_, and
        /// EB_Buy itself is a prefix of each of them.
        /// </summary>
        public const string EB_Buy_det_buy = "EB_Buy_det_buy";

        public const string EB_Buy_detailed = "EB_Buy_detailed";

        public const string EB_Buy_buy_detailed = "EB_Buy_buy_detailed";

        public const string EB_Buy_buy_add = "EB_Buy_buy_add";

        //领地界面

        public const string EB_Territory = "EB_Territory";

        public const string EB_Territory_AllCharge = "EB_Territory_AllCharge";

        public const string EB_Territory_Unlocked = "EB_Territory_Unlocked";

        public const string EB_Territory_college = "EB_Territory_college";

        public const string EB_Territory_mapwar = "EB_Territory_mapwar";

        public const string EB_Territory_red = "EB_Territory_red";

        /// <summary>
        /// EB_Territory_red is a prefix of EB_Territory_red1, so only a whole-string comparison
        /// tells them apart.
        /// </summary>
        public const string EB_Territory_red1 = "EB_Territory_red1";


        //地图界面
        public const string EB_Map = "EB_Map";

        public const string EB_Map_choose = "EB_Map_choose";

        public const string EB_Map_Doubtful = "EB_Map_Doubtful";

        public const string EB_SkipFight = "EB_SkipFight";
        //试炼
        public const string EB_Trial = "EB_Trial";

        public const string EB_OpenTrial = "EB_OpenTrial";

        public const string EB_Trial_door = "EB_Trial_door";

        public const string EB_Trial_fighting = "EB_Trial_fighting";

        /// <summary>
        /// EB_GoldChallenge, EB_BraveChallenge and EB_HeroChallenge use the same three words as
        /// fight_shipGold (4), fight_shipBrave (5) and fight_shipHero (6), but they are strings,
        /// not ints.
        /// </summary>
        public const string EB_GoldChallenge = "EB_GoldChallenge";

        public const string EB_BraveChallenge = "EB_BraveChallenge";

        public const string EB_HeroChallenge = "EB_HeroChallenge";

        /// <summary>
        /// EB_UpdateEnergy differs from E_UpdateEnergy in the client region only by its prefix.
        /// </summary>
        public const string EB_UpdateEnergy = "EB_UpdateEnergy";

        public const string EB_UpdateShipUI = "EB_UpdateShipUI";

        //判断界面
        public const string EB_Doubtful = "EB_Doubtful";
        public const string EB_Doubtful_ToPlay = "EB_Doubtful_ToPlay";

        public const string EB_DoubtfulSelect = "EB_DoubtfulSelect";

        //试炼地图界面
        public const string EB_MapHero = "EB_MapHero";
        public const string EB_EnterMapHero = "EB_EnterMapHero";
        /// <summary>
        /// EBMapHero_Select has no underscore between EB and MapHero, so it does not begin with
        /// "EB_" and a prefix test on "EB_" skips it.
        /// </summary>
        public const string EBMapHero_Select = "EBMapHero_Select";

        //试炼剧情
        public const string EB_MapDetail = "EB_MapDetail";

        public const string EB_Plot = "EB_Plot";

        public const string EB_Plot_next = "EB_Plot_next";

        //提示
        public const string EB_Prompt = "EB_Prompt";

        public const string EB_Prompt_determine = "EB_Prompt_determine";

        public const string EB_Prompt_cancel = "EB_Prompt_cancel";

        //购买提示
        public const string EB_Tips = "EB_Tips";

        //航海图提示
        public const string EB_MapTips = "EB_MapTips";

        public const string EB_tipDes = "EB_tipDes";

        /// <summary>
        /// EB_tipDes is a prefix of EB_tipDesClose, and both start tip in lower case, unlike
        /// EB_Tips and EB_MapTips.
        /// </summary>
        public const string EB_tipDesClose = "EB_tipDesClose";


        //新手提示
        public const string EB_NEWTips = "EB_NEWTips";

        public const string EB_JoinMapPlay = "EB_JoinMapPlay";

        //小黑面板
        public const string EB_SelectHreo = "EB_SelectHreo";
        /// <summary>
        /// EB_NoSelectHreo and EB_SelectHreo differ only by No. Both keep the Hreo spelling, so a
        /// search for "Hero" finds neither.
        /// </summary>
        public const string EB_NoSelectHreo = "EB_NoSelectHreo";
        //选择界面
        public const string EB_EquipmentSucc = "EB_EquipmentSucc";

        public const string EB_ResourcesSucc = "EB_ResourcesSucc";

        public const string EB_TreasureSucc = "EB_TreasureSucc";

        /// <summary>
        /// EB_EquipmentSucc, EB_ResourcesSucc, EB_TreasureSucc and EB_HeroesPiecesSucc share the
        /// Succ suffix.
        /// </summary>
        public const string EB_HeroesPiecesSucc = "EB_HeroesPiecesSucc";


        //战斗
        public const string EB_CombatResults = "EB_CombatResults";//战斗结果
        public const string E_comBatReduceAward = "E_comBatReduceAward";
        /// <summary>
        /// E_comBatReduceAward writes comBat with a lower-case c, while E_ComBatStart writes
        /// ComBat. Each value keeps its own case.
        /// </summary>
        public const string E_ComBatStart = "E_ComBatStart";

        public const string EB_QuitFight = "EB_QuitFight";

        //治疗
        public const string EB_Treatment = "EB_Treatment";

        public const string EB_HeroDestroy = "EB_HeroDestroy";

        public const string EB_HeroDestroyOpen = "EB_HeroDestroyOpen";

        public const string EB_HeroDestroyOk = "EB_HeroDestroyOk";

        public const string EB_HeroDesChoose = "EB_HeroDesChoose";

        /// <summary>
        /// EB_HeroDestroy is a prefix of EB_HeroDestroyOpen, EB_HeroDestroyOk and
        /// EB_HeroDestroySure. EB_HeroDesChoose shares only EB_HeroDes, which is itself a separate
        /// constant further up.
        /// </summary>
        public const string EB_HeroDestroySure = "EB_HeroDestroySure";

        public const string EB_SearchAwardOK = "EB_SearchAwardOK";//勘探获得奖励

        public const string EB_AllHeroDie = "EB_AllHeroDie";

        // 点击地图事件
        public const string EB_OpenMap = "EB_OpenMap";
        /// <summary>
        /// EB_Back is a prefix of EB_BackByBring and of each EB_BackPack name, so a StartsWith test
        /// on "EB_Back" matches all of them.
        /// </summary>
        public const string EB_Back = "EB_Back";
        public const string EB_BackByBring = "EB_BackByBring";
        public const string EB_MapPlayerMove = "EB_MapPlayerMove";

        /// <summary>
        /// EB_MapPlayerLockMove inserts Lock into EB_MapPlayerMove, and neither string is a prefix
        /// of the other.
        /// </summary>
        public const string EB_MapPlayerLockMove = "EB_MapPlayerLockMove";
        #endregion

        #region 客户端/单机源码+适用

        // 更新商会
        public const string E_UpdateBazaar = "E_UpdateBazaar";

        /// <summary>
        /// E_UpdatLucky drops the e of Update, unlike E_UpdateBazaar above and E_FixedUpdateLucky
        /// below. Its value copies that spelling.
        /// </summary>
        public const string E_UpdatLucky = "E_UpdatLucky";

        public const string E_FixedUpdateLucky = "E_FixedUpdateLucky";

        // 更新体力
        public const string E_UpdateEnergy = "E_UpdateEnergy";

        // 更新暴击免费
        public const string E_FreeClickGold = "E_FreeClickGold";

        public const string E_ClickGoldNum = "E_ClickGoldNum";

        // 每日任务
        public const string E_DailyMission = "E_DailyMission";

        /// <summary>
        /// E_DailyMission is a prefix of E_DailyMission1, so only a whole-string comparison tells
        /// them apart.
        /// </summary>
        public const string E_DailyMission1 = "E_DailyMission1";

        // 重制每日任务
        public const string E_ResetMission = "E_ResetMission";

        // 更新金币点
        public const string E_UpdateGoldPoint = "E_UpdateGoldPoint";

        // 更新签到
        public const string E_UpdateSignIn = "E_UpdateSignIn";

        public const string E_OnlineReward = "E_OnlineReward";

        public const string E_CloseOnline = "E_CloseOnline";

        public const string E_ShopRedImg = "E_ShopRedImg";

        public const string E_Refresh = "E_Refresh";
        /// <summary>
        /// E_RefreshCangKu capitalises the K, as UICangKu does, while E_OpenCangku does not.
        /// E_Refresh is also a prefix of E_RefreshCangKu, E_RefreshBazaar and E_RefreshYingHun.
        /// </summary>
        public const string E_RefreshCangKu = "E_RefreshCangKu";
        public const string E_OpenCangku = "E_OpenCangku";
        public const string E_Chengjiu = "E_Chengjiu";

        //刷新
        public const string E_BuyHero = "E_BuyHero";

        /// <summary>
        /// E_BuyHero and E_BuyTenHero differ by Ten, and neither is a prefix of the other.
        /// </summary>
        public const string E_BuyTenHero = "E_BuyTenHero";

        // 更新英雄升级
        public const string E_UpdateHeroLv = "E_UpdateHeroLv";

        /// <summary>
        /// E_UpdateHeroDescLv inserts Desc into E_UpdateHeroLv.
        /// </summary>
        public const string E_UpdateHeroDescLv = "E_UpdateHeroDescLv";

        // in game
        //升级动画
        public const string E_HeroUPLvEffect = "E_HeroUPLvEffect";
        // 得到分数
        public const string E_UpdateScore = "E_UpdateScore";

        // 得到金币
        public const string E_UpdateCoin = "E_UpdateCoin";

        //添加任务点
        public const string E_AddMissionProgress = "E_AddMissionProgress";

        //Map更新金币
        public const string EV_UpdateCoinMap = "EV_UpdateCoinMap";

        //Map更新幽灵
        public const string EV_UpdateGhostMap = "EV_UpdateGhostMap";

        //Map更新石雕
        public const string EV_UpdateStoneMap = "EV_UpdateStoneMap";

        //Map更新粮食
        public const string EV_UpdateFoodMap = "EV_UpdateFoodMap";

        //Map更新战马
        public const string EV_UpdateHorseMap = "EV_UpdateHorseMap";

        //Map更新普通卷宗
        public const string EV_UpdateOrdinaryVolumeMap = "EV_UpdateOrdinaryVolumeMap";

        //Map更新高级卷宗
        public const string EV_UpdateHighVolumeMap = "EV_UpdateHighVolumeMap";

        //Map更新灵魂
        public const string EV_UpdateSoulMap = "EV_UpdateSoulMap";

        //Map更新幸运道具
        public const string EV_UpdateLuckyMap = "EV_UpdateLuckyMap";

        //Map更新祈愿道具
        public const string EV_UpdateWishingMap = "EV_UpdateWishingMap";

        //Map更新回溯道具
        public const string EV_UpdateRollBackMap = "EV_UpdateRollBackMap";

        //Map更新兑换水晶
        public const string EV_UpdateBloodBottleMap = "EV_UpdateBloodBottleMap";

        //Map更新钻石
        public const string EV_UpdateDiamondMap = "EV_UpdateDiamondMap";

        /// <summary>
        /// EV_NoMoney and EV_ReduceWork share the EV_ prefix with the EV_Update…Map names above
        /// them. EV_ appears nowhere else in the class.
        /// </summary>
        public const string EV_NoMoney = "EV_NoMoney";

        public const string EV_ReduceWork = "EV_ReduceWork";

        public const string EV_BuyRes = "EV_BuyRes";

        public const string EV_BuyAltarRes = "EV_BuyAltarRes";

        /// <summary>
        /// EV_BuyRes, EV_BuyAltarRes and EV_BuyMapRes follow the same plain, Altar and Map split as
        /// the EB_…BazaarRefresh names.
        /// </summary>
        public const string EV_BuyMapRes = "EV_BuyMapRes";

        //进入单个场景，获得小黑传送, 场景进入时间
        public const string E_EnterScene = "E_EnterScene";

        /// <summary>
        /// E_ExitScene pairs with E_EnterScene, declared just above.
        /// </summary>
        public const string E_ExitScene = "E_ExitScene";

        //战斗生成技能
        public const string E_SpawnSkill = "E_SpawnAddSkill";

        //战斗生成效果
        public const string E_SpawnEffect = "E_SpawnAddEffect";

        // 滚动条
        public const string UIScrollBarInit = "UIScrollBarInit";

        //战斗
        public const string E_StartFightInit = "E_StartFightInit";

        /// <summary>
        /// E_StartFightInit is a prefix of E_StartFight's text plus Init, so the two differ only by
        /// that suffix. The nearby E_SpawnSkill and E_SpawnEffect hold "E_SpawnAddSkill" and
        /// "E_SpawnAddEffect", so their values differ from their identifiers.
        /// </summary>
        public const string E_StartFight = "E_StartFight";

        //生成下一场AI战斗
        public const string E_NextFight = "E_NextFight";
        //重制时间轴
        public const string E_ReList = "E_ReList";

        //删除英雄
        public const string E_DeleteHero = "E_DeleteHero";



        //受击
        public const string E_HeroHited = "E_HeroHited";

        //扣血
        public const string E_ReduceBlood = "E_ReduceBlood";

        //回血
        public const string E_AddBlood = "E_AddBlood";

        //回气
        public const string E_AddEnergy = "E_AddEnergy";

        //删除技能
        public const string E_DeleteSkill = "E_DeleteSkill";

        //生成障碍物
        public const string E_SpawnBlock = "E_SpawnBlock";

        /// <summary>
        /// 映射字段
        /// </summary>
        //命令面板
        public const string ID = "ID";
        //英雄命名
        public const string HeroName = "HeroName";
        //英雄星级
        public const string HeroStar = "HeroStar";
        //英雄所属
        public const string HeroCamp = "HeroCamp";
        //英雄种类
        public const string HeroKind = "HeroKind";
        //英雄属性
        public const string Heroproperty = "Heroproperty";
        //英雄技能数量
        public const string HeroSkillNum = "HeroSkillNum";
       
        //英雄突破
        public const string HeroAdvance1 = "HeroAdvance1";
        //英雄突破
        public const string HeroAdvance2 = "HeroAdvance2";
        //英雄突破
        public const string HeroAdvance3 = "HeroAdvance3";
        //英雄突破
        public const string HeroAdvance4 = "HeroAdvance4";
        //英雄突破
        public const string HeroAdvance5 = "HeroAdvance5";
        //英雄突破
        public const string HeroAdvance6 = "HeroAdvance6";
        //英雄突破
        public const string HeroAdvance7 = "HeroAdvance7";
        //英雄突破
        public const string HeroAdvance8 = "HeroAdvance8";
        //英雄突破
        public const string HeroAdvance9 = "HeroAdvance9";


        //英雄等级
        public const string HeroLvUp1 = "HeroLvUp1";
        //英雄等级
        public const string HeroLvUp2 = "HeroLvUp2";
        //英雄等级
        public const string HeroLvUp3 = "HeroLvUp3";
        //英雄等级
        public const string HeroLvUp4 = "HeroLvUp4";
        //英雄等级
        public const string HeroLvUp5 = "HeroLvUp5";
        //英雄等级
        public const string HeroLvUp6 = "HeroLvUp6";
        //英雄等级
        public const string HeroLvUp7 = "HeroLvUp7";
        //英雄等级
        public const string HeroLvUp8 = "HeroLvUp8";
        //英雄等级
        public const string HeroLvUp9 = "HeroLvUp9";


        //英雄描述界面的等级
        public const string HeroLvUps1 = "HeroLvUps1";

        //主动技能
        public const string HeroActiveSkill = "HeroActiveSkill0";

        //被动技能
        public const string HeroPassiveSkill1 = "HeroPassiveSkill1";
        //被动技能状态值
        public const string HeroPassiveState1 = "HeroPassiveState1";

        //被动技能
        public const string HeroPassiveSkill2 = "HeroPassiveSkill2";
        //被动技能状态值
        public const string HeroPassiveState2 = "HeroPassiveState2";

        //被动技能
        public const string HeroPassiveSkill3 = "HeroPassiveSkill3";
        //被动技能状态值
        public const string HeroPassiveState3 = "HeroPassiveState3";

        //被动技能
        public const string HeroPassiveSkill4 = "HeroPassiveSkill4";
        //被动技能状态值
        public const string HeroPassiveState4 = "HeroPassiveState4";

        //被动技能
        public const string HeroPassiveSkill5 = "HeroPassiveSkill5";
        //被动技能状态值
        public const string HeroPassiveState5 = "HeroPassiveState5";

        //被动技能
        public const string HeroPassiveSkill6 = "HeroPassiveSkill6";
        //被动技能状态值
        public const string HeroPassiveState6 = "HeroPassiveState6";
        //四星升五星需要的英雄
        public const string HeroStarUp1 = "Hero4StarUp5";
        //五星升六星需要的英雄
        public const string HeroStarUp2 = "Hero5StarUp6";
        //六星升七星需要的英雄
        public const string HeroStarUp3 = "Hero6StarUp7";
        //七星升八星需要的英雄
        public const string HeroStarUp4 = "Hero7StarUp8";
        //八星升九星需要的英雄
        public const string HeroStarUp5 = "Hero8StarUp9";
        //概率
        public const string probability = "probability";
        //替换
        public const string substitution = "substitution";
        //美术字
        public const string imagePic = "imagePic";

        //技能模块
        public const string SkillsFigure = "SkillsFigure";

        //技能名1
        public const string SkillName1 = "SkillName1";
        //技能名2
        public const string SkillName2 = "SkillName2";
        //技能名3
        public const string SkillName3 = "SkillName3";
        //技能名4
        public const string SkillName4 = "SkillName4";

        //技能描述1
        public const string SkillDescribe1 = "SkillDescribe1";
        //技能描述2
        public const string SkillDescribe2 = "SkillDescribe2";
        //技能描述3
        public const string SkillDescribe3 = "SkillDescribe3";
        //技能描述4
        public const string SkillDescribe4 = "SkillDescribe4";
        //技能描述5
        public const string SkillDescribe5 = "SkillDescribe5";
        //技能描述6
        public const string SkillDescribe6 = "SkillDescribe6";
        //技能描述7
        public const string SkillDescribe7 = "SkillDescribe7";

        //技能回合
        public const string SkillTuro = "SkillTuro";
        //技能Id
        public const string SkillId = "SkillId";

        //平A回合
        public const string NormalTuro = "NormalTuro";
        //平A编号
        public const string NormalId = "NormalId";

        //平A名称
        public const string MusicNormal = "MusicNormal";
        //技能名称
        public const string MusicSkill = "MusicSkill";
        /// <summary>
        /// Closes the field-name list. Every field name above repeats its identifier, with two
        /// exceptions. HeroActiveSkill holds "HeroActiveSkill0", and HeroStarUpn holds "Hero" +
        /// (n+3) + "StarUp" + (n+4); for example, HeroStarUp2 gives "Hero5StarUp6". The list
        /// provides four SkillName keys, seven SkillDescribe keys and six
        /// HeroPassiveSkill/HeroPassiveState pairs.
        /// </summary>
        public const string ChangeHero = "ChangeHero";
        #endregion
    }
