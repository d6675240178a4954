/*
 * Shows a buff icon with a mask that counts down its remaining rounds. Each UpdRound call spends
 * one round and tweens the mask, and the icon destroys itself once the count reaches zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BuffState : MonoBehaviour
{
    public Image buffer;
    public Image mask;

    public int CurRound;
    public int MaxRound;

    public int type;
    
    public void Init(int type,int maxRound)
    {
        this.type = type;
        CurRound = maxRound;
        MaxRound = maxRound;
        buffer.sprite = Resources.Load("Atlas/Icon/State/state_" + type, typeof(Sprite)) as Sprite;
    }

    public void UpdRound()
    {
        if (CurRound>0)
        {
            CurRound--;
        }
        UpdMask();
    }
    public void UpdMask()
    {
        // With 2 of 4 rounds left, the fill tweens to 0.5 over 0.2 seconds.
        mask.DOFillAmount(CurRound * 1.0f / MaxRound, 0.2f).OnComplete(() => {
            if (CurRound == 0)
            {
                Destroy(gameObject);
            }
        });
    }
}
