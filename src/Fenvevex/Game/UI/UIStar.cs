/*
 * Sizes a row of star sprites from a star count. Setting Star starts a coroutine that, at frame
 * end, picks the sprite and sets the image width. Counts of 5 or less use the first sprite; higher
 * counts use the second.
 */
using System.Collections;
using System.Collections.Generic;
using Fenvevex.Game.Key;
using UnityEngine;
using UnityEngine.UI;

namespace Fenvevex.Game.UI {
	// 用于处理星星的图片
	public class UIStar :MonoBehaviour {
		/// <summary>
		/// 星星图片
		/// </summary>
		public Image starImg;

		private RectTransform rectTransform;
		
		private int star;

		public int Star
		{
			get { return star; }
			set {
			    star = value;
			    StartCoroutine(Init());
			}
		}

		// Use this for initialization
		void Awake () {
            // Cached in Awake, which Unity runs before OnEnable uses it.
            rectTransform = starImg.GetComponent<RectTransform>();
        }

        void OnEnable()
        {
            // Width and height go to zero on each enable, so no old width shows before Init runs.
            rectTransform.sizeDelta=Vector2.zero;
        }
        IEnumerator Init()
        {
            yield return new WaitForEndOfFrame();
            //处理
            if (star - 5 > 0)
            {
                starImg.sprite = LoadResource.LoadSprite(SpriteKey.STAR_SMALL_2_PATH);
                // Counts above 5 restart from 1 with the second sprite: 7 stars gives width 19 * 2
                // + 5 = 43.
                rectTransform.sizeDelta = new Vector2(19 * (star - 5) + 5, rectTransform.sizeDelta.y);
            }
            else
            {
                starImg.sprite = LoadResource.LoadSprite(SpriteKey.STAR_SMALL_1_PATH);
                // Width is 19 per star plus 5, so 3 stars gives 62 and 0 gives 5; height is kept.
                rectTransform.sizeDelta = new Vector2(19 * star + 5, rectTransform.sizeDelta.y);
            }
        }
    }
}
