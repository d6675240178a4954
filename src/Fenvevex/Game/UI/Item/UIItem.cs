/*
 * Shows one list cell from an ItemEntity. InitLoad starts a coroutine that hides all optional
 * overlays, then turns back on only those the entity asks for, waiting for the end of a frame
 * before each. OnClick sends the entity's own message key with the entity attached, so each caller
 * chooses which handler hears the click.
 */
using System.Collections;
using System.Collections.Generic;
using Fenvevex.Game.Key;
using Fenvevex.Game.Msg;
using Fenvevex.Game.UI.Hero;
using Fenvevex.Game.UIEntity;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

namespace Fenvevex.Game.UI.Item
{
    public class UIItem : BaseItem
    {
        /// <summary>
        /// 背景框
        /// </summary>
        public Image Bg;

        /// <summary>
        /// 图标
        /// </summary>
        public Image Icon;

        /// <summary>
        /// 背板
        /// </summary>
        public Image Color;

        /// <summary>
        /// 选中框
        /// </summary>
        public Image SelectOk;

        /// <summary>
        /// 加入
        /// </summary>
        public Image Add;

        /// <summary>
        /// 小阵营
        /// </summary>
        public Image Camp;

        /// <summary>
        /// 阵营图标
        /// </summary>
        public Image CampIcon;

        /// <summary>
        /// 等级
        /// </summary>
        public Text Lv;

        /// <summary>
        /// 星级
        /// </summary>
        public UIStar star;

        protected override void InitLoad()
        {
            // InitLoad is the base class hook; drawing runs as a coroutine so it can wait for
            // frame ends.
            StartCoroutine(Init());
        }

        public void OnClick()
        {
            if (Entity != null)
            {
                // The message key comes from the entity; the hero backpack sets HERO_ITEM_CLICK.
                BaseGame<BaseGame>.Instance.SendMsg(Entity.MsgKey, new ItemMsg(){Entity = Entity});
            }
        }

        /// <summary>
        /// Hides only the overlays; Icon, Bg and CampIcon keep their sprites until Init sets them
        /// again.
        /// </summary>
        public void ResetItem()
        {
            Color.gameObject.SetActive(false);
            SelectOk.gameObject.SetActive(false);
            Add.gameObject.SetActive(false);
            Camp.gameObject.SetActive(false);
            Lv.gameObject.SetActive(false);
            star.gameObject.SetActive(false);
        }

        IEnumerator Init()
        {
           
            yield return new WaitForEndOfFrame();
            ResetItem();
            yield return new WaitForEndOfFrame();
            // A direct cast: a null Entity passes and skips drawing, but any other BaseEntity type
            // throws InvalidCastException.
            ItemEntity entity = (ItemEntity)Entity;
            if (entity != null)
            {
                //图标
                if (entity.Icon != null)
                {
                    // With a null path, Icon keeps whatever sprite it already had.
                    Icon.sprite = LoadResource.LoadSprite(entity.Icon);
                }
                if (entity.IsSelect == true)
                {
                    yield return new WaitForEndOfFrame();
                    SelectOk.gameObject.SetActive(true);
                }
                if (entity.IsAdd == true)
                {
                    yield return new WaitForEndOfFrame();
                    Add.gameObject.SetActive(true);
                }
                if (entity.IsDisable == true)
                {
                    //添加灰色材料
                    yield return new WaitForEndOfFrame();
                    Icon.material = LoadResource.LoadMaterial(MaterialKey.GreyMaterial);
                }
                else
                {
                    // Clearing the material removes any grey material from an earlier disabled
                    // draw.
                    Icon.material = null;
                }
                if (entity.Camp > 0)
                {
                    yield return new WaitForEndOfFrame();
                    Camp.gameObject.SetActive(true);
                     // Camp 2, for example, loads CAMP_PATH + "2".
                     CampIcon.sprite = LoadResource.LoadSprite(SpriteKey.CAMP_PATH + entity.Camp);
                }
                if (entity.Color > 0)
                {
                    yield return new WaitForEndOfFrame();
                    Color.gameObject.SetActive(true);
                     // The colour number picks the backing sprite, so 3 loads COLOR_PATH + "3".
                     Color.sprite = LoadResource.LoadSprite(SpriteKey.COLOR_PATH + entity.Color);
                }
                if(entity.Lv > 0)
                {
                    yield return new WaitForEndOfFrame();
                    Lv.gameObject.SetActive(true);
                    Lv.text = "" + entity.Lv;
                }

                if (entity.Star > 0)
                {
                    // Three bands: above 5, exactly 5, and 1 to 4 pick different Camp and Bg
                    // sprites; Camp's sprite changes even when the camp badge stays hidden.
                    if (entity.Star > 5)
                    {
                        Camp.sprite = LoadResource.LoadSprite("Atlas/Common/zhenying_img_3");
                        Bg.sprite = LoadResource.LoadSprite("Atlas/Common/item_3");
                    }
                    else if (entity.Star == 5)
                    {
                        Camp.sprite = LoadResource.LoadSprite("Atlas/Common/zhenying_img_2");
                        Bg.sprite = LoadResource.LoadSprite("Atlas/Common/bgitem_2");
                    }
                    else
                    {
                        Camp.sprite = LoadResource.LoadSprite("Atlas/Common/jiuguan_hero_111");
                        Bg.sprite = LoadResource.LoadSprite("Atlas/Common/itembg");
                    }
                    // The star widget is turned on before Star is set, because the setter starts a
                    // coroutine on it.
                    star.gameObject.SetActive(true);
                    star.Star = entity.Star;
                }
            }
        }
    }
}
