/*
 * Fills one hero cell in a starting-lineup picker. configureCellData reads the player's hero
 * record cellArgs.id, sets icon, level, star, camp and, in blood mode (maxBlood not -1), current
 * and equipment-boosted max HP. It greys out heroes that can't be picked and binds a click that
 * sends EB_DoubtfulSelect through Choose.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 首发选择器
/// </summary>
public class UIDoubCellData : ScrollCell {

    cellDataArgs cellArgs;

    public override void configureCellData()
    {
        //数据传入
        cellArgs = (cellDataArgs)DataObject;

        // cellArgs.id indexes the player's SQLhero list, and tableID selects the hero's static
        // description.
        AboutHeroArgs arg = DataTools.GetAboutHeroDes(Singleton<Game>.Instance.Create.SQLhero[cellArgs.id].tableID);
        //赋值资源
        ImageBoxArgs imgArgs = new ImageBoxArgs();
        imgArgs.img = Resources.Load("Atals_new/Icon/HeroIcon/" + arg.imagePic, typeof(Sprite)) as Sprite;
        imgArgs.lv = Singleton<Game>.Instance.Create.SQLhero[cellArgs.id].lv.ToString();
        imgArgs.star = Singleton<Game>.Instance.Create.SQLhero[cellArgs.id].star.ToString();

        if (cellArgs.maxBlood != -1)
        {
            imgArgs.maxBlood =Saver.equipmentHP(cellArgs.id);
            imgArgs.blood = Singleton<Game>.Instance.Create.SQLhero[cellArgs.id].currHp;
        }
        imgArgs.campImg = Resources.Load("Atlas/Pub/jiuguan_hero_" + arg.m_camp, typeof(Sprite)) as Sprite;
        //如果是灰色，就加图片
        if (cellArgs.color != Color.white)
        {
            imgArgs.empty = Resources.Load("Atlas/College/OK", typeof(Sprite)) as Sprite;
        }

        this.GetComponent<ImageBox>().Init(imgArgs);
        //灰色说明需要替换材料
        if (cellArgs.color != Color.white)
        {
            this.GetComponent<ImageBox>().img.transform.GetComponent<Image>().material = Saver.grepMat;
        }
        this.GetComponent<ImageBox>().sqlId = cellArgs.id;

        //赋值颜色
        this.GetComponent<ImageBox>().img.GetComponent<Image>().color = Color.white;
        int tempId = cellArgs.id;
        this.GetComponent<Button>().onClick.RemoveAllListeners();
        //设置图片颜色通道
        if (cellArgs.maxBlood != -1)//判断是在线，不在线进行变黑
        {
            if (cellArgs.fightDes != null)
            {
                if (cellArgs.fightDes[0] > 0)
                {
                    this.GetComponent<Button>().onClick.AddListener(
                        delegate ()
                        {
                            Choose(cellArgs);
                            // 播放音效
                            Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
                        }
                    );
                }
                else {
                    this.GetComponent<ImageBox>().img.GetComponent<Image>().material = Saver.grepMat;
                }
            }
           
        }
        else {
            this.GetComponent<Button>().onClick.AddListener(
            delegate ()
            {
                Choose(cellArgs);
                // 播放音效
                Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
            }
            );
        }
    }
    /// <summary>
    /// 下阵操作
    /// </summary>
    public void Choose(cellDataArgs cell,int local=-1)
    {
        doubtfulSelectArgs selArgs = new doubtfulSelectArgs
        {
            cellArgs = cell,
            local = local
        };
        MVC.SendEvent("EB_DoubtfulSelect", selArgs);
    }
}
