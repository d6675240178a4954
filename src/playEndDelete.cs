/*
 * Runs a popup that destroys itself. Start widens it to the screen and, when a particle system is
 * set, destroys the popup once the effect stops. Init and InitNew fill its texts and add reward
 * icons into the layouts. For common tips they also slide the popup up and fade every Graphic out,
 * and a single completion callback calls remove2, which sends the optional close event and
 * destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class playEndDelete : MonoBehaviour
{

    public ParticleSystem ss;
    public Transform resLayout;
    public Transform boxLayout;

    void Start()
    {
        if (ss != null)
        {
            StartCoroutine("remove1");
        }
        // Width becomes the screen width plus 500, for example 1580 on a screen 1080 wide; height
        // is kept.
        GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width + 500, GetComponent<RectTransform>().sizeDelta.y);
    }

    private IEnumerator remove1()
    {
        // Checks once per frame, so the object is destroyed only after the particle system stops
        // playing.
        while (ss.isPlaying)
        {
            yield return true;
        }
        DestroyObject(gameObject);
    }

    public void remove2(string closeEvent)
    {
        // A null closeEvent skips the event but still destroys the object.
        if (closeEvent != null)
        {
            MVC.SendEvent(closeEvent);
        }
        DestroyObject(gameObject);
    }

    public void Init(string[] decs, List<ImageBoxArgs> resList = null, List<ImageBoxArgs> boxList = null,
        bool isCommontip = true, float showTime = 1.2f, string closeEvent = null)
    {
        Text[] txtList = GetComponentsInChildren<Text>();
        // Needs at least decs.Length Text children; decs[i] goes to the i-th Text found, in
        // hierarchy order.
        for (int i = 0; i < decs.Length; i++)
        {
            txtList[i].text = decs[i];
            txtList[i].GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width - 40, 30f);
        }
        Image[] imgList = GetComponentsInChildren<Image>();
        // Images from index decs.Length onward are hidden, so the first decs.Length of them stay
        // visible.
        for (int i = decs.Length; i < imgList.Length; i++)
        {
            imgList[i].gameObject.SetActive(false);
        }
        if (resList != null)
        {
            for (int i = 0; i < resList.Count; i++)
            {
                // Init runs first so that the later SetNativeSize call sizes img to the sprite it
                // has just received.
                GameObject g = Instantiate(Resources.Load("Prefabs/UI/ImageBox", typeof(GameObject))) as GameObject;
                g.GetComponent<ImageBox>().Init(resList[i]);

                g.transform.SetParent(resLayout);
                // Resource icons get a fixed panel background; the box icons below keep the
                // prefab's own background.
                g.GetComponent<Image>().sprite = Resources.Load("Atlas/MapLevels/level_panle_1", typeof(Sprite)) as Sprite;
                g.GetComponent<Image>().SetNativeSize();
                g.GetComponent<ImageBox>().img.SetNativeSize();
                g.GetComponent<ImageBox>().numObj2.GetComponent<Text>().alignment = TextAnchor.LowerCenter;
            }
        }

        if (boxList != null)
        {
            for (int i = 0; i < boxList.Count; i++)
            {
                GameObject g = Instantiate(Resources.Load("Prefabs/UI/ImageBox", typeof(GameObject))) as GameObject;
                g.GetComponent<ImageBox>().Init(boxList[i]);
                g.transform.SetParent(boxLayout);
                g.GetComponent<Image>().SetNativeSize();
                g.GetComponent<ImageBox>().img.SetNativeSize();
                g.GetComponent<ImageBox>().numObj2.GetComponent<Text>().alignment = TextAnchor.LowerCenter;
            }
        }

        if (isCommontip)
        {
            Graphic g = gameObject.GetComponent<Graphic>();
            Component[] s = g.GetComponentsInChildren<Component>();
            // Slides up to local Y 100 over 0.6 s with an overshooting OutBack ease.
            g.rectTransform.DOLocalMoveY(100, .6f).SetEase(Ease.OutBack);

            int num = 0;
            foreach (var v in s)
            {
                if (v is Graphic)
                {
                    (v as Graphic).DOFade(0.6f, 1.2f);
                    // Only the first Graphic's fade-out carries the completion callback, so
                    // remove2 runs once. All fades share the same timing: with the default
                    // showTime of 1.2, alpha reaches 0.6 at 1.2 s and zero at 2.4 s, and then the
                    // object is destroyed.
                    if (num == 0)
                    {
                        (v as Graphic).DOFade(0, 1.2f).SetDelay(showTime).OnComplete(() =>
                        {
                            remove2(closeEvent);
                        });
                        num++;
                    }
                    else
                    {
                        (v as Graphic).DOFade(0, 1.2f).SetDelay(showTime);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Variant for UIComItem rewards: decs is one string written to every Text, and both lists go
    /// into resLayout at 0.8 scale.
    /// </summary>
    public void InitNew(string decs, List<UIComItemArgs> resList = null, List<UIComItemArgs> boxList = null,
       bool isCommontip = true, float showTime = 2f, string closeEvent = null)
    {
        Text[] txtList = GetComponentsInChildren<Text>();
        for (int i = 0; i < txtList.Length; i++)
        {
            txtList[i].text = decs;
            txtList[i].GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width - 40, 30f);
        }
        Image[] imgList = GetComponentsInChildren<Image>();
        for (int i = decs.Length; i < imgList.Length; i++)
        {
            imgList[i].gameObject.SetActive(false);
        }
        //资源
        if (resList != null)
        {
            for (int i = 0; i < resList.Count; i++)
            {
                GameObject g = PrefabsKey.Load(PrefabsKey.UIComItem);
                g.transform.SetParent(resLayout);
                g.transform.localScale = new Vector3(0.8f, 0.8f);
                g.GetComponent<UIComItem>().Init(resList[i]);
                // Loaded items may arrive inactive, so they are switched on after Init.
                if (!g.activeSelf)
                {
                    g.SetActive(true);
                }
            }
        }
        //物品
        if (boxList != null)
        {
            for (int i = 0; i < boxList.Count; i++)
            {
                GameObject g = PrefabsKey.Load(PrefabsKey.UIComItem);
                g.transform.SetParent(resLayout);
                g.transform.localScale = new Vector3(0.8f, 0.8f);
                g.GetComponent<UIComItem>().Init(boxList[i]);
                if (!g.activeSelf)
                {
                    g.SetActive(true);
                }
            }
        }

        if (isCommontip)
        {
            Graphic g = gameObject.GetComponent<Graphic>();
            Component[] s = g.GetComponentsInChildren<Component>();
            // Quicker tip: it rises to Y 200 in 0.4 s and fades in over 0.2 s. With the default
            // showTime of 2 it then fades out over 0.5 s and is destroyed at about 2.5 s.
            g.rectTransform.DOLocalMoveY(200, .4f).SetEase(Ease.OutBack);

            int num = 0;
            foreach (Component v in s)
            {
                if (v is Graphic)
                {
                    (v as Graphic).DOFade(1f, 0.2f);
                    if (num == 0)
                    {
                        (v as Graphic).DOFade(0, 0.5f).SetDelay(showTime).OnComplete(() =>
                        {
                            remove2(closeEvent);
                        });
                        num++;
                    }
                    else
                    {
                        (v as Graphic).DOFade(0, 0.5f).SetDelay(showTime);
                    }
                }
            }
        }
    }
}
