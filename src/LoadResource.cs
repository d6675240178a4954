/*
 * Wraps Resources.Load for sprites and materials. A missing asset, or one of another type, yields
 * null.
 */
using UnityEngine;

/// <summary>
/// 资源加载
/// </summary>
public class LoadResource
{
    public static Sprite LoadSprite(string path)
    {
        return Resources.Load(path, typeof(Sprite)) as Sprite;
    }

    public static Material LoadMaterial(string path)
    {
        return Resources.Load(path, typeof(Material)) as Material;
    }
}
