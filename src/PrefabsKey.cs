/*
 * Central list of resource paths for UI prefabs and one material, each a public static string
 * relative to a Resources folder and written without a file extension. A helper fetches a cached
 * GameObject by key through the game's cache utility. Paths live under two roots, Prefabsnew and
 * Prefabs. The fields are not readonly, so any code can reassign them at runtime, and every later
 * lookup then sees the new path.
 */
using UnityEngine;

/*
 * 
 *存储prefabs的物理路径, 
 * 
 */
public class PrefabsKey
{



	/// <summary>
	/// All members are static, so an instance carries no state and is never needed to use them.
	/// </summary>
	public PrefabsKey ()
	{
	}

	/// <summary>
	/// 获取cache对象;
	/// </summary>
	/// <param name="key">Key.</param>
	public static GameObject Load(string key){
		// Asks the cache utility of the Game singleton for the key and returns its result
		// unchanged, so a missing entry yields whatever that utility returns; no Resources loading
		// happens in this method.
		GameObject go = null;
		go=Singleton<Game>.Instance.cacheUtil.GetGameObject (key);
		return go;
	}
	//弹出框
	public static string UIAlertDialog = "Prefabsnew/UI/UIAlertDialog";
	
	public static string UIAlertText = "Prefabsnew/UI/UIAlertText";
	//资源查看界面
	public static string UICenterRes = "Prefabsnew/UI/item_particulars/UICenterRes";
	

	
	public static string UICenterEq = "Prefabsnew/UI/item_particulars/UICenterEq";
	//道具界面
	public static string UICenterHeroPie = "Prefabsnew/UI/item_particulars/UICenterHeroPie";
	//英雄升星界面
	public static string P_RiseOder = "Prefabsnew/UI/hero/RiseOrder";
	//选择英雄界面
	public static string UIWearEq = "Prefabsnew/UI/UIWearEq";
	//升级界面
	public static string UIStartPanal = "Prefabsnew/UI/UIStartPanal";
	//显示背包界面
	public static string UIBackPageEq = "Prefabsnew/UI/UIBackPageEq";
	//显示仓库界面
	public static string UIWareHousePanal = "Prefabsnew/UI/UIWareHousePanal";
	//合成的东西
	public static string UICompoundHint ="Prefabsnew/UI/item_particulars/UICompoundHint";
	//插入到scroll里面的item
	public static string UIComItem ="Prefabsnew/UI/UIComItem";
    //成就界面
	public static string UIChengjiu = "Prefabsnew/UI/Chengjiu/UIChengjiu";
    //成就item
	public static string UIChengjiuItem = "Prefabsnew/UI/Chengjiu/UIChengjiuItem";
    //实施任务节点
	public static string UITaskItem = "Prefabsnew/UI/Renwu/UITaskItem";
    //实施Task界面,每日任务
	public static string UIRenWu = "Prefabsnew/UI/Renwu/UIRenWu";
    //英雄背包节点
	public static string UIHeroPage = "Prefabsnew/UI/UIHeroPackage/UIHeroPackagePanal";
	//英雄地图背包
	public static string UIHeroMap = "Prefabsnew/UI/UIHeroPackage/UICenterHeroMapPanal";
	//主地图上面添加英雄到后备背包
	public static string UIHeroAddBackBag = "Prefabsnew/UI/UIHeroPackage/UIHeroAddBackBag";
	//在线礼包
	public static string UIOnLineAward="Prefabsnew/UI/item_particulars/Img_OnLineAwardPanal";
	//英雄话语
	public static string UIHeroDialog="Prefabsnew/UI/item_particulars/UIHeroDialog";
	//商店
	public static string UIBazaar="Prefabsnew/UI/Bazaar/UIBazaar";
	//商店展示橱窗
	public static string UIBazzarWidow="Prefabsnew/UI/Bazaar/UIBazzarWidow";
	


