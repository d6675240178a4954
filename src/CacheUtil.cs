/*
 * Pools GameObjects loaded from Resources paths across scenes, keyed by the last path segment.
 * InitCache builds a key's entry: a named parent node under this object, a list of inactive
 * instances, an idle count and a cap. GetGameObject creates that entry on first use, then
 * reactivates an idle instance or instantiates a new one. DelGameObject deactivates the object
 * back into the list, or destroys it once the idle count reaches the cap. The dictionaries are
 * static, so all CacheUtil instances share them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CacheUtil : MonoBehaviour
{
    //游戏对象缓存
    private static Dictionary<string, List<GameObject>> gameObjectCache = new Dictionary<string, List<GameObject>>();
    //父节点缓存
    private static Dictionary<string, GameObject> rootGameObject = new Dictionary<string, GameObject>();

    /// <summary>
    /// Per key, the most idle objects DelGameObject keeps; it is set once from the size passed to
    /// InitCache.
    /// </summary>
    private static Dictionary<string, int> maxSize = new Dictionary<string, int>();

    /// <summary>
    /// Per key, the idle count: a handout lowers it, DelGameObject raises it, and Clear resets it
    /// to the list length.
    /// </summary>
    private static Dictionary<string, int> curSize = new Dictionary<string, int>();


    /// <summary>
    /// The pool parent nodes are children of this object, so keeping it alive keeps every pooled
    /// object across scene loads.
    /// </summary>
    void Awake()
    {
        //保护缓存对象
        DontDestroyOnLoad(this.gameObject);
    }


    // 取对象池里的对象
    public GameObject GetGameObject(string key)
    {
        GameObject obj = null;
        // "UI/Items/Hero" gives "Hero"; with no '/', LastIndexOf is -1 and the whole key is used.
        // Paths with the same last segment share one pool.
        string keyName = key.Substring(key.LastIndexOf("/") + 1);
        if (gameObjectCache.ContainsKey(keyName))
        {
            List<GameObject> gameObjectList = gameObjectCache[keyName];
            // Takes the first inactive entry; the loop breaks right after any Remove, so the list
            // is never enumerated after a change.
            foreach (var item in gameObjectList)
            {
                //报空loadingscene有的对象在其它场景中会被删掉
                if (item == null)
                {
                    // A destroyed entry (Unity null) is dropped and the search ends, so obj stays
                    // null and a fresh instance is made below.
                    gameObjectCache[keyName].Remove(item);
                    break;
                }
                if (!item.activeSelf)
                {
                    //这里要激活对象
                    item.SetActive(true);
                    //池中取出来的对象，可能脏数据要重置
                    if (item.GetComponent<BaseCache>())
                    {
                        item.GetComponent<BaseCache>().Reset();
                    }
                    // SetParent keeps the world transform by default, so local position and scale
                    // are reset afterwards.
                    item.transform.SetParent(rootGameObject[keyName].transform);
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;

                    obj = item;
                    gameObjectCache[keyName].Remove(item);
                    curSize[keyName]--;

                    break;
                }
            }

            if (obj == null)
            {
                // No idle entry: a new instance is named like pooled ones and is not counted until
                // DelGameObject stores it.
                obj = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>(key));
                obj.transform.SetParent(rootGameObject[keyName].transform);
                obj.transform.localPosition = Vector3.zero;
                obj.name = keyName;
                obj.transform.localScale = Vector3.one;
            }

        }
        else
        {
            // First request for this key: picks the cap, then the same search as above runs on the
            // new list.
            if (PrefabsKey.UIComItem.Equals(key))
            {
                InitCache(key, 50); //初始化对象(集合)池

            }
            else if (PrefabsKey.UIComItem.Equals(PrefabsKey.UIFightHero))
            {
                obj = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>(key)); // 创建新对象
                obj.transform.SetParent(rootGameObject[keyName].transform);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.name = keyName;
            }
            else if (key.IndexOf("map") != -1)
            {
                // Keys containing "map" get a cap of 50 but, per InitCache, only one preloaded
                // instance.
                InitCache(key, 50); //初始化对象(集合)池
            }
            else
            {
                InitCache(key, 1); //初始化对象(集合)池               
            }

            List<GameObject> gameObjectList = gameObjectCache[keyName];
            foreach (var item in gameObjectList)
            {
                //报空loadingscene有的对象在其它场景中会被删掉
                if (item == null)
                {
                    gameObjectCache[keyName].Remove(item);
                    break;
                }
                if (!item.activeSelf)
                {
                    //这里要激活对象
                    item.SetActive(true);
                    //池中取出来的对象，可能脏数据要重置
                    if (item.GetComponent<BaseCache>())
                    {
                        item.GetComponent<BaseCache>().Reset();
                    }
                    item.transform.SetParent(rootGameObject[keyName].transform);
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;

                    obj = item;
                    gameObjectCache[keyName].Remove(obj);
                    curSize[keyName]--;

                    break;
                }
            }

            if (obj == null)
            {
                obj = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>(key)); // 创建新对象
                obj.transform.SetParent(rootGameObject[keyName].transform);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.name = keyName;
            }
        }

        // Clears listeners added in code to a root Button, so a reused object does not keep
        // handlers from its last use.
        if (obj.GetComponent<Button>() != null)
        {
            obj.GetComponent<Button>().onClick.RemoveAllListeners();
        }
        return obj;
    }


    // 对象使用完毕，回收
    public void DelGameObject(string key, GameObject obj)
    {
        // 缓存显示的名字数据（用于判断是不是缓存里有的，如果不缓存将会调用destor，减少负担）
        string keyName = key.Substring(key.LastIndexOf("/") + 1);
        if (gameObjectCache.ContainsKey(keyName))
        {
            // Example: after InitCache(key, 1) and one handout, curSize is 0; the first returned
            // object is stored (0 < 1), a second is destroyed (1 >= 1).
            if (curSize[keyName] >= maxSize[keyName])
            {
                // Moved under this node first, since Unity finishes Destroy only after the current
                // frame.
                obj.transform.SetParent(transform);
                GameObject.Destroy(obj);
            }
            else
            {
                obj.SetActive(false);// 禁用该对象
                obj.transform.SetParent(rootGameObject[keyName].transform);//放父类缓存节点上
                gameObjectCache[keyName].Add(obj);
                curSize[keyName]++;
            }
        }
        else
        {
            // A key never initialised has no pool, so the object is destroyed.
            obj.transform.SetParent(transform);
            GameObject.Destroy(obj);
        }
    }

    public void InitCache(string key, int size)
    {
        string keyName = key.Substring(key.LastIndexOf("/") + 1);
        // Runs only for a new key name, so a later call with another size leaves the cap
        // unchanged.
        if (gameObjectCache.ContainsKey(keyName) == false)
        {
            GameObject parentGameObject = new GameObject();
            parentGameObject.name = keyName;//在hierarchy上显示的名字
            parentGameObject.transform.SetParent(transform);
            parentGameObject.transform.localPosition = Vector3.zero;
            parentGameObject.transform.localScale = Vector3.one;
            List<GameObject> gameObjectList = new List<GameObject>(); //创建临时的对象池
            // Only UIComItem preloads size instances; every other key preloads exactly one.
            if (PrefabsKey.UIComItem.Equals(key))
            {
                for (int i = 0; i < size; i++)
                {
                    GameObject tempGameObject = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>(key));
                    tempGameObject.transform.SetParent(parentGameObject.transform);
                    tempGameObject.transform.localPosition = Vector3.zero;
                    tempGameObject.transform.localScale = Vector3.one;
                    tempGameObject.name = keyName;//给实体对象重命名以此来和Instantiate出来的做区分
                    tempGameObject.SetActive(false);
                    gameObjectList.Add(tempGameObject);//对象加入集合
                }
                curSize.Add(keyName, size);
            }
            else
            {
                GameObject tempGameObject = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>(key));

                tempGameObject.transform.SetParent(parentGameObject.transform);
                tempGameObject.transform.localPosition = Vector3.zero;
                tempGameObject.transform.localScale = Vector3.one;
                tempGameObject.name = keyName;//给实体对象重命名以此来和Instantiate出来的做区分
                tempGameObject.SetActive(false);
                gameObjectList.Add(tempGameObject);//对象加入集合
                curSize.Add(keyName, 1);
            }
            gameObjectCache.Add(keyName, gameObjectList);//集合加入字典
            rootGameObject.Add(keyName, parentGameObject);//父节点加入字典
            // The cap is size even when one instance was preloaded, so the pool can still fill to
            // size through DelGameObject.
            maxSize.Add(keyName, size);
        }
    }

    /// <summary>
    /// Destroys every null or inactive entry, the idle pooled objects; parent nodes and caps stay,
    /// so pooling resumes without InitCache.
    /// </summary>
    public void Clear()
    {
        foreach(string key in gameObjectCache.Keys)
        {
            List<GameObject> list = new List<GameObject>();
            for (int i = 0; i < gameObjectCache[key].Count; i++)
            {
                if(gameObjectCache[key][i] == null || !gameObjectCache[key][i].activeSelf)
                {
                    list.Add(gameObjectCache[key][i]);
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                gameObjectCache[key].Remove(list[i]);
                GameObject.Destroy(list[i]);
            }
            // Only active entries remain, so the idle count is set to their number.
            curSize[key] = gameObjectCache[key].Count;
        }
    }
}
