// Stand-in for HOTween (Holoville.HOTween): a tween that moves named fields or properties of one
// target by reflection, component by component (float, int, Vector2, Vector3, Color, and a
// Quaternion through its euler angles).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public class Tweener : ABSTweenComponent
    {
        class PropTween
        {
            public string name;
            public object value;
            public bool isRelative;
            public PropertyInfo property;
            public FieldInfo fieldInfo;
            public float[] start;
            public float[] end;

            public Type type { get { return property != null ? property.PropertyType : fieldInfo.FieldType; } }
        }

        const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        internal readonly object target;
        readonly List<PropTween> props = new List<PropTween>();
        readonly EaseType ease;
        readonly float amplitude;
        readonly float period;
        readonly bool isFrom;
        bool valuesRead;

        internal Tweener(object target, float duration, TweenParms parms, bool isFrom)
        {
            this.target = target;
            this.duration = duration;
            this.isFrom = isFrom;
            ease = parms.ease;
            amplitude = parms.amplitude;
            period = parms.period;
            onStart = parms.onStart;
            onComplete = parms.onComplete;
            SetupLoops(parms.loops, parms.loopType, parms.delay);
            foreach (TweenParms.PropParm p in parms.props)
            {
                PropTween pt = new PropTween { name = p.name, value = p.value, isRelative = p.isRelative };
                for (Type t = target.GetType(); t != null && pt.property == null && pt.fieldInfo == null; t = t.BaseType)
                {
                    pt.property = t.GetProperty(p.name, Flags);
                    pt.fieldInfo = t.GetField(p.name, Flags);
                }
                if (pt.property == null && pt.fieldInfo == null)
                    Debug.LogWarning("HOTween: " + target.GetType().Name + " has no field or property " + p.name);
                else
                    props.Add(pt);
            }
            // A From tween shows its start value at once, even while it waits for its delay.
            if (isFrom) Render(0);
        }

        /// <summary>Reads the start values, when the tween first plays (a From tween: at once).</summary>
        void Startup()
        {
            valuesRead = true;
            if (!inSequence) HOTween.Overwrite(this);
            foreach (PropTween pt in props)
            {
                float[] now = Decompose(pt.property != null ? pt.property.GetValue(target) : pt.fieldInfo.GetValue(target));
                float[] given = Decompose(pt.value);
                float[] other = new float[now.Length];
                for (int i = 0; i < now.Length; i++)
                    other[i] = (i < given.Length ? given[i] : 0f) + (pt.isRelative ? now[i] : 0f);
                pt.start = isFrom ? other : now;
                pt.end = isFrom ? now : other;
            }
        }

        protected override void Render(float t)
        {
            if (!valuesRead) Startup();
            foreach (PropTween pt in props)
            {
                float[] v = new float[pt.start.Length];
                for (int i = 0; i < v.Length; i++)
                    v[i] = Ease(ease, t, pt.start[i], pt.end[i] - pt.start[i], duration, amplitude, period);
                object value = Compose(pt.type, v);
                if (pt.property != null) pt.property.SetValue(target, value);
                else pt.fieldInfo.SetValue(target, value);
            }
        }

        internal bool isRunning { get { return valuesRead && !isComplete && !isKilled; } }

        /// <summary>Gives up the properties that a newer tween on the same target moves, and is
        /// killed when none are left; true when any were given up.</summary>
        internal bool GiveUp(Tweener newer)
        {
            int removed = props.RemoveAll(pt => newer.props.Exists(n => n.name == pt.name));
            if (removed > 0 && props.Count == 0) Kill();
            return removed > 0;
        }

        internal override bool TargetGone()
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            return !ReferenceEquals(o, null) && o == null;
        }

        static float[] Decompose(object v)
        {
            if (v is float f) return new[] { f };
            if (v is int n) return new float[] { n };
            if (v is Vector2 v2) return new[] { v2.x, v2.y };
            if (v is Vector3 v3) return new[] { v3.x, v3.y, v3.z };
            if (v is Color c) return new[] { c.r, c.g, c.b, c.a };
            if (v is Quaternion q) return Decompose(q.eulerAngles);
            // Any other type throws when the start values are read: at first play, or already in
            // the constructor for a From tween.
            throw new ArgumentException("HOTween cannot tween a value of type " + v.GetType().Name);
        }

        static object Compose(Type type, float[] v)
        {
            if (type == typeof(float)) return v[0];
            if (type == typeof(int)) return (int)Math.Round(v[0]);
            if (type == typeof(Vector2)) return new Vector2(v[0], v[1]);
            if (type == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
            if (type == typeof(Color)) return new Color(v[0], v[1], v[2], v[3]);
            return Quaternion.Euler(v[0], v[1], v[2]);
        }

        /// <summary>Value at time t of d, from b changing by c (Penner's curves).</summary>
        static float Ease(EaseType e, float t, float b, float c, float d, float a, float p)
        {
            if (d <= 0f) return b + c;
            double x = t / d;
            // Only these four curves are computed here, and every other EaseType falls through to
            // the EaseOutElastic formula below, unlike HOTween, which gives each ease type its own
            // curve.
            switch (e)
            {
                case EaseType.Linear: return (float)(b + c * x);
                case EaseType.EaseInSine: return (float)(b + c * (1 - Math.Cos(x * Math.PI / 2)));
                case EaseType.EaseOutSine: return (float)(b + c * Math.Sin(x * Math.PI / 2));
                case EaseType.EaseOutQuart: return (float)(b + c * (1 - Math.Pow(1 - x, 4)));
            }
            // EaseOutElastic: amplitude a and period p (seconds) shape the overshoot.
            if (x <= 0) return b;
            if (x >= 1) return b + c;
            if (p == 0f) p = d * 0.3f;
            double s;
            if (a == 0f || a < Math.Abs(c))
            {
                a = c;
                s = p / 4;
            }
            else
            {
                s = p / (2 * Math.PI) * Math.Asin(c / a);
            }
            return (float)(a * Math.Pow(2, -10 * x) * Math.Sin((x * d - s) * (2 * Math.PI) / p) + c + b);
        }
    }
}
