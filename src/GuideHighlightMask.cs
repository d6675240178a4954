/*
 * While isClick is true, raycasts inside the arrow rectangle pass through this mask and all others
 * hit it; while false, it catches every raycast.
 */
using UnityEngine;
using UnityEngine.UI;


public class GuideHighlightMask : MaskableGraphic, ICanvasRaycastFilter
{
	public RectTransform arrow;

	public bool isClick;

	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
	{
		if (isClick)
		{
			return !RectTransformUtility.RectangleContainsScreenPoint(arrow, sp, eventCamera);
		}else  {
            return true;
        }
	}
}
