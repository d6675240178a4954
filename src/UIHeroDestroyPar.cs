/*
 * Lists received items under ParentsPoint. Init clears the old entries, sets the title and spawns
 * one UIComItem per argument. The button invokes the Close delegate supplied by the caller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIHeroDestroyPar : MonoBehaviour
{
    public Text tital;
    public Transform ParentsPoint;
    public Button Btn;
    public Delegate.FuncClose Close = null;

    // Use this for initialization
    void Start ()
    {
        Btn.onClick.AddListener(() =>
        {
            OnClickBtn();
        });
    }

    public void Init (List<UIComItemArgs> args,int type=0)
    {
        ClearChild();
        // Type 1 blanks the title, while any other type shows the default heading; the button is
        // shown in both cases.
        if (type==1)
        {
            tital.text = string.Empty;
            Btn.gameObject.SetActive(true);
        }
        else
        {
            tital.text = "获得物品";
            Btn.gameObject.SetActive(true);
        }
        foreach (UIComItemArgs arg in args)
        {
            GameObject itemDrops = PrefabsKey.Load(PrefabsKey.UIComItem);
            itemDrops.transform.SetParent(ParentsPoint);
            itemDrops.transform.localPosition = Vector3.zero;
            itemDrops.transform.localScale = Vector3.one;
            itemDrops.GetComponent<UIComItem>().Init(arg);
            if (!itemDrops.activeSelf)
            {
                itemDrops.SetActive(true);
            }
        }
    }

    public void ClearChild ()
    {
        if (ParentsPoint.childCount>0)
        {
            // Destroy is deferred until the end of the frame, so childCount stays the same during
            // the loop and every child is visited.
            for (int i = 0; i < ParentsPoint.childCount; i++)
            {
                Destroy(ParentsPoint.GetChild(i).gameObject);
            }
        }
    }

    public void OnClickBtn ()
    {
        Close();
    }
}
