/*
 * The blocking "connecting" overlay: a dark mask fades in over the screen while the game waits
 * on the network, and fades out again when the wait ends.
 */
using UnityEngine;
using Holoville.HOTween;

public class LoadingPanel : MonoBehaviour
{
    public GameObject content;
    public SpriteRenderer mask;
    public float maskAlpha = 0.6f;
    public float fadeDuration = 0.3f;

    private Tweener fade;

    public void ShowForSyn(bool immediately)
    {
        content.SetActive(true);
        if (fade != null) fade.Kill();
        Color c = mask.color;
        mask.color = new Color(c.r, c.g, c.b, 0);
        fade = HOTween.To(mask, fadeDuration, "color", new Color(c.r, c.g, c.b, maskAlpha), false, EaseType.Linear, 0);
    }

    public void HideForSyn()
    {
        if (fade != null) fade.Kill();
        Color c = mask.color;
        fade = HOTween.To(mask, fadeDuration, new TweenParms().Prop("color", new Color(c.r, c.g, c.b, 0))
            .OnComplete(() => content.SetActive(false)));
    }
}
