/*
 * Base of the hero upgrade panels that slide in beside the hero detail. AnimateOpen slides the
 * panel to its open place; AnimateClose slides it to the centre or off to the left and hides it.
 */
using UnityEngine;
using Holoville.HOTween;
using System;

public class SlideAnimatePanel : Panel
{
    public Vector3 openPos = new Vector3(2.08f, 0, -2f);
    public Vector3 centerPos = new Vector3(0, 0, -2f);
    public Vector3 leftPos = new Vector3(-2.5f, 0, -2f);

    public virtual void AnimateOpen(Action onDone = null)
    {
        HOTween.To(transform, GameData.gameConfig.funcPanelAnimDura, new TweenParms().Prop("localPosition", openPos).OnComplete(() =>
        {
            if (onDone != null) onDone();
        }));
    }

    public virtual void AnimateClose(bool moveToCenter = true, Action onDone = null)
    {
        HOTween.To(transform, GameData.gameConfig.funcPanelAnimDura, new TweenParms().Prop("localPosition", moveToCenter ? centerPos : leftPos).OnComplete(() =>
        {
            Hide();
            if (onDone != null) onDone();
        }));
    }
}
