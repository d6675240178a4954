using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池: effect and skill objects by prefab name. Spawn takes a parked object of that name or
/// makes one from Prefabs/EffectPrefabs/&lt;name&gt;; Unspawn parks it again. Each IReusable on the
/// object hears OnSpawn and OnUnspawn.
/// </summary>
public class ObjectPool : Singleton<ObjectPool>
{
	public string ResourceDir = "Prefabs/EffectPrefabs/";

	private readonly Dictionary<string, List<GameObject>> parked = new Dictionary<string, List<GameObject>>();
	private readonly List<GameObject> spawned = new List<GameObject>();

	public GameObject Spawn(string name)
	{
		List<GameObject> list;
		GameObject go;
		if (parked.TryGetValue(name, out list) && list.Count > 0)
		{
			go = list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
		}
		else
		{
			go = Instantiate(Resources.Load<GameObject>(ResourceDir + name));
			go.name = name;
		}
		go.SetActive(true);
		spawned.Add(go);
		foreach (IReusable reusable in go.GetComponents<IReusable>()) reusable.OnSpawn();
		return go;
	}

	public void Unspawn(GameObject go)
	{
		if (!spawned.Remove(go)) return;
		foreach (IReusable reusable in go.GetComponents<IReusable>()) reusable.OnUnspawn();
		go.SetActive(false);
		if (!parked.ContainsKey(go.name)) parked.Add(go.name, new List<GameObject>());
		parked[go.name].Add(go);
	}

	public void UnspawnAll()
	{
		foreach (GameObject go in spawned.ToArray()) Unspawn(go);
	}
}
