/*
 * Pooled item named "effect" on Awake. Reset zeroes its world position, ListenDead returns its
 * GameObject to Game.Instance.ObjectPool, and the spawn hooks defer to Item.
 */
using System;
using UnityEngine;


class effect : Item
{

	private event Action<effect> GoDead;
	
	void Awake()
	{
		name = "effect";
	}

    
    private void goDead()
	{
		GoDead(this);
	}
	
	void Reset()
	{
		transform.position = new Vector3(0,0,0);
	}

	void ListenDead(Item obj)
	{
		Game.Instance.ObjectPool.Unspawn(gameObject);
	}

	public override void OnSpawn()
	{
		base.OnSpawn();
	}

	public override void OnUnspawn()
	{
		base.OnUnspawn();
	}
	
    
}
