/*
 * Spawns one pooled skill object per target and starts each one flying from the shared start
 * toward its target.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Spawner
{
    /// <summary>
    /// 技能生成：每个目标一个技能，从对象池按名字（'#'前的部分）取出，起点飞向该目标
    /// </summary>
    void SpawnSkill<T>(int id, string name, Vector2[] endPos, Vector2 startPos, int isTuro, bool isSkill, int[] isDead, int[] residueBlood, Dictionary<int, int> residueEnermyEnergy, bool[] isCrit) where T : Skill
    {
        for (int i = 0; i < endPos.Length; i++)
        {
            // The pool key is the part before '#', so "fire#2" takes from the "fire" pool.
            GameObject go = Singleton<Game>.Instance.ObjectPool.Spawn(name.Split('#')[0]);
            go.transform.SetParent(this.transform);
            T skill = go.GetComponent<T>();
            int energy;
            // When the target id has no entry, energy stays 0.
            residueEnermyEnergy.TryGetValue(isDead[i], out energy);
            skill.Init(id, name, endPos[i], startPos, isTuro, isSkill, isDead[i], residueBlood[i], energy, isCrit[i]);
        }
    }
}
