/*
 * Plays effect prefabs and named animation coroutines on a hero. All PlayEffect overloads lead
 * into the full one, which spawns a prefab from Resources, places it at the hero's center or flies
 * it between two points, and then waits the described time. Play only queues coroutines in
 * pendingAnimations and does not start them. DoPlay wraps a coroutine with a running count and
 * static start and end callbacks, and WaitForCalm polls that count. Spawned effect objects are
 * tracked so that disabling the component destroys them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Model;
using UnityEngine;

public class BaseAnimation : MonoBehaviour
{
    /// <summary>
    /// Coroutines added here are queued, not started.
    /// </summary>
    public List<IEnumerator> pendingAnimations = new List<IEnumerator>();
    /// <summary>
    /// Every prefab spawned by PlayEffect, kept so OnDisable can destroy any that are still alive.
    /// </summary>
    private List<GameObject> cachedAnimList = new List<GameObject>();
    /// <summary>
    /// Raised and lowered by DoPlay around each coroutine; WaitForCalm waits for it to return to 0.
    /// </summary>
    public int playingCount;
    public Transform center;
    private Transform _cachedTransform;

    public IEnumerator PlayEffect(AnimationDesc desc)
    {
        yield return StartCoroutine(PlayEffect(desc, null, null));
    }
    public IEnumerator PlayEffect(AnimationDesc desc, string textValue)
    {
        yield return StartCoroutine(PlayEffect(desc, textValue, null));
    }
    public IEnumerator PlayEffect(AnimationDesc desc, Vector3 targetPosition)
    {
        // Uses the hero's center as the start point of the flight.
        yield return StartCoroutine(PlayEffect(desc, null, new Vector3[] {center.transform.position, targetPosition }));
    }
    public IEnumerator PlayEffect(AnimationDesc desc, Vector3[] transmiPosition)
    {
        yield return StartCoroutine(PlayEffect(desc, null, transmiPosition));
    }
    public IEnumerator PlayEffect(AnimationDesc desc, string textValue, Vector3[] transmiPosition, bool needPositionChange = true)
    {
        float waitTime = desc.waitTime;
        Vector3 scaleV = Vector3.one;
        // Heroes right of the world origin get a horizontally mirrored effect.
        if (needPositionChange)
        {
            if (transform.position.x > 0)
            {
                scaleV = new Vector3(-1f, 1f, 1f);
            }
        }
        switch (desc.type)
        {
            case AnimationType.newnode:
                // Prefabs are loaded by name from an effects folder under Resources; a missing one
                // logs a message and ends the coroutine without waiting.
                Transform prefab = Resources.Load<Transform>("effects/" + desc.name);
                if (prefab == null)
                {
                    Debug.Log("can not find animation node: " + desc.name);
                    yield break;
                }
                Transform t = Instantiate(prefab) as Transform;
                // Each layer step counts as 10, both here and in depth.
                t.SendMessage("UpdateLayers", desc.layer * 10, SendMessageOptions.DontRequireReceiver);
                t.localScale = scaleV;
                cachedAnimList.Add(t.gameObject);
                if (!string.IsNullOrEmpty(textValue))
                    t.SendMessage("UpdateText", textValue, SendMessageOptions.DontRequireReceiver);
                if (transmiPosition != null)
                {
                    Vector3 bPos = transmiPosition[0];
                    // Depth is 100 − 10 × layer, so layer 2 sits at z 80 and higher layers get
                    // smaller z.
                    bPos.z = 100 - desc.layer * 10;
                    t.position = bPos;

                    Vector3 targetPos = transmiPosition[1];
                    targetPos.z = bPos.z;
                    // Turns the effect's up axis toward the target.
                    t.transform.rotation = Quaternion.LookRotation(Vector3.forward, targetPos - bPos);

                    // Flight time is distance × waitTime / 6: 3 units with waitTime 1 takes 0.5 s,
                    // and this also becomes the coroutine's wait.
                    waitTime = Mathf.Pow((targetPos - bPos).sqrMagnitude, 0.5f) * desc.waitTime / 6;
                    Holoville.HOTween.HOTween.To(t, waitTime, "position", targetPos);
                }
                else
                {
                    Vector3 bPos = center.transform.position;
                    bPos.z = 100 - desc.layer * 10;
                    t.position = bPos;
                }
                // The object lives for the longer of its full time and its wait, so a long flight
                // is not cut short.
                Destroy(t.gameObject, Mathf.Max(desc.fullTime, waitTime));
                break;
            case AnimationType.animation:
                break;
            case AnimationType.action:
                // Starts the coroutine of this name on this component with desc as its argument,
                // such as Shake; it is not waited on.
                StartCoroutine(desc.name, desc);
                break;
        }

        // Callers resume after waitTime, not when the spawned effect ends.
        yield return new WaitForSeconds(waitTime);
    }
    /// <summary>
    /// 等待动画播放平息
    /// </summary>
    public IEnumerator WaitForCalm()
    {
        while (this.playingCount != 0)
        {
            yield return null;
        }
    }

    /// <summary>
    /// 给予动画计划播放的队列
    /// </summary>
    public void Play(IEnumerator coroutine)
    {
        pendingAnimations.Add(coroutine);
    }
    /// <summary>
    /// 给予动画计划播放的队列
    /// </summary>
    public void Play(string coroutine)
    {
        // RealPlay wraps the coroutine name so it can be queued like the IEnumerator overload.
        Play(RealPlay(coroutine));
    }

    public IEnumerator RealPlay(string coroutine)
    {
        yield return StartCoroutine(coroutine);
    }

    IEnumerator DoPlay(IEnumerator coroutine)
    {
        if (onAnimationStart != null)
            onAnimationStart(this);
        // The count drops only after the inner coroutine completes.
        playingCount++;
        yield return StartCoroutine(coroutine);
        playingCount--;
        if (onAnimationEnd != null)
            onAnimationEnd(this);
    }
    IEnumerator DoPlay(string coroutine)
    {
        if (onAnimationStart != null)
            onAnimationStart(this);
        playingCount++;
        yield return StartCoroutine(coroutine);
        playingCount--;
        if (onAnimationEnd != null)
            onAnimationEnd(this);
    }

    /// <summary>
    /// Static, so these callbacks fire for every BaseAnimation instance.
    /// </summary>
    public static Action<BaseAnimation> onAnimationStart;
    public static Action<BaseAnimation> onAnimationEnd;
    #region unity action

    public Transform cachedTransform
    {
        get
        {
            // Looks up the Transform once and reuses it afterwards.
            if (this._cachedTransform == null)
            {
                this._cachedTransform = base.GetComponent<Transform>();
            }
            return this._cachedTransform;
        }
    }
    public IEnumerator Shake(AnimationDesc desc)
    {
        // Shakes the local position horizontally by 0.05 for the description's full time and waits
        // until it ends.
        yield return StartCoroutine(HOTween.Shake(this.cachedTransform, desc.fullTime, "localPosition", new Vector3(0.05f, 0), true, 0.1f, 0.12f)
            .WaitForCompletion());

    }
    #endregion
    private void OnDisable()
    {
        // Destroys spawned effects still alive when the hero is disabled.
        this.cachedAnimList.ForEach(go => Destroy(go));
        this.cachedAnimList.Clear();
    }
}
