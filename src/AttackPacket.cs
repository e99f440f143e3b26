/*
 * Carries one attack from a source hero to its targets and runs it as battle coroutines. Apply
 * queues four steps on Battle in order: the skill banner and forward hop, the effect animation,
 * hit resolution, and the move back. ApplyPassive queues only the effect animation and resolution.
 * DoApply rolls each target's hit with IsMiss, runs every target handler on targets that are hit,
 * then plays the queued hero effects and refreshes the status icons.
 */
using Holoville.HOTween;
using Model;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class AttackPacket
{
    [NonSerialized]
    public Skill skill;
    /// <summary>
    /// When false, Preface skips the skill icon and name banner but still does the hop.
    /// </summary>
    public bool isSkill = true;
    public TargetChoice targetChoice;
    public Attack attack;
    public Hero[] targets;
    public Hero source;
    /// <summary>
    /// Name of the effect animation package; when it is empty, Fight logs a warning and plays
    /// nothing.
    /// </summary>
    public string se;
    private int turns;
    public void ApplyPassive()
    {
        Battle.AddIEnumerator(Fight());
        Battle.AddIEnumerator(DoApply());
    }
    public void Apply()
    {
        //调用战斗中的攻击前奏动画
        Battle.AddIEnumerator(Preface());
        //调用战斗中的攻击战斗动画
        Battle.AddIEnumerator(Fight());
        //调用战斗中效果应用
        Battle.AddIEnumerator(DoApply());
        //调用战斗结束动画
        Battle.AddIEnumerator(Finish()); 
    }
    //效果应用
    public IEnumerator DoApply()
    {
        // Records the battle's turn count at the moment the effects resolve.
        this.turns = Singleton<Battle>.Instance.turns;
        for (int i = 0; i < targets.Length; i++)
        {
            Hero target = targets[i];
            // Clears animations left queued on the target before this attack's handlers run.
            target.anim.pendingAnimations.Clear();

            // Each target gets its own roll, so one attack can hit some targets and miss others.
            if (IsMiss(this.attack, targets[i]))
            {
                targets[i].Miss();
            }
            else
            {
                foreach (var handler in this.attack.targetHandlers)
                {
                    // Handlers run in list order; their results are not used here.
                    handler.Apply(this.source, target, this.attack);
                }
            }
        }
        // Status displays are refreshed only after the hero effects finish playing.
        yield return Singleton<Battle>.Instance.StartCoroutine(Singleton<Battle>.Instance.PlayHeroEffects());
        this.source.statusAnimation.UpdateStatuses();
        foreach (var tar in targets)
        {
            tar.statusAnimation.UpdateStatuses();
        }
    }
    public static bool IsMiss(Attack trueAttack, Hero target)
    {
        // The order matters: noMissing overrides everything, then buff attacks use the level roll,
        // and only then accuracy minus evasion applies.
        if (trueAttack.noMissing)
            return false;
        if (trueAttack.isBuff)
            return !BuffHit(trueAttack.buffLevel, target.level);

        // acc 0.95 against eva 0.15 gives 0.8, so a roll misses when Random.value exceeds 0.8,
        // about one time in five; above 1 always hits and at 0 or below always misses.
        float realAcc = trueAttack.acc - target.eva;
        if (realAcc > 1)
            return false;
        if (realAcc <= 0)
            return true;
        return UnityEngine.Random.value > realAcc;
    }
    public static bool BuffHit(int skillLevel, int targetLevel)
    {
        // A target at the same or a lower level is always reached; otherwise the chance falls by a
        // factor of 0.9 per level, so skill 5 against level 8 gives 0.9³ ≈ 0.73.
        if (skillLevel >= targetLevel)
            return true;
        return UnityEngine.Random.value < Mathf.Pow(0.9f, targetLevel - skillLevel);
    }
    public static bool IsCrt(Attack trueAttack, Hero target)
    {
        float realCrt = trueAttack.crt;
        // Above 1 always crits and at 0 or below never does; crt 0.3 crits when Random.value is at
        // most 0.3.
        if (realCrt > 1)
            return true;
        if (realCrt <= 0)
            return false;
        return UnityEngine.Random.value <= trueAttack.crt;
    }
    IEnumerator Fight()
    {
        if (string.IsNullOrEmpty(this.se))
        {
            Debug.LogWarning("skill has no se! " + this.skill.info.name);
            yield break;
        }
        var package = AnimationPackage.CreateAnimPackage(this.se);
        // Mirrors the package by the source's fame when the source stands to the right of the
        // first target; targets must therefore be non-empty.
        if (this.source.transform.position.x > this.targets[0].transform.position.x)
        {
            package.transform.localScale = new Vector3(this.source.fame, 1f, 1f);
        }
        tk2dSprite[] targetRenderers = Array.ConvertAll(targets, hero => hero.anim.tk2d_hero);
        yield return Singleton<Battle>.Instance.StartCoroutine(package.PlayPackage(this.source.anim.tk2d_hero, targetRenderers));
        // Destroys the package object three seconds after playback returns.
        GameObject.Destroy(package.gameObject, 3);
    }
    IEnumerator Preface()
    {
        if (this.isSkill)
        {
            this.source.anim.InitSkillPreface(skill.info.icon, skill.info.name);
            yield return Singleton<Battle>.Instance.StartCoroutine(this.source.anim.ShowSkillPreface());
        }
        // Idle tweens are paused so they do not move the sprite during the hop; Finish restarts
        // them.
        this.source.prepare.idles.ForEach(idleSeq =>
        {
            idleSeq.Pause();
        });
        Sequence seq = new Sequence();
        // Two relative 0.15 s moves, up-forward then down-forward, give a net shift of 0.5 × fame
        // on x and none on y; the 0.4 s wait outlasts the 0.3 s hop.
        seq.Append(HOTween.To(source.anim.tk2d_hero.transform, 0.15f, "localPosition", new Vector3(0.25f * this.source.fame, 0.2f, 0), true, EaseType.Linear, 0));
        seq.Append(HOTween.To(source.anim.tk2d_hero.transform, 0.15f, "localPosition", new Vector3(0.25f * this.source.fame, -0.2f, 0), true, EaseType.Linear, 0));
        seq.Play();
        yield return new WaitForSeconds(0.4f);
    }
    IEnumerator Finish()
    {
        // Moves back by −0.5 × fame, undoing Preface's net shift, before the idles resume.
        yield return Singleton<Battle>.Instance.StartCoroutine(
            HOTween.To(this.source.anim.tk2d_hero.transform, 0.1f, "localPosition", new Vector3(-0.5f * this.source.fame, 0, 0), true, EaseType.EaseInSine, 0).
            WaitForCompletion());

        this.source.prepare.idles.ForEach(idleSeq =>
        {
            idleSeq.Restart();
        });
    }
}
