// The start: does the engine's part and no more. It builds what scene 0 holds (the object with
// the Game component and the LoadingUI object with UILoading) and the prefabs the game's panel
// tables declare, then runs frames of the Unity stand-in's player loop until the town scene
// (build index 1) is loaded or a frame limit passes.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        int maxFrames = args.Length > 0 ? int.Parse(args[0]) : 3000;
        Console.WriteLine("save folder: " + Application.persistentDataPath);
        UILoading loading = Scene0();
        // The loading screen's percentage, printed as it changes.
        string shown = null;
        bool town = PlayerLoop.RunUntil(() =>
        {
            if (loading.loadingNum.text != shown && !string.IsNullOrEmpty(loading.loadingNum.text)) Console.WriteLine("loading " + (shown = loading.loadingNum.text));
            return SceneManager.GetActiveScene().buildIndex == 1;
        }, maxFrames);
        PlayerLoop.RunFrames(60);
        PlayerLoop.SendApplicationMessage("OnApplicationQuit");
        PlayerPrefs.Save();
        Console.WriteLine(town ? "reached the town (scene 1) at frame " + Time.frameCount : "did not reach the town in " + maxFrames + " frames");
        Console.WriteLine("errors logged: " + UnityEngine.Debug.Errors.Count);
        return 0;
    }

    /// <summary>
    /// Scene 0 as Unity loads it: each panel prefab holds the view its panel table names, then the
    /// LoadingUI and Game objects are placed.
    /// </summary>
    public static UILoading Scene0()
    {
        foreach (Dictionary<int, string[]> table in new[] { PanelLoading.InitPanel, PanelLoading.RunPanel, PanelLoading.FightPanel, PanelLoading.MapPanel })
            foreach (string[] panel in table.Values)
            {
                // The map's tile map holds its setting view: UILoading sends E_mapSetting as soon as
                // it is made, and MapSetting takes its own object as the tile map.
                Type view = panel[1] == "AutoTileMap" ? typeof(MapSetting) : panel[3] == null ? null : typeof(MVC).Assembly.GetType(panel[3]);
                if (view != null) Resources.PrefabCarries(panel[2], view);
            }
        // The popup layer the panel tables list holds the toasts and the prompt box.
        Resources.PrefabCarries("Prefabs/ConstPanel/Notification", typeof(UITips), typeof(UIPrompt1));
        // The travelling merchant's prefab is the market's vehicle.
        Resources.Load<GameObject>("map/bussness").GetComponent<mapObj>().ee = CreativeSpore.RpgMapEditor.eVehicleType.bussness;
        // The shop's tab bar is saved with no tab on: the shop turns its first tab on as it opens.
        foreach (UnityEngine.UI.Toggle tab in Resources.Load<GameObject>(PrefabsKey.UIShop).GetComponent<UIShop>().toggles) tab.SetIsOnWithoutNotify(false);
        // The hero lists (the map's hero pick, the line-up, the hero page, the codex) are scroll views
        // as their prefabs hold them: the view's size in maskSize, the content hung from its top, and
        // the view's value change loading the rows it reaches. Each opens on a view's worth of rows.
        foreach (ScrollUtil list in new[] { Resources.Load<GameObject>(PrefabsKey.UIMapHero).GetComponent<UIMapHero>().scrollUtil, Resources.Load<GameObject>(PrefabsKey.UIHeroPlay).GetComponent<UIHeroPlay>().scrollUtil,
            Resources.Load<GameObject>(PrefabsKey.UIHeroPage).GetComponent<UIHeroPage>().scrollUtil, Resources.Load<GameObject>(PrefabsKey.UIHeroMap).GetComponent<UIHeroMap>().scroll })
        {
            list.maskSize = new Vector2(200, 300);
            list.content.pivot = new Vector2(0.5f, 1);
            UnityEngine.UI.ScrollRect view = list.gameObject.AddComponent<UnityEngine.UI.ScrollRect>();
            view.content = list.content;
            UnityEditor.Events.UnityEventTools.AddPersistentListener(view.onValueChanged, list.ScrollEvent);
        }
        // The town's warehouse button loads this prefab and sends EB_BackPack, which UICangku answers.
        Resources.PrefabCarries(PrefabsKey.UIWareHousePanal, typeof(UICangku));
        UILoading loading = PlayerLoop.PlaceInScene("LoadingUI", typeof(UILoading)).GetComponent<UILoading>();
        // Its opening story is the prefab that holds OpeningAnimation.
        loading.openingAnimation = Resources.Load<GameObject>("OpeningAnimation");
        PlayerLoop.PlaceInScene("Game", typeof(Game));
        return loading;
    }
}
