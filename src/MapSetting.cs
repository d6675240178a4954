/*
 * Runs the explorable map screen. An E_mapSetting event loads the checkpoint's tileset and map
 * data, then either rebuilds every map object from the building, resource and monster tables or
 * restores them from PlayerPrefs, and then spawns the player, the path line and the object prefabs
 * on the tile grid. All map objects live in m_saveObj, keyed by int. Each handler that changes an
 * object writes the whole dictionary back through the saveObj property, which stores it as one
 * delimited string under "mapObj" plus the checkpoint. Later events report what the player
 * touched, such as resources, healing, stamina, plot points, buildings, arenas, portals and boss
 * resets; each one adjusts saved progress and updates or removes the object in m_saveObj, in the
 * player's lists and in the object cache. Init has to run before these handlers, because they use
 * tileMap, monsterPanle, cellSize and player, which are set up there.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CreativeSpore.RpgMapEditor;
/// <summary>
/// 地图设置界面
/// </summary>
/// 
public class MapSetting : View
{
    /// <summary>
    /// Main camera, found by tag in Init. SetMapSaveObj makes it the AutoTileMap's view camera and
    /// turns on its 2D controller and follow components.
    /// </summary>
    Camera camera;
    /// <summary>
    /// 地图
    /// </summary>
    GameObject tileMap;
    /// <summary>
    /// 大小
    /// </summary>
    Vector2 cellSize;
    /// <summary>
    /// Player instance that SetMapSaveObj creates from Resources "map/Player". It stays null until
    /// then, which is why every removal path checks it before touching its mapObjs and monsters
    /// lists.
    /// </summary>
    GameObject player;
    /// <summary>
    /// [x, y] cell of the treasure map, chosen in SetMapSaveObj when Saver.getTreasureIndex names
    /// this checkpoint, and then copied to the player's treanSurePos. Otherwise it keeps its
    /// initial zeros, the same {0,0} that TreanSureTextClose gives the player.
    /// </summary>
    int[] TreanSurePost = new int[2];

    /// <summary>
    /// 加载物件
    /// </summary>
    public List<GameObject> loadObj = new List<GameObject>();
    /// <summary>
    /// 地图上要加载的物件
    /// </summary>
    public GameObject objText;
    /// <summary>
    /// Path-line object instantiated from "map/GameLine" on each setup. E_GameLine and
    /// E_GameLineClear pass path nodes to its GameLine component or clear them, and both do nothing
    /// while it is null.
    /// </summary>
    public GameObject gameLine;
    //保存物件
    Dictionary<int, mapObjDes> m_saveObj = new Dictionary<int, mapObjDes>();

    /// <summary>
    /// Last key read by the saveObj getter or enumerated by its setter. SetMapSaveObj increments it
    /// to give the merchant entry its key, and Dictionary.Add throws ArgumentException if that key
    /// is already in m_saveObj.
    /// </summary>
    int saveObjLastKey = 0;

    /// <summary>
    /// [x, y] spawn cells read from the AutoTileMap's monsterPos. Every random pick in this class
    /// takes an index from 1 up, and each placement that takes a cell for a stored object removes
    /// it. SetMapSaveObj then blanks the marker tile of every cell that is still listed.
    /// </summary>
    List<int[]> monsterPanle;

    public override string Name
    {
        get
        {
            return "V_UIMapSetting";
        }
    }
    /// <summary>
    /// Removes exactly the keys that RegisterEvents adds, including the four string keys at the
    /// end. When an event is added or dropped, keep the two lists identical.
    /// </summary>
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove(EventKey.E_mapSetting);
        AttentionEvents.Remove(EventKey.E_reducePlot);
        AttentionEvents.Remove(EventKey.E_reduceMonster);
        AttentionEvents.Remove(EventKey.E_abattoir);
        AttentionEvents.Remove(EventKey.E_food);
        AttentionEvents.Remove(EventKey.E_equip);
        AttentionEvents.Remove(EventKey.E_foodbuild);
        AttentionEvents.Remove(EventKey.E_goldbuild);
        AttentionEvents.Remove(EventKey.E_gold);
        AttentionEvents.Remove(EventKey.life);
        AttentionEvents.Remove(EventKey.magic);
        AttentionEvents.Remove(EventKey.E_gem);
        AttentionEvents.Remove(EventKey.E_mine1build);
        AttentionEvents.Remove(EventKey.E_mine2build);
        AttentionEvents.Remove(EventKey.E_mine1);
        AttentionEvents.Remove(EventKey.E_mine2);
        AttentionEvents.Remove(EventKey.E_portal);
        AttentionEvents.Remove(EventKey.E_ironbuild);
        AttentionEvents.Remove(EventKey.E_iron);
        AttentionEvents.Remove(EventKey.E_prophet);
        AttentionEvents.Remove(EventKey.E_box);
        AttentionEvents.Remove(EventKey.E_plot);
        AttentionEvents.Remove(EventKey.E_plotBack);
        AttentionEvents.Remove(EventKey.E_BuildingBack);
        AttentionEvents.Remove(EventKey.E_abattoirBack);
        AttentionEvents.Remove(EventKey.E_CDComplete);
        AttentionEvents.Remove(EventKey.E_reSetBoss);
        AttentionEvents.Remove(EventKey.prophet);
        AttentionEvents.Remove(EventKey.E_GameLine);
        AttentionEvents.Remove(EventKey.E_GameLineClear);
        AttentionEvents.Remove(EventKey.TreanSureTextClose);

        AttentionEvents.Remove("ClearMapGameObj");
        AttentionEvents.Remove("LoadMapData");
        AttentionEvents.Remove("LoadMapSaveObj");
        AttentionEvents.Remove("LoadMap");
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    public override void RegisterEvents()
    {
        // Each key here needs a branch in HandleEvent. A key not handled by the first four
        // branches has its data cast to mapObjDes. If it is also not named in the big switch, it
        // falls into the collection default, which subtracts progPoint.
        AttentionEvents.Add(EventKey.E_mapSetting);
        AttentionEvents.Add(EventKey.E_reducePlot);
        AttentionEvents.Add(EventKey.E_reduceMonster);
        AttentionEvents.Add(EventKey.E_abattoir);
        AttentionEvents.Add(EventKey.E_food);
        AttentionEvents.Add(EventKey.E_equip);
        AttentionEvents.Add(EventKey.E_foodbuild);
        AttentionEvents.Add(EventKey.E_goldbuild);
        AttentionEvents.Add(EventKey.E_gold);
        AttentionEvents.Add(EventKey.life);
        AttentionEvents.Add(EventKey.magic);
        AttentionEvents.Add(EventKey.E_gem);
        AttentionEvents.Add(EventKey.E_mine1build);
        AttentionEvents.Add(EventKey.E_mine2build);
        AttentionEvents.Add(EventKey.E_mine1);
        AttentionEvents.Add(EventKey.E_mine2);
        AttentionEvents.Add(EventKey.E_portal);
        AttentionEvents.Add(EventKey.E_ironbuild);
        AttentionEvents.Add(EventKey.E_iron);
        AttentionEvents.Add(EventKey.E_prophet);
        AttentionEvents.Add(EventKey.E_box);
        AttentionEvents.Add(EventKey.E_plot);
        AttentionEvents.Add(EventKey.E_plotBack);
        AttentionEvents.Add(EventKey.E_BuildingBack);
        AttentionEvents.Add(EventKey.E_abattoirBack);
        AttentionEvents.Add(EventKey.E_CDComplete);
        AttentionEvents.Add(EventKey.E_reSetBoss);
        AttentionEvents.Add(EventKey.prophet);
        AttentionEvents.Add(EventKey.E_GameLine);
        AttentionEvents.Add(EventKey.E_GameLineClear);
        AttentionEvents.Add(EventKey.TreanSureTextClose);

        
        // These string keys match by name. LoadMapData, LoadMapSaveObj and LoadMap reach
        // HandleEvent's switch as empty cases, so their data still passes the mapObjDes cast and
        // nothing else happens.
        AttentionEvents.Add("ClearMapGameObj");
        AttentionEvents.Add("LoadMapData");
        AttentionEvents.Add("LoadMapSaveObj");
        AttentionEvents.Add("LoadMap");
    }

    void Start()
    {
        // Drag threshold scales with screen density. For example, Screen.dpi 320 gives ceil(13.33)
        // = 14 pixels before a drag starts; Unity reports dpi 0 when it cannot read it, which
        // gives a threshold of 0.
        int distance = (int)Mathf.Ceil((Screen.dpi / 24));
        UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold = distance;//设置灵敏度
        // JuQing is reset to "false" on every start. TaskLine sets it to "true" when a
        // checkpoint-1 plot point is finished.
        PlayerPrefs.SetString("JuQing", "false");
    }
    /// <summary>
    /// 事件处理函数
    /// </summary>
    /// <param name="eventName"> 事件名 </param>
    /// <param name="data"> 参数 </param>
    public override void HandleEvent(string eventName, object data)
    {
        // Empties loadObj from the front. Each object's registration with the player is undone and
        // the object is handed to cacheUtil.DelGameObject under its name. Because every pass
        // removes index 0, the loop ends when loadObj is empty.
        if (eventName.Equals("ClearMapGameObj"))
        {
            while (loadObj.Count > 0)
            {
                //删除预览怪的模型
                GameObject go = loadObj[0];
                if (go != null)
                {
                    // For objects spawned by SetMapSaveObj, this root holds the name label made
                    // from objText. Unity's Destroy is deferred to the end of the frame, so
                    // counting up to childCount while destroying still visits every child.
                    Transform root = go.transform.Find("monsterAnima/SkeletonUtility-Root/root");
                    if (root != null)
                    {
                        for (int i = 0; i < root.childCount; i++)
                        {
                            Destroy(root.GetChild(i).gameObject);
                        }
                    }
                }
                // Taking the components out of player.mapObjs and player.monsters keeps the
                // player's lists in step with the objects leaving loadObj. This part only runs
                // after the player exists.
                if(this.player != null)
                {
                    if(go.GetComponent<mapObj>() != null)
                    {
                        this.player.GetComponent<player>().mapObjs.Remove(go.GetComponent<mapObj>());
                    }
                    if (go.GetComponent<monster>() != null)
                    {
                        this.player.GetComponent<player>().monsters.Remove(go.GetComponent<monster>());
                    }
                }
                Game.Instance.cacheUtil.DelGameObject(go.name, go);
                loadObj.RemoveAt(0);
            }
        }
        else if (eventName == EventKey.E_CDComplete)
        {
            // E_CDComplete carries a warCdDes. The first stored object at its x and y gets
            // timeCreate 0, which lets the building branch start a fight there again, and the
            // dictionary is persisted. The map-name test does not depend on the key, so a warCdDes
            // for another map changes nothing.
            warCdDes data2 = (warCdDes)data;
            foreach (int key in m_saveObj.Keys)
            {
                if (data2.mapName == Saver.Checkpoint && m_saveObj[key].x == data2.x && m_saveObj[key].y == data2.y)
                {
                    m_saveObj[key].timeCreate = 0;
                    saveObj = m_saveObj;
                    break;
                }
            }
        }
        else if (EventKey.E_GameLine.Equals(eventName))
        {
            if (gameLine != null && gameLine.GetComponent<GameLine>() != null)
            {
                // E_GameLine data must be a LinkedList of IPathNode from the pathfinding library.
                // Any other non-null type throws InvalidCastException at this cast.
                gameLine.GetComponent<GameLine>().setPositions((LinkedList<CreativeSpore.PathFindingLib.IPathNode>)data);
            }
        }
        else if (EventKey.E_GameLineClear.Equals(eventName))
        {
            if (gameLine != null && gameLine.GetComponent<GameLine>() != null)
            {
                gameLine.GetComponent<GameLine>().clearPosition();
            }
        }
        else
        {    
            // All remaining events are read as mapObjDes. The explicit cast throws for any other
            // non-null type, while null passes the cast and fails only where a case dereferences
            // it.
            mapObjDes data2 = (mapObjDes)data;
            // Closing the treasure text sets HaveTreasure to 0, sets Saver's treasure index to 0
            // and resets the player's treasure cell to {0,0}. The early return then skips the
            // switch below.
            if (EventKey.TreanSureTextClose.Equals(eventName))
            {
                PlayerPrefs.SetInt("HaveTreasure", 0);
                Saver.setTreasureIndex(0);
                if (this.player != null)
                {
                    this.player.GetComponent<player>().treanSurePos = new int[] { 0,0};
                }
                return;
            }

            switch (eventName)
            {
                // Entry point of the screen. It sets MapBazaar to 1 and runs Init, which builds or
                // loads the map and spawns everything the other cases depend on.
                case EventKey.E_mapSetting:
                    PlayerPrefs.SetInt("MapBazaar", 1);
                    Init();
                    break;
                case "LoadMapData":
                    break;
                case "LoadMapSaveObj":
                    break;
                case "LoadMap":
                    break;
                case EventKey.E_prophet:
                    Debug.Log("先知神殿");
                    // The guide step for the temple fires only the first time, because Seer is set
                    // to 1 before the guide event, and only while BegineClose is not "true". The
                    // temple UI event is sent either way.
                    if (PlayerPrefs.GetString("BegineClose") != "true" && PlayerPrefs.GetInt("Seer") == 0)
                    {
                        PlayerPrefs.SetInt("Seer", 1);
                        PlayerPrefs.SetString("BeginnerGuide", "true");
                        MVC.SendEvent(EventKey.E_BeginnerGuide, "ClickBack133");
                    }
                    SendEvent(EventKey.E_UISeerTemple);
                    break;
                case EventKey.E_reducePlot:/*已探索。完成剧情*/
                    // Finishing a plot point subtracts its progPoint from the remaining progress.
                    // It also sets the E_plot_buildId flag, which ResutSaveObj reads when
                    // alreadyAward is 1 to skip rebuilding this point and to raise saveCurrPlot
                    // instead.
                    Saver.saveMapProg -= data2.progPoint;
                    PlayerPrefs.SetInt("E_plot_buildId_" + Saver.Checkpoint + "_" + data2.buildId, 1);
                    // Only the first matching loadObj entry is removed. The sequence used here
                    // (loadObj, the player's two lists, cacheUtil, then m_saveObj by monsterId,
                    // then persisting) is repeated in every case that takes an object off the map.
                    for(int i=0;i<loadObj.Count;i++)
                    {
                        if (loadObj[i] == data2.gameObj)
                        {
                            loadObj.RemoveAt(i);
                            break;
                        }
                    }
                    if (this.player != null)
                    {
                        if (data2.gameObj.GetComponent<mapObj>() != null)
                        {
                            this.player.GetComponent<player>().mapObjs.Remove(data2.gameObj.GetComponent<mapObj>());
                        }
                        if (data2.gameObj.GetComponent<monster>() != null)
                        {
                            this.player.GetComponent<player>().monsters.Remove(data2.gameObj.GetComponent<monster>());
                        }
                    }
                    Game.Instance.cacheUtil.DelGameObject(data2.gameObj.name, data2.gameObj);
                    // The dictionary is keyed by its own key, but removal uses monsterId.
                    // ResutSaveObj gives both the same value at insertion, so the entry it built
                    // is the one removed.
                    m_saveObj.Remove(data2.monsterId);
                    // TaskLine reads the Story value that E_plot stored when this plot point
                    // opened. E_plot therefore has to come before this event for the right
                    // task-line column to advance.
                    TaskLine();
                    SendEvent("V_TaskLine");
                    saveObj = m_saveObj;
                    break;
                case EventKey.E_reSetBoss:
                    //删除boss图片
                    Debug.Log("boss");
                    // The boss leaves its cell: the marker tile at the old x and y is set to
                    // monsterNullIdx on LayerNum. A new cell is then drawn with
                    // UnityEngine.Random.Range, whose int upper bound is exclusive, so the index
                    // runs from 1 to Count − 1.
                    tileMap.GetComponent<AutoTileMap>().SetAutoTile(data2.x, data2.y, tileMap.GetComponent<AutoTileMap>().Tileset.monsterNullIdx, tileMap.GetComponent<AutoTileMap>().LayerNum);
                    int iii = UnityEngine.Random.Range(1, monsterPanle.Count);
                    int x1 = monsterPanle[iii][0];
                    int y1 = monsterPanle[iii][1];
                    data2.x = x1;
                    data2.y = y1;
                    // Converts a cell to world space at the cell centre, with rows growing
                    // downward and 0.01 added on y. For example, with cellSize 0.32 × 0.32, cell
                    // (10, 5) lands at (3.36, -1.75).
                    data2.gameObj.transform.position = new Vector3(data2.x * cellSize.x + cellSize.x / 2, -data2.y * cellSize.y - cellSize.y / 2 + 0.01f, 0);
                    // The moved entry replaces the stored one under its monsterId, is persisted,
                    // and is also placed in DataTools.saveObjDes.
                    m_saveObj[data2.monsterId] = data2;
                    saveObj = m_saveObj;
                    DataTools.saveObjDes = data2;
                    break;
                case EventKey.E_reduceMonster:/*删除地图怪物*/
                    // Defeating a map monster subtracts its progPoint and blanks its marker tile
                    // before removing the object the same way as a plot point. Unlike a plot
                    // point, it sets no flag and does not update the task line.
                    Saver.saveMapProg -= data2.progPoint;
                    tileMap.GetComponent<AutoTileMap>().SetAutoTile(data2.x, data2.y, tileMap.GetComponent<AutoTileMap>().Tileset.monsterNullIdx, tileMap.GetComponent<AutoTileMap>().LayerNum);
                    for (int i = 0; i < loadObj.Count; i++)
                    {
                        if (loadObj[i] == data2.gameObj)
                        {
                            loadObj.RemoveAt(i);
                            break;
                        }
                    }
                    if (this.player != null)
                    {
                        if (data2.gameObj.GetComponent<mapObj>() != null)
                        {
                            this.player.GetComponent<player>().mapObjs.Remove(data2.gameObj.GetComponent<mapObj>());
                        }
                        if (data2.gameObj.GetComponent<monster>() != null)
                        {
                            this.player.GetComponent<player>().monsters.Remove(data2.gameObj.GetComponent<monster>());
                        }
                    }
                    Game.Instance.cacheUtil.DelGameObject(data2.gameObj.name, data2.gameObj);
                    m_saveObj.Remove(data2.monsterId);
                    saveObj = m_saveObj;
                    break;
                case EventKey.E_portal:/*传送门*/
                    // While the beginner guide is active, using a portal moves the guide to its
                    // next step.
                    if (PlayerPrefs.GetString("BeginnerGuide") == "true")
                    {
                        SendEvent(EventKey.E_NextGuide);
                    }
                    Debug.Log("===传送门====");
                    // savePortal keeps this portal's order, and the next SetMapSaveObj places the
                    // player on the portal with that order. E_reduceMp gets the negated
                    // Saver.reduceMp, and EB_BackByBring is then sent with 0.
                    Saver.savePortal = data2.order;
                    MVC.SendEvent(EventKey.E_reduceMp, -Saver.reduceMp);
                    SendEvent(EventKey.EB_BackByBring, 0);
                    break;
                // All building kinds share one path: a first-visit guide for some kinds, an arena
                // lock, and then a fight offer built from the object's fightId groups and Award
                // stages.
                case EventKey.E_ironbuild://铁矿场
                case EventKey.E_foodbuild://食物
                case EventKey.E_goldbuild://金矿场
                case EventKey.E_mine1build://1星建筑
                case EventKey.E_mine2build://2星建筑
                case EventKey.E_abattoir://角斗场
                case EventKey.E_box://宝箱

                    // The build-flag guide step fires only for 1-star mines, iron sites and gold
                    // sites, and only the first time. 2-star mines, food sites, arenas and chests
                    // skip it.
                    if(eventName == EventKey.E_mine1build || eventName == EventKey.E_ironbuild || eventName == EventKey.E_goldbuild)
                    {
                        Debug.Log("矿场" + eventName);
                        if (PlayerPrefs.GetString("BegineClose") != "true" && PlayerPrefs.GetInt("build") == 0)
                        {
                            PlayerPrefs.SetInt("build", 1);
                            PlayerPrefs.SetString("BeginnerGuide", "true");
                            MVC.SendEvent(EventKey.E_BeginnerGuide, "ClickBack127");
                        }
                    }

                    
                    if(eventName == EventKey.E_abattoir)
                    {
                        Debug.Log("角斗场");
                        if (PlayerPrefs.GetString("BegineClose") != "true" && PlayerPrefs.GetInt("Abatt") == 0)
                        {
                            PlayerPrefs.SetInt("Abatt", 1);
                            PlayerPrefs.SetString("BeginnerGuide", "true");
                            MVC.SendEvent(EventKey.E_BeginnerGuide, "ClickBack130");
                        }

                        // While FightUtil.IsArena is set, no further arena challenge starts. The
                        // player is moved back, a toast is shown, and the early return skips
                        // building the fight. Init resets the flag to false.
                        if (FightUtil.IsArena)
                        {
                            SendEvent(EventKey.EB_MapPlayerMove);
                            ToastArgs args = new ToastArgs()
                            {
                                text = "无法继续挑战!"
                            };
                            SendEvent(EventKey.EB_NEWTips, args);
                            return;
                        }
                    }
                    
                    DoubtfulArgs doubtfulArgs = new DoubtfulArgs();
                    List<int> monsterIndex = null;
                    //fightIndex  第几奖励 monsterl[x] =一组英雄布阵 monsterCom 奖励
                    doubtfulArgs.MonsterComb = new List<List<int[]>>();
                    // MonsterComb gets one lineup per fightId. Saver.monsterFightId expands the id
                    // into monster ids, and each monster becomes [monster id, level, star]. The
                    // level is taken from monsterLv at the lineup index i, not j, so every monster
                    // in a lineup shares one level. For example, fightId [101, 102] with monsterLv
                    // [5, 8] gives level 5 to the first lineup and 8 to the second. With no
                    // levels, the level stays 0.
                    for (int i = 0; i < data2.fightId.Count; i++)
                    {
                        List<int[]> monsterl = new List<int[]>();
                        monsterIndex = Saver.monsterFightId(data2.fightId[i]);
                        for (int j = 0; j < monsterIndex.Count; j++)
                        {
                            int[] heroData = new int[3];
                            heroData[0] = monsterIndex[j];
                            if(data2.monsterLv != null && data2.monsterLv.Count != 0)
                            {
                                heroData[1] = data2.monsterLv[i];
                            }
                            heroData[2] = DataTools.GetAboutHeroDes(monsterIndex[j]).m_star;
                            monsterl.Add(heroData);
                        }
                        doubtfulArgs.MonsterComb.Add(monsterl);
                    }

                    // reward is the whole Award list, one reward set per stage. custom2 marks the
                    // source of the fight: map chest, arena, or any other building kind.
                    doubtfulArgs.reward = data2.Award;
                    if (eventName == EventKey.E_box)
                    { 
                        doubtfulArgs.custom2 = Consts.fight_mapBox;
                    }
                    else if (eventName == EventKey.E_abattoir)
                    {
                        doubtfulArgs.custom2 = Consts.fight_mapAbattoir;
                    }
                    else
                    {
                        doubtfulArgs.custom2 = Consts.fight_mapBuilding;
                    }
                    // fightIndex is the object's current stage lv. The entry is also placed in
                    // DataTools.saveObjDes before the fight UI opens.
                    doubtfulArgs.fightIndex = data2.lv;
                    DataTools.saveObjDes = data2;
                    // There are three outcomes. If stages remain (lv < Award.Count) and timeCreate
                    // is 0, the hero-play UI opens. If lv has reached Award.Count, the finished
                    // tip is shown; for example, Award.Count 3 with lv 3 means all stages are
                    // done. If stages remain and timeCreate is positive, the occupied tip is
                    // shown. A negative timeCreate with stages left shows nothing.
                    if (data2.lv < data2.Award.Count && data2.timeCreate == 0)//战斗
                    {
                        if (!Game.Instance.IsOpenUIheroPlay)
                        {
                            // The flag is set before the prefab loads, so another touch while it
                            // is set skips this block. The UI is parented under the UI-tagged
                            // object with its scale and position reset, and then EB_Doubtful
                            // delivers the fight arguments.
                            Game.Instance.IsOpenUIheroPlay = true;
                            GameObject ob = PrefabsKey.Load(PrefabsKey.UIHeroPlay);
                            ob.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
                            ob.transform.localScale = Vector2.one;
                            ob.transform.localPosition = Vector3.zero;
                            MVC.SendEvent(EventKey.EB_Doubtful, doubtfulArgs);

                            if (!ob.activeSelf)
                            {
                                ob.SetActive(true);
                            }
                        }
                    }
                    else if(data2.lv >= data2.Award.Count)
                    {
                        SendEvent(EventKey.EB_MapPlayerMove);
                        TipsArgs tipsArgsw = new TipsArgs()
                        {
                            describe = new string[] { "当前角斗场已完成，当前地图探索度打到100%即可重置角斗场" }
                        };
                        SendEvent(EventKey.EB_Tips, tipsArgsw);
                    }
                    else if(data2.timeCreate >0)
                    {
                        SendEvent(EventKey.EB_MapPlayerMove);
                        TipsArgs tipsArgsw = new TipsArgs()
                        {
                            describe = new string[] { "当前资源点已经占领" }
                        };
                        SendEvent(EventKey.EB_Tips, tipsArgsw);
                    }
                    break;
                case EventKey.E_abattoirBack:
                    // Stores the arena stage reached after a fight in the saved entry and persists
                    // it. data2.monsterId must be a key in m_saveObj, or the indexer throws
                    // KeyNotFoundException.
                    m_saveObj[data2.monsterId].lv = data2.lv;
                    saveObj = m_saveObj;
                    break;
                case EventKey.E_BuildingBack:
                    // A zero timeCreate is simply stored. A non-zero one also records the cooldown
                    // through Saver.SetWarTime for this checkpoint and cell, using the object's
                    // time, addtype and addNum, and starts mapObj.showTime with objText on the
                    // stored object. Either way, the dictionary is persisted.
                    if (data2.timeCreate == 0)
                    {
                        m_saveObj[data2.monsterId].timeCreate = data2.timeCreate;
                        saveObj = m_saveObj;
                    }
                    else
                    {
                        m_saveObj[data2.monsterId].timeCreate = data2.timeCreate;
                        Saver.SetWarTime(Game.Instance.ResourcesTime.allMapWarTime, Saver.Checkpoint, data2.x, data2.y, data2.time,data2.addtype, data2.addNum);
                        m_saveObj[data2.monsterId].gameObj.GetComponent<mapObj>().StartCoroutine(m_saveObj[data2.monsterId].gameObj.GetComponent<mapObj>().showTime(objText, data2.time));
                        saveObj = m_saveObj;
                    }
                    break;
                case EventKey.E_plot:/*战斗剧情点*/
                    // A plot point opens only when its order is at most saveCurrPlot. For example,
                    // saveCurrPlot 2 lets orders 1 and 2 through and blocks order 3 with the
                    // not-yet-open tip. Story is then set to the order: up to 3 on checkpoint "1"
                    // and up to 4 elsewhere; any other order leaves Story as it was.
                    if (Saver.saveCurrPlot - data2.order >= 0)
                    {
                        if (Saver.Checkpoint == "1")
                        {
                            if (data2.order == 1)
                            {
                                PlayerPrefs.SetInt("Story", 1);
                            }
                            if (data2.order == 2)
                            {
                                PlayerPrefs.SetInt("Story", 2);
                            }
                            if (data2.order == 3)
                            {
                                PlayerPrefs.SetInt("Story", 3);
                            }
                        }
                        else
                        {
                            switch (data2.order)
                            {
                                case 1:
                                    PlayerPrefs.SetInt("Story", 1);
                                    break;
                                case 2:
                                    PlayerPrefs.SetInt("Story", 2);
                                    break;
                                case 3:
                                    PlayerPrefs.SetInt("Story", 3);
                                    break;
                                case 4:
                                    PlayerPrefs.SetInt("Story", 4);
                                    break;
                            }
                        }

                        // The pre-battle dialogue is gathered off the main thread with
                        // Loom.RunAsync. Every PlotInfo row with this SerialNumber and Victory 1
                        // is added in the dictionary's enumeration order, and EB_Plot is then
                        // queued back to the main thread.
                        Loom.RunAsync(() =>
                        {
                            plotData plotDt = new plotData();
                            plotDt.isBefore = true;
                            plotDt.mapDes = data2;
                            plotDt.plot = new List<string>();
                            foreach (int key in Game.Instance.StaticData.PlotInfo.Keys)
                            {
                                if (Game.Instance.StaticData.PlotInfo[key].SerialNumber == data2.order && Game.Instance.StaticData.PlotInfo[key].Victory == 1)
                                {
                                    plotDt.plot.Add(Game.Instance.StaticData.PlotInfo[key].Dialogue);
                                }
                            }
                            Loom.QueueOnMainThread(() =>
                            {
                                SendEvent(EventKey.EB_Plot, plotDt);
                            });
                        });
                    }
                    else if (Saver.saveCurrPlot - data2.order < 0)
                    {
                        SendEvent(EventKey.EB_MapPlayerMove);
                        TipsArgs tipsArgs = new TipsArgs()
                        {
                            describe = new string[] { "此剧情暂时未开启，请先进入上一剧情点！" },
                            waitTime = 1.8f
                        };
                        SendEvent(EventKey.EB_Tips, tipsArgs);
                    }
                    break;
                case EventKey.E_plotBack:
                    // The after-battle dialogue is built the same way but with Victory 2 and
                    // isBefore false, and it runs on the calling thread.
                    plotData plotDt2 = new plotData();
                    plotDt2.isBefore = false;
                    plotDt2.mapDes = data2;
                    plotDt2.plot = new List<string>();
                    foreach (int key in Game.Instance.StaticData.PlotInfo.Keys)
                    {
                        if (Game.Instance.StaticData.PlotInfo[key].SerialNumber == data2.order && Game.Instance.StaticData.PlotInfo[key].Victory == 2)
                        {
                            plotDt2.plot.Add(Game.Instance.StaticData.PlotInfo[key].Dialogue);
                        }
                    }
                    SendEvent(EventKey.EB_Plot, plotDt2);
                    break;
                default:/*收集资源点*/
                    // Collectables subtract their progPoint before the kind-specific work. Of the
                    // registered keys, only life, magic and the eight resource keys below reach
                    // this branch, and each has an inner case.
                    Saver.saveMapProg -= data2.progPoint;
                    switch (eventName)
                    {
                        case EventKey.life:
                            // getKindDes(Award, -1) returns rows of ints. The heal uses only the
                            // third value of row 0, as a percentage.
                            List<int[]> resouceKind = Saver.getKindDes(data2.Award, -1);
                            Loom.QueueOnMainThread(() =>
                            {
                                Game.Instance.Sound.PlayMusic(SoundKey.sfx_item_collect);
                            });
                            var list = Saver.LoadWitch(Constant.MapAllHero);
                            Dictionary<int, int> heroPos = new Dictionary<int, int>();

                            // Only heroes whose value 0 in the MapAllHero table is above 0 are
                            // collected, so heroes at 0 get no heal.
                            foreach (int pos in list.Keys)
                            {
                                if (list[pos][0] > 0)
                                {
                                    heroPos.Add(pos, pos);
                                }
                            }
                            foreach (int pos in heroPos.Keys)
                            {
                                // Each hero gains that percentage of its maximum from
                                // Util.GetHeroHp, truncated to int and capped at that maximum. For
                                // example, max 1000 and 30 percent with a current 800 gives 800 +
                                // 300 = 1100, capped to 1000.
                                var hp = Util.GetHeroHp(pos);
                                list[pos][0] += (int)(((float)hp / 1) * ((float)resouceKind[0][2] / 100));
                                list[pos][0] = list[pos][0] > hp ? hp : list[pos][0];
                            }
                            // The whole table goes back through Saver.SaveWitch before the pickup
                            // is removed from the map.
                            Saver.SaveWitch(Constant.MapAllHero, list);
                            

                            for (int i = 0; i < loadObj.Count; i++)
                            {
                                if (loadObj[i] == data2.gameObj)
                                {
                                    loadObj.RemoveAt(i);
                                    break;
                                }
                            }
                            if (this.player != null)
                            {
                                if (data2.gameObj.GetComponent<mapObj>() != null)
                                {
                                    this.player.GetComponent<player>().mapObjs.Remove(data2.gameObj.GetComponent<mapObj>());
                                }
                                if (data2.gameObj.GetComponent<monster>() != null)
                                {
                                    this.player.GetComponent<player>().monsters.Remove(data2.gameObj.GetComponent<monster>());
                                }
                            }
                            Game.Instance.cacheUtil.DelGameObject(data2.gameObj.name, data2.gameObj);
                            m_saveObj.Remove(data2.monsterId);
                            saveObj = m_saveObj;

                            TipsArgs tipsArgsw = new TipsArgs()
                            {
                                describe = new string[] { "英雄生命值恢复 " + resouceKind[0][2] + "%" }
                            };
                            SendEvent(EventKey.EB_MapTips, tipsArgsw);
                            break;
                        case EventKey.magic:
                            resouceKind = Saver.getKindDes(data2.Award, -1);
                            Loom.QueueOnMainThread(() =>
                            {
                                Game.Instance.Sound.PlayMusic(SoundKey.sfx_item_collect);
                            });
                            // The stamina cap is 200, plus PowreUpperLimit from the VipInfo row
                            // one above the stored VipLv (row 1 when VipLv is 0), plus
                            // Util.GetCollegeInfo(2, 0). For example, a cap of 300 and 20 percent
                            // give 60, which is sent to E_reduceMp as -60.
                            int maxMp = 200+ Game.Instance.StaticData.VipInfo[PlayerPrefs.GetInt("VipLv",0)+1].PowreUpperLimit+ Util.GetCollegeInfo(2,0);
                            float speedMp = (float)maxMp / 1 * ((float)resouceKind[0][2] / 100);
                            SendEvent(EventKey.E_reduceMp, -speedMp);
                            TipsArgs tipsArgs = new TipsArgs()
                            {
                                describe = new string[] { "体力恢复 " + resouceKind[0][2] + "%" }
                            };
                            SendEvent(EventKey.EB_MapTips, tipsArgs);

                            for (int i = 0; i < loadObj.Count; i++)
                            {
                                if (loadObj[i] == data2.gameObj)
                                {
                                    loadObj.RemoveAt(i);
                                    break;
                                }
                            }
                            if (this.player != null)
                            {
                                if (data2.gameObj.GetComponent<mapObj>() != null)
                                {
                                    this.player.GetComponent<player>().mapObjs.Remove(data2.gameObj.GetComponent<mapObj>());
                                }
                                if (data2.gameObj.GetComponent<monster>() != null)
                                {
                                    this.player.GetComponent<player>().monsters.Remove(data2.gameObj.GetComponent<monster>());
                                }
                            }
                            Game.Instance.cacheUtil.DelGameObject(data2.gameObj.name, data2.gameObj);
                            m_saveObj.Remove(data2.monsterId);
                            saveObj = m_saveObj;
                            break;
                        case EventKey.E_food:
                        case EventKey.E_equip:
                        case EventKey.E_gold:
                        case EventKey.E_gem:
                        case EventKey.E_mine1:
                        case EventKey.E_mine2:
                        case EventKey.E_iron:
                        case EventKey.prophet:
                            // Each reward row is passed to Saver.getKindAdd and gets its own tip,
                            // made of the name from its first two values, "X" and its third value.
                            // The collect sound is queued once after the loop.
                            resouceKind = Saver.getKindDes(data2.Award, -1);
                            for (int i = 0; i < resouceKind.Count; i++)
                            {
                                ImageBoxArgs imgArgs = Saver.getImgArgs(resouceKind[i][0], resouceKind[i][1], resouceKind[i][2]);
                                Saver.getKindAdd(resouceKind[i][0], resouceKind[i][1], resouceKind[i][2], true);
                                string tishi = Saver.getKindName(resouceKind[i][0], resouceKind[i][1]) + "X" + resouceKind[i][2];
                                TipsArgs kindTips = new TipsArgs()
                                {
                                    describe = new string[] { "获得" + tishi}
                                };
                                SendEvent(EventKey.EB_MapTips, kindTips);
                            }
                            Loom.QueueOnMainThread(() =>
                            {
                                Game.Instance.Sound.PlayMusic(SoundKey.sfx_item_collect);
                            });

                            for (int i = 0; i < loadObj.Count; i++)
                            {
                                if (loadObj[i] == data2.gameObj)
                                {
                                    loadObj.RemoveAt(i);
                                    break;
                                }
                            }
                            if (this.player != null)
                            {
                                if (data2.gameObj.GetComponent<mapObj>() != null)
                                {
                                    this.player.GetComponent<player>().mapObjs.Remove(data2.gameObj.GetComponent<mapObj>());
                                }
                                if (data2.gameObj.GetComponent<monster>() != null)
                                {
                                    this.player.GetComponent<player>().monsters.Remove(data2.gameObj.GetComponent<monster>());
                                }
                            }
                            Game.Instance.cacheUtil.DelGameObject(data2.gameObj.name, data2.gameObj);
                            m_saveObj.Remove(data2.monsterId);
                            saveObj = m_saveObj;
                            break;
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Opens the hero-play UI directly under the UI-tagged object. Unlike the building branch of
    /// HandleEvent, it neither checks nor sets IsOpenUIheroPlay and sends no EB_Doubtful.
    /// </summary>
    public void GoComBat()
    {
        GameObject ob = PrefabsKey.Load(PrefabsKey.UIHeroPlay);
        ob.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
        ob.transform.localScale = Vector2.one;
        ob.transform.localPosition = Vector3.zero;
    }
    void OnDestroy()
    {
        // Clears the component's Tileset and MapData fields that Init filled from Resources, then
        // unregisters the view from MVC.
        if (tileMap != null)
        {
            tileMap.GetComponent<AutoTileMap>().Tileset = null;
            tileMap.GetComponent<AutoTileMap>().MapData = null;
        }
        MVC.UnRegisterView(this);
    }

    /// <summary>
    /// 物体初始值
    /// </summary>
    Dictionary<int, mapObjDes> saveObj
    {
        get
        {
            // Parses the string stored under "mapObj" plus the current checkpoint into a new
            // dictionary on every read. gameObj is not part of the format, so parsed entries have
            // no GameObject until SetMapSaveObj instantiates one.
            string readStr = PlayerPrefs.GetString("mapObj" + Saver.Checkpoint, string.Empty);
            // With no saved string the getter returns an empty dictionary.
            if (readStr == string.Empty)
                return new Dictionary<int, mapObjDes>();

            Dictionary<int, mapObjDes> tempList = new Dictionary<int, mapObjDes>();
            // Entries are separated by ','. Each entry is "key!" followed by 16 '|' fields:
            // monsterId, x, y, prefabName, prefabAnimName, objName, eventName, order, progPoint,
            // timeCreate, lv, time, addtype, addNum, then the level/fight/award block, then
            // buildId. Text fields must therefore contain no ',', '!' or '|'.
            string[] strList = readStr.Split(',');
            for (int i = 0; i < strList.Length; i++)
            {
                mapObjDes obj = new mapObjDes();
                string[] strList2 = strList[i].Split('!');
                // Pieces without '!' are skipped. This covers the empty piece that Split returns
                // for the trailing comma the setter leaves after a skipped last entry.
                if (strList2.Length < 2)
                {
                    continue;
                }
                string[] strList3 = strList2[1].Split('|');
                obj.monsterId = int.Parse(strList3[0]);
                obj.x = int.Parse(strList3[1]);
                obj.y = int.Parse(strList3[2]);
                obj.prefabName = strList3[3];
                obj.prefabAnimName = strList3[4];
                obj.objName = strList3[5];
                obj.eventName = strList3[6];
                obj.order = int.Parse(strList3[7]);
                obj.progPoint = int.Parse(strList3[8]);
                obj.timeCreate = long.Parse(strList3[9]);
                obj.lv = int.Parse(strList3[10]);
                obj.time = int.Parse(strList3[11]);
                obj.addtype = int.Parse(strList3[12]);
                obj.addNum = int.Parse(strList3[13]);
                obj.buildId = int.Parse(strList3[15]);
                obj.Award = new List<List<fAward>>();

                obj.monsterLv = new List<int>();
                obj.fightId = new List<int>();

                // Field 14 splits on '.' into monsterLv ('-' separated), fightId ('-' separated)
                // and the award groups. Empty pieces are skipped, so ".." followed by awards
                // yields empty level and fight lists.
                string[] award = strList3[14].Split('.');
                string[] monsterLv = award[0].Split('-');
                string[] fightId = award[1].Split('-');
                for(int k=0;k<monsterLv.Length;k++)
                {
                    if(monsterLv[k] != null && monsterLv[k] != string.Empty)
                    {
                        obj.monsterLv.Add(int.Parse(monsterLv[k]));
                    }
                }
                for (int k = 0; k < fightId.Length; k++)
                {
                    if (fightId[k] != null && fightId[k] != string.Empty)
                    {
                        obj.fightId.Add(int.Parse(fightId[k]));
                    }
                }
                // Award groups split on '?', awards inside a group on '^', and each award's four
                // parts on '&': kind ints, kindId lists joined by '@', rand ints, and num arrays
                // joined by '@'. For example, "2-3.101.1&2&100&1-10" gives monsterLv [2, 3],
                // fightId [101], kind [1], kindId [[2]], rand [100] and num [[1, 10]].
                string[] award2 = award[2].Split('?');
                for (int j = 0; j < award2.Length; j++)
                {
                    string[] award3 = award2[j].Split('^');
                    List<fAward> monsterAward = new List<fAward>();
                    for (int k = 0; k < award3.Length; k++)
                    {
                        fAward award4 = new fAward();
                        string[] award5 = award3[k].Split('&');
                        award4.kind = new List<int>();
                        award4.kindId = new List<List<int>>();
                        award4.rand = new List<int>();
                        award4.num = new List<int[]>();
                        string[] kind = award5[0].Split('-');
                        for (int L = 0; L < kind.Length; L++)
                        {
                            if (kind[L] != null && kind[L] != string.Empty)
                            {
                                award4.kind.Add(int.Parse(kind[L]));
                            }
                        }
                        string[] kindId = award5[1].Split('@');
                        for (int l1 = 0; l1 < kindId.Length; l1++)
                        {
                            int num = 0;
                            List<int> list = new List<int>();
                            // A kindId piece with '-' becomes its list of ints, a lone number
                            // becomes a one-item list, and anything unparsable, such as an empty
                            // piece, becomes an empty list. A list is added in all three cases, so
                            // the number of kindId lists equals the number of '@' pieces.
                            if (kindId[l1].Contains("-"))
                            {
                                string[] kindZ = kindId[l1].Split('-');
                                for (int l2 = 0; l2 < kindZ.Length; l2++)
                                {
                                    if (kindZ[l2] != null && kindZ[l2] != string.Empty)
                                    {
                                        list.Add(int.Parse(kindZ[l2]));
                                    }
                                }
                            }
                            else if (int.TryParse(kindId[l1], out num))
                            {
                                list.Add(num);
                            }
                            award4.kindId.Add(list);
                        }
                        string[] rand = award5[2].Split('-');
                        for (int L = 0; L < rand.Length; L++)
                        {
                            if (rand[L] != null && rand[L] != string.Empty)
                            {
                                award4.rand.Add(int.Parse(rand[L]));
                            }
                        }
                        string[] num1 = award5[3].Split('@');
                        for (int l1 = 0; l1 < num1.Length; l1++)
                        {
                            // Only num pieces that contain '-' become arrays, each converted
                            // element by element with DataTools.StrToInt.
                            if (num1[l1].Contains("-"))
                            {
                                int[] n1 = Array.ConvertAll<string, int>(num1[l1].Split('-'), DataTools.StrToInt);
                                award4.num.Add(n1);
                            }
                        }
                        monsterAward.Add(award4);
                    }
                    
                    obj.Award.Add(monsterAward);
                }
                // saveObjLastKey ends as the last key in the string. A key that appears twice
                // makes Dictionary.Add throw ArgumentException.
                saveObjLastKey = int.Parse(strList2[0]);
                tempList.Add(int.Parse(strList2[0]), obj);
            }
            return tempList;
        }
        set
        {
            // Writes the dictionary in the getter's format and replaces the string under "mapObj"
            // plus the current checkpoint. The dictionary itself is not kept, so handlers assign
            // m_saveObj after each change to persist it.
            string readStr = string.Empty;
            int num4 = 0;
            foreach (int i in value.Keys)
            {
                saveObjLastKey = i;
                // Entries with objName 神秘商人 and treasure-map entries are never written, so a
                // reload has none of them. SetMapSaveObj may add a new merchant entry on each
                // setup.
                if (value[i].objName == "神秘商人")
                {
                    continue;
                }else if (value[i].objName == "藏宝图" || value[i].eventName.Equals("treasure"))
                {
                    continue;
                }
                // The block opens with '|' so that it becomes field 14 after addNum. For example,
                // monsterLv [2, 3], fightId [101] and one award with kind [1], kindId [[2]], rand
                // [100] and num [[1, 10]] give "|2-3.101.1&2&100&1-10". Null monsterLv, fightId or
                // Award lists write nothing between their separators.
                string award = "|";
                if(value[i].monsterLv != null)
                {
                    for (int j = 0; j < value[i].monsterLv.Count; j++)
                    {
                        award += value[i].monsterLv[j];
                        if (j < value[i].monsterLv.Count - 1)
                        {
                            award += "-";
                        }
                    }
                }
                
                award += ".";
                if(value[i].fightId != null)
                {
                    for (int j = 0; j < value[i].fightId.Count; j++)
                    {
                        award += value[i].fightId[j];
                        if (j < value[i].fightId.Count - 1)
                        {
                            award += "-";
                        }
                    }
                }
                
                award += ".";
                if (value[i].Award != null)
                {
                    for (int j = 0; j < value[i].Award.Count; j++)
                    {
                        for (int k = 0; k < value[i].Award[j].Count; k++)
                        {
                            for (int l = 0; l < value[i].Award[j][k].kind.Count; l++)
                            {
                                award += value[i].Award[j][k].kind[l];
                                if (l < value[i].Award[j][k].kind.Count - 1)
                                {
                                    award += "-";
                                }
                            }
                            award += "&";
                            for (int l = 0; l < value[i].Award[j][k].kindId.Count; l++)
                            {
                                for (int l2 = 0; l2 < value[i].Award[j][k].kindId[l].Count; l2++)
                                {
                                    award += value[i].Award[j][k].kindId[l][l2];
                                    if (l2 < value[i].Award[j][k].kindId[l].Count - 1)
                                    {
                                        award += "-";
                                    }
                                }

                                if (l < value[i].Award[j][k].kindId.Count - 1)
                                {
                                    award += "@";
                                }
                            }
                            award += "&";
                            for (int l = 0; l < value[i].Award[j][k].rand.Count; l++)
                            {
                                award += value[i].Award[j][k].rand[l];
                                if (l < value[i].Award[j][k].rand.Count - 1)
                                {
                                    award += "-";
                                }
                            }
                            award += "&";
                            for (int l = 0; l < value[i].Award[j][k].num.Count; l++)
                            {
                                for (int l2 = 0; l2 < value[i].Award[j][k].num[l].Length; l2++)
                                {
                                    award += value[i].Award[j][k].num[l][l2];
                                    if (l2 < value[i].Award[j][k].num[l].Length - 1)
                                    {
                                        award += "-";
                                    }
                                }

                                if (l < value[i].Award[j][k].num.Count - 1)
                                {
                                    award += "@";
                                }
                            }
                            if (k < value[i].Award[j].Count - 1)
                            {
                                award += "^";
                            }
                        }
                        if (j < value[i].Award.Count - 1)
                        {
                            award += "?";
                        }
                    }
                }
                
                // One entry: the key, '!', fields 0 to 13, the award block, then '|' and buildId.
                readStr += i + "!" + value[i].monsterId + "|" + value[i].x + "|" + value[i].y + "|" + value[i].prefabName + "|" + value[i].prefabAnimName + "|" + value[i].objName + "|" + value[i].eventName + "|" +
                                        value[i].order + "|" + value[i].progPoint + "|" + value[i].timeCreate + "|" + value[i].lv + "|" + value[i].time + "|" + value[i].addtype + "|" + value[i].addNum + award + "|" + value[i].buildId;
                // num4 counts every key, including skipped ones, so a skipped last entry leaves
                // the previous entry's comma at the end. The getter ignores that comma.
                if (num4 < value.Count - 1)
                {
                    readStr += ",";
                }
                num4++;
            }
            PlayerPrefs.SetString("mapObj" + Saver.Checkpoint, readStr);
        }
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    private void Init()
    {
        // Arena lock and arena count are reset each time the map is set up.
        FightUtil.IsArena = false;
        FightUtil.ArenaNum = 0;
        // The AutoTileMap is on this view's own GameObject. Its tileset and map data assets come
        // from Resources as "map/map" plus the checkpoint plus "Set" or "Data".
        tileMap = this.gameObject;
        camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        tileMap.GetComponent<AutoTileMap>().Tileset = Resources.Load("map/map" + Saver.Checkpoint + "Set", typeof(AutoTileset)) as AutoTileset;
        tileMap.GetComponent<AutoTileMap>().MapData = Resources.Load("map/map" + Saver.Checkpoint + "Data", typeof(AutoTileMapData)) as AutoTileMapData;
        
        DataTools.InitMapPlot(Saver.Checkpoint);
        // Reading ExpProgress with default "last" matches only when the key is missing or
        // literally "last". Together with "ok", this sends a fresh or reset map to regeneration,
        // and ResutSaveObj writes "no" so that later visits load the save. Checkpoints 3, 4 and b
        // regenerate once more while LoadMapOld is 0. Either regeneration sets LoadMapOld to 1.
        if (PlayerPrefs.GetString("ExpProgress_" + Saver.Checkpoint, "last").Equals("last") || PlayerPrefs.GetString("ExpProgress_" + Saver.Checkpoint, "no").Equals("ok"))
        {
            ResutSaveObj(delegate
            {

            });
            PlayerPrefs.SetInt("LoadMapOld_" + Saver.Checkpoint, 1);
        }
        else
        {
            if ((Saver.Checkpoint == "3" || Saver.Checkpoint == "4" || Saver.Checkpoint == "b") && PlayerPrefs.GetInt("LoadMapOld_" + Saver.Checkpoint, 0) == 0)
            {
                ResutSaveObj(delegate
                {

                });
                PlayerPrefs.SetInt("LoadMapOld_" + Saver.Checkpoint, 1);
            }
            else
            {
                LoadSaveObj(delegate
                {

                });
            }
        }

        // Runs after both paths, so spawning always uses the m_saveObj that was just built or
        // loaded.
        SetMapSaveObj();

    }
    /// <summary>
    /// Map buff values from Saver.getMapBuff. ResutSaveObj fetches them with true, and
    /// SetMapSaveObj fetches them with false only while this is still null.
    /// </summary>
    int[] buff = null;
    /// <summary>
    /// 设置地图气泡
    /// </summary>
    private void SetMapSaveObj()
    {
        System.Random rand = new System.Random();
        if (buff == null)
        {
            buff = Saver.getMapBuff(false);
        }
        // monsterPanle is re-read from the tile map's monsterPos at the start of every setup.
        monsterPanle = tileMap.GetComponent<AutoTileMap>().monsterPos;
        //检测地图上是否需要放置藏宝图
        string mapIndex = Saver.getTreasureIndex();
        // When the saved treasure index equals this checkpoint, one random spawn cell is announced
        // with TreanSureText and kept in TreanSurePost for the player. It is neither stored in
        // m_saveObj nor removed from monsterPanle.
        if(mapIndex != null && Saver.Checkpoint == mapIndex)
        {
            saveObjLastKey++;
            int itemIndex = rand.Next(1, monsterPanle.Count);
            // Draws again until checkMasterPostion returns false for the chosen cell.
            while (checkMasterPostion(monsterPanle[itemIndex][0], monsterPanle[itemIndex][1]))
            {
                itemIndex = rand.Next(1, monsterPanle.Count);
            }
            SendEvent("TreanSureText", monsterPanle[itemIndex]);
            TreanSurePost = monsterPanle[itemIndex];
        }
        
        // Next(0, 100) returns 0 to 99, and 94 of those values are above 5, so about 94 percent of
        // setups place a merchant.
        if (rand.Next(0, 100) > 5)
        {
            saveObjLastKey++;
            //市场只出现一个
            mapObjDes dt = new mapObjDes();
            int index2 = rand.Next(1, monsterPanle.Count);
            dt.objName = "神秘商人";
            dt.eventName = DataTools.dataresMapAnimInfo["神秘商人"]["eventName"];
            dt.prefabName = DataTools.dataresMapAnimInfo["神秘商人"]["prefabsPath"];
            dt.fightId = new List<int>();
            dt.prefabAnimName = DataTools.dataresMapAnimInfo["神秘商人"]["anmalName"];
            dt.progPoint = int.Parse(DataTools.dataresMapAnimInfo["神秘商人"]["point"]);
            while (checkMasterPostion(monsterPanle[index2][0], monsterPanle[index2][1]))
            {
                index2 = rand.Next(1, monsterPanle.Count);
            }
            dt.x = monsterPanle[index2][0];
            dt.y = monsterPanle[index2][1];
            // The merchant's cell leaves monsterPanle, so the blanking loop below does not touch
            // its tile. EB_MapBazaarRefresh with the checkpoint is queued to the main thread
            // through Loom.
            monsterPanle.Remove(monsterPanle[index2]);
            m_saveObj.Add(saveObjLastKey, dt);

            Loom.QueueOnMainThread(() =>
            {
                SendEvent(EventKey.EB_MapBazaarRefresh, Saver.Checkpoint);
            });
        }


        // Every cell still listed is set to the tileset's monsterNullIdx on LayerNum. Cells
        // removed from the list earlier keep their tile until a handler such as E_reduceMonster or
        // E_reSetBoss blanks it.
        for (int i = 0; i < monsterPanle.Count; i++)
        {
            tileMap.GetComponent<AutoTileMap>().SetAutoTile(monsterPanle[i][0], monsterPanle[i][1], tileMap.GetComponent<AutoTileMap>().Tileset.monsterNullIdx, tileMap.GetComponent<AutoTileMap>().LayerNum);
        }

        tileMap.GetComponent<AutoTileMap>().ViewCamera = camera;

        cellSize = tileMap.GetComponent<AutoTileMap>().CellSize;
        // The camera's 2D controller and follow behaviour are turned on, and the player and
        // path-line prefabs are instantiated on every setup. cellSize is copied to the player.
        camera.gameObject.GetComponent<Camera2DController>().enabled = true;
        camera.gameObject.GetComponent<FollowObjectBehaviour>().enabled = true;
        player = Instantiate((Resources.Load("map/Player", typeof(GameObject)) as GameObject));
        player.SetActive(true);
        player.GetComponent<player>().cellSize = cellSize;
        gameLine = Instantiate((Resources.Load("map/GameLine", typeof(GameObject)) as GameObject));
        gameLine.SetActive(true);
        // Each stored entry gets a fresh prefab instance and a name label from objText, parented
        // to its skeleton root and raised 0.2 above it. Every TextMesh in the label shows objName.
        foreach (int key in m_saveObj.Keys)
        {
            m_saveObj[key].gameObj = Instantiate((Resources.Load(m_saveObj[key].prefabName, typeof(GameObject)) as GameObject));
            GameObject ob = Instantiate(objText);
            TextMesh[] tm = ob.GetComponentsInChildren<TextMesh>();
            for (int i = 0; i < tm.Length; i++)
            {
                tm[i].text = m_saveObj[key].objName;
            }
            ob.transform.SetParent(m_saveObj[key].gameObj.transform.Find("monsterAnima/SkeletonUtility-Root/root"));
            ob.transform.localPosition = new Vector3(0, 0.2f, 0);

            // Monster and boss entries run monster.Init with the player, the cell-centre position,
            // the entry and its key, and join player.monsters. Business entries also blank their
            // tile; like treasure entries, they run mapObj.Init and join player.mapObjs.
            if (m_saveObj[key].eventName == "monster")
            {
                //怪物预制体初始化
                m_saveObj[key].gameObj.GetComponent<monster>().Init(player.GetComponent<player>(), new Vector3(m_saveObj[key].x * cellSize.x + cellSize.x / 2, -m_saveObj[key].y * cellSize.y - cellSize.y / 2 + 0.01f, 0), m_saveObj[key], key);
                player.GetComponent<player>().monsters.Add(m_saveObj[key].gameObj.GetComponent<monster>());
            }
            else if(m_saveObj[key].eventName == "boss")
            {
                //怪物预制体初始化
                m_saveObj[key].gameObj.GetComponent<monster>().Init(player.GetComponent<player>(), new Vector3(m_saveObj[key].x * cellSize.x + cellSize.x / 2, -m_saveObj[key].y * cellSize.y - cellSize.y / 2 + 0.01f, 0), m_saveObj[key], key);
                player.GetComponent<player>().monsters.Add(m_saveObj[key].gameObj.GetComponent<monster>());
            }
            else if (m_saveObj[key].eventName == "bussness")//商店
            {
                tileMap.GetComponent<AutoTileMap>().SetAutoTile(m_saveObj[key].x, m_saveObj[key].y, tileMap.GetComponent<AutoTileMap>().Tileset.monsterNullIdx, tileMap.GetComponent<AutoTileMap>().LayerNum);
                m_saveObj[key].gameObj.GetComponent<mapObj>().Init(player.GetComponent<player>(), new Vector3(m_saveObj[key].x * cellSize.x + cellSize.x / 2, -m_saveObj[key].y * cellSize.y - cellSize.y / 2 + 0.01f, 0), m_saveObj[key], key);
                player.GetComponent<player>().mapObjs.Add(m_saveObj[key].gameObj.GetComponent<mapObj>());
            }
            else if(m_saveObj[key].eventName == "treasure")
            {
                m_saveObj[key].gameObj.GetComponent<mapObj>().Init(player.GetComponent<player>(), new Vector3(m_saveObj[key].x * cellSize.x + cellSize.x / 2, -m_saveObj[key].y * cellSize.y - cellSize.y / 2 + 0.01f, 0), m_saveObj[key], key);
                player.GetComponent<player>().mapObjs.Add(m_saveObj[key].gameObj.GetComponent<mapObj>());
            }
            else
            {
                //气泡初始化
                m_saveObj[key].gameObj.GetComponent<mapObj>().Init(player.GetComponent<player>(), new Vector3(m_saveObj[key].x * cellSize.x + cellSize.x / 2, -m_saveObj[key].y * cellSize.y - cellSize.y / 2 + 0.01f, 0), m_saveObj[key], key);
                player.GetComponent<player>().mapObjs.Add(m_saveObj[key].gameObj.GetComponent<mapObj>());

                // The remaining entries loop the Spine animation prefabAnimName on track 0. When
                // timeCreate is positive, they also start mapObj.showTime with the entry's time.
                m_saveObj[key].gameObj.transform.Find("monsterAnima").gameObject.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, m_saveObj[key].prefabAnimName, true);
                if (m_saveObj[key].timeCreate > 0)
                {
                    m_saveObj[key].gameObj.GetComponent<mapObj>().StartCoroutine(m_saveObj[key].gameObj.GetComponent<mapObj>().showTime(objText, m_saveObj[key].time));
                }
                if (m_saveObj[key].eventName == EventKey.E_portal)
                {
                    // The player spawns on the portal whose order equals savePortal. After
                    // ResutSaveObj sets savePortal to -1, the first portal in m_saveObj's
                    // enumeration wins and fixes savePortal to its order. The player goes to the
                    // cell centre without the 0.01 offset, and FogChange receives Saver.rectFog.
                    if (m_saveObj[key].order == Saver.savePortal || Saver.savePortal == -1)
                    {
                        Saver.savePortal = m_saveObj[key].order;
                        player.transform.position = new Vector2(m_saveObj[key].x * cellSize.x + cellSize.x / 2, -m_saveObj[key].y * cellSize.y - cellSize.y / 2);
                        player.GetComponent<player>().currLocal = new int[2] { m_saveObj[key].x, m_saveObj[key].y };
                        player.GetComponent<player>().FogChange(Saver.rectFog);
                    }
                }
            }
        }
        // Once everything is placed, E_updateLocal gets the player's cell and E_reduceMp is sent
        // with 0.
        MVC.SendEvent(EventKey.E_updateLocal, player.GetComponent<player>().currLocal);
        MVC.SendEvent(EventKey.E_reduceMp, 0.0f);
        // saveMapProg is assigned to itself. If Saver exposes it as a property, this runs its
        // setter again.
        Saver.saveMapProg = Saver.saveMapProg;

        player.GetComponent<player>().treanSurePos = TreanSurePost;
        // Sets PropNo1 and GuaiWu to "true" when keys 7 and 4 are missing. Keys come from the
        // insertion count in ResutSaveObj or from the saved string.
        if (!m_saveObj.ContainsKey(7))
        {
            PlayerPrefs.SetString("PropNo1", "true");
        }
        if (!m_saveObj.ContainsKey(4))
        {
            PlayerPrefs.SetString("GuaiWu", "true");
        }

    }
    /// <summary>
    /// 重置 显示目标 显示bossUI
    /// </summary>
    private void ResutSaveObj(Action action)
    {
        
        // savePortal -1 lets SetMapSaveObj take the first portal it meets. ExpProgress becomes
        // "no", so Init loads the save next time unless the value is set back to "ok" or removed.
        Saver.savePortal = -1;
        PlayerPrefs.DeleteKey("ExpProgress_" + Saver.Checkpoint);
        PlayerPrefs.SetString("ExpProgress_" + Saver.Checkpoint, "no");

        System.Random rand = new System.Random();
        // mapMonster supplies the count, names, model count, fight ids, levels and awards for the
        // roaming monsters placed last. saveCurrPlot restarts at 1 and is raised below for each
        // finished plot point.
        mapMonsterArgs mapAa = DataTools.mapMonster(Saver.Checkpoint);
        DataTools.InitMap(Saver.Checkpoint);
        Saver.saveCurrPlot = 1;
        buff = Saver.getMapBuff(true);
        // monsterPos is cleared before the XML from Resources "map/map" plus the checkpoint is
        // copied into MapData and LoadMap runs. monsterPanle is then read from the reloaded map.
        tileMap.GetComponent<AutoTileMap>().monsterPos.Clear();

        TextAsset ta = Resources.Load("map/map" + Saver.Checkpoint, typeof(TextAsset)) as TextAsset;
        AutoTileMapSerializeData data = AutoTileMapSerializeData.LoadFromXmlString(ta.ToString());
        tileMap.GetComponent<AutoTileMap>().MapData.Data.CopyData(data);
        tileMap.GetComponent<AutoTileMap>().LoadMap();

        monsterPanle = tileMap.GetComponent<AutoTileMap>().monsterPos;

        int al = Saver.alreadyAward;
        int plot = Saver.savePlot;
        Dictionary<string, mapBuildingArgs> buildPos = new Dictionary<string, mapBuildingArgs>();
        //气泡
        foreach (string index in DataTools.datamapBuildingInfo.Keys)
        {
            // Builds one entry per building row, and GetMapBuilding receives the buildPos
            // collected so far. With alreadyAward 1, checkpoint "1" omits buildings 5 and 8, and
            // each plot point whose E_plot_buildId flag is set is omitted while saveCurrPlot rises
            // by one. For example, two finished plot points leave saveCurrPlot at 3.
            mapBuildingArgs st = DataTools.GetMapBuilding(int.Parse(index), buildPos);
            buildPos.Add(st.id.ToString(), st);
            if (al == 1 && Saver.Checkpoint.Equals("1"))
            {
                if (st.id.ToString().Equals("5") || st.id.ToString().Equals("8"))
                {
                    continue;
                }
            }

            if(al == 1 && st.eventName.Equals("E_plot") && PlayerPrefs.GetInt("E_plot_buildId_" + Saver.Checkpoint + "_" + st.id,0)>0)
            {
                Saver.saveCurrPlot++;
                continue;
            }
            mapObjDes dt = new mapObjDes();
            dt.buildId = st.id;
            dt.objName = st.showName;
            dt.eventName = st.eventName;
            if (dt.eventName == "monster")
            {
                // Monster buildings append a random model number to the prefab name. Next's upper
                // bound is exclusive, so the number runs from 1 to monsterMode.Count − 1.
                dt.prefabName = st.prefabName + rand.Next(1, mapAa.monsterMode.Count);
                int[] pos = new int[] { (int)st.pos.x, (int)-st.pos.y };
                if (monsterPanle.Contains(pos))
                {
                    monsterPanle.Remove(pos);
                }

            }
            else if (dt.eventName == "boss")
            {
                dt.prefabName = st.prefabName;
                int[] pos = new int[] { (int)st.pos.x, (int)-st.pos.y };
                if (monsterPanle.Contains(pos))
                {
                    monsterPanle.Remove(pos);
                }
            }
            else
            {
                dt.prefabName = st.prefabName;
            }
            // Building positions store y negated. For example, pos (12, -7) gives cell (12, 7).
            dt.x = (int)st.pos.x;
            dt.y = (int)-st.pos.y;
            dt.prefabAnimName = st.AnimalName;
            dt.order = st.order;
            //有多个随机出战的英雄信息
            dt.fightId = new List<int>();
            // fightId takes one random id from each non-empty candidate list, and monsterLv takes
            // one random level from each non-empty level list. Next(0, 0) returns 0, so an empty
            // level list is passed over without throwing.
            for (int heroCom = 0; heroCom < st.mosterFightId.Count; heroCom++)
            {
                if(st.mosterFightId[heroCom] != null && st.mosterFightId[heroCom].Count != 0)
                {
                    dt.fightId.Add(st.mosterFightId[heroCom][rand.Next(0, st.mosterFightId[heroCom].Count)]);
                }
            }

            dt.progPoint = st.point;
            dt.Award = st.fightAward;
            // monsterId and the dictionary key both equal the current count. They therefore run 0,
            // 1, 2 and so on when m_saveObj starts empty, and HandleEvent's removal by monsterId
            // finds the right entry.
            dt.monsterId = m_saveObj.Count;

            dt.monsterLv = new List<int>();
            for (int num = 0; num < st.monsterLv.Count; num++)
            {
                int index2 = rand.Next(0, st.monsterLv[num].Count);
                if(st.monsterLv[num].Count != 0)
                {
                    dt.monsterLv.Add(st.monsterLv[num][index2]);
                }
            }
            // plot ends as the larger of savePlot and the highest plot order among the built
            // entries, and is stored back to Saver.savePlot.
            if (dt.eventName == EventKey.E_plot && plot <= dt.order)
            {
                plot = dt.order;
            }
            dt.time = st.time;
            dt.addtype = st.addType;
            dt.addNum = st.addNum;
            // A building starts with the startCd of the first war cooldown on this map that has
            // the same addType. Otherwise timeCreate keeps its default value.
            foreach (warCdDes warDes in Game.Instance.ResourcesTime.allMapWarTime)
            {
                if (warDes.mapName.Equals(Saver.Checkpoint) && dt.addtype == warDes.addType)
                {
                    dt.timeCreate = warDes.startCd;
                    break;
                }
            }
            m_saveObj.Add(m_saveObj.Count, dt);
        }

        //固定资源点
        foreach (string index in DataTools.dataMapResourcesInfo.Keys)
        {
            // Each resource row places resourcesNum copies on random spawn cells. The placement
            // loop draws again while checkMasterPostion returns true, and removes each used cell
            // from monsterPanle.
            mapResourcesArgs st = DataTools.GetmapResources(int.Parse(index));
            int dx = st.resourcesNum;
            for (int i = 0; i < dx; i++)
            {
                mapObjDes dt = new mapObjDes();
                int index2 = rand.Next(1, monsterPanle.Count);
                dt.objName = st.name;
                dt.eventName = st.eventName;
                dt.prefabName = st.prefabName;
                while (checkMasterPostion(monsterPanle[index2][0], monsterPanle[index2][1]))
                {
                    index2 = rand.Next(1, monsterPanle.Count);
                }
                dt.x = monsterPanle[index2][0];
                dt.y = monsterPanle[index2][1];
                dt.prefabAnimName = st.AnimalName;
                dt.progPoint = st.point;
                dt.Award = st.fightAward;
                dt.monsterId = m_saveObj.Count;
                dt.fightId = new List<int>();
                monsterPanle.Remove(monsterPanle[index2]);
                m_saveObj.Add(m_saveObj.Count, dt);
            }
        }
        //怪物
        int cx = mapAa.monsterNum;
        // mapAa.monsterNum roaming monsters are placed. Each gets a random name from the
        // '|'-separated list, a model "map/monster" plus 1 to monsterMode.Count − 1, and one
        // random fight id. When levels exist, it also gets one randomly chosen level list, which
        // is the same list object held by mapAa.
        for (int i = 0; i < cx; i++)
        {
            mapObjDes dt = new mapObjDes();
            int index = rand.Next(1, monsterPanle.Count);
            string[] names = mapAa.name.Split('|');
            int nameIndex = rand.Next(0, names.Length);
            dt.objName = names[nameIndex];
            dt.eventName = "monster";
            dt.prefabName = "map/monster" + rand.Next(1, mapAa.monsterMode.Count);
            while (checkMasterPostion(monsterPanle[index][0], monsterPanle[index][1]))
            {
                index = rand.Next(1, monsterPanle.Count);
            }
            dt.x = monsterPanle[index][0];
            dt.y = monsterPanle[index][1];
            dt.progPoint = mapAa.monsterPoint;
            dt.Award = mapAa.fightAward;
            dt.monsterId = m_saveObj.Count;

            dt.fightId = new List<int>();
            dt.fightId.Add(mapAa.mosterFightId[rand.Next(0, mapAa.mosterFightId.Count)]);

            int index2 = rand.Next(0, mapAa.monsterLv.Count);
            if(mapAa.monsterLv.Count != 0)
            {
                dt.monsterLv = mapAa.monsterLv[index2];
            }

            monsterPanle.Remove(monsterPanle[index]);
            m_saveObj.Add(m_saveObj.Count, dt);
        }
        // Total progress is the sum of every entry's progPoint and becomes both the maximum and
        // the current progress; each collect or defeat subtracts its own points. For example,
        // entries worth 5, 5 and 10 give 20.
        int num1 = 0;
        foreach (int index in m_saveObj.Keys)
        {
            num1 += m_saveObj[index].progPoint;
        }
        Saver.savePlot = plot;
        Saver.saveMapMaxProg = num1;
        Saver.saveMapProg = num1;
        saveObj = m_saveObj;
        mapResourcesArgs awards = null;
        // Search award 2 is used once alreadyAward is 1, and award 1 otherwise. Its rows from
        // getKindDes are stored in Saver.getAward. The action runs after all of this.
        if (Saver.alreadyAward == 1)
        {
            awards = DataTools.GetSearchAward(2);
        }
        else
        {
            awards = DataTools.GetSearchAward(1);
        }
        Saver.getAward = Saver.getKindDes(awards.fightAward, -1);

        action.Invoke();
    }
    /// <summary>
    /// 读取本地
    /// </summary>
    private void LoadSaveObj(Action action)
    {

        // A tile map saved under "SaveMap_" plus the checkpoint plus "data" takes priority;
        // otherwise the XML from Resources is used. Either one is copied into MapData before
        // LoadMap, and m_saveObj is then replaced by the parsed saveObj.
        string sdd = PlayerPrefs.GetString("SaveMap_" + Saver.Checkpoint + "data");

        if (sdd != null && sdd != string.Empty)
        {
            AutoTileMapSerializeData data = AutoTileMapSerializeData.LoadFromXmlString(sdd);
            tileMap.GetComponent<AutoTileMap>().MapData.Data.CopyData(data);

            tileMap.GetComponent<AutoTileMap>().LoadMap();
        }
        else
        {
            TextAsset ta = Resources.Load("map/map" + Saver.Checkpoint, typeof(TextAsset)) as TextAsset;
            AutoTileMapSerializeData data = AutoTileMapSerializeData.LoadFromXmlString(ta.ToString());
            tileMap.GetComponent<AutoTileMap>().MapData.Data.CopyData(data);
            tileMap.GetComponent<AutoTileMap>().LoadMap();
        }

        //保存气泡
        m_saveObj = saveObj;
    }
    /// <summary>
    /// 任务线做任务
    /// </summary>
    void TaskLine()
    {

        // Reads row 1 of the task-line table. For the current checkpoint and the Story value
        // stored by E_plot, one column is raised by 1; other Story values change nothing. The
        // value is computed as column + 1 before being turned into text, so 2 becomes "3".
        SQLTaskLine taskLine = Game.Instance.Create.SQLTaskLine[1];

        switch (Saver.Checkpoint)
        {
            // Checkpoint "1" also writes PassFlot with the story number and sets JuQing to "true".
            case "1":
                switch (PlayerPrefs.GetInt("Story"))
                {
                    case 1:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "OneMoWu" }, new string[] { taskLine.oneMowu + 1 + "" }, "ID", "=", 1 + "");
                        PlayerPrefs.SetInt("PassFlot", 1);
                        PlayerPrefs.SetString("JuQing", "true");

                        break;
                    case 2:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "OneMaiGu" }, new string[] { taskLine.oneMaiGu + 1 + "" }, "ID", "=", 1 + "");
                        PlayerPrefs.SetInt("PassFlot", 2);
                        PlayerPrefs.SetString("JuQing", "true");
                        break;
                    case 3:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "OneCangNi" }, new string[] { taskLine.oneCangNi + 1 + "" }, "ID", "=", 1 + "");
                        PlayerPrefs.SetInt("PassFlot", 3);
                        PlayerPrefs.SetString("JuQing", "true");
                        // The last story point of checkpoints 1 to 4 also raises DeblockingMap in
                        // row 1 of SevenActivity by 1.
                        SQLSevenActivity SQLSeven = Game.Instance.Create.SQLSevenActivity[1];
                        Game.Instance.Create.ModifySQL("SevenActivity", new string[] { "DeblockingMap" }, new string[] { SQLSeven.deblockingMap + 1 + "" }, "ID", "=", 1 + "");
                        break;

                }
                break;
            case "2":
                switch (PlayerPrefs.GetInt("Story"))
                {
                    case 1:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "TwoYiJi" }, new string[] { taskLine.twoYiJi + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 2:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "TwoTuShuGuan" }, new string[] { taskLine.twoTuShuGuan + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 3:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "TwoFaShi" }, new string[] { taskLine.TwoFaShi + 1 + "" }, "ID", "=", 1 + "");
                        SQLSevenActivity SQLSeven = Game.Instance.Create.SQLSevenActivity[1];
                        Game.Instance.Create.ModifySQL("SevenActivity", new string[] { "DeblockingMap" }, new string[] { SQLSeven.deblockingMap + 1 + "" }, "ID", "=", 1 + "");
                        break;
                }
                break;
            case "3":
                switch (PlayerPrefs.GetInt("Story"))
                {
                    case 1:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "ThreeWaiWei" }, new string[] { taskLine.threeWaiWei + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 2:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "ThreeJiGuanFang1" }, new string[] { taskLine.threeJiGuanFang1 + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 3:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "ThreeJiGuanFang2" }, new string[] { taskLine.threeJiGuanFang2 + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 4:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "ThreeHeXin" }, new string[] { taskLine.threeHeXin + 1 + "" }, "ID", "=", 1 + "");
                        SQLSevenActivity SQLSeven = Game.Instance.Create.SQLSevenActivity[1];
                        Game.Instance.Create.ModifySQL("SevenActivity", new string[] { "DeblockingMap" }, new string[] { SQLSeven.deblockingMap + 1 + "" }, "ID", "=", 1 + "");
                        break;
                }
                break;
            case "4":
                switch (PlayerPrefs.GetInt("Story"))
                {
                    case 1:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "FourXiaDao" }, new string[] { taskLine.fourXiaDao + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 2:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "FourQiangDao" }, new string[] { taskLine.fourQiangDao + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 3:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "FourJuShou" }, new string[] { taskLine.fourJuShou + 1 + "" }, "ID", "=", 1 + "");
                        SQLSevenActivity SQLSeven = Game.Instance.Create.SQLSevenActivity[1];
                        Game.Instance.Create.ModifySQL("SevenActivity", new string[] { "DeblockingMap" }, new string[] { SQLSeven.deblockingMap + 1 + "" }, "ID", "=", 1 + "");
                        break;
                }
                break;
            // Checkpoints 5, a, b, c and d only raise their own task-line column.
            case "5":
                switch (PlayerPrefs.GetInt("Story"))
                {
                    case 1:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "FiveMoWu" }, new string[] { taskLine.fiveMoWu + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 2:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "FiveYeWai" }, new string[] { taskLine.fiveYeWai + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 3:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "FiveYouAn" }, new string[] { taskLine.fiveYouAn + 1 + "" }, "ID", "=", 1 + "");
                        break;
                }
                break;
            case "a":
                switch (PlayerPrefs.GetInt("Story"))
                {
                    case 1:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "SixShenYuan" }, new string[] { taskLine.sixShenYuan + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 2:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "SixShenYuanGuDi" }, new string[] { taskLine.sixShenYuanGuDi + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 3:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "SixAnZe" }, new string[] { taskLine.sixAnZe + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 4:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "SixDaoZei" }, new string[] { taskLine.sixDaoZei + 1 + "" }, "ID", "=", 1 + "");
                        break;

                }
                break;
            case "b":
                switch (PlayerPrefs.GetInt("Story"))
                {
                    case 1:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "SevenShaMo" }, new string[] { taskLine.sevenShaMo + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 2:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "SevenYouHuo" }, new string[] { taskLine.sevenYouHuo + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 3:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "SevenShaXi" }, new string[] { taskLine.sevenShaXi + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 4:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "SevenShangRen" }, new string[] { taskLine.sevenShangRen + 1 + "" }, "ID", "=", 1 + "");
                        break;

                }
                break;
            case "c":
                switch (PlayerPrefs.GetInt("Story"))
                {
                    case 1:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "EightLuanShi" }, new string[] { taskLine.eightLuanShi + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 2:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "EightFeiQi" }, new string[] { taskLine.eightFeiQi + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 3:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "EightCangShen" }, new string[] { taskLine.eightCangShen + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 4:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "EightShangRen" }, new string[] { taskLine.eightShangRen + 1 + "" }, "ID", "=", 1 + "");
                        break;

                }
                break;
            case "d":
                switch (PlayerPrefs.GetInt("Story"))
                {
                    case 1:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "NineBaoLei" }, new string[] { taskLine.nineBaoLei + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 2:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "NineYouAn" }, new string[] { taskLine.nineYouAn + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 3:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "NineShenYuan" }, new string[] { taskLine.nineShenYuan + 1 + "" }, "ID", "=", 1 + "");
                        break;
                    case 4:
                        Game.Instance.Create.ModifySQL("taskLine", new string[] { "NineAnYing" }, new string[] { taskLine.nineAnYing + 1 + "" }, "ID", "=", 1 + "");
                        break;

                }
                break;
        }
    }

    /// <summary>
    /// Returns true only when the cell's collision on AutoTileMap.Instance is Free and some entry
    /// in m_saveObj already sits at (x, y). A cell that is not Free returns false. The placement
    /// loops draw again while this returns true, so no Free cell goes to a second stored object.
    /// </summary>
    public bool checkMasterPostion(int x, int y)
    {
        eTileCollisionType type = AutoTileMap.Instance.GetCellAutotileCollision(x, y);
        if (eTileCollisionType.Free != type)
        {
            return false;
        }
        else
        {
            foreach(int index in m_saveObj.Keys)
            {
                mapObjDes data = m_saveObj[index];
                if(data.x == x && data.y == y)
                {
                    return true;
                }
            }
            return false;
        }
    }



}
