/*
 * Exposes the Text that UIShopGiftItem fills with each reward's amount.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIShopImgIcon : MonoBehaviour
{
    public Text num;
}
