/*
 * The pre-round side of one fighter: showing its hp bar and body, the jump onto its seat, the
 * elite flourish, the idle breathing that runs through the battle, and, while the player may
 * drag, the seat grid and the jingle of a picked-up hero.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Finds the Hero on the same GameObject on first use and tweens its body or the seat above it.
/// Idle loops are kept in idles and the jingle in one cached sequence, so ClearIdles and
/// ClearTweenComponentList can kill them later. ShowPickup hides the grid and restarts the jingle.
/// ClearPickup and EndPrepare rewind the jingle so the body goes back to its rest offset.
/// </summary>
public class HeroPrepare : MonoBehaviour
{
    public GameObject prepareGrid;
    public List<Sequence> idles = new List<Sequence>();

    public float enterDuration = 0.3f;
    public float eliteDuration = 0.3f;
    public float idleDuration = 0.6f;

    Hero _hero;
    Sequence _heroJingleObject;

    Hero hero
    {
        get
        {
            // Cached after the first lookup; a Hero must sit on this same GameObject or every
            // member below fails.
            if (_hero == null)
            {
                _hero = GetComponent<Hero>();
            }
            return _hero;
        }
    }

    Transform body
    {
        get
        {
            return hero.anim.tk2d_hero.transform;
        }
    }

    /// <summary>
    /// The picked-up hero's shake, built on first use.
    /// </summary>
    public Sequence heroJingleObject
    {
        get
        {
            if (_heroJingleObject == null)
            {
                // Loops(-1) repeats without end. The moves are relative, +0.05 then -0.05 in x, so
                // each loop ends where it began.
                _heroJingleObject = new Sequence(new SequenceParms().Loops(-1, LoopType.Restart));
                _heroJingleObject.Append(HOTween.To(body, 0.08f, "localPosition", new Vector3(0.05f, 0, 0), true, EaseType.Linear, 0));
                _heroJingleObject.Append(HOTween.To(body, 0.08f, "localPosition", new Vector3(-0.05f, 0, 0), true, EaseType.Linear, 0));
            }
            return _heroJingleObject;
        }
    }

    public void StartPrepare()
    {
        // Only a left-side fighter gets the seat grid.
        prepareGrid.SetActive(hero.IsLeftSide());
    }

    public void EndPrepare()
    {
        prepareGrid.SetActive(false);
        // Rewind stops the jingle at its start, putting the body back at rest, but keeps the
        // sequence for the next pickup.
        heroJingleObject.Rewind();
    }

    public void ShowHP()
    {
        hero.anim.hpBar.gameObject.SetActive(true);
        // The bar's x scale is the hp fraction, clamped to 0..1: 30 of 120 hp gives 0.25, and hp
        // above hpMax still gives 1.
        hero.anim.hpBar.localScale = new Vector3(Mathf.Clamp01(hero.hp / (float)hero.hpMax), 1f, 1f);
    }

    public void ShowHero()
    {
        body.gameObject.SetActive(true);
    }

    public void ShowEnterBattle(float delay)
    {
        // The seat was moved 7.25 off the field before the round; this brings it back.
        HOTween.To(transform.parent, enterDuration, "position", new Vector3(7.25f * hero.fame, 0, 0), true, EaseType.EaseOutSine, delay);
    }

    public IEnumerator ShowElite()
    {
        // Relative scale +0.3 and then -0.3, each awaited in turn, so the coroutine ends with the
        // body back at its starting scale.
        yield return StartCoroutine(HOTween.To(body, eliteDuration, "localScale", new Vector3(0.3f, 0.3f, 0), true, EaseType.EaseOutSine, 0).WaitForCompletion());
        yield return StartCoroutine(HOTween.To(body, eliteDuration, "localScale", new Vector3(-0.3f, -0.3f, 0), true, EaseType.EaseInSine, 0).WaitForCompletion());
    }

    public IEnumerator ShowIdle(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Old idles are cleared after the wait, not before it, so overlapping calls still leave
        // only the last idle running.
        ClearIdles();
        Sequence idle = new Sequence(new SequenceParms().Loops(-1, LoopType.Restart));
        idle.Append(HOTween.To(body, idleDuration, "localScale", new Vector3(0, 0.03f, 0), true, EaseType.EaseInSine, 0));
        idle.Append(HOTween.To(body, idleDuration, "localScale", new Vector3(0, -0.03f, 0), true, EaseType.EaseOutSine, 0));
        idle.Play();
        idles.Add(idle);
    }

    public void ShowPickup()
    {
        prepareGrid.SetActive(false);
        heroJingleObject.Restart();
    }

    public void ClearPickup()
    {
        heroJingleObject.Rewind();
        // Puts this object back on its parent's origin.
        transform.localPosition = Vector3.zero;
        prepareGrid.SetActive(true);
    }

    public void ClearTweenComponentList()
    {
        ClearIdles();
        if (_heroJingleObject != null)
        {
            _heroJingleObject.Kill();
            // Nulling the field lets heroJingleObject build a fresh sequence on the next use
            // instead of returning the killed one.
            _heroJingleObject = null;
        }
    }

    void ClearIdles()
    {
        idles.ForEach(s => s.Kill());
        idles.Clear();
    }
}
