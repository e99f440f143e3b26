/*
 * Base of the views built around one main SlotItem. Show shows the view; Hide hides it and kills
 * the tweens it manages.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections.Generic;

public class SlotItemContainer : MonoBehaviour
{
    public SlotItem mainSlotItem;

    private List<IHOTweenComponent> tweenComponents = new List<IHOTweenComponent>();

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        tweenComponents.ForEach(tw => tw.Kill());
        tweenComponents.Clear();
        gameObject.SetActive(false);
    }

    protected void ManageTweenComponent(IHOTweenComponent tw)
    {
        tweenComponents.Add(tw);
    }
}
