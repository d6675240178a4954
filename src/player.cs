/*
 * Drives the player token on a tile map. Update turns a tap or click into a one-cell step toward
 * the pointer and hands it to the path-finding behaviour. FixedUpdate follows that path, picks a
 * facing animation from the velocity and, on each grid-cell change, lets map objects and monsters
 * react, reduces MP, clears fog and toggles the treasure button. Stop is the shared way to halt:
 * it clears the path, zeroes velocity and snaps to a position, and monster encounters call it too.
 * showFight and OnClickTrean build fight descriptions from treasure data, and OnClickTrean may
 * show a reward alert instead, depending on a stored roll.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Delegate;
using Spine.Unity;
using System;
using CreativeSpore.RpgMapEditor;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;



//根据建筑类型创建地图物体map seach catch

public class player : MonoBehaviour
{
    /// <summary>
    /// Both lists are scanned in order on each cell change; in each list the first PlayerUpd
    /// returning true ends the scan of that list.
    /// </summary>
    public List<mapObj> mapObjs = new List<mapObj>();
    public List<monster> monsters = new List<monster>();



    //地图动画
    public eAnimDir m_dir = eAnimDir.Stay;
    /// <summary>
    /// Used by CountLine for asynchronous route searches between m_startTileIdx and m_endTileIdx.
    /// </summary>
    protected MapPathFinding m_mapPathFinding = new MapPathFinding();
    /// <summary>
    /// Holds the last route found by CountLine, which is broadcast as E_GameLine.
    /// </summary>
    private LinkedList<CreativeSpore.PathFindingLib.IPathNode> linepath = new LinkedList<CreativeSpore.PathFindingLib.IPathNode>();
    /// <summary>
    /// Marker created in Start and moved to each clicked or target cell to show move or stop
    /// feedback.
    /// </summary>
    GameObject maptips;
    private int m_lastTileIdx = -1;
    public GameObject treanbtn;

    /// <summary>
    /// 当前的 格子坐标
    /// </summary>
    public int[] currLocal;


    public int curIndex;


    /// <summary>
    /// While false, new presses and releases made while standing still are ignored by Update.
    /// </summary>
    public bool hasMp = true;

    //寻宝
    public int[] treanSurePos = new int[2];
    /// <summary>
    /// Treasure id that showFight looks up to get monster groups, level rates and the reward.
    /// </summary>
    public int treanSureId;

    public Camera2DController Camera2D;
    public VehicleCharController Vehicle;
    FollowObjectBehaviour m_camera2DFollowBehaviour;

    //寻路
    public MapPathFindingBehaviour m_pathFindingBehaviour;
    /// <summary>
    /// Distance from the target cell centre above which FixedUpdate still calls Arrive; at or below
    /// it, velocity is set to zero.
    /// </summary>
    public float MinDistToReachTarget;
    private int m_startTileIdx;
    private int m_endTileIdx;

    //动画
    public bool IsMove = true;
    /// <summary>
    /// Sight length passed to RemoveFogOfWarWithFade; FogChange also clears fog whenever it differs
    /// from the stored last value.
    /// </summary>
    public int FogSightLength = 5;
    int m_lastFogSightLength;
    int curMp;
    MovingBehaviour m_moving;
    SkeletonAnimation playAnima;
    public Vector3 lastPosition = Vector3.zero;
    [HideInInspector]
    public Vector2 cellSize;
    public Spine.Unity.Examples.SpineGauge hpBar;
    /// <summary>
    /// Current Spine animation name. A "_stop" suffix marks the idle variant, and Update and
    /// FixedUpdate test for that suffix to tell whether the player is standing.
    /// </summary>
    private string animaName = "front_stop";
    private eDirectionalAnimType m_dirType = eDirectionalAnimType.Four;


    /// <summary>
    /// Caches components and points the camera's follow target at this transform. The camera is
    /// searched in the scene when not assigned, and the move marker is instantiated from Resources.
    /// </summary>
    void Start()
    {

        if (Camera2D == null)
        {
            Camera2D = FindObjectOfType<Camera2DController>();
        }
        playAnima = transform.Find("playerAnima").gameObject.GetComponent<SkeletonAnimation>();
        m_camera2DFollowBehaviour = Camera2D.transform.GetComponent<FollowObjectBehaviour>();
        m_camera2DFollowBehaviour.Target = transform;
        m_pathFindingBehaviour = GetComponent<MapPathFindingBehaviour>();
        m_moving = GetComponent<MovingBehaviour>();
        maptips = (GameObject)Instantiate((GameObject)Resources.Load("map/moveTips", typeof(GameObject)));
    }

    /// <summary>
    /// Updates the gauge. At 20 MP or less the gauge uses its idl2 animation. fillPercent is twice
    /// hp, so hp 0.5 gives 1. MP of exactly 0 also resets the facing to Stay.
    /// </summary>
    public void reduceMp(float hp, int mp)
    {
        curMp = mp;
        if (mp <= 20)
        {
            hpBar.fillAnimationName = "idl2";
        }
        else
        {
            hpBar.fillAnimationName = "idl";
        }
        hpBar.fillPercent = 2 * (hp);
        if (mp == 0)
        {
            m_dir = eAnimDir.Stay;
        }
    }

    /// <summary>
    /// 1 shifted left by m_dirType's underlying value; FixedUpdate splits the full circle into this
    /// many sectors.
    /// </summary>
    private int DirectionsPerAnim
    {
        get
        {
            return 1 << (int)m_dirType;
        }
    }
    private float whenDown;//点击时记时
    private int clickNum;//点击次数
    /// <summary>
    /// Cleared by Stop and by a release after a press. While true, a release during movement calls
    /// StopMove instead of counting as another click.
    /// </summary>
    public bool isPress;//是否描点

    /// <summary>
    /// Time when standing still was first seen; 0 means no idle period is being timed.
    /// </summary>
    public float backStopTime = 0;

    /// <summary>
    /// Handles presses and releases once per frame. While moving, or before a stop animation plays,
    /// a release either stops the player or counts as another click handled by MoreClick, and the
    /// frame ends there. Otherwise, input over UI or with no MP is dropped. A press records
    /// whenDown, and a release after a recorded press clears the drawn line and calls ClickMove.
    /// </summary>
    void Update()
    {
        // Clearing the press time while movement is disabled means a release after re-enabling
        // cannot trigger ClickMove.
        if (!IsMove) { whenDown = 0; return; }
        //PC端
        bool bDown = Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began);
        bool bUp = Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended);
        if (bDown || bUp)
        {
            if (m_dir != eAnimDir.Stay || !animaName.Contains("_stop"))
            { if (bUp) { if (isPress) { StopMove(); } else { whenDown = 0; clickNum++; MoreClick(); } return; }
            }
            if (!hasMp) { return; }
            if (Input.touchCount > 0)
            {
                // A touch needs its finger id for the UI hit test. The raycast below checks the
                // mouse position as well.
                if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                { return; }
            }
            if (IsPointerOverUIObject())
            { return; }
        }
        if (isPress) { whenDown = 0; }

        if (bDown)
        {
            whenDown = Time.time;
        }
        else if (bUp && whenDown > 0)
        {
            // Any running route coroutine is stopped and its drawn line cleared before the click
            // moves the player.
            StopCoroutine("CountLine");
            MVC.SendEvent("E_GameLineClear");
            whenDown = 0;

            whenDown = 0;

            isPress = false;
            //点击
            ClickMove();
        }
    }



    /// <summary>
    /// 移动到指定格子
    /// </summary>
    public void AutoMove(int x, int y)
    {
        // Nothing happens while a path is still being computed. Otherwise the marker loops its
        // move animation on the target cell, and path-finding is re-enabled with a cleared path
        // and zero velocity, so it replans from rest.
        if (m_pathFindingBehaviour.IsComputingPath) { return; }
        maptips.transform.position = RpgMapHelper.GetTileCenterPosition(x, y);
        maptips.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "move", true);
        m_pathFindingBehaviour.enabled = true;
        m_pathFindingBehaviour.TargetPos = RpgMapHelper.GetTileCenterPosition(x, y);
        m_pathFindingBehaviour.ClearPath();
        m_moving.Veloc = Vector3.zero;
    }

    /// <summary>
    /// Halts on the current position without snapping to a cell centre.
    /// </summary>
    public void StopMove()
    {
        isPress = false;
        Stop(transform.position);
    }

    /// <summary>
    /// Picks one neighbouring cell from the pointer: the axis with the larger distance wins, ties
    /// go to x, and the step is one cellSize toward the pointer. Example: player (0,0), pointer
    /// (3,-1), cellSize (1,1): 3 &gt;= 1 and 0 &lt; 3, so the target is (1,0). When the pointer is
    /// exactly on the player, NextTarget stays Vector3.zero.
    /// </summary>
    public void ClickMove()
    {
        Vector3 NextTarget = Vector3.zero;
        Vector3 mousePoint = Input.mousePosition;
        Vector3 worldPos = Camera2D.GetComponent<Camera>().ScreenToWorldPoint(mousePoint);
        if (Mathf.Abs(this.transform.position.x - worldPos.x) >= Mathf.Abs(this.transform.position.y - worldPos.y))
        {
            if (this.transform.position.x > worldPos.x)
            {
                NextTarget = new Vector3(this.transform.position.x, this.transform.position.y, worldPos.z) + new Vector3(-cellSize.x, 0, 0);
            }
            else if (this.transform.position.x < worldPos.x)
            {
                NextTarget = new Vector3(this.transform.position.x, this.transform.position.y, worldPos.z) + new Vector3(cellSize.x, 0, 0);
            }
        }
        else if (Mathf.Abs(this.transform.position.x - worldPos.x) < Mathf.Abs(this.transform.position.y - worldPos.y))
        {
            if (this.transform.position.y < worldPos.y)
            {
                NextTarget = new Vector3(this.transform.position.x, this.transform.position.y, worldPos.z) + new Vector3(0, cellSize.y, 0);
            }
            else if (this.transform.position.y > worldPos.y)
            {
                NextTarget = new Vector3(this.transform.position.x, this.transform.position.y, worldPos.z) + new Vector3(0, -cellSize.y, 0);
            }
        }

        // The step point is projected to the screen and cast onto the z = 0 plane, so the
        // walkability test and the path target lie on the map plane.
        Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(NextTarget));
        Plane plane = new Plane(Vector3.forward, Vector3.zero);
        float enter = 0.0f;

        if (plane.Raycast(ray, out enter))
        {
            Vector2 hitPoint = ray.GetPoint(enter);
            //坐标转换
            maptips.transform.position = hitPoint;
            // Only a walkable cell starts movement. A blocked one shows the stop marker and plays
            // the no-move sound.
            if (AutoTileMap.Instance.GetAutotileCollisionAtPosition(hitPoint) == AutoTileMap.eTileCollision.Walkable)
            {
                maptips.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "move", false);
                m_pathFindingBehaviour.enabled = true;
                m_pathFindingBehaviour.TargetPos = ray.GetPoint(enter);
                m_pathFindingBehaviour.ClearPath();
                m_moving.Veloc = Vector3.zero;
            }
            else
            {
                maptips.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "stop", false);
                Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.hero_no_move);//没有路径
            }
        }
    }

    /// <summary>
    /// Same one-cell choice as ClickMove, used for clicks made while already moving. It keeps the
    /// current path and velocity and plays no sound on a blocked cell.
    /// </summary>
    public void MoreClick()
    {
        Vector3 NextTarget = Vector3.zero;
        Vector3 mousePoint = Input.mousePosition;
        Vector3 worldPos = Camera2D.GetComponent<Camera>().ScreenToWorldPoint(mousePoint);
        if (Mathf.Abs(this.transform.position.x - worldPos.x) >= Mathf.Abs(this.transform.position.y - worldPos.y))
        {
            if (this.transform.position.x > worldPos.x)
            {
                NextTarget = new Vector3(this.transform.position.x, this.transform.position.y, worldPos.z) + new Vector3(-cellSize.x, 0, 0);
            }
            else if (this.transform.position.x < worldPos.x)
            {
                NextTarget = new Vector3(this.transform.position.x, this.transform.position.y, worldPos.z) + new Vector3(cellSize.x, 0, 0);
            }
        }
        else if (Mathf.Abs(this.transform.position.x - worldPos.x) < Mathf.Abs(this.transform.position.y - worldPos.y))
        {
            if (this.transform.position.y < worldPos.y)
            {
                NextTarget = new Vector3(this.transform.position.x, this.transform.position.y, worldPos.z) + new Vector3(0, cellSize.y, 0);
            }
            else if (this.transform.position.y > worldPos.y)
            {
                NextTarget = new Vector3(this.transform.position.x, this.transform.position.y, worldPos.z) + new Vector3(0, -cellSize.y, 0);
            }
        }
        Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(NextTarget));
        Plane plane = new Plane(Vector3.forward, Vector3.zero);
        float enter = 0.0f;
        if (plane.Raycast(ray, out enter))
        {
            Vector2 hitPoint = ray.GetPoint(enter);
            //坐标转换
            maptips.transform.position = hitPoint;
            if (AutoTileMap.Instance.GetAutotileCollisionAtPosition(hitPoint) == AutoTileMap.eTileCollision.Walkable)
            {
                maptips.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "move", false);
                m_pathFindingBehaviour.enabled = true;
                m_pathFindingBehaviour.TargetPos = ray.GetPoint(enter);
            }
            else
            {
                maptips.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "stop", false);
            }
        }
    }


    IEnumerator clickStop()
    {
        {
            int[] nowLocal = new int[2] { currLocal[0], currLocal[1] };
            float dis = Vector3.Distance(RpgMapHelper.GetTileCenterPosition(nowLocal[0], nowLocal[1]), transform.position);

            if (dis > 0.1)
            {
                while (Vector3.Distance(RpgMapHelper.GetTileCenterPosition(nowLocal[0], nowLocal[1]), transform.position) > 0)
                {//停止之前已经过了一个格子以上
                    var d = Vector3.Distance(RpgMapHelper.GetTileCenterPosition(nowLocal[0], nowLocal[1]), transform.position);
                    if (d >= cellSize.x)
                    {
                        Stop(RpgMapHelper.GetTileCenterPosition(currLocal[0], currLocal[1]));
                        break;
                    }
                    else
                    {
                        yield return new WaitForSecondsRealtime(0.1f);
                    }
                }
            }
            else
            {
                Stop(RpgMapHelper.GetTileCenterPosition(currLocal[0], currLocal[1]));
            }
        }
    }

    /// <summary>
    /// Clears the path and disables path-finding before moving, so FixedUpdate has nothing to steer
    /// toward. Setting TargetPos to vec makes the target cell the current one.
    /// </summary>
    public void Stop(Vector3 vec)
    {
        m_pathFindingBehaviour.ClearPath();
        m_pathFindingBehaviour.enabled = false;
        m_moving.Veloc = Vector3.zero;
        transform.position = vec;
        m_pathFindingBehaviour.TargetPos = vec;
        isPress = false;
    }

    /// <summary>
    /// Per physics step, this finishes the approach to the target cell, derives the facing from
    /// velocity and, on a cell change, notifies objects and monsters and updates MP, location, fog
    /// and the treasure button. It then switches the walk or idle animation.
    /// </summary>
    private void FixedUpdate()
    {
        // The target is snapped to its cell centre at the player's z, so diff is the planar
        // distance to that centre.
        Vector3 point = (Vector3)m_pathFindingBehaviour.TargetPos;
        point = RpgMapHelper.GetTileCenterPosition(point);
        point.z = transform.position.z;
        Vector3 diff = point - transform.position;
        // While a path is being computed, this step skips cell updates and animation entirely.
        if (m_pathFindingBehaviour.IsComputingPath) { return; }
        bool isTargetTile = RpgMapHelper.GetTileIdxByPosition(point) == RpgMapHelper.GetTileIdxByPosition(transform.position);
        // On the last path node inside the target cell, path-finding is switched off and the
        // moving behaviour finishes the approach by itself.
        if (isTargetTile && m_pathFindingBehaviour.CurrentPathNode != null && m_pathFindingBehaviour.CurrentPathNode.Next == null)
        {
            m_pathFindingBehaviour.enabled = false;
            if (diff.magnitude > MinDistToReachTarget)
            {
                m_moving.Arrive(point);
            }
            else
            {
                m_moving.Veloc = Vector3.zero;
            }
        }

        m_dir = eAnimDir.Stay;
        // A facing is set only at half of max speed or more, so slowing down near the target
        // already counts as standing.
        if (m_moving.Veloc.magnitude >= m_moving.MaxSpeed / 2 && m_moving.Veloc.magnitude > .00001f)
        {
            // Angle from straight down, from 0 to 360. The sign of the cross product's z picks the
            // side, because Vector2.Angle alone never exceeds 180.
            float deltaAngle = Vector3.Cross(-Vector2.up, m_moving.Veloc).z >= 0 ? Vector2.Angle(-Vector2.up, (Vector2)m_moving.Veloc) : 360 - Vector2.Angle(-Vector2.up, (Vector2)m_moving.Veloc);
            // The angle is rounded to the nearest sector. With 4 directions, 100° gives
            // round(1.11) = 1, and 350° gives round(3.89) = 4, which the modulo wraps to 0.
            int dirIdx = (Mathf.RoundToInt(deltaAngle * DirectionsPerAnim / 360f)) % DirectionsPerAnim;
            // The sector index is shifted left by 3 minus m_dirType's value to land on eAnimDir
            // values.
            m_dir = (eAnimDir)(dirIdx << (3 - (int)m_dirType));
        }

        int curlocalx = RpgMapHelper.GetGridX(transform.position);
        int curlocaly = RpgMapHelper.GetGridY(transform.position);
        // Everything inside runs once per cell entered, not every physics step.
        if (currLocal[0] != curlocalx || currLocal[1] != curlocaly)
        {
            // The previous cell is copied first because currLocal itself is passed to the
            // listeners and overwritten here.
            int[] old = new int[2] { currLocal[0], currLocal[1] };
            currLocal[0] = curlocalx;
            currLocal[1] = curlocaly;

            // A hit among objects ends only the object scan; monsters are still checked
            // afterwards.
            for (int i = 0; i < mapObjs.Count; i++)
            {
                bool b = mapObjs[i].PlayerUpd(currLocal, old);
                if (b)
                    break;
            }

            for (int i = 0; i < monsters.Count; i++)
            {
                bool b = monsters[i].PlayerUpd(currLocal, old);
                if (b)
                    break;
            }

            MVC.SendEvent("E_reduceMp", Saver.reduceMp);
            MVC.SendEvent("E_updateLocal", currLocal);

            FogChange(Saver.rectFog);

            // A treasure position with both coordinates above zero counts as set. The button shows
            // only on that exact cell when the saved treasure index is not null and equals the
            // current checkpoint.
            if (treanSurePos[0] > 0 && treanSurePos[1] > 0)
            {
                string checkindex = Saver.getTreasureIndex();
                if (treanSurePos[0] == currLocal[0] && treanSurePos[1] == currLocal[1] && checkindex != null && Saver.Checkpoint == checkindex)
                {
                    treanbtn.SetActive(true);
                }
                else
                {
                    treanbtn.SetActive(false);
                }
            }
            else
            {
                treanbtn.SetActive(false);
            }

        }
        // A cleared treasure position hides the button on every step, including steps with no cell
        // change.
        if (treanSurePos[0] == 0 && treanSurePos[1] == 0)
        {
            treanbtn.SetActive(false);
        }

        // Each clip restarts only when the name changes, so a looping walk clip is not reset on
        // every physics step.
        if (m_dir == eAnimDir.Right && animaName != "right")
        {
            animaName = "right";
            playAnima.state.SetAnimation(0, animaName, true);
        }
        else if (m_dir == eAnimDir.Left && animaName != "left")
        {
            animaName = "left";
            playAnima.state.SetAnimation(0, animaName, true);
        }
        else if (m_dir == eAnimDir.Up && animaName != "back")
        {
            animaName = "back";
            playAnima.state.SetAnimation(0, animaName, true);
        }
        else if (m_dir == eAnimDir.Down && animaName != "front")
        {
            animaName = "front";
            playAnima.state.SetAnimation(0, animaName, true);
        }
        else if (m_dir == eAnimDir.Stay && !animaName.Contains("_stop"))
        {
            // The stop animation begins only after 0.5 s of standing still. backStopTime is
            // reset while moving, so every idle waits the full delay.
            if (backStopTime == 0)
            {
                backStopTime = Time.time;
            }
            else
            {
                if (Time.time - backStopTime > 0.5f)
                {

                    // After the delay, the marker animation fades out, the current facing's stop
                    // variant loops, and acceleration and velocity are zeroed.
                    maptips.GetComponent<SkeletonAnimation>().state.SetEmptyAnimation(0, 0.1f);
                    animaName = animaName + "_stop";
                    playAnima.state.SetAnimation(0, animaName, true);
                    m_moving.Acc = Vector3.zero;
                    m_moving.Veloc = Vector3.zero;
                    isPress = false;
                }

            }

        }

        // On each moving step the idle timer is reset and a footstep sound is queued onto the main
        // thread through Loom.
        if (m_dir != eAnimDir.Stay)
        {
            backStopTime = 0;
            Loom.QueueOnMainThread(() =>
            {
                Singleton<Game>.Instance.Sound.PlayerMove(SoundKey.sfx_role_footstep);
            });
        }

    }
    /// <summary>
    /// 射线检测UI
    /// </summary>
    /// <returns></returns>
    bool IsPointerOverUIObject()
    {     //射线检测实例化一个事件
     
        // Returns true when any event-system raycaster hits something at the mouse position,
        // whatever the object is.
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        //射线检测的坐标是鼠标坐标
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        //把射线检测打到的物体起储存
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

    /// <summary>
    /// 寻宝 显示战斗
    /// </summary>
    public void showFight()
    {



        // Movement is locked, but unlike the monster encounter the player is not stopped here
        // first.
        MVC.SendEvent("EB_MapPlayerLockMove");

        DoubtfulArgs args = new DoubtfulArgs();
        args.MonsterComb = new List<List<int[]>>();
        args.lvRate = new List<float>();
        //combine
        treasureMapArgs t = DataTools.GetAboutTreasure(treanSureId);
        for (int i = 0; i < t.mosterFightId.Count; i++)
        {
            List<int[]> nunit = new List<int[]>();
            // Each group draws one fight id at random from its candidates. The integer
            // Random.Range excludes its upper bound, so index Count is never picked.
            List<int> ens = Saver.monsterFightId(t.mosterFightId[i][UnityEngine.Random.Range(0, t.mosterFightId[i].Count)]);
            for (int j = 0; j < ens.Count; j++)
            {
                int[] n = new int[3];
                n[0] = ens[j];

                if (t.lvRate.Count > 0)
                {
                    n[1] = 0;
                }
                n[2] = DataTools.GetAboutHeroDes(ens[j]).m_star;
                nunit.Add(n);
            }
            args.MonsterComb.Add(nunit);
        }
        // One level rate is drawn at random from each lvRate group and sent in args.lvRate,
        // separate from the per-monster arrays.
        for (int i = 0; i < t.lvRate.Count; i++)
        {
            args.lvRate.Add(t.lvRate[i][UnityEngine.Random.Range(0, t.lvRate[i].Count)]);
        }
        //reward
        args.reward = t.fightAward;
        args.custom2 = Consts.fight_TreanSureText;

        // The flag keeps a second hero-play UI from being built while one is open.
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
    /// <summary>
    /// 地图迷雾
    /// </summary>
    /// <param name="rect"></param>
    public void FogChange(int rect)
    {
        // Fog is cleared around the player only when the tile index or the sight length differs
        // from the stored last values.
        int tileIdx = RpgMapHelper.GetTileIdxByPosition(transform.position);
        if (tileIdx != m_lastTileIdx || m_lastFogSightLength != FogSightLength)
        {
            RpgMapHelper.RemoveFogOfWarWithFade(transform.position, FogSightLength, rect);
        }
    }

    /// <summary>
    /// Converts the screen point to world space and returns the GameObject of a 2D collider
    /// overlapping it, or null when none does.
    /// </summary>
    public GameObject TouchChecker(Vector3 mouseposition)
    {
        //将鼠标坐标转换为3D世界坐标
        Vector3 worldpos = Camera.main.ScreenToWorldPoint(mouseposition);
        Vector2 p = new Vector2(worldpos.x, worldpos.y);

        //emit a ray detection
        if (Physics2D.OverlapPoint(p))
        {
            return Physics2D.OverlapPoint(p).gameObject;
        }
        return null;
    }

    /// <summary>
    /// Snaps the player to the treasure cell, locks movement and builds a fight description like
    /// showFight's, from the id that DataTools.getTreasureId returns for the saved treasure level.
    /// A roll from 1 to 99 is saved under GetAward and reused while that key is non-zero.
    /// </summary>
    public void OnClickTrean()
    {
        Stop(RpgMapHelper.GetTileCenterPosition(treanSurePos[0], treanSurePos[1]));

        MVC.SendEvent("EB_MapPlayerLockMove");

        DoubtfulArgs args = new DoubtfulArgs();
        args.MonsterComb = new List<List<int[]>>();
        args.lvRate = new List<float>();

        int irnd = DataTools.getTreasureId(PlayerPrefs.GetInt("treasureLv"));
        treasureMapArgs t = DataTools.GetAboutTreasure(irnd);

        for (int i = 0; i < t.mosterFightId.Count; i++)
        {
            List<int[]> nunit = new List<int[]>();
            List<int> ens = Saver.monsterFightId(t.mosterFightId[i][UnityEngine.Random.Range(0, t.mosterFightId[i].Count)]);
            for (int j = 0; j < ens.Count; j++)
            {
                int[] n = new int[3];
                n[0] = ens[j];

                if (t.lvRate.Count > 0)
                {
                    n[1] = 0;
                }
                n[2] = DataTools.GetAboutHeroDes(ens[j]).m_star;
                nunit.Add(n);
            }
            args.MonsterComb.Add(nunit);
        }
        for (int i = 0; i < t.lvRate.Count; i++)
        {
            args.lvRate.Add(t.lvRate[i][UnityEngine.Random.Range(0, t.lvRate[i].Count)]);
        }
        //reward
        args.reward = t.fightAward;
        args.custom2 = Consts.fight_TreanSureText;
        int ir = 0;
        if (PlayerPrefs.GetInt("GetAward") == 0)
        {
            ir = UnityEngine.Random.Range(1, 100);
            PlayerPrefs.SetInt("GetAward", ir);
        }
        else
        {
            ir = PlayerPrefs.GetInt("GetAward");
        }

        // With a 1–99 roll, 50–99 gives the reward alert and 1–49 leads to the fight alert.
        if (ir >= 50)
        {
            GameObject award = PrefabsKey.Load(PrefabsKey.UITreanSourAlert);
            award.GetComponent<UITreanSureAlert>().type = 2;
            award.GetComponent<UITreanSureAlert>().Init_Awart(args.reward);
            MVC.SendEvent("EB_MapPlayerMove");
            MVC.SendEvent("TreanSureTextClose");
            // Zeroing the treasure position hides the treasure button on the next FixedUpdate.
            treanSurePos[0] = 0;
            treanSurePos[1] = 0;
        }
        else
        {
            //to fight
            GameObject Alert1 = PrefabsKey.Load(PrefabsKey.UITreanSourAlert);
            Alert1.GetComponent<UITreanSureAlert>().type = 1;
            // The hero-play UI is created only when the alert invokes this callback.
            Alert1.GetComponent<UITreanSureAlert>().Init(args, () =>
            {
                //to fight
                GameObject uiheroplay = PrefabsKey.Load(PrefabsKey.UIHeroPlay);
                uiheroplay.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
                uiheroplay.transform.localScale = Vector2.one;
                uiheroplay.transform.localPosition = Vector3.zero;
            });
        }
    }


    /// <summary>
    /// 线路
    /// </summary>
    /// <returns></returns>
    IEnumerator CountLine()
    {
        // starts searching a path
        IEnumerator coroutine = m_mapPathFinding.GetRouteFromToAsync(m_startTileIdx, m_endTileIdx);

        // waitting searching end
        while (coroutine.MoveNext())
            yield return null;

        // The search is advanced one MoveNext per frame. Its final Current holds the finding
        // parameters, whose computed path is stored and broadcast.
        CreativeSpore.PathFindingLib.PathFinding.FindingParams findingParams = (CreativeSpore.PathFindingLib.PathFinding.FindingParams)coroutine.Current;

        linepath = findingParams.computedPath;

        MVC.SendEvent("E_GameLine", linepath);

        yield return null;
    }
}
