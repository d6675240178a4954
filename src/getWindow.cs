/*
 * Shows the end-of-battle reward or defeat panel and returns to scene 1 when confirmed.
 * HandleEvent reacts to two events. A reward list either skips straight to clickSure when it is
 * empty or fills a scrolling list, while the all-heroes-dead event saves the map and opens panel
 * 1. clickSure clears map objects, advances the beginner guide when its flag is set, frees assets
 * and loads the scene.
 */
using CreativeSpore.RpgMapEditor;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class getWindow : View
{
    public override string Name
    {
        get { return "V_UIgetWindows"; }
    }

    [SerializeField]
    private ScrollLoopController scroll;
    [SerializeField]
    private GameObject[] showPanel;
    [SerializeField]
    private Transform[] showTran;

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_GetWindow");

        AttentionEvents.Remove("EB_AllHeroDie");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_GetWindow");

        AttentionEvents.Add("EB_AllHeroDie");

    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_GetWindow":
            {
                // isWin doubles as the index into showPanel and showTran, so it must be valid for
                // both arrays.
                windes e = (windes)data;
                if (e.list.Count == 0)
                {
                    clickSure();
                }
                else {
                    Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_battle_win);
                    show(e.list, e.isWin);
                }
                break;
            }

            case "EB_AllHeroDie":
            {
                Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_battle_lose);
                // The map's XML is stored per checkpoint, under a key built from Saver.Checkpoint,
                // before the map counts are cleared.
                AutoTileMap.Instance.SaveMap(-1, -1);
                PlayerPrefs.SetString(("SaveMap_" + Saver.Checkpoint+ "data"), AutoTileMap.Instance.MapData.Data.GetXmlString());
                Singleton<Game>.Instance.ClearMapNumData();
                gameObject.SetActive(true);
                showPanel[1].SetActive(true);
                break;
            }


        }

    }

  private void Start()
    {
        // Zero offsets stretch the window to exactly its anchors.
        gameObject.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        gameObject.GetComponent<RectTransform>().offsetMin = Vector2.zero;
    }

    public void clickSure()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        SendEvent("ClearMapGameObj");

        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            SendEvent("E_NextGuide");
        }
            showPanel[1].SetActive(false);

        // Unused assets are released and a collection is forced before the next scene loads.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        Singleton<Game>.Instance.LoadScene(1);
    }

    //戰鬥勝利或者失敗
    private void show(List<getArgs> gift, int whichPanel )
    {
        showPanel[whichPanel].SetActive(true);

        // The single scroll view is moved under the chosen panel's holder and stretched to fill
        // it.
        scroll.gameObject.transform.SetParent(showTran[whichPanel]);
        scroll.gameObject.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        scroll.gameObject.GetComponent<RectTransform>().offsetMin = Vector2.zero;

        DataTools.saveObjDes = null;
        gameObject.SetActive(true);

        // A fresh ImageBox instance with UIGetWinCellData added serves as the cell template for
        // the scroll list.
        Singleton<Game>.Instance.Create.staticObj = Instantiate(Resources.Load("Prefabs/UI/ImageBox", typeof(GameObject))) as GameObject;
        Singleton<Game>.Instance.Create.staticObj.AddComponent<UIGetWinCellData>();
        scroll.cellPrefab = Singleton<Game>.Instance.Create.staticObj.GetComponent<UIGetWinCellData>();
        List<cellDataArgs> givedata = new List<cellDataArgs>();

        for (int i = 0; i < gift.Count; i++)
        {
            cellDataArgs ca = new cellDataArgs();
            // Each reward becomes one cell whose id is its position in the list.
            ca.id = i;
            ca.getKind = gift[i].kind;
            ca.getKindId = gift[i].kindId;
            ca.getNum = gift[i].num;
            givedata.Add(ca);
        }
        scroll.initWithData(givedata, false);
    }
    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }
}


public class windes
{
    public List<getArgs> list;
    public int isWin;
}
public class getArgs
{
    public int kind;
    public int kindId;
    public int num;
}