	public static string UITrial = "Prefabsnew/UI/Trial/UITrial";

	/// <summary>
	/// This one is a Material, not a prefab: UIHeroDestroyCellData loads it with typeof(Material)
	/// to grey out a hero icon.
	/// </summary>
	public static string GreyMaterial = "Prefabsnew/Material/GreyMaterial";

	//战斗界面,英雄选择界面
	public static string UIHeroPlay="Prefabsnew/UI/Map/Fight/UIHeroPlay";
	
	//buff状态
	public static string BuffState = "Prefabsnew/UI/Map/Fight/BuffState";
	
	
	//探索进度查看界面
	public static string UIExploreProgress = "Prefabsnew/UI/Map/UIExploreProgress";
	
	//有资源和文字的公用界面
	public static string UIAlertResAndText = "Prefabsnew/UI/UIAlertResAndText";

	
	public static string UIPublic = "Prefabsnew/UI/Jiuguan/UIPublic";

	/// <summary>
	/// The field name and the last path segment differ here (UIOffic versus UIOffice), so match
	/// prefabs to fields by path.
	/// </summary>
	public static string UIOffic = "Prefabsnew/UI/Chengbao/UIOffice";

	public static string UITerritory = "Prefabsnew/UI/Lingdi/Territory";

	public static string UITreasureShip = "Prefabsnew/UI/xunbaoship/UITreasureShip";
	public static string UIBlacksmith = "Prefabsnew/UI/Tiejiangpu/UIBlacksmith";

	public static string UIGoldPointing = "Prefabsnew/UI/Lianjin/UIGoldPointing";

	public static string UILuckyRoll = "Prefabsnew/UI/xuyuanchi/UILuckyRoll";

	/// <summary>
	/// Both altar entries sit in the Jitan folder; the last segment HeroDestroy lacks the UI prefix
	/// the field name carries.
	/// </summary>
	public static string UIHeroDestroy = "Prefabsnew/UI/Jitan/HeroDestroy";

	public static string UIHeroDestroyPar = "Prefabsnew/UI/Jitan/UIHeroDestroyPar";

	//地图设置界面
	public static string UIMap = "Prefabsnew/UI/Map/Map";
	//英雄地图界面
	public static string UIMapHero = "Prefabsnew/UI/Map/UIMapHero";

	public static string UIMapDetail = "Prefabsnew/UI/Map/UIMapDetail";

	public static string UITrialAlert = "Prefabsnew/UI/Trial/UITrialAlert";

	public static string UIOfficeUpdAlert = "Prefabsnew/UI/Chengbao/UIOfficeUpdAlert";

	/// <summary>
	/// Lives under Prefabsnew/RunPanel, not under Prefabsnew/UI like most of its neighbours.
	/// </summary>
	public static string UIHeroDes = "Prefabsnew/RunPanel/UIHeroDes";

	public static string UIRisingStarsAlert = "Prefabsnew/UI/hero/UIRisingStarsAlert";

	public static string UISkillDescAlert = "Prefabsnew/UI/hero/UISkillDescAlert";
	public static string UILoadingAlert = "Prefabsnew/UI/LoadAlert";

	/// <summary>
	/// The school prefabs from here down to Bassbg all share the UISchool folder.
	/// </summary>
	public static string Btn_SchoolItem = "Prefabsnew/UI/UISchool/Btn_SchoolItem";

	public static string UISchool = "Prefabsnew/UI/UISchool/UISchool";

	/// <summary>
	/// Field name and file name differ: UISchCombaItem maps to SchCombatItem.
	/// </summary>
	public static string UISchCombaItem = "Prefabsnew/UI/UISchool/SchCombatItem";

	public static string UISchOccupationItem = "Prefabsnew/UI/UISchool/SchOccupationItem";

	public static string UISchProductionItem = "Prefabsnew/UI/UISchool/SchProductionItem";

	public static string UISchWidow = "Prefabsnew/UI/UISchool/SchParticularsWindow";

