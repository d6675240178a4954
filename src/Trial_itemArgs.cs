/*
 * Holds UI references for one trial item: layer labels, doors, fog, lamps, open markers and locks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Trial_itemArgs : MonoBehaviour {

    public List<Text> txt_layer;
    public List<GameObject> btn_door;
    public List<GameObject> img_fog;
    public GameObject img_item;
    public GameObject[] lamp;
    public GameObject[] Open;
    public Image[] Locks;

    /// <summary>
    /// Returns the height of img_item's RectTransform rect, in its local units.
    /// </summary>
    public float itemHigh()
    {
        return img_item.GetComponent<RectTransform>().rect.height;
    }
}
