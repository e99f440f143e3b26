/*
 * A looping pulse on its object: StartEffe scales it to scaleTo and back without end, starting
 * again from its own scale each time.
 */
using UnityEngine;
using Holoville.HOTween;

public class AutoTween : MonoBehaviour
{
    public Vector3 scaleTo = new Vector3(1.1f, 1.1f, 1f);
    public float duration = 0.5f;

    private Tweener tween;
    private Vector3 originScale;

    void Awake()
    {
        originScale = transform.localScale;
    }

    public void StartEffe()
    {
        if (tween != null) tween.Kill();
        transform.localScale = originScale;
        tween = HOTween.To(transform, duration, new TweenParms().Prop("localScale", scaleTo)
            .Loops(-1, LoopType.Yoyo).Ease(EaseType.EaseInSine));
    }

    void OnDisable()
    {
        if (tween != null) tween.Kill();
        tween = null;
    }
}
