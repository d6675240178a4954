using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The parts of the prompt box prefab.
/// </summary>
public class PromptObjArgs : MonoBehaviour
{
	public Text name;
	public Text txt_prompt;
	public GameObject btn_determine1;
	public GameObject btn_determine2;
	public GameObject btn_cancel;
}
