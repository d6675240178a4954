/*
 * Component holding a gold icon object, a price text object and an integer price, with no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnResNumArgs : MonoBehaviour
{
    public GameObject img_gold;
    public GameObject text_priceNum;
    public int price;
}
