using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Star row: MaxStars sets how many stars are shown and CurStar sets how many are lit.
/// </summary>
public class HeroClass : MonoBehaviour
{
    public GameObject[] group;    // Array of starts object

    private int max_star;     // Max star count for menu
    private int cur_star;     // Current star count for menu

    /// <summary>
    /// Hides every star and turns off every toggle.
    /// </summary>
    private void hide()
    {
        for (int i = 0; i < group.Length; i++)
        {
            group[i].SetActive(false);
            group[i].GetComponent<Toggle>().isOn = false;
        }
    }

    public int MaxStars
    {
        get
        {
            return max_star;
        }
        set
        {
            // Count max star 
            max_star = value;
            // Disable all star objects
            hide();
            // Enabled max_star first star objects
            for (int i = 0; i < group.Length; i++)
            {
                if (i < max_star)
                {
                    group[i].SetActive(true);
                }
            }
        }
    }

    public int CurStar
    {
        get
        {
            return cur_star;
        }
        set
        {
            cur_star = value;
            // Enable objects
            for (int i = 0; i < group.Length; i++)
            {
                // Stars past cur_star are not turned off here; lowering the value leaves them lit
                // until MaxStars is set again.
                if (i < cur_star)
                {
                    // Make object enabled
                    group[i].GetComponent<Toggle>().isOn = true;
                }
            }
        }
    }

}
