/*
 * Shows a work counter for each index, stored in PlayerPrefs as "work" plus the index (index 2
 * uses work2, default 0).
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkBuilding : MonoBehaviour {

    public Text workText;
    public Text name;
    private int index;
    private int workNum;
	// Use this for initialization
	void Start () {
	
	}
	

    public void Init(int index) {
        this.index = index;
        workNum = PlayerPrefs.GetInt("work" + index, 0);
        workText.text = workNum + "";
        name.text = "11";
    }

    /// <summary>
    /// Init must run first; each click saves the new count and then sends EV_ReduceWork.
    /// </summary>
    public void ClickAddBtn() {
        workNum++;
        workText.text = workNum + "";
        PlayerPrefs.SetInt("work" + index, workNum);
        MVC.SendEvent("EV_ReduceWork");
    }
}
