/*
 * Shows a star rating by switching and re-skinning the star images whenever Stars is set: type
 * picks the sprite, and counts above five use a separate overflow display.
 */
using UnityEngine;
using UnityEngine.UI;

public class Star : MonoBehaviour
{
	public GameObject[] stars;
	
	private int star;

	public int type = 0;//0为绿色星星  1为红色星星

	public int Stars {
		get {
			return star;
		}
		set {

			star = value;

			if(type > 0)
			{
				for (int i = 0; i < 5; i++) {
					stars[i].GetComponent<Image>().sprite = Resources.Load ("Atlas/Pub/star_4",typeof(Sprite)) as Sprite;
				}
			}

			//设置非额外星星个数 大于零就显示星星
			for (int i = 0; i < stars.Length; i++) {
				if(i < star)
				{
					stars[i].SetActive(true);
					stars [i].GetComponent<Image> ().sprite = Resources.Load (type > 0 ? "Atlas/Pub/star_4" : "Atlas/Pub/star_1", typeof(Sprite)) as Sprite;
				}
				else
				{
					stars[i].SetActive(false);
				}
			}

			//大于5颗星星红色额外星星
			if(star - 5 > 0)
			{
				foreach (var item in stars) {
					item.SetActive(false);
				}
				for (int i = 0; i < star-5; i++) {
					stars[i].GetComponent<Image>().sprite = Resources.Load ("Atlas/Pub/star_3",typeof(Sprite)) as Sprite;
					stars[i].SetActive(true);
				}
			}
		}
	}

	void Awake()
	{
		
	}

	public void Clear()
	{
		for (int i = 0; i < 5; i++) {
			stars[i].GetComponent<Image>().sprite = null;
			
		}
	}
}
