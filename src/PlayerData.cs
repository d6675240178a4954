/*
 * Caches PlayerPrefs values in memory. Getters read PlayerPrefs once per key and serve later reads
 * from the cache, and setters write through to both. One cache holds every type, so a key is
 * shared across the int, float and string accessors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 本地玩家数据(带缓存)
/// </summary>
public class PlayerData
{
    private Dictionary<string, object> cache = new Dictionary<string, object>();

    public int GetInt(string key, int defalut)
    {
        if (cache.ContainsKey(key))
        {
            try
            {
                // A cached value of another type is converted through its text. For example, after
                // SetString("k", "abc"), GetInt("k", d) returns d.
                return int.Parse(cache[key].ToString());
            }
            catch (Exception)
            {
                return defalut;
            }
        }
        // On a miss the result is cached even when it is only the default. A later call with a
        // different default still returns the first one until a setter runs.
        int value = PlayerPrefs.GetInt(key, defalut);
        cache.Add(key, value);
        return value;
    }

    public void SetInt(string key, int value)
    {
        if (cache.ContainsKey(key))
        {
            cache.Remove(key);
        }
        // Replaces the cached entry so the next GetInt sees this value without reading
        // PlayerPrefs.
        PlayerPrefs.SetInt(key, value);
        cache.Add(key, value);
    }

    public float GetFloat(string key, float defalut)
    {
        if (cache.ContainsKey(key))
        {
            try
            {
                return float.Parse(cache[key].ToString());
            }
            catch (Exception)
            {
                return defalut;
            }
        }
        float value = PlayerPrefs.GetFloat(key, defalut);
        cache.Add(key, value);
        return value;
    }

    public void SetFloat(string key, float value)
    {
        if (cache.ContainsKey(key))
        {
            cache.Remove(key);
        }
        PlayerPrefs.SetFloat(key, value);
        cache.Add(key, value);
    }

    public string GetString(string key, string defalut)
    {
        if (cache.ContainsKey(key))
        {
            try
            {
                return cache[key].ToString();
            }
            catch (Exception)
            {
                return defalut;
            }
        }
        string value = PlayerPrefs.GetString(key, defalut);
        cache.Add(key, value);
        return value;
    }

    public void SetString(string key, string value)
    {
        if (cache.ContainsKey(key))
        {
            cache.Remove(key);
        }
        PlayerPrefs.SetString(key, value);
        cache.Add(key, value);
    }

    public void Del(string key)
    {
        if (cache.ContainsKey(key))
        {
            cache.Remove(key);
        }
        PlayerPrefs.DeleteKey(key);
    }

    public void DelAll(string key)
    {
        // Clears the whole cache and every PlayerPrefs key.
        cache.Clear();
        PlayerPrefs.DeleteAll();
    }
}
