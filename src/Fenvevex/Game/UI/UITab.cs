/*
 * One tab in a group: OnChange restyles the label and icon when the Toggle turns on or off, and
 * reports its value to the group once per selection.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fenvevex.Game.UI{
	public class UITab :MonoBehaviour
	{
		/// <summary>
		/// Index 0 is the unselected label colour and index 1 the selected one.
		/// </summary>
		public Color[] color = new Color[]{new Color (149f/255, 151f/255, 177f/255), Color.white};

		public Text desc;
		public Image Icon;
		public int value;
	    public UITabs tabGroup;

	    public Sprite selectIcon;
	    public Sprite defalutIcon;

	    private bool IsSelect = false;

        public void OnChange ()
		{
		    // IsSelect stops a repeated on-state from calling the group again.
		    if (!IsSelect && GetComponent<Toggle>().isOn == true)
		    {
		        IsSelect = true;
		        // The length checks let a shorter colour array skip recolouring without an index
		        // error.
		        if (color.Length > 1)
		        {
		            desc.color = color[1];
		        }
                Icon.sprite = selectIcon;
                tabGroup.TabOnClick(value);
		    }else if (GetComponent<Toggle>().isOn == false)
		    {
		        IsSelect = false;
                if (color.Length > 0)
                {
                    desc.color = color[0];
                }
                Icon.sprite = defalutIcon;
            }
		}

		 
	}
}
