/*
 * A view registered as "V_Spawner" that places effects and skills from SpawnItemArgs events. For
 * "E_SpawnAddEffect", SpawnEffect takes an object from the game's object pool by BlockName,
 * parents it under this transform at startPos, and records it in whichever of the caller's
 * dictionary and list are non-null. For "E_SpawnAddSkill", an "E_AddEnergy" event is sent first
 * when attractId is nonzero. All of the args' skill fields are then passed to SpawnSkill<Skill>.
 * OnDestroy removes the view from MVC.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Spawner : View
{
    /// <summary>
    /// 特效生成器：脚本
    /// </summary>
    public Spawner()
        : base()
    {

    }

    public override string Name
    {
        get
        {
            return "V_Spawner";
        }
    }


    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }


    /// <summary>
    ///  特效生成
    /// </summary>
    public void SpawnEffect(string name, Vector2 pos, Dictionary<string, GameObject> effectObj, List<GameObject> effect)
    {
        string effectName = name;
        GameObject effectbol = Singleton<Game>.Instance.ObjectPool.Spawn(effectName);
        effectbol.transform.SetParent(this.transform);
        effectbol.transform.position = pos;

        // Dictionary.Add throws if name is already a key, so one dictionary can hold only one
        // effect per name.
        if (effectObj != null)
        {
            effectObj.Add(name, effectbol);
        }

        if (effect != null)
        {
            effect.Add(effectbol);
        }
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_SpawnAddSkill");
        AttentionEvents.Add("E_SpawnAddEffect");
    }

    public override void UnRegisterEvents()
    {

        AttentionEvents.Remove("E_SpawnAddSkill");
        AttentionEvents.Remove("E_SpawnAddEffect");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_SpawnAddSkill":

                SpawnItemArgs spawnItemArgs = (SpawnItemArgs)data;
                // An attractId of 0 means no energy update. Otherwise the energy sent is
                // residueEnermyEnergy's entry for that id.
                if (spawnItemArgs.attractId != 0)
                {
                    SkillBarArgs skillBarArgs = new SkillBarArgs();
                    skillBarArgs.Id = spawnItemArgs.attractId;
                    skillBarArgs.Energy = spawnItemArgs.residueEnermyEnergy[spawnItemArgs.attractId];
                    MVC.SendEvent("E_AddEnergy", skillBarArgs);
                }


                SpawnSkill<Skill>(spawnItemArgs.BlockID, spawnItemArgs.BlockName, spawnItemArgs.endPos, spawnItemArgs.startPos, spawnItemArgs.isTuro, spawnItemArgs.isSkill, spawnItemArgs.isDead, spawnItemArgs.residueBlood, spawnItemArgs.residueEnermyEnergy, spawnItemArgs.isCrit);
                break;

            case "E_SpawnAddEffect":

                // This reuses the variable declared in the first case, since all sections of a
                // switch share one scope.
                spawnItemArgs = (SpawnItemArgs)data;
                SpawnEffect(spawnItemArgs.BlockName, spawnItemArgs.startPos, spawnItemArgs.effectObj, spawnItemArgs.effect);
                break;
            default:
                break;
        }
    }
}
