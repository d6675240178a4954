/*
 * Calls the assigned Close delegate when its button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBuyWidow : MonoBehaviour
{
	public Button Btn;
	public Delegate.FuncClose Close;
	// Use this for initialization
	void Start ()
	{
		Btn.onClick.AddListener (delegate {
			Close ();
		});
	}
	
}
