/*
 * Unity component that only holds inspector references for one achievement row: intro text, star
 * images, reward count and image, buy object and picture.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Achievement_itemsArgs : MonoBehaviour
{
    public Text text_introduce;
    public List<Image> img_star;
    public Text txt_rewardNum;
    public GameObject buy;
    public Image img_reward;
    public Image img_picture;
}
