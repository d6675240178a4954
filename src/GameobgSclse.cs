/*
 * Scales this object by how far the screen width exceeds 750 pixels and records a matching scale
 * level in PlayerPrefs. Start caches the RectTransform, applies Scale_WH, then writes "scale" only
 * while it is still 0. Scale_W uses the same width bands but scales x alone.
 */
using UnityEngine;

public class GameobgSclse : MonoBehaviour {
    public int type;
    RectTransform rect;
    /// <summary>
    /// Example: Screen.width 1080 gives width 330, which falls in the 300-399 band.
    /// </summary>
    int width = Screen.width - 750;
    int height = Screen.height;
    // Use this for initialization
    void Start () {
        Debug.Log("width========" + width);
       
        // rect must be set first, since Scale_WH moves offsetMax when type is 1.
        rect = gameObject.GetComponent<RectTransform>();
        Scale_WH();
        // GetInt returns 0 for a missing key, so the level is written only while the key is absent
        // or holds 0.
        if(PlayerPrefs.GetInt("scale")==0)
        {
            if(width < 200)
            {
                PlayerPrefs.SetInt("scale", 1);
            }
            else if (width < 300)
            {
                PlayerPrefs.SetInt("scale", 2);
            }
            else if (width < 400)
            {
                PlayerPrefs.SetInt("scale", 3);
            }
            else if (width< 1000)
            {
                PlayerPrefs.SetInt("scale", 2);
            }
            else
            {
                PlayerPrefs.SetInt("scale", 1);
            }
        }
    }

    /// <summary>
    /// Bands: below 200 and from 1000 up keep scale 1; 200-299 and 400-999 use 0.95; 300-399 uses
    /// 0.9. Type 1 also raises the top edge by 15 or 30.
    /// </summary>
    private void Scale_WH()
    {
        if (width < 200)
        {
            Debug.Log("1");
            gameObject.transform.localScale = new Vector3(1, 1);
        }
        else if (width < 300)
        {
            Debug.Log("0.95");
            gameObject.transform.localScale = new Vector3(0.95f, 0.95f);
            if (type == 1)
            {
                rect.offsetMax = new Vector2(rect.offsetMax.x, rect.offsetMax.y + 15);
            }
        }
        else if (width < 400)
        {
            Debug.Log("0.9");
            gameObject.transform.localScale = new Vector3(0.9f, 0.9f);
            if (type == 1)
            {
                rect.offsetMax = new Vector2(rect.offsetMax.x, rect.offsetMax.y + 30);
            }
        }
        else if (width < 1000)
        {
            Debug.Log("0.95   2");
            gameObject.transform.localScale = new Vector3(0.95f, 0.95f);
        }
        else
        {
            Debug.Log("1   2");
            gameObject.transform.localScale = new Vector3(1, 1);
        }
    }

    private void Scale_W()
    {
        if (width < 200)
        {
            gameObject.transform.localScale = new Vector3(1, 1);
        }
        else if (width < 300)
        {
            gameObject.transform.localScale = new Vector3(0.95f, 1);
        }
        else if (width < 400)
        {
            gameObject.transform.localScale = new Vector3(0.9f, 1);
        }
        else if (width < 1000)
        {
            gameObject.transform.localScale = new Vector3(0.95f, 1);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(1, 1);
        }
    }

}