	public static string  UIHintWidow = "Prefabsnew/UI/UISchool/HintWidow";

	public static string  Bassbg = "Prefabsnew/UI/UISchool/Bassbg";

	public static string UIShop = "Prefabsnew/UI/UIShop/UIShop";

	public static string UIShopItem = "Prefabsnew/UI/UIShop/UIShopItem";

	public static string UIShopGiftItme = "Prefabsnew/UI/UIShop/UIShopGiftItem";

	/// <summary>
	/// Despite the field name, this points at the UIShopAlert prefab.
	/// </summary>
	public static string UIBuyOKorNo = "Prefabsnew/UI/UIShop/UIShopAlert";

	public static string ImgiconAndNum = "Prefabsnew/UI/UIShop/ImgiconAndNum";//显示图片和数量
	public static string UIShopYueKa = "Prefabsnew/UI/UIShop/UIShopYueKa";//月卡

	//七日礼包
	public static string UISevenDBoon = "Prefabsnew/UI/SevenDBoon/UISevenDBoon";

	/// <summary>
	/// The item, bag-item and buy-window prefabs of the seven-day panel all sit in the SevenDBoon
	/// folder.
	/// </summary>
	public static string UISevenDItem = "Prefabsnew/UI/SevenDBoon/SevenDItem";

	public static string UISevenDBagItem = "Prefabsnew/UI/SevenDBoon/SevenDBagItem";

	public static string UIBuyWindow = "Prefabsnew/UI/SevenDBoon/UIBuyWindow";

	//活动大厅
	public static string UIWoderfulActivi = "Prefabsnew/UI/UIWonderfulActivity/UIWoderfulActivi";
	//活动选择
	public static string UIWActiviItem = "Prefabsnew/UI/UIWonderfulActivity/UIWActiviItem";
	//活动每日绑定钻石
	public static string UIActiviBagItem = "Prefabsnew/UI/UIWonderfulActivity/UIActiviBagItem";
	//登录活动
	public static string UIActiviSignInItem = "Prefabsnew/UI/UIWonderfulActivity/UIActiviSignInItem";
	/// <summary>
	/// Kept in the UIWonderfulActivity folder alongside the activity prefabs.
	/// </summary>
	public static string MapAlert = "Prefabsnew/UI/UIWonderfulActivity/MapAlert";
	//任务线
	public static string TaskLine = "Prefabsnew/UI/TaskLine/TaskLine";

	//VIP特权

	public static string UIVIP = "Prefabsnew/UI/VIP/UIVIP";


	//地图上的英雄节点
	public static string UIFightHero = "Prefabs/EffectPrefabs/Fight_FX_NEW/fight_hero";


	//建筑item
	public static string UIBuildingItem = "Prefabs/UI/Build/BuildingItem";
	//建筑中包含得道具
	public static string UIPropItems = "Prefabs/UI/Build/PropItems";
	


	/// <summary>
	/// Same path as FightPanel entry 2 in PanelLoading, so moving that prefab needs both places
	/// changed.
	/// </summary>
	public static string FightEnding = "Prefabs/FightPanel/FightEnding";

	//设置面板
	public static string UISet = "Prefabs/ConstPanel/UISet";

	//帮助文件
	public static string UIHelp = "Prefabs/ConstPanel/UIHelp";
	
	//评价  
	public static string UIEvaluateAlert = "Prefabsnew/UI/UIEvaluateAlert";

	/// <summary>
	/// Field name and file name differ: UIConver_Num maps to Convert_Num.
	/// </summary>
	public static string UIConver_Num = "Prefabsnew/UI/Convert_Num";
	/// <summary>
	/// Field and file names differ here too (UITreanSourAlert maps to UITreanSureAlert).
	/// </summary>
	public static string UITreanSourAlert ="Prefabsnew/UI/MapTreaSoure/UITreanSureAlert";
}
