/*
 * Coroutine that downloads an image with WWW and shows it on a UI Image. The sprite covers the
 * whole texture and is centred on its pivot. It has to be started with StartCoroutine.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
public static class Tools
{
    /// <summary>
    /// 网络图片
    /// </summary>
    /// <returns>The image.</returns>
    /// <param name="url">URL.</param>
    /// <param name="img">Image.</param>
    public static IEnumerator LoadImage(string url, Image img)
    {
        WWW www = new WWW(url);

        while (!www.isDone) yield return www;

        Texture2D texture = www.texture;

        Sprite sp = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        img.sprite = sp; // 显示在UI上 
    }
}
