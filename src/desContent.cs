using UnityEngine;

/// <summary>
/// One piece of a description line in the item window: its text, colour and optional outline.
/// </summary>
public class desContent
{
	public string content;
	public Color m_color;
	public bool isOutLine;
	public Color OutLineColor;
}
