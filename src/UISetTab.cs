/*
 * Collapses or expands a column of three menu entries when BtnUpOrDown is clicked. OnClick flips
 * the direction flag and swaps the button sprite. Update then acts on BtnSet, Active and FuLi in
 * turn, one step every 0.02 seconds. The background Image is switched off at the end of collapsing
 * and on at the start of expanding.
 */
using UnityEngine;
using UnityEngine.UI;
public class UISetTab : MonoBehaviour
{

    public Transform BtnSet;
    public Transform Active;
    public Transform FuLi;
    public Button BtnUpOrDown;
    public Image bg;
    /// <summary>
    /// Counts up every frame and resets after passing 0.06. The steps therefore keep repeating
    /// about every 0.06 seconds while a direction holds, re-applying the same states.
    /// </summary>
    private float realTime=0;
    /// <summary>
    /// True means collapsing, and it starts true, so the menu hides itself on load.
    /// </summary>
    private bool isUpOrDown = true;

    public void Start() {
        BtnUpOrDown.onClick.AddListener(delegate() {
            OnClick();
        });
    }

    private void Update()
    {
        realTime += Time.deltaTime;
        if (isUpOrDown)
        {
            if (realTime > 0.02f)
            {
                BtnSet.gameObject.SetActive(false);
            }
            if (realTime > 0.04f)
            {
                Active.gameObject.SetActive(false);
            }
            if (realTime > 0.06f)
            {
                FuLi.gameObject.SetActive(false);
                bg.GetComponent<Image>().enabled=false;
                realTime = 0;
            }
        }
        if (!isUpOrDown)
        {
            if (realTime > 0.02f)
            {
                bg.GetComponent<Image>().enabled = true;
                BtnSet.gameObject.SetActive(true);
            }
            if (realTime > 0.04f)
            {
                Active.gameObject.SetActive(true);
            }
            if (realTime > 0.06f)
            {
                FuLi.gameObject.SetActive(true);
                realTime = 0;
            }
        }
    }

    public void OnClick()
    {   
        // Flipping the flag is all that starts the reverse sequence. realTime is not reset, so the
        // first step may come sooner than 0.02 seconds.
        isUpOrDown = !isUpOrDown;
        if(isUpOrDown){
            BtnUpOrDown.GetComponent<Image>().sprite = Resources.Load("Atals_new/UImain/main_btn_up_2", typeof(Sprite)) as Sprite;
        }else{
            BtnUpOrDown.GetComponent<Image>().sprite = Resources.Load("Atals_new/UImain/main_btn_up_1", typeof(Sprite)) as Sprite;
        }
    }
    
}
