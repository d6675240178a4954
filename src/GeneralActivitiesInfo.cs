/*
 * Unity component holding public activity fields; because it derives from MonoBehaviour, an
 * instance is made by attaching it to a GameObject, not with new.
 */
using UnityEngine;

public class GeneralActivitiesInfo : MonoBehaviour 
{
	public int id;   
	public string name;   
	/// <summary>
	/// Start and end times are held as strings, so any comparison between times needs parsing
	/// first.
	/// </summary>
	public string startTime;   
	public string endTime;   
	public int type;   
	public int requirement;   
	public int requirement1;   
	public string desc;   
	/// <summary>
	/// Rewards sit in five separate int arrays rather than one collection, so code reading them
	/// must pick each field by name.
	/// </summary>
	public int[] reward_1;   
	public int[] reward_2;   
	public int[] reward_3;   
	public int[] reward_4;   
	public int[] reward_5;   
	public int icon;   
	public int bg;  
	public int wheel;
}
