using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This global-namespace type is separate from Fenvevex.Game.UI.UITabs and holds fields only.
/// </summary>
public class UITabs : MonoBehaviour
{
    public Color[] color;
    public Image[][] togglePic;
    public ToggleGroup toggleGroup;
    public Toggle[] toggles;
}
