/*
 * Pools instantiated prefabs, keyed by the object name, which is the text after the last '/' of
 * the Resources path. LoadGameObject hands out a free pooled object loaded from the same path or
 * instantiates a new one. DestoryGameObject marks an object free again or destroys it, and both
 * paths move returned objects under a persistent root. Each entry tracks its checkout state and a
 * reuse count.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fenvevex.Game
{
    /// <summary>
    /// 预制体加载(对象池)
    /// </summary>
    public class LoadPrefabs : MonoBehaviour
    {
        private Transform trParent;

        private Dictionary<string, List<CacheEntity>> CacheObj = new Dictionary<string, List<CacheEntity>>();

        public GameObject LoadGameObject(string path)
        {
            // The root is created once, on the first load, and kept across scene loads with
            // DontDestroyOnLoad.
            if (trParent == null)
            {
                GameObject root = new GameObject("LoadPrefabs");
                DontDestroyOnLoad(root);
                root.AddComponent<LoadPrefabs>();
                trParent = root.GetComponent<Transform>();
            }
            // For example, "UI/Item/Cell" gives "Cell". A path without '/' is used whole, since
            // LastIndexOf returns -1.
            string objName = path.Substring(path.LastIndexOf("/") + 1);
            GameObject obj = null;
            if (CacheObj.ContainsKey(objName))
            {
                List<CacheEntity> list = CacheObj[objName];
                for (int i = 0; i < list.Count; i++)
                {
                    CacheEntity cacheEntity = list[i];
                    // State true means checked out. The first free entry loaded from the same path
                    // is reused, and Num counts its checkouts.
                    if (!cacheEntity.State && cacheEntity.Path == path)
                    {
                        obj = cacheEntity.GameObj;
                        cacheEntity.State = true;
                        cacheEntity.Num++;
                        break;
                    }
                }
            }
            if (obj == null)
            {
                // A new object starts checked out with Num 1 and is renamed to the pool key so
                // DestoryGameObject can find it.
                obj = Instantiate(Resources.Load<GameObject>(path));
                obj.name = objName;
                CacheEntity cacheEntity = new CacheEntity();
                cacheEntity.GameObj = obj;
                cacheEntity.Path = path;
                cacheEntity.State = true;
                if (CacheObj.ContainsKey(objName))
                {
                    CacheObj[objName].Add(cacheEntity);
                }
                else
                {
                    List<CacheEntity> list = new List<CacheEntity>();
                    list.Add(cacheEntity);
                    CacheObj.Add(objName, list);
                }
            }
            return obj;
        }

        public void DestoryGameObject(GameObject obj)
        {
            // Lookup uses the object's current name, so an object renamed after loading, or one
            // never loaded here, goes to the destroy branch when its name is not a pool key.
            if (CacheObj.ContainsKey(obj.name))
            {
                List<CacheEntity> list = CacheObj[obj.name];
                for (int i = 0; i < list.Count; i++)
                {
                    CacheEntity cacheEntity = list[i];
                    if (cacheEntity.State && obj.Equals(cacheEntity.GameObj))
                    {
                        // After 20 checkouts the object is destroyed instead of reused. It is
                        // loaded with Num 1, reaches 20 after 19 reuses, and its next return
                        // removes and destroys it.
                        if (cacheEntity.Num >= 20)
                        {
                            obj.transform.SetParent(trParent);
                            list.RemoveAt(i);
                            Destroy(obj);
                        }
                        else
                        {
                            cacheEntity.State = false;
                            obj.transform.SetParent(trParent);
                        }
                        break;
                    }
                }
            }
            else
            {
                obj.transform.SetParent(trParent);
                Destroy(obj);
            }
        }
    }

    /// <summary>
    /// 缓存对象
    /// </summary>
    public class CacheEntity
    {
        private GameObject gameObj;

        private string path;

        private bool state;

        /// <summary>
        /// Starts at 1 for the first checkout, and LoadGameObject adds 1 for each reuse.
        /// </summary>
        private int num = 1;

        public GameObject GameObj { get => gameObj; set => gameObj = value; }
        public string Path { get => path; set => path = value; }
        public bool State { get => state; set => state = value; }
        public int Num { get => num; set => num = value; }
    }
}
