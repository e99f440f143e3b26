// Stand-in for HOTween (Holoville.HOTween): creates tweens and runs every playing one on the
// engine clock (Time.deltaTime, each frame).
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        static readonly List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();
        static bool overwriteManager;
        static bool overwriteWarnings;

        /// <summary>
        /// All three flags are ignored in this stub, and no scene object is made; tweens advance
        /// only through the frame hook. HOTween itself keeps a GameObject whose updates drive the
        /// tweens, and permanentInstance keeps that object alive across scene loads.
        /// </summary>
        public static void Init(bool permanentInstance, bool renameInstance, bool allowEditorTracking)
        {
            Hook();
        }

        /// <summary>From now on a tween that starts takes its properties from older running tweens
        /// on the same target.</summary>
        public static void EnableOverwriteManager(bool logWarnings)
        {
            overwriteManager = true;
            overwriteWarnings = logWarnings;
        }

        public static Tweener To(object target, float duration, string propName, object endVal)
        {
            return To(target, duration, new TweenParms().Prop(propName, endVal));
        }

        public static Tweener To(object target, float duration, string propName, object endVal, bool isRelative)
        {
            return To(target, duration, new TweenParms().Prop(propName, endVal, isRelative));
        }

        public static Tweener To(object target, float duration, string propName, object endVal, bool isRelative, EaseType easeType)
        {
            return To(target, duration, new TweenParms().Prop(propName, endVal, isRelative).Ease(easeType));
        }

        public static Tweener To(object target, float duration, string propName, object endVal, bool isRelative, EaseType easeType, float delay)
        {
            return To(target, duration, new TweenParms().Prop(propName, endVal, isRelative).Ease(easeType).Delay(delay));
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            Tweener tw = new Tweener(target, duration, parms, false);
            Add(tw);
            return tw;
        }

        public static Tweener From(object target, float duration, string propName, object fromVal, bool isRelative, EaseType easeType, float delay)
        {
            return From(target, duration, new TweenParms().Prop(propName, fromVal, isRelative).Ease(easeType).Delay(delay));
        }

        public static Tweener From(object target, float duration, TweenParms parms)
        {
            Tweener tw = new Tweener(target, duration, parms, true);
            Add(tw);
            return tw;
        }

        /// <summary>Starts at fromVal and springs back to the current value.</summary>
        public static Tweener Shake(object target, float duration, string propName, object fromVal, bool isRelative, float amplitude, float period)
        {
            return From(target, duration, new TweenParms().Prop(propName, fromVal, isRelative).Ease(EaseType.EaseOutElastic, amplitude, period));
        }

        /// <summary>Kills the given tween or sequence, or every tween of the given target.</summary>
        public static int Kill(object target)
        {
            ABSTweenComponent own = target as ABSTweenComponent;
            if (own != null)
            {
                own.Kill();
                return 1;
            }
            int count = 0;
            foreach (ABSTweenComponent tw in tweens.ToArray())
            {
                Tweener t = tw as Tweener;
                if (t == null || !ReferenceEquals(t.target, target)) continue;
                t.Kill();
                count++;
            }
            return count;
        }

        internal static void Add(ABSTweenComponent tw)
        {
            if (!tweens.Contains(tw)) tweens.Add(tw);
            Hook();
        }

        internal static void Remove(ABSTweenComponent tw)
        {
            tweens.Remove(tw);
        }

        internal static void Overwrite(Tweener newer)
        {
            if (!overwriteManager) return;
            foreach (ABSTweenComponent tw in tweens.ToArray())
            {
                Tweener old = tw as Tweener;
                if (old == null || old == newer || !ReferenceEquals(old.target, newer.target) || !old.isRunning) continue;
                if (old.GiveUp(newer) && overwriteWarnings)
                    Debug.LogWarning("HOTween: a new tween overwrote a running one on " + newer.target);
            }
        }

        static void Hook()
        {
            EngineRuntime.onFrame -= Update;
            EngineRuntime.onFrame += Update;
        }

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (ABSTweenComponent tw in tweens.ToArray())
            {
                if (tw.TargetGone())
                {
                    tw.Kill();
                    continue;
                }
                tw.Step(dt);
                if (tw.isComplete) tweens.Remove(tw);
            }
        }
    }
}
