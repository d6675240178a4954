/*
 * Small DOTween effects for an animated panel: Appear slides the dialog in and Complete pops the
 * completion mark.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 需要有动画效果的页面动画管理
/// </summary>
public class UI_animator : MonoBehaviour {

    public Image tankuang;
    public Image wancheng;

    /// <summary>
    /// 出现
    /// </summary>
    public void Appear()
    {
        // Slides the dialog to local Y 0 in 0.2 s, and the OutBack ease overshoots slightly before
        // settling.
        tankuang.rectTransform.DOLocalMoveY(0f, 0.2f).SetEase(Ease.OutBack, 1f);
    }

    /// <summary>
    /// 消失
    /// </summary>
    public void Disappear()
    {
        
    }

    /// <summary>
    /// 完成度弹出
    /// </summary>
    public void Complete()
    {
        // From makes both tweens start at the given values and end at the current ones: scale
        // shrinks from 2 over 1 s while alpha rises from 0 over 0.5 s.
        wancheng.transform.DOScale(2f, 1f).From().SetEase(Ease.OutElastic);
        wancheng.material.DOFade(0f,0.5f).From();
    }
}
