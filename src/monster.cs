/*
 * Handles an enemy placed on the tile stored in its mapObjDes. When the player's grid position
 * lands on that tile, it halts the player, locks map movement and builds the fight description
 * that opens the hero-play UI. Init must run before PlayerUpd or showFight, because both read the
 * player and descriptor it stores. Boss-type monsters also rely on the Hp table that only Init
 * creates.
 */
using UnityEngine;
using System.Collections.Generic;
using static Delegate;
using Spine.Unity;
using CreativeSpore.RpgMapEditor;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class monster : MonoBehaviour
{
    /// <summary>
    /// Saved HP keyed by fight-group index, then by monster index within that group. showFight
    /// copies it into the fourth slot of each boss monster's array and uses 0 when either key is
    /// absent.
    /// </summary>
    public Dictionary<int, Dictionary<int, int>> Hp;

    public eVehicleType VehicleType;

    private player m_playerCtrl;

    private mapObjDes objDes;

    private int index;



    public void Init(player s, Vector3 pos, mapObjDes des, int i=0)
    {
        index = i;
        m_playerCtrl = s;
        transform.position = pos;
        objDes = des;
        if (VehicleType== eVehicleType.boss)
        {
            Hp = new Dictionary<int, Dictionary<int, int>>();
        }
    }

    /// <summary>
    /// Called by the player on every grid-cell change. It returns true only when the new cell
    /// equals this monster's x,y, and the caller then stops checking further monsters. old is the
    /// cell the player came from.
    /// </summary>
    public bool PlayerUpd(int[] curlocal,int[] old)
    {

        if (m_playerCtrl == null)
        {
            return false;
        }

        if (curlocal[0] != objDes.x ||
            curlocal[1] != objDes.y)
        {
            return false;
        }
      
        //停止控制
        Vector3 pos = m_playerCtrl.transform.position;
        m_playerCtrl.Stop(pos);

        //lock控制
        MVC.SendEvent("EB_MapPlayerLockMove");

        //文本
        showFight();
      
        // After the fight UI is requested, the player is placed back on the centre of the previous
        // cell, so it is not left standing on the monster's tile.
        m_playerCtrl.Stop(RpgMapHelper.GetTileCenterPosition(old[0], old[1]));
        return true;

    }

    public void showFight()
    {

        //停止控制
        Vector3 pos = m_playerCtrl.transform.position;
        m_playerCtrl.Stop(pos);

        //lock控制
        MVC.SendEvent("EB_MapPlayerLockMove");

        //文本
        DoubtfulArgs args = new DoubtfulArgs();
        args.MonsterComb = new List<List<int[]>>();
        //combine
        for (int i = 0; i < objDes.fightId.Count; i++)
        {
            List<int[]> nunit = new List<int[]>();
            List<int> ens = Saver.monsterFightId(objDes.fightId[i]);
            for (int j = 0; j < ens.Count; j++)
            {
                // Each enemy becomes [id, level, star]. Bosses replace it with a four-slot array
                // whose last entry holds the saved HP.
                int[] n = new int[3];
                if (VehicleType == eVehicleType.boss)
                {
                    Debug.Log("boss");
                    //采集引导
                    if (PlayerPrefs.GetString("BegineClose") != "true" && PlayerPrefs.GetInt("bosss") == 0)
                    {
                        PlayerPrefs.SetInt("bosss", 1);
                        PlayerPrefs.SetString("BeginnerGuide", "true");
                        MVC.SendEvent("E_BeginnerGuide", "ClickBack138");
                    }


                    n = new int[4];
                    if (Hp.ContainsKey(i) == true)
                    {
                        if (Hp[i] != null && Hp[i].ContainsKey(j))
                        {
                            n[3] = Hp[i][j];
                        }
                        else
                        {
                            n[3] = 0;
                        }
                    }
                    else
                    {
                        n[3] = 0;
                    }
                }
                n[0] = ens[j];

                if (objDes.monsterLv != null && objDes.monsterLv.Count != 0)
                {
                    // Level is indexed by fight group i, not by enemy j, so a non-empty monsterLv
                    // needs at least as many entries as fightId.
                    n[1] = objDes.monsterLv[i];
                }
                n[2] = DataTools.GetAboutHeroDes(ens[j]).m_star;
             
        
      
             
                nunit.Add(n);
            }
            args.MonsterComb.Add(nunit);
        }
        //reward
        args.reward = objDes.Award;
        args.custom2 = Consts.fight_mapMonster;
        //fight
        DataTools.saveObjDes = objDes;
        PlayerPrefs.SetInt("xinshou", 1);
        // The IsOpenUIheroPlay flag stops a second hero-play UI being built. The args are sent
        // only after the prefab sits under the UI-tagged object.
        if (!Singleton<Game>.Instance.IsOpenUIheroPlay)
        {
            Singleton<Game>.Instance.IsOpenUIheroPlay = true;
            GameObject uiheroplay = PrefabsKey.Load(PrefabsKey.UIHeroPlay);
            uiheroplay.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
            uiheroplay.transform.localScale = Vector2.one;
            uiheroplay.transform.localPosition = Vector3.zero;
            MVC.SendEvent("EB_Doubtful", args);
            if (!uiheroplay.activeSelf)
                uiheroplay.SetActive(true);          
        }
    }

}
