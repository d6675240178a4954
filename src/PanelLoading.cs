/*
 * Holds four static lookup tables of UI panels, each mapping an integer key to a four-string
 * descriptor, all filled once by the static constructor before any table is first read. The third
 * string of every entry is a resource path in the same form as the PrefabsKey constants, and the
 * first or fourth string is null in some entries. Callers look entries up by key.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 存储界面和面板对象
/// </summary>
public class PanelLoading
{

	/// <summary>
	/// The tables are public and writable. Each table keeps its own entries, even where several
	/// tables repeat the same descriptor, such as the Notification one.
	/// </summary>
	public static Dictionary<int, string[]> InitPanel;
	public static Dictionary<int, string[]> RunPanel;
	public static Dictionary<int, string[]> FightPanel;
	public static Dictionary<int, string[]> MapPanel;
	
	/// <summary>
	/// Runs once, when the class is first touched. Add throws on a repeated key, and a throw here
	/// leaves the type unusable, so keys within one table must stay distinct.
	/// </summary>
	static PanelLoading()
	{
		
		InitPanel = new Dictionary<int, string[]>();
		InitPanel.Add(1, new string[] { null, "LoadingUI", "Prefabs/ConstPanel/LoadingUI", "LoadingUI" });
		InitPanel.Add(2, new string[] { "Notify", "Notification", "Prefabs/ConstPanel/Notification", null });

		RunPanel = new Dictionary<int, string[]>();
		RunPanel.Add(1, new string[] { "UI", "Leader", "Prefabsnew/UI/Leader", "UILeader" });
		RunPanel.Add(2, new string[] { "UI", "UIAllTopBar", "Prefabsnew/ConstPanel/UIAllTopBar", "UIAllTopBar" });
		RunPanel.Add(3, new string[] { "Notify", "Notification", "Prefabs/ConstPanel/Notification", "UITips" });
		RunPanel.Add(4, new string[] { "UITop", "showWindows", "Prefabs/ConstPanel/showWindows", "showWindows" });
		RunPanel.Add(5, new string[] { "UI", "UIShopVIP", "Prefabs/RunPanel/UIShopVIP", "UIShopVIP" });
		RunPanel.Add(6, new string[] { "UI", "UISignIn", "Prefabs/RunPanel/UISignIn", "UISignIn" });
		RunPanel.Add(7, new string[] { "UI", "UIMarketing", "Prefabs/RunPanel/UIMarketing", "UIMarketing" });
		// Keys need not be contiguous: this table holds 1 to 7 and then 35, so callers must not
		// walk it by counting.
		RunPanel.Add(35, new string[] { "UITop", "BeginnerGuide", "Prefabs/ConstPanel/BeginnerGuide", "BeginnerGuide" });

		FightPanel = new Dictionary<int, string[]>();
		// Entries are added out of key order here, and Dictionary enumeration order is not key
		// order, so read by key.
		FightPanel.Add(2, new string[] { "NewUI", "FightEnding", "Prefabs/FightPanel/FightEnding", "UICombatResults" });
		FightPanel.Add(1, new string[] { "NewUI", "UIFight", "Prefabsnew/UI/Map/Fight/UIFight", "UIFight" });
		FightPanel.Add(3, new string[] { "Notify", "Notification", "Prefabs/ConstPanel/Notification", "UITips" });
		

		MapPanel = new Dictionary<int, string[]>();
		MapPanel.Add(2, new string[] { "UI", "UIMapBotton", "Prefabsnew/UI/Map/UIMapBotton", "UIMapBotton" });
		MapPanel.Add(14, new string[] { null, "AutoTileMap", "Prefabs/MapPanel/AutoTileMap", null });
		MapPanel.Add(1, new string[] { "UI", "UIAllTopBar", "Prefabsnew/ConstPanel/UIAllTopBar", "UIAllTopBar" });
		MapPanel.Add(3, new string[] { "UI", "TaskLine", "Prefabsnew/UI/TaskLine/TaskLine", "TaskLine" });
		MapPanel.Add(5, new string[] { "UITop", "UIplot", "Prefabs/MapPanel/UIplot", "UIplot" });
		MapPanel.Add(4, new string[] { "Notify", "Notification", "Prefabs/ConstPanel/Notification", "UITips" });

		MapPanel.Add (13, new string[]{ "UI", "SeerTemple", "Prefabs/RunPanel/SeerTemple", "UISeerTemple" });
		MapPanel.Add (9, new string[]{ "UITop","UITreatment","Prefabs/MapPanel/UITreatment","UITreatment"});
		MapPanel.Add (17, new string[]{ "UI","getWindow","Prefabs/ConstPanel/getWindow","getWindow"});
		MapPanel.Add(12, new string[] { "UITop", "BeginnerGuide", "Prefabs/ConstPanel/BeginnerGuide", "BeginnerGuide" });


	}
	

}
