/*
 * Drives a reusable item cell built from optional child widgets. Reset returns the cell to a
 * default look: icon, background and camp are visible, and every other extra is hidden. Init casts
 * its arguments to UIComItemArgs and turns each child on only when the matching argument carries
 * data, loading sprites from Resources by path. Most blocks skip a child whose reference is
 * unassigned, so one prefab can carry any subset of the widgets. After Init, Disable can grey the
 * icon and SelectItem can toggle the selection mark.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
public class UIComItem : BaseItem
{   
    /// <summary>
    /// Starts at -1 and is never changed by Reset or Init, so a caller sets it after Init if it
    /// needs one.
    /// </summary>
    private int m_sqlId = -1;
    public int sqlId
    {
        get
        {
            return m_sqlId;
        }
        set
        {
            m_sqlId = value;
        }
    }
    public Image icon;
    public Image bgIcon;
    public Text lv;
    public Image campIcon;
    public GameObject camp;
    public Star star;
    public GameObject bottomBtn;
    public Text btnText;
    public GameObject red;
    public Text bottomNum;
    public Image color;
    public Image add;
    public Slider slider;
    public Text midleText;
    public Slider expSlider;
    public Text expDesc;
    public GameObject selectOk;
    public Text txtHint;
    private void ScrollCellIndex(int idx)
    {   
        string strName = "Cell " + idx.ToString();
    }

    /// <summary>
    /// Call this before the cell is reused. It zeroes rotation and hides every optional extra. The
    /// background goes back to itembg, the same sprite Init picks for a star count below 5.
    /// </summary>
    public override void Reset()
    {
        // Re-enables the Button component, so a cell whose button was disabled before becomes
        // clickable again.
        if (GetComponent<Button>() != null)
        {
            GetComponent<Button>().enabled = true;
        }
        transform.rotation = Quaternion.Euler(0, 0, 0);
        if (icon != null)
        {
            icon.sprite = null;
            // A null material makes the Image fall back to its default material. This removes any
            // grey material left by Init or Disable.
            icon.material = null;
            icon.gameObject.SetActive(true);
        }
        if (bgIcon != null)
        {
            bgIcon.sprite = Resources.Load("Atlas/Common/itembg", typeof(Sprite)) as Sprite;
            bgIcon.gameObject.SetActive(true);

        }
        if (lv != null)
        {
            lv.gameObject.SetActive(false);
        }
        if (camp != null)
        {   
            camp.GetComponent<Image>().sprite = null;
            camp.SetActive(true);
        }
        if (star)
        {
            star.gameObject.SetActive(false);
        }
        if (bottomNum)
        {
            bottomNum.gameObject.SetActive(false);
        }
        if (bottomBtn)
        {
            bottomBtn.gameObject.SetActive(false);
        }
        if (color)
        {
            color.gameObject.SetActive(false);
        }
        if (add)
        {
            add.gameObject.SetActive(false);
        }
        if (red)
        {
            red.gameObject.SetActive(false);
        }
        if (slider)
        {
            slider.gameObject.SetActive(false);
        }
        if (midleText)
        {
            midleText.gameObject.SetActive(false);
        }
        if (expSlider)
        {
            expSlider.gameObject.SetActive(false);
        }
        if (expDesc)
        {
            expDesc.gameObject.SetActive(false);
        }
        if (txtHint != null)
        {
            txtHint.gameObject.SetActive(false);
        }
        if (selectOk)
        {
            selectOk.SetActive(false);
        }
    }
    public override void Init(BaseItemArgs itemArgs)
    {
        // This is an explicit cast. Any other BaseItemArgs subtype throws InvalidCastException,
        // and null args fail at the first field access.
        UIComItemArgs comItemArgs = (UIComItemArgs)itemArgs;
        if (icon != null)
        {
            // The UnityEngine.Object bool conversion is false for a null or destroyed sprite. In
            // that case the icon is hidden instead of left blank.
            if (comItemArgs.icon)
            {
                icon.sprite = comItemArgs.icon;
                icon.gameObject.SetActive(true);
            }
            else
            {
                icon.gameObject.SetActive(false);
            }
            // The grey material is loaded from Resources on every call. Without the flag the
            // material is cleared, so a recycled cell never keeps its grey look.
            if (comItemArgs.iconDisabled)
            {
                Material material = Resources.Load(PrefabsKey.GreyMaterial, typeof(Material)) as Material;
                icon.material = (material);
            }
            else
            {
                icon.material = (null);
            }

        }
        if (lv != null)
        {
            // A null or empty level string hides the label. Both cases count as no level.
            if (comItemArgs.lv != null && !comItemArgs.lv.Equals(string.Empty))
            {
                lv.gameObject.SetActive(true);
                lv.text = comItemArgs.lv;
            }
            else
            {
                lv.gameObject.SetActive(false);
            }
        }
        if (star)
        {
            // Fragments never show stars, even with star above zero.
            if (comItemArgs.star>0 && !comItemArgs.fragment)
            {
                star.gameObject.SetActive(true);
                star.Stars = comItemArgs.star;
            }
            else
            {
                star.gameObject.SetActive(false);
            }
        }
       if (bgIcon != null)
        {   
            
            // The background depends only on star: exactly 5 gives bgitem_2, above 5 gives item_3,
            // and anything else gives itembg. For example, star 6 selects item_3.
            if(comItemArgs.star == 5)
            {   
                bgIcon.sprite = Resources.Load("Atlas/Common/bgitem_2", typeof(Sprite)) as Sprite;
            }
            else if(comItemArgs.star > 5)
            {
                bgIcon.sprite = Resources.Load("Atlas/Common/item_3", typeof(Sprite)) as Sprite;
            }
            else
            {
                bgIcon.sprite = Resources.Load("Atlas/Common/itembg", typeof(Sprite)) as Sprite;
                // This branch and the camp branch write star.Stars only when star is assigned,
                // so a prefab that has bgIcon or camp may omit star.
                if (star)
                {
                    star.Stars = comItemArgs.star;
                }
            }
        }
        if (camp != null)
        {
            // A camp of zero hides the whole camp block. Any other value builds the icon path from
            // the number: camp 3 loads "Atlas/Icon/camp/jiuguan_hero_3".
            if (comItemArgs.camp != 0)
            {   
                camp.SetActive(true);
                // The default frame is set first so that the star checks below can override it.
                // For example, star 7 ends on zhenying_img_3, star 5 on zhenying_img_2, and star 4
                // keeps this default.
                camp.GetComponent<Image>().sprite = Resources.Load("Atlas/Common/jiuguan_hero_111", typeof(Sprite)) as Sprite;
                campIcon.sprite = Resources.Load("Atlas/Icon/camp/jiuguan_hero_" + comItemArgs.camp, typeof(Sprite)) as Sprite;
                if (star)
                {
                    star.Stars = comItemArgs.star;
                }
                if (comItemArgs.star == 5)
                {
                    camp.GetComponent<Image>().sprite = Resources.Load("Atlas/Common/zhenying_img_2", typeof(Sprite)) as Sprite;
                }
                if (comItemArgs.star > 5)
                {
                    camp.GetComponent<Image>().sprite = Resources.Load("Atlas/Common/zhenying_img_3", typeof(Sprite)) as Sprite;
                }
            }
            else
            {
                camp.SetActive(false);
            }
        }
        if (bottomNum)
        {
            if (comItemArgs.bnum != null && !comItemArgs.bnum.Equals(string.Empty))
            {
                bottomNum.gameObject.SetActive(true);
                bottomNum.text = comItemArgs.bnum;
            }
            else
            {
                bottomNum.gameObject.SetActive(false);
            }
        }
        if (bottomBtn)
        {
            // The button is shown only for a non-empty btnNum. btnText is written without a null
            // check, so a prefab with bottomBtn also needs btnText.
            if (comItemArgs.btnNum != null && !comItemArgs.btnNum.Equals(string.Empty))
            {
                bottomBtn.gameObject.SetActive(true);
                btnText.text = comItemArgs.btnNum;
            }
            else
            {
                bottomBtn.gameObject.SetActive(false);
            }
        }
        if (color)
        {
            // A quality of zero or less hides the frame. Quality 2 loads
            // "Atals_new/UITiejiangpu/item_q_2".
            if (comItemArgs.color > 0)
            {
                color.gameObject.SetActive(true);
                color.sprite = Resources.Load("Atals_new/UITiejiangpu/item_q_" + comItemArgs.color, typeof(Sprite)) as Sprite;
            }
            else
            {
                color.gameObject.SetActive(false);
            }
        }
        if (add)
        {
            add.gameObject.SetActive(comItemArgs.add);
        }
        if (red)
        {
            red.gameObject.SetActive(comItemArgs.red);
        }
        if (slider)
        {
            // Index 0 is the current value and index 1 the maximum, so arrays shorter than two
            // hide the slider. maxValue is set first because Slider clamps value to its range.
            // With [30, 100], setting value first against an old max of 10 would clamp it to 10.
            if (comItemArgs.sliderValue != null && comItemArgs.sliderValue.Length > 1)
            {
                slider.maxValue = comItemArgs.sliderValue[1];
                slider.value = comItemArgs.sliderValue[0];
                slider.gameObject.SetActive(true);
            }
            else
            {
                slider.gameObject.SetActive(false);
            }
        }
        if (midleText)
        {
            if (comItemArgs.midelDesc != null && !comItemArgs.midelDesc.Equals(string.Empty))
            {
                midleText.text = comItemArgs.midelDesc;
                midleText.gameObject.SetActive(true);
            }
            else
            {
                midleText.gameObject.SetActive(false);
            }
        }
        if (expSlider)
        {
            // Uses the same [current, max] layout and the same max-first order as the slider
            // above.
            if (comItemArgs.expMax != null && comItemArgs.expMax.Length > 1)
            {
                expSlider.maxValue = comItemArgs.expMax[1];
                expSlider.value = comItemArgs.expMax[0];
                expSlider.gameObject.SetActive(true);
            }
            else
            {
                expSlider.gameObject.SetActive(false);
            }
        }
        if (expDesc)
        {
            if (comItemArgs.expDesc != null && !comItemArgs.expDesc.Equals(string.Empty))
            {
                expDesc.text = comItemArgs.expDesc;
                expDesc.gameObject.SetActive(true);
            }
            else
            {
                expDesc.gameObject.SetActive(false);
            }
        }

        if (txtHint != null)
        {
            if (comItemArgs.txtHint != null && !comItemArgs.txtHint.Equals(string.Empty))
            {
                txtHint.gameObject.SetActive(true);
                txtHint.text = comItemArgs.txtHint;
            }
            else
            {
                txtHint.gameObject.SetActive(false);
            }
        }

        if (selectOk)
        {   
            // Written every time so that a recycled cell never keeps a stale selection mark.
            if(comItemArgs.select){
                selectOk.SetActive(true);
            }else{
                selectOk.SetActive(false);
            }
        }
    }
    /// <summary>
    /// This property is write-only. It applies the same grey-material switch as iconDisabled in
    /// Init, but at any later time. It uses icon without a null check.
    /// </summary>
    public bool Disable
    {
        set
        {
            if (value)
            {
                Material material = Resources.Load(PrefabsKey.GreyMaterial, typeof(Material)) as Material;
                icon.material = (material);
            }
            else
            {
                icon.material = null;
            }
        }
    }

    /// <summary>
    /// Flips the selection mark based on its own active state. Calling it twice restores the
    /// original state.
    /// </summary>
    public void SelectItem()
    {
        if (selectOk)
        {
            if (selectOk.activeSelf)
            {
                selectOk.SetActive(false);
            }
            else
            {
                selectOk.SetActive(true);
            }
        }
    }

}
