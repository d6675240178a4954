/*
 * Pooled object whose Dead event loses all its subscribers when it goes back to the pool.
 */
using System;
using UnityEngine;

public class Item : ReusbleObject, IReusable {
    public event Action<Item> Dead;


    public override void OnSpawn()
    {

    }

    public override void OnUnspawn()
    {
        while (Dead != null)
        {
            Dead -= Dead;
        }
    }
}
