/*
 * The visible side of one fighter: body sprite, hp bar, a popup text for damage, heals and misses,
 * and the skill banner. Each effect is a coroutine that the battle queues through Play and that
 * ends in game time; Refresh shows or hides the fighter for its empty or dead state, the body with
 * the hero's picture from the body's sprite collection.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Turns one fighter's state into on-screen feedback, reading it from the Hero component on the
/// same object. Refresh sets the sprite, tint and hp bar at once with no tween. The IEnumerator
/// methods run HOTween tweens and yield until each one completes, so a caller that yields on them
/// waits for the effect to end. Damage, heal and miss text all go through Popup, which reuses one
/// TextMesh. InitSkillPreface has to set the icon and name before ShowSkillPreface reveals them,
/// and pickups are handed on to the HUD singleton.
/// </summary>
public class HeroAnimation : BaseAnimation
{
    public tk2dSprite tk2d_hero;
    /// <summary>
    /// Its x scale is the hp fraction.
    /// </summary>
    public Transform hpBar;
    public TextMesh popupTxt;
    public SpriteRenderer skillIcon;
    public TextMesh skillNameTxt;

    public float popupDuration = 0.5f;
    public float hpDuration = 0.3f;
    public float dieDuration = 0.4f;
    public float prefaceDuration = 0.6f;
    public Color damageColor = Color.white;
    public Color magicColor = new Color(0.6f, 0.6f, 1f, 1f);
    public Color healColor = new Color(0.3f, 1f, 0.3f, 1f);

    Hero _hero;

    Hero hero
    {
        get
        {
            // A missing Hero leaves the field null, so the lookup runs again on the next access.
            if (_hero == null)
            {
                _hero = GetComponent<Hero>();
            }
            return _hero;
        }
    }

    public void Refresh()
    {
        bool show = !hero.IsDeadOrNull();
        tk2d_hero.gameObject.SetActive(show);
        // Puts the tint back because PlayDie fades the alpha to zero; without this a fighter shown
        // again would stay invisible.
        tk2d_hero.color = Color.white;
        hpBar.gameObject.SetActive(show);
        if (show)
        {
            tk2d_hero.SetSprite(tk2d_hero.Collection, HeroItem.GetHeroImage(hero.heroInfo));
            // The float cast makes the division fractional, e.g. hp 30 of hpMax 120 gives an x
            // scale of 0.25; the clamp keeps overheal or negative hp within 0 to 1.
            hpBar.localScale = new Vector3(Mathf.Clamp01(hero.hp / (float)hero.hpMax), 1f, 1f);
        }
        popupTxt.gameObject.SetActive(false);
        ShowPreface(false);
    }

    public void InitSkillPreface(string iconName, string skillName)
    {
        skillIcon.sprite = SpriteFactory.GetSpriteByName(iconName);
        skillNameTxt.text = skillName;
    }

    public IEnumerator ShowSkillPreface()
    {
        ShowPreface(true);
        yield return new WaitForSeconds(prefaceDuration);
        ShowPreface(false);
    }

    void ShowPreface(bool show)
    {
        skillIcon.gameObject.SetActive(show);
        skillNameTxt.gameObject.SetActive(show);
    }

    public IEnumerator ShowDamage(float dmg, bool isCrt, bool isMagic)
    {
        // Shows the rounded amount, e.g. a magic crit of 12.6 reads "-13!" in magicColor.
        return Popup(string.Format(isCrt ? "-{0}!" : "-{0}", Mathf.RoundToInt(dmg)), isMagic ? magicColor : damageColor);
    }

    public IEnumerator ShowHeal(float heal, bool isCrt)
    {
        return Popup(string.Format(isCrt ? "+{0}!" : "+{0}", Mathf.RoundToInt(heal)), healColor);
    }

    IEnumerator Miss()
    {
        return Popup("Miss", damageColor);
    }

    IEnumerator Popup(string text, Color color)
    {
        popupTxt.text = text;
        popupTxt.color = color;
        // Resets the start point because the tween below moves relative to it; without this each
        // popup would drift higher than the last.
        popupTxt.transform.localPosition = Vector3.zero;
        popupTxt.gameObject.SetActive(true);
        yield return StartCoroutine(HOTween.To(popupTxt.transform, popupDuration, "localPosition", new Vector3(0, 0.5f, 0), true, EaseType.EaseOutSine, 0).WaitForCompletion());
        popupTxt.gameObject.SetActive(false);
    }

    public IEnumerator TweenHp(float hp, float hpMax)
    {
        // Tweens to an absolute scale, e.g. hp 45 of 90 shrinks the bar to 0.5.
        yield return StartCoroutine(HOTween.To(hpBar, hpDuration, "localScale", new Vector3(Mathf.Clamp01(hp / hpMax), 1f, 1f), false, EaseType.Linear, 0).WaitForCompletion());
    }

    public IEnumerator PlayDie()
    {
        yield return StartCoroutine(HOTween.To(tk2d_hero, dieDuration, "color", new Color(1f, 1f, 1f, 0f), false, EaseType.Linear, 0).WaitForCompletion());
        // The hp bar is hidden along with the body so the dead seat looks empty, as Refresh shows
        // it.
        tk2d_hero.gameObject.SetActive(false);
        hpBar.gameObject.SetActive(false);
    }

    public IEnumerator PickupMoney(int coins)
    {
        yield return StartCoroutine(Singleton<HUD>.Instance.PickupMoney(coins));
    }

    public IEnumerator PickupItem(int totalItems, int count)
    {
        yield return StartCoroutine(Singleton<HUD>.Instance.PickupItem(totalItems, center, "loot-box", count));
    }
}
