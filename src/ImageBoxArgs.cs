using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What one ImageBox slot shows; a null part is hidden (Init) or left as it is (change). blood of
/// -1 hides the health bar. mask, tips and selectBox only count as set or not.
/// </summary>
public class ImageBoxArgs
{
	public Sprite img;
	public Sprite imgBox;
	public Sprite campImg;
	public Sprite empty;
	public Sprite imgSignInOk;
	public Sprite img_max;
	public string star;
	public string lv;
	public string num;
	public string num2;
	public string skillLv;
	public string centertext;
	public string mask;
	public string tips;
	public string selectBox;
	public int blood = -1;
	public int maxBlood;
	public bool date_fx;
}
