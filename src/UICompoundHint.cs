/*
 * Closes the hint through the Close delegate, from either of its two buttons or from a direct
 * CloseWidow call.
 */
using UnityEngine;
using UnityEngine.UI;
using static Delegate;

public class UICompoundHint : MonoBehaviour {
	public Button Btn1;
	public Button Btn2;
	public FuncClose Close;
    /// <summary>
    /// Start runs once, so each button gets a single listener; Close must be assigned before any
    /// click.
    /// </summary>
    private void Start()
    {
        Btn1.onClick.AddListener(delegate() {
            Close();
        });
        Btn2.onClick.AddListener(delegate () {
            Close();
        });
    }
    public void CloseWidow()
    {
        Close();
    }
}
