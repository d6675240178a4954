/*
 * Component holding one college row's picture, cooldown image, countdown text, speed-up button,
 * and lock and complete markers.
 */
using UnityEngine;
using UnityEngine.UI;

public class College_itemArgs : MonoBehaviour
{
    public Image img_picture;
    public Image img_cd;
    public Text txt_countdown;
    public GameObject btn_speedUp;
    public GameObject img_lock;
    public GameObject img_complete;
}
