/*
 * Base of the game's screens and popups. Show activates content and attaches the panel's event
 * handlers; Hide detaches them, kills the tweens the panel manages and deactivates content.
 * Tweens handed to ManageTweenComponent (endless loops, effect sequences) live only as long as
 * the panel is open.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections.Generic;

public class Panel : MonoBehaviour
{
    public GameObject content;

    private List<IHOTweenComponent> tweenComponents = new List<IHOTweenComponent>();
    private PanelFuncGenerator _panelFuncGenerator;
    private InOutEffeGenerator _inOutEffeGenerator;

    public bool IsOpen
    {
        get { return content.activeSelf; }
    }

    public PanelFuncGenerator panelFuncGenerator
    {
        get
        {
            if (_panelFuncGenerator == null)
            {
                _panelFuncGenerator = new PanelFuncGenerator();
            }
            return _panelFuncGenerator;
        }
    }

    public InOutEffeGenerator inOutEffeGenerator
    {
        get
        {
            if (_inOutEffeGenerator == null)
            {
                _inOutEffeGenerator = new InOutEffeGenerator(content.transform);
            }
            return _inOutEffeGenerator;
        }
    }

    public virtual void Show()
    {
        // Showing an open panel again must not attach its handlers twice.
        if (IsOpen)
        {
            RemoveDelegate();
        }
        content.SetActive(true);
        AddDelegate();
    }

    public virtual void Hide()
    {
        if (IsOpen)
        {
            RemoveDelegate();
        }
        ClearTweenComponentList();
        content.SetActive(false);
    }

    protected virtual void AddDelegate()
    {
    }

    protected virtual void RemoveDelegate()
    {
    }

    protected void ManageTweenComponent(IHOTweenComponent tw)
    {
        tweenComponents.Add(tw);
    }

    public virtual void ClearTweenComponentList()
    {
        tweenComponents.ForEach(tw => tw.Kill());
        tweenComponents.Clear();
    }

    protected void HOTweenTo(object target, float duration, string prop, object endValue, bool isRelative, EaseType ease, float delay)
    {
        ManageTweenComponent(HOTween.To(target, duration, prop, endValue, isRelative, ease, delay));
    }

    protected void HOTweenTo(object target, float duration, string prop, object endValue, bool isRelative, int loops, LoopType loopType, EaseType ease, float delay)
    {
        ManageTweenComponent(HOTween.To(target, duration, new TweenParms().Prop(prop, endValue, isRelative)
            .Loops(loops, loopType).Ease(ease).Delay(delay)));
    }
}
