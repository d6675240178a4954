/*
 * Editor references for one reward row: an info button, three images and a count label; there is
 * no logic.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RollResItem : MonoBehaviour
{
    public Button Btn_ResInfo;                  //资源
    public Image Img_AwardsRes;
    public Image Img_Hun;
    public Image Img_Camp;
    public Text txt_AwardNum;
}
