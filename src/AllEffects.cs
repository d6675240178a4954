/*
 * Spawns hit-effect prefabs from Resources as children of this object and queues them. A coroutine
 * started in Start destroys the oldest queued effect every two seconds. Effects therefore leave in
 * the order they were added, so a burst of effects lingers longer than two seconds each.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AllEffects : MonoBehaviour
{

    /// <summary>
    /// The oldest effect sits at index 0, and the two hit methods append new effects at the end.
    /// </summary>
    private List<GameObject> effects = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        StartCoroutine(RemovEffct());
    }

    /// <summary>
    /// 预播放技能
    /// </summary>
    /// <param name="job">职业0战士1盗贼2术士3法师4牧师</param>
    /// <param name="pos">职位0左1右2中</param>
    public void PlayAttack(int job,int pos)
    {
    }

    /// <summary>
    /// 播放技能攻击
    /// </summary>
    /// <param name="job">职业0战士1盗贼2术士3法师4牧师</param>
    /// <param name="pos">职位0左1右2中</param>
    public void PlaySkillAttack(int job, int pos)
    {
    }

    /// <summary>
    /// 播放攻击受击特效
    /// </summary>
    public void PlayHitAttack(int job)
    {
        GameObject go = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Fight_FX_NEW/normal_" + job);
        go = Instantiate(go);
        go.transform.SetParent(transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        effects.Add(go);
    }

    /// <summary>
    /// 播放技能受击特效
    /// </summary>
    public void PlayHitSkillAttack(int skillId)
    {
        GameObject go = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Fight_FX_NEW/skill_" + skillId);
        // A missing prefab for this skill id loads as null, so nothing is spawned or queued.
        if (go!=null)
        {
            go = Instantiate(go);
            go.transform.SetParent(transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            effects.Add(go);
        }
    }

    /// <summary>
    /// 每2秒移除一个最早的特效
    /// </summary>
    /// <returns></returns>
    IEnumerator RemovEffct()
    {
        while (true)
        {
            // Only one effect is removed per tick, so three effects added at once disappear about
            // 2, 4 and 6 seconds later.
            yield return new WaitForSeconds(2);
            if (effects.Count >0)
            {
                Destroy(effects[0]);
                effects.RemoveAt(0);
            }
        }
    }
}
