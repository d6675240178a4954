/*
 * Drives a pooled projectile. Init stores the hit data, then either places the object on its
 * target at once (isTuro 0) or tweens it there (isTuro 1) and calls createSkill when it arrives.
 * createSkill sends trail-less projectiles back to the object pool through GoDead and has
 * Utilities spawn the explosion item, packing the same hit data into one-element arrays.
 * reduceBlood and goDead turn the stored values into MVC events.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;

/// <summary>
///技能发射效果
/// </summary>
class Skill : Item {
    int id;
    string nameString;
    int DeadId;
    bool isSkill;
    int isTuro;
    int residueBlood;
    bool iscrit;

    Vector2 endVector;

    int residueEnermyEnergy;

    /// <summary>
    /// Raised to retire the projectile. Its only handler, ListenDead, is attached in Init, so
    /// nothing is subscribed before Init runs.
    /// </summary>
    event Action<Skill> GoDead;

    void Awake()
    {
        this.name = "Skill";
    }

    public void Init(int id, string name, Vector2 endPos, Vector2 startPos, int isTuro, bool isSkill,int isDead,int blood,int enermyenergy,bool crit)
    {
        // Removing before adding keeps exactly one ListenDead subscription when a pooled object is
        // initialised again.
        GoDead -= ListenDead;
        GoDead += ListenDead;
        this.id = id;
        this.nameString = name;
        this.DeadId = isDead;
        this.isTuro = isTuro;
        this.isSkill = isSkill;
        this.residueBlood = blood;
        // The target is lowered by 0.5 units, matching the start offset below; endPos (3, 2)
        // becomes (3, 1.5).
        this.endVector = new Vector2(endPos.x,endPos.y - 0.5f);
        this.residueEnermyEnergy = enermyenergy;

        this.transform.position = (startPos - new Vector2(0f, 0.5f));
        iscrit = crit;
        // Only 0 and 1 act. Any other isTuro leaves the object at the offset start and never
        // reaches createSkill.
        switch (this.isTuro)
        {
            case 0:
                this.transform.position = endVector ;
                break;
            case 1:
                // Objects without a TrailRenderer are rotated to face the target and fly for 0.3
                // s. Trailed ones keep their rotation, switch the trail on and fly in 0.15 s.
                if (!this.transform.GetComponent<TrailRenderer>())
                {
                    this.transform.localEulerAngles = new Vector3(0, 0, Saver.getAngle(startPos, endVector));
                    this.transform.DOMove(this.endVector, 0.3f).
                        OnComplete(() => {
                            createSkill();
                        });
                }
                else {
                       this.transform.GetComponent<TrailRenderer>().enabled = true;
                    this.transform.DOMove(this.endVector, 0.15f).
                        OnComplete(() =>
                        {
                            createSkill();
                        });
                }
               
                break;
        }
    }


    void createSkill()
    {
        // Only trail-less projectiles are unspawned here. The explosion is still spawned
        // afterwards.
        if (!this.transform.GetComponent<TrailRenderer>())
        {
            GoDead(this); //死掉
        }
        string[] Name = nameString.Split('#');
        SpawnItemArgs spawnArgs = new SpawnItemArgs
        {
            BlockName = Name[1],
            BlockID = id,
            isTuro = 0,
            endPos = new Vector2[] { endVector },
            startPos = endVector,
            isSkill = isSkill,
            isDead = new int[] { DeadId },
            residueBlood = new int[] { residueBlood },
            residueEnermyEnergy = new Dictionary<int, int> { { DeadId, residueEnermyEnergy } },
            isCrit = new bool[] { iscrit }
        };
        Singleton<Utilities>.Instance.AddGameObject("E_SpawnAddSkill", spawnArgs); //生成技能爆炸
    }

   void reduceBlood()
    {
        // Zero or negative remaining blood deletes the hero; otherwise a hit event carries the
        // remaining blood. The energy update is sent in both cases.
        if (residueBlood <= 0)
        {
            RemoveHeroArgs hit = new RemoveHeroArgs
            {
                Id = DeadId,
                icCrit = iscrit
            };
            MVC.SendEvent("E_DeleteHero", hit);
        }
        else {
            RemoveHeroArgs hit = new RemoveHeroArgs
            {
                Id = DeadId,
                Blood = residueBlood,
                icCrit = iscrit
            };
            MVC.SendEvent("E_HeroHited", hit);
        }

        SkillBarArgs skillBarArgs = new SkillBarArgs
        {
            Id = DeadId,
            Energy = residueEnermyEnergy
        };
        MVC.SendEvent("E_AddEnergy", skillBarArgs);//更新技能条
    }

    void goDead()
    {
        GoDead(this);
        MVC.SendEvent("E_DeleteSkill", null);
    }

    void Reset() {
        this.transform.position = Vector3.zero;
    }

    void ListenDead(Item obj)
    {
        Singleton<Game>.Instance.ObjectPool.Unspawn(gameObject);
    }

    public override void OnSpawn() {
        base.OnSpawn();
    }

    public override void OnUnspawn() {
        base.OnUnspawn();
    }
}
