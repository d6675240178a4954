/*
 * Builds and shows a camp tooltip. tipInit clones the hidden img and txt templates once per sprite
 * or string into the four column transforms, places the tip just above the touch point, and scales
 * it up. hide shrinks it and destroys the whole object, so each instance shows once. Callers pass
 * arrays of any length, and empty arrays add nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// 阵营tip全部生成
/// </summary>
public class tipDes : UIBehaviour {

    public  Transform headImageTrans;
    public Transform headTextTrans;
    public Transform desTextTrans;
    public Transform desDTextTrans;
    public GameObject img;
    public GameObject txt;

    public void tipInit(Sprite[] headImage , string[] headText, string[] desText,string[] desDTest ,Vector2 position)
    {
        gameObject.SetActive(true);
        // The tip starts at zero scale so show can grow it from nothing.
        gameObject.transform.localScale =Vector3.zero;
        for (int i = 0; i < headImage.Length; i++)
        {
            GameObject gameobject = Instantiate(img);
            gameobject.SetActive(true);
            gameobject.GetComponent<Image>().sprite = headImage[i];
            gameobject.transform.SetParent(headImageTrans);
            // Local scale is reset after parenting, because the tip itself is at zero scale at
            // this point.
            gameobject.transform.localScale = Vector3.one;
        }
        for (int i = 0; i < headText.Length; i++)
        {
            GameObject gameobject = Instantiate(txt);
            gameobject.SetActive(true);
            gameobject.GetComponent<Text>().text = headText[i];
            // Heading text is set to size 30 and both description columns to 20.
            gameobject.GetComponent<Text>().fontSize = 30;
            gameobject.transform.SetParent(headTextTrans);
            gameobject.transform.localScale = Vector3.one;
        }
        for (int i = 0; i < desText.Length; i++)
        {
            GameObject gameobject = Instantiate(txt);
            gameobject.SetActive(true);
            gameobject.GetComponent<Text>().text = desText[i];
            gameobject.GetComponent<Text>().fontSize = 20;
            gameobject.transform.SetParent(desTextTrans);
            gameobject.transform.localScale = Vector3.one;
        }
        for (int i = 0; i < desDTest.Length; i++)
        {
            GameObject gameobject = Instantiate(txt);
            gameobject.SetActive(true);
            gameobject.GetComponent<Text>().text = desDTest[i];
            gameobject.GetComponent<Text>().fontSize = 20;
            gameobject.transform.SetParent(desDTextTrans);
            gameobject.transform.localScale = Vector3.one;
        }
        // Raises the tip by a fifth of its height above the given screen point.
        transform.position = position + new Vector2(0f, GetComponent<RectTransform>().rect.height / 5f);
        // Moves the horizontal pivot with the touch position across the screen, less a margin of
        // width/15 on each side, so the tip leans away from the nearer edge. With width 1500 the
        // margin is 100, and x = 400 gives (400 - 100) / 1300 ≈ 0.23.
        GetComponent<RectTransform>().pivot = new Vector2((transform.position.x - Screen.width / 15) / (Screen.width - Screen.width / 15 * 2), GetComponent<RectTransform>().pivot.y);
        show();
    }

    /// <summary>
    /// 显隐
    /// </summary>
    void show()
    {
        gameObject.transform.DOScale(1f,0.2f);
    }
    public void hide()
    {
        gameObject.transform.DOScale(0f,0.2f)
            .OnComplete(()=> { Destroy(gameObject); });
    }
}
