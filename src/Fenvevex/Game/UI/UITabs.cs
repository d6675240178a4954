/*
 * Groups tabs: SetSelect turns a toggle on by 1-based index, and TabOnClick sends the stored
 * message key with the clicked tab's value.
 */
using Fenvevex.Game.Msg;
using UnityEngine;
using UnityEngine.UI;

namespace Fenvevex.Game.UI{
	public class UITabs : MonoBehaviour 
	{
		public Color[] color;
		public UITab[] toggles;
        private string msgKey;

	    public string MsgKey
	    {
	        get { return msgKey; }
	        set { msgKey = value; }
	    }

        //设置选中
	    public void SetSelect(int index)
	    {
            // Index is 1-based, so 1 selects toggles[0]; an empty array makes it do nothing.
            if(toggles.Length>0)
                toggles[index-1].GetComponent<Toggle>().isOn = true;
        }

	    public void TabOnClick(int value)
	    {
            // The value goes out in a MsgIntEntity for the view to read.
            BaseGame<BaseGame>.Instance.SendMsg(MsgKey, new MsgIntEntity(){Value = value});
	    }
	}
}
