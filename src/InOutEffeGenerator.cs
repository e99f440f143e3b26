/*
 * A panel's move-in/out helper: ShowEffe slides the target up from below the screen into its
 * place, or from its place down out of the screen, then calls onDone.
 */
using UnityEngine;
using Holoville.HOTween;
using System;
using System.Collections;

public class InOutEffeGenerator
{
    public float duration = 0.3f;
    public Vector3 offset = new Vector3(0, -6.4f, 0);

    private Transform target;
    private Vector3 origin;

    public InOutEffeGenerator(Transform target)
    {
        this.target = target;
        origin = target.localPosition;
    }

    public IEnumerator ShowEffe(InOutType type, Action onDone = null)
    {
        bool moveIn = type == InOutType.moveIn;
        target.localPosition = moveIn ? origin + offset : origin;
        Tweener tw = HOTween.To(target, duration, "localPosition", moveIn ? origin : origin + offset,
                                false, moveIn ? EaseType.EaseOutSine : EaseType.EaseInSine, 0);
        yield return tw.WaitForCompletion();
        // After moving out the target goes back to its place, hidden by onDone, ready for a
        // show without the effect.
        target.localPosition = origin;
        if (onDone != null)
        {
            onDone();
        }
    }
}
