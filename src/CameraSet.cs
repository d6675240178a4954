/*
 * Once at Start, enlarges an orthographic camera's size so at least 7.5 world units fit across the
 * screen.
 */
using UnityEngine;

/// <summary>
/// 固定摄像机比例
/// </summary>
public class CameraSet : MonoBehaviour
{
    // 16：9的适配比例
    private float devHeight = 13.34f;
    private float devWidth = 7.5f;

    void Start()
    {
        float _maxY = Screen.height;

        float targetY = GetComponent<Camera>().orthographicSize;
        float per = (Screen.width * 1.0f) / (Screen.height * 1.0f);
        // Visible width = 2 × size × aspect; e.g. 1080×2400 with size 5 gives 4.5, so size becomes
        // 7.5 / 0.9 ≈ 8.33.
        float h = targetY * 2 * per;
        if(h < devWidth)
        {
            targetY = devWidth / (2 * per);
            GetComponent<Camera>().orthographicSize = targetY;
        }
    }
}
