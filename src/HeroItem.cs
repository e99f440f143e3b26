/*
 * A hero card: background by job and star, the hero's picture, name, level, stars, the "in use"
 * mark for team members and the second-class flag.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Show reads everything from heroInfo, so the caller sets heroInfo and the two show flags before
/// calling it. Nothing here listens for changes, so the caller calls Show again after the hero
/// changes. Sprites are looked up by name through SpriteFactory. SetSortingLayer, SetAlpha and
/// TweenToTransparent act on the card's child renderers and texts as one group.
/// </summary>
public class HeroItem : MonoBehaviour
{
    public HeroInfo heroInfo;
    public bool showInUse = true;
    public bool showSecJob = true;

    public SpriteRenderer cardBg;
    public SpriteRenderer heroImage;
    public SpriteRenderer jobFlag;
    public SpriteRenderer secJobFlag;
    public TextMesh nameTxt;
    public TextMesh levelTxt;
    public GameObject[] stars;
    public GameObject inUse;

    /// <summary>
    /// The sprite name comes only from the hero id: id 12 gives "hero-12", so star, power and class
    /// never change the picture.
    /// </summary>
    public static string GetHeroImage(HeroInfo info)
    {
        return "hero-" + info.Id;
    }

    public void Show()
    {
        cardBg.sprite = SpriteFactory.GetSpriteByName(GameConfig.CardBackgroundImage((int)heroInfo.hDesc.job, heroInfo.star));
        heroImage.sprite = SpriteFactory.GetSpriteByName(GetHeroImage(heroInfo));
        jobFlag.sprite = SpriteFactory.GetSpriteByName(heroInfo.smallJobFlagImage);
        nameTxt.text = heroInfo.name;
        levelTxt.text = string.Format("Lv.{0}", heroInfo.level);
        // Stars at or above the hero's star are hidden. With 3 stars on a 5-slot card, slots 0 to
        // 2 show. A star count above stars.Length just shows every slot.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < heroInfo.star);
        }
        inUse.SetActive(showInUse && heroInfo.isEquiped);
        secJobFlag.gameObject.SetActive(showSecJob && heroInfo.secJobDesc != null);
    }

    public void SetSortingLayer(string layer, bool includeInactive = false)
    {
        // With includeInactive false, hidden children such as an off inUse mark keep their old
        // sorting layer and show on it when later turned on; ListContainer passes true.
        foreach (Renderer r in GetComponentsInChildren<Renderer>(includeInactive))
        {
            r.sortingLayerName = layer;
        }
    }

    public void SetAlpha(Color c)
    {
        GameTool.SetToTargetColor(transform, c);
    }

    public void TweenToTransparent(float duration, float delay)
    {
        foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>())
        {
            // Each sprite and text fades to alpha 0 from its own current color, keeping its RGB.
            // Children that are inactive now are skipped. The tweens are not stored, so nothing
            // here can stop them.
            HOTween.To(sr, duration, "color", new Color(sr.color.r, sr.color.g, sr.color.b, 0), false, EaseType.Linear, delay);
        }
        foreach (TextMesh tm in GetComponentsInChildren<TextMesh>())
        {
            HOTween.To(tm, duration, "color", new Color(tm.color.r, tm.color.g, tm.color.b, 0), false, EaseType.Linear, delay);
        }
    }
}
