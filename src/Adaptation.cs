/*
 * Insets a RectTransform from the left and right when the screen is wider than the W:H reference
 * ratio. Awake runs once and applies the same inset to both sides.
 */
using UnityEngine;

public class Adaptation : MonoBehaviour
{
    public enum OrientationType
    {
        Horizontal = 0,
        Vertical = 1
    }

    public RectTransform rectTransform;
    public float W = 750;
    public float H = 1334;
    public OrientationType adType = OrientationType.Vertical;

    void Awake()
    {
        float heightforScreen = Screen.height;
        float widthforScreen = Screen.width;
        int num2 = 0;
        // Example: with 750x1334, a 1536x2048 screen gives 0.75 - 0.562 = 0.188, and 0.188 times
        // 750 truncates to 140, so each side moves in 140 units. Narrower screens keep 0.
        if (widthforScreen / heightforScreen > W / H)
        {
            Debug.Log(widthforScreen / heightforScreen + "===" + W / H + "===" + widthforScreen+"==="+heightforScreen+ "=="+(widthforScreen / heightforScreen - W / H));
            num2 = (int)((widthforScreen / heightforScreen - W / H) *750);
        }
        // A negative offsetMax.x pulls the right edge in and a positive offsetMin.x pushes the
        // left edge in. The y offsets keep their current values.
        rectTransform.offsetMax = new Vector2(-num2, rectTransform.offsetMax.y);
        rectTransform.offsetMin = new Vector2(num2, rectTransform.offsetMin.y);
    }
}
