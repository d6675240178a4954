/*
 * Fills a map-unlock alert card: the sprite path is the fixed prefix with the id appended, and ids
 * 1 to 5 each set their own fixed name and unlock description.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapAlert : MonoBehaviour {

    public Image icon;
    public Text name;
    public Text introduce;
    
    public void Init(int id)
    {
        icon.sprite = Resources.Load("Atals_new/UIShop/shop_icon_map_"+id, typeof(Sprite)) as Sprite;
        // Ids outside 1 to 5 match no case, so both texts keep whatever the prefab held.
        switch (id)
        {
            case 1:
                name.text = "深渊裂隙地图";
                introduce.text = "解锁第6章地图：深渊裂隙";
                break;
            case 2:
                name.text = "埋骨沙漠地图";
                introduce.text = "解锁第7章地图：埋骨沙漠地图";
                break;
            case 3:
                name.text = "干枯小径地图";
                introduce.text = "解锁第8章地图：干枯小径地图";
                break;
            case 4:
                name.text = "暗影巢穴地图";
                introduce.text = "解锁第9章地图：暗影巢穴地图";
                break;
            case 5:
                name.text = "无尽迷宫地图";
                introduce.text = "解锁第10章地图：无尽迷宫地图";
                break;
        }
          

    }
}
