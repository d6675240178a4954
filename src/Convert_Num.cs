/*
 * Submits the InputField text when the button is clicked: UseRedemptionCode on the game
 * singleton's lorrofenUtil receives it, then Close is invoked.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Convert_Num : MonoBehaviour {
    public InputField input;
    public Button Btn;
    string inputNum;
    public Delegate.FuncClose Close;
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	public void Update () {
        if (input.isFocused)
        {
            inputNum = input.text;
        }
        else
        {
            // Rebound on every unfocused frame, leaving one listener that reads input.text at
            // click time.
            Btn.onClick.RemoveAllListeners();
            Btn.onClick.AddListener(() =>
            {
                OnClickGet(input.text);

            });
        }
	}
    public void OnClickGet(string str)
    {
        Singleton<Game>.Instance.lorrofenUtil.UseRedemptionCode(str);
        Close();
    }
}
