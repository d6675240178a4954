/*
 * Plain data holder with no behaviour: a GameObject, three integer ids, and a flag that starts
 * true.
 */
using UnityEngine;

public class TakeOnEquipAgrs
{
    public GameObject imgBox;
    public int id;
    public int heroid;
    public int suitNum;

    public bool hasEquip = true;
}
