/*
 * Displays a map checkpoint in one of three states chosen by type: 1 for completed, 2 for in
 * progress and 3 for locked. Any other value leaves everything hidden. Progress for states 1 and 2
 * is read from PlayerPrefs keys suffixed with the checkpoint id.
 */
using UnityEngine;
using UnityEngine.UI;

public class Checkpoint : MonoBehaviour
{
    public GameObject completed;//已经完成

    public GameObject ok;//对勾

    public GameObject pross;//正在前进

    public GameObject unlocked;//还未解锁

    public Text number;

    public Slider speedSlider; //进度条
    public Text speed;//文本

    public Text lockDesc;

    public void Show(int type,string id)
    {
        // Everything is hidden first, so only the widgets of the chosen state stay visible.
        completed.SetActive(false);
        ok.SetActive(false);
        pross.SetActive(false);
        unlocked.SetActive(false);
        lockDesc.gameObject.SetActive(false);
        speedSlider.gameObject.SetActive(false);
        speed.gameObject.SetActive(false);
        switch (type)
        {
            case 1:
                completed.SetActive(true);
                ok.SetActive(true);
                speedSlider.gameObject.SetActive(true);
                speed.gameObject.SetActive(true);
                speedSlider.maxValue = PlayerPrefs.GetInt("mapMaxProg"+id, 0);
                // The shown progress is the stored maximum minus the stored remaining amount; for
                // example, a maximum of 10 with 4 remaining gives a value of 6 and the text 60%.
                speedSlider.value = speedSlider.maxValue - PlayerPrefs.GetInt("mapProg" + id, -1);
                // Falls back to 0% when no maximum is stored, since a maximum of 0 would otherwise
                // be a divisor.
                if (speedSlider.value > speedSlider.maxValue || speedSlider.maxValue == 0 || speedSlider.value == -1)
                {
                    speed.text = "0%";
                }
                else
                {
                    // The int cast truncates the percentage, so 2 of 3 shows as 66%.
                    speed.text = (int)(speedSlider.value / speedSlider.maxValue * 100) + "%";
                }
                break;
            case 2:
                pross.SetActive(true);
                speedSlider.gameObject.SetActive(true);
                speed.gameObject.SetActive(true);
                speedSlider.maxValue = PlayerPrefs.GetInt("mapMaxProg" + id, 0);
                // Uses the same progress calculation as the completed state.
                speedSlider.value = speedSlider.maxValue-PlayerPrefs.GetInt("mapProg" + id, -1);
                if (speedSlider.value> speedSlider.maxValue|| speedSlider.maxValue==0|| speedSlider.value==-1)
                {
                    speed.text ="0%";
                }
                else
                {
                    speed.text = (int)(speedSlider.value / speedSlider.maxValue * 100)+"%";
                }
                break;
            case 3:
                unlocked.SetActive(true);
                lockDesc.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
}
