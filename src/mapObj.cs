/*
 * Reacts when the player steps onto this object's map tile. PlayerUpd compares the player's tile
 * with the descriptor's coordinates and, on a match, branches on the inspector-set type. A
 * merchant opens the bazaar UI. A treasure builds a randomized fight and either grants its reward
 * outright or offers a battle started through GoComBat. Any other object forwards its descriptor
 * as the event it names. Init must run first, because PlayerUpd, GoComBat and showTime read the
 * player and descriptor it stores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using CreativeSpore.RpgMapEditor;
public class mapObj : MonoBehaviour
{
    public eVehicleType ee;
    mapObjDes objDes;
    player m_playerCtrl;
    private int index;
    public bool isNear = false, isNear2 = false;
    public Rect CollRect = new Rect(-0.14f, -0.04f, 0.28f, 0.12f);

    public void Init(player s, Vector3 pos, mapObjDes des, int i)
    {
        m_playerCtrl = s;
        index = i;
        transform.position = pos;
        objDes = des;
    }

    /// <summary>
    /// curlocal and old are [x, y] tile coordinates. Returns false when no player is bound or
    /// curlocal is not this object's tile, and true once the tile's action has fired. The merchant,
    /// treasure and E_plot paths push the player back to the centre of the old tile.
    /// </summary>
    public bool PlayerUpd(int[] curlocal,int[] old)
    {
        if (m_playerCtrl == null)
            return false;
        if (curlocal[0] != objDes.x || curlocal[1] != objDes.y)
            return false;
        if (ee == eVehicleType.bussness)
        {
            GameObject a = PrefabsKey.Load(PrefabsKey.UIBazaar);//实际商店界面
            a.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
            a.transform.localScale = Vector2.one;
            a.transform.localPosition = Vector3.zero;
            a.GetComponent<UIBazaar>().isMap = true;
            int z = Util.Adapt();//适配
            if (a.GetComponent<RectTransform>() == null)
            {
                a.AddComponent<RectTransform>();
            }
            // z insets the panel equally from both sides: offsetMax gets -z and offsetMin gets z.
            a.GetComponent<RectTransform>().offsetMax = new Vector2(-z, 0);
            a.GetComponent<RectTransform>().offsetMin = new Vector2(z, 0);

            MVC.SendEvent("EB_MapBazaarRefresh", Saver.Checkpoint);
            MVC.SendEvent("E_UIShiChang", 13);
            MVC.SendEvent("EB_MapPlayerLockMove", null); 
            if (!a.activeSelf)
                a.SetActive(true);   // 在点击方法时已经设置了位置，因为prefab中的位置不正确故默认为zeo，所以先不要乱动


            m_playerCtrl.Stop(RpgMapHelper.GetTileCenterPosition(old[0], old[1]));  //是否重设玩家位置
            Debug.Log("神秘商人");
            // Bazz is set to 1 before the guide event is sent, so this guide step fires at most
            // once.
            if (PlayerPrefs.GetString("BegineClose") != "true" && PlayerPrefs.GetInt("Bazz") ==0)
            {
                PlayerPrefs.SetInt("Bazz", 1);
                PlayerPrefs.SetString("BeginnerGuide", "true");
                MVC.SendEvent("E_BeginnerGuide", "ClickBack136");
           }
        }
        else if (ee == eVehicleType.treasure)
        {
            
            MVC.SendEvent("EB_MapPlayerLockMove", null);
			DoubtfulArgs m = new DoubtfulArgs();
			m.MonsterComb = new List<List<int[]>> ();
			m.lvRate = new List<float>();
			int id = DataTools.getTreasureId(PlayerPrefs.GetInt ("treasureLv"));
			treasureMapArgs aboutT = DataTools.GetAboutTreasure (id);
			for (int i = 0; i < aboutT.mosterFightId.Count; i++) {
				List<int[]> a = new List<int[]> ();
				// Each mosterFightId entry lists candidate team ids for one wave; one is drawn at
				// random and expanded into its monster ids.
				List<int> team = Saver.monsterFightId (aboutT.mosterFightId[i] [UnityEngine.Random.Range (0, aboutT.mosterFightId[i].Count)]);
				for (int j = 0; j < team.Count; j++) {
					// Each monster becomes [id, slot 1, star], and slot 1 is only ever written as
					// 0 here.
					int[] y = new int[3];
					y [0] = team [j];
					if (aboutT.lvRate.Count > 0)//等波数_关卡等级
						y [1] = 0;
					y [2] = DataTools.GetAboutHeroDes (team [j]).m_star;
					a.Add (y);
				}
				m.MonsterComb.Add (a);
			}
			for (int i = 0; i < aboutT.lvRate.Count; i++) {
				// One level rate per wave is likewise drawn at random from that wave's candidates.
				m.lvRate.Add (aboutT.lvRate [i] [UnityEngine.Random.Range (0, aboutT.lvRate [i].Count)]);
			}
			m.reward = aboutT.fightAward;
			m.custom2 = Consts.fight_TreanSureText;

            // The roll is cached in the GetAward pref, so stepping on the chest again gives the
            // same outcome until GetAward resets it to 0. Range(1, 100) yields 1 to 99. Values 50
            // to 99 grant the reward directly, and 1 to 49 offer a fight whose start calls
            // GoComBat.
            int SureAlet = 0;
            if (PlayerPrefs.GetInt("GetAward") == 0)
            {
                SureAlet = UnityEngine.Random.Range(1, 100);
                PlayerPrefs.SetInt("GetAward", SureAlet);
            }
            else
            {
                SureAlet = PlayerPrefs.GetInt("GetAward");
            }

            if (SureAlet >= 50)
            {
                GameObject a = PrefabsKey.Load(PrefabsKey.UITreanSourAlert);
                a.GetComponent<UITreanSureAlert>().type = 2;
                a.GetComponent<UITreanSureAlert>().Init_Awart(m.reward);
                MVC.SendEvent("TreanSureTextClose", objDes);
                MVC.SendEvent("EB_MapPlayerMove", null);
            }
            else
            {
                GameObject a = PrefabsKey.Load(PrefabsKey.UITreanSourAlert);
                a.GetComponent<UITreanSureAlert>().type = 1;
                a.GetComponent<UITreanSureAlert>().Init(m, GoComBat);
            }


            
			m_playerCtrl.Stop(RpgMapHelper.GetTileCenterPosition(old[0],old[1]));  //是否重设玩家位置
        
		}
        else
        {
            if (objDes.eventName== "E_plot")
                m_playerCtrl.Stop(RpgMapHelper.GetTileCenterPosition(old[0], old[1]));  //是否重设玩家位置
            // For events outside this list, and only while timeCreate is 0, movement is locked
            // with argument 1 before the event is sent. Listed resource events, or a running
            // timer, send the event alone.
            if (objDes.eventName != "E_food" && objDes.eventName != "E_equip" && objDes.eventName != "E_gold" && objDes.eventName != "E_gem" && objDes.eventName != "E_mine1" && objDes.eventName != "E_mine2" && objDes.eventName != "E_iron" && objDes.timeCreate == 0 && objDes.eventName != "life" && objDes.eventName != "magic" && objDes.eventName != "prophet")
            {//除非是移动到有武将在此处
                
                MVC.SendEvent("EB_MapPlayerLockMove",1);
                MVC.SendEvent(objDes.eventName,objDes);
            }
            else
            {//普通的事件的话就直接弹出弹窗，发不让走的消息
                MVC.SendEvent(objDes.eventName,objDes);
            }
        }

        return true;

    }

    public void GoComBat()
    {
        GameObject a = PrefabsKey.Load(PrefabsKey.UIHeroPlay);
        a.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
        a.transform.localScale = Vector2.one;
        a.transform.localPosition = Vector3.zero;
        // The descriptor is stored in a shared static slot after the battle UI is created.
        DataTools.saveObjDes = objDes;
    }

    public void GetAward(List<List<fAward>> reward)
    {
        // Increments TreasureMap on the SevenActivity row with ID 1, using the cached entry at
        // index 1. Clearing GetAward afterwards makes the next chest roll again.
        SQLSevenActivity enya = Singleton<Game>.Instance.Create.SQLSevenActivity[1];  //藏宝图
        Singleton<Game>.Instance.Create.ModifySQL("SevenActivity", new string[] { "TreasureMap" }, new string[] { string.Empty + (enya.treasureMap + 1) }
        , "ID", "=", string.Empty + 1);
        PlayerPrefs.SetInt("GetAward", 0);
        List<UIComItemArgs> UIC = new List<UIComItemArgs>();
        // Each pass converts the whole remaining reward list through getKindDes, grants every
        // [kind, id, count] entry, then drops the first list. UIC is not cleared between passes,
        // so each toast lists every item granted so far.
        while (reward.Count > 0)
        {

            List<int[]> bb = Saver.getKindDes(reward, -1);
            for (int i = 0; i < bb.Count; i++)
            {
                Saver.getKindAdd(bb[i][0], bb[i][1], bb[i][2], false, false);
                int one = bb[i][0];
                int two = bb[i][1];
                int three = bb[i][2];
                UIComItemArgs z = new UIComItemArgs();
                switch (one)
                {
                    // Kind 9 is a hero piece: the count in HeroesPieces row two rises by three.
                    // SQLHeroesPieces is read at two - 1, so piece ids start at 1.
                    case 9:
                        z.icon = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[two].picture, typeof(Sprite)) as Sprite;
                        z.btnNum = three.ToString();
                        Singleton<Game>.Instance.Create.ModifySQL("HeroesPieces", new string[] { "num" }, new string[] { string.Empty + (Singleton<Game>.Instance.Create.SQLHeroesPieces[two - 1].num + three) }
                            , "ID", "=", string.Empty + two);
                        break;
                    case 1:
                        z.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[two].picture, typeof(Sprite)) as Sprite;
                        z.btnNum = three.ToString();

                        ReduceResourceArgs a = new ReduceResourceArgs { id = -1, eventName = string.Empty };
                        a.resNum = new Dictionary<string, int>();
                        // The count is negated before it is sent to the reduce-resource event.
                        a.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[two].englishName, -three);
                        MVC.SendEvent("E_ReduceResource", a);
                        break;
                }

                UIC.Add(z);
            }
            reward.RemoveAt(0);
            ToastArgs A = new ToastArgs() { text = "获得物品！", args = UIC };
            MVC.SendEvent("EB_NEWTips",A);
            
        }

    }

    /// <summary>
    /// Clones objText, parents it under the time bone of the monster animation, and refreshes every
    /// TextMesh label each second from timeCreate and time. If timeCreate is already 0, the loop is
    /// skipped and the label stays.
    /// </summary>
    public IEnumerator showTime(GameObject objText, int time)
    {
        GameObject gameText = Instantiate(objText);
        TextMesh[] text = gameText.GetComponentsInChildren<TextMesh>();

		for (int i = 0; i < text.Length; i++) {
			string[] t = Saver.GetTimeFormatAndMapComplete (objDes.timeCreate, time);
			text [i].text = t [1];
		}

        gameText.transform.SetParent(this.transform.Find("monsterAnima/SkeletonUtility-Root/time"));
        gameText.transform.localPosition = Vector3.zero;
        while (objDes.timeCreate > 0)
        {
            string[] d = Saver.GetTimeFormatAndMapComplete(objDes.timeCreate, time);
            for (int i = 0; i < text.Length; i++)
            {
                text[i].text = d[1];
               
            }
            // A real-time wait keeps the countdown running even while Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(1f);
            // The check uses the string computed before the wait. When its first part parses to 0
            // or less, the timer is cleared, E_BuildingBack is sent and the label is destroyed.
            if (int.Parse(d[0]) <= 0)
            {
                objDes.timeCreate = 0;
                MVC.SendEvent("E_BuildingBack", objDes);
                Destroy(gameText);
                yield break;//打破循环
            }
        }
    }
}
