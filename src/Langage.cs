/*
 * Once, at Awake, fills the attached Text component (if there is one) with the joined translations
 * of every key in keys.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Langage : MonoBehaviour {
	public String[] keys;  
 
	void Awake()
	{
		string text = string.Empty;
		foreach(string key in keys)
		{
			text += DataTools.GetLangAge(key);
		}  
		Text txt = gameObject.GetComponent<Text>();
		if(txt != null)
		{ 
			txt.text = text;
		}
	}
 

}
