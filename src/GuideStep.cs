/*
 * One step of a tutorial guide, applied where the game reaches it. It acts only while its guide is
 * unfinished and the guide it follows is finished: it shows its hint (or does its own onApply),
 * and the last step of a guide finishes it.
 */
using System;
using UnityEngine;

public class GuideStep
{
    public string guide;
    public string requires;
    public string hint;
    public bool completes;
    public Action<GameObject> onApply;

    public bool isActive
    {
        get
        {
            GuideManager manager = Singleton<GuideManager>.Instance;
            return guide != null && !manager.IsGuideCompleted(guide)
                && (requires == null || manager.IsGuideCompleted(requires));
        }
    }

    public void Apply(GameObject target)
    {
        if (!isActive)
        {
            return;
        }
        if (onApply != null)
        {
            onApply(target);
        }
        else
        {
            Singleton<GuideManager>.Instance.page.ShowHint(Language.GetString(hint));
        }
        if (completes)
        {
            Singleton<GuideManager>.Instance.CompleteGuide(guide);
        }
    }
}
