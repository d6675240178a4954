/*
 * Drives the hero backpack panel. loadData sets the item prefab and, one frame-end later, asks
 * HeroController for hero data. The reply arrives through HeroBackPack, which assigns Data, and
 * that turns each hero row into an ItemEntity for the scroll view. BackClick clears the list and
 * asks HeroBackPack to close the panel.
 */
using System.Collections;
using System.Collections.Generic;
using Fenvevex.Game.Controller.Hero;
using Fenvevex.Game.Entity;
using Fenvevex.Game.Key;
using Fenvevex.Game.MsgKey;
using Fenvevex.Game.Service;
using Fenvevex.Game.SqlEntity;
using Fenvevex.Game.StaticEntity;
using Fenvevex.Game.UIEntity;
using Fenvevex.Game.UIKey;
using Fenvevex.Game.View.Hero;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Fenvevex.Game.UI.Hero {
	public class UIHeroBackPack : MonoBehaviour {
        /// <summary>
		/// 可滚动容器
		/// </summary>
		public Transform content;

        public  UIScrollView ScrollView;
        /// <summary>
		/// 数量
		/// </summary>
		public Text packNum;

        public UITabs tabs;

        /// <summary>
        /// 英雄数据
        /// </summary>
	    private List<DBHero> data;

      
        /// <summary>
        /// Write-only: each assignment resets the tab group's message key and rebuilds the whole
        /// list.
        /// </summary>
        public List<DBHero> Data
	    {
	        set
	        {
                tabs.MsgKey = string.Empty;
	            data = value;
                // The coroutine reads the data field when it resumes, so two assignments in one
                // frame both build from the later list.
                StartCoroutine(InitLoadHero());
	        }
	    }

	    public void loadData()
	    {
	        // The prefab path is set before the request, so it is ready when the reply fills the
	        // list.
	        ScrollView.PrefabsPath = UIComKey.UI_ITEM;
            StartCoroutine(LoadHeroData());
        }

        IEnumerator LoadHeroData()
        {
            yield return new WaitForEndOfFrame();
            BaseGame<HeroController>.Instance.SendMsg(HeroMsgKey.LOAD_HERO_DATA_DESC, null);
        }

        IEnumerator InitLoadHero()
        {
            yield return new WaitForEndOfFrame();
            List<BaseEntity> entitys = new List<BaseEntity>();

            for (int i = 0; i < data.Count; i++)
            {
                DBHero hero = data[i];
                StaticHero static_hero = BaseGame<HeroController>.Instance.GetStaticHero(hero.TableID);
                ItemEntity entity = new ItemEntity();
                entity.Id = hero.Id;
                // Index is 1-based: the first hero gets 1.
                entity.Index = i + 1;
                entity.Star = hero.Star;
                entity.Lv = hero.Lv;
                entity.MsgKey = HeroMsgKey.HERO_ITEM_CLICK;
                // Without a static record, the item keeps no camp or icon, and UIItem then hides
                // the camp badge.
                if (static_hero != null)
                {
                    entity.Camp = static_hero.HeroCamp;
                    entity.Icon = SpriteKey.HERO_ICON_PATH + static_hero.ImagePic;
                }
                
                entitys.Add(entity);
            }
            ScrollView.Data = entitys;

        }

        /// <summary>
		/// 地图按钮事件
		/// </summary>
		public void MapClick()
        {

        }

        /// <summary>
		/// 添加数量事件
		/// </summary>
		public void AddNumClick()
        {
        }

        public void BackClick()
        {
            // Content is cleared before the close message because the handler destroys this
            // panel's GameObject.
            ScrollView.ClearContent();
            BaseGame<HeroBackPack>.Instance.SendMsg(ComKey.BACK_MAIN_MSG_KEY, null);
          
        }
       
    }
}
