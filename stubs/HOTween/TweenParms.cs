// Stand-in for HOTween (Holoville.HOTween): the settings of a tween, chained.
using System.Collections.Generic;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal class PropParm
        {
            public string name;
            public object value;
            public bool isRelative;
        }

        internal List<PropParm> props = new List<PropParm>();
        internal EaseType ease = EaseType.EaseOutQuart;
        internal float amplitude;
        internal float period;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal TweenDelegate.TweenCallback onStart;
        internal TweenDelegate.TweenCallback onComplete;

        /// <summary>
        /// Only float, int, Vector2, Vector3, Color and Quaternion end values work here, since
        /// Tweener throws on any other type, whereas HOTween's Prop also takes a plugin object that
        /// tweens further types.
        /// </summary>
        public TweenParms Prop(string propName, object endValue)
        {
            return Prop(propName, endValue, false);
        }

        public TweenParms Prop(string propName, object endValue, bool isRelative)
        {
            props.Add(new PropParm { name = propName, value = endValue, isRelative = isRelative });
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            ease = easeType;
            return this;
        }

        internal TweenParms Ease(EaseType easeType, float amplitude, float period)
        {
            ease = easeType;
            this.amplitude = amplitude;
            this.period = period;
            return this;
        }

        public TweenParms Delay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public TweenParms Loops(int loops)
        {
            this.loops = loops;
            return this;
        }

        public TweenParms Loops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public TweenParms OnStart(TweenDelegate.TweenCallback callback)
        {
            onStart = callback;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback callback)
        {
            onComplete = callback;
            return this;
        }
    }
}
