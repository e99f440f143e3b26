/*
 * The star burst around a rare card: Show turns the stars on and pulses them one after another
 * without end; Hide stops them.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections.Generic;

public class StarsEffe : MonoBehaviour
{
    public Transform[] stars;

    private List<Tweener> tweens = new List<Tweener>();

    public void Show()
    {
        Hide();
        gameObject.SetActive(true);
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].localScale = Vector3.zero;
            tweens.Add(HOTween.To(stars[i], 0.5f, new TweenParms().Prop("localScale", Vector3.one)
                .Delay(0.15f * i).Loops(-1, LoopType.Yoyo).Ease(EaseType.EaseOutSine)));
        }
    }

    public void Hide()
    {
        tweens.ForEach(tw => tw.Kill());
        tweens.Clear();
        gameObject.SetActive(false);
    }
}
