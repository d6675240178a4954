/*
 * Spawn and unspawn hooks, with a MonoBehaviour base requiring both.
 */
using UnityEngine;

public interface IReusable
{
    void OnSpawn();
    void OnUnspawn();
}

public abstract class ReusbleObject: MonoBehaviour ,IReusable
{
    public abstract void OnSpawn();


    public abstract void OnUnspawn();
    
}
