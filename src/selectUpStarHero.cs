/*
 * Plain data holder with no behaviour: a GameObject plus integer id and type fields.
 */
using UnityEngine;

public class selectUpStarHero
{
    public GameObject obj;
    public int id;
    public int type;
}
