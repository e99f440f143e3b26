/*
 * The effect of one skill, loaded by the skill's se name from Resources/se: it starts on the
 * source, flies to the first target and flashes every target. Clear destroys the packages still
 * playing, for leaving a battle mid-turn.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class AnimationPackage : MonoBehaviour
{
    public float prefaceDuration = 0.2f;
    public float flyDuration = 0.3f;
    public float hitDuration = 0.15f;

    static List<AnimationPackage> packages = new List<AnimationPackage>();

    public static AnimationPackage CreateAnimPackage(string seName)
    {
        Transform t = Instantiate(Resources.Load<Transform>("se/" + seName)) as Transform;
        AnimationPackage package = t.GetComponent<AnimationPackage>();
        if (package == null)
        {
            package = t.gameObject.AddComponent<AnimationPackage>();
        }
        packages.Add(package);
        return package;
    }

    public static void Clear()
    {
        foreach (AnimationPackage p in packages.ToArray())
        {
            Destroy(p.gameObject);
        }
        packages.Clear();
    }

    public IEnumerator PlayPackage(tk2dSprite source, tk2dSprite[] targets)
    {
        transform.position = source.transform.position;
        yield return new WaitForSeconds(prefaceDuration);
        yield return StartCoroutine(HOTween.To(transform, flyDuration, "position", targets[0].transform.position).WaitForCompletion());
        foreach (tk2dSprite target in targets)
        {
            HOTween.To(target, hitDuration, new TweenParms().Prop("color", new Color(1f, 0.3f, 0.3f, 1f)).Loops(2, LoopType.Yoyo));
        }
        yield return new WaitForSeconds(hitDuration * 2);
    }

    void OnDestroy()
    {
        packages.Remove(this);
    }
}
