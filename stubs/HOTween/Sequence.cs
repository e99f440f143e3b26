// Stand-in for HOTween (Holoville.HOTween): tweens and intervals laid out on one timeline, played
// as one. A sequence starts paused.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public class Sequence : ABSTweenComponent
    {
        class Item
        {
            public float start;
            public float length;
            public ABSTweenComponent tween;
            public float lastPos = -1f;
        }

        readonly List<Item> items = new List<Item>();
        float lastT;

        public Sequence() : this(new SequenceParms())
        {
        }

        public Sequence(SequenceParms parms)
        {
            SetupLoops(parms.loops, parms.loopType, 0f);
            Pause();
        }

        public float Append(IHOTweenComponent tween)
        {
            return Insert(duration, tween);
        }

        public float AppendInterval(float interval)
        {
            duration += interval;
            return duration;
        }

        /// <summary>Places a tween at a time; a delay it was given moves it later.</summary>
        public float Insert(float time, IHOTweenComponent tween)
        {
            ABSTweenComponent tw = (ABSTweenComponent)tween;
            HOTween.Remove(tw);
            tw.inSequence = true;
            Item item = new Item { start = time + tw.delay, tween = tw, length = tw.loops < 0 ? tw.duration : tw.fullDuration };
            items.Add(item);
            duration = Math.Max(duration, item.start + item.length);
            return duration;
        }

        /// <summary>Going back, the tweens are set in reverse order so the earliest one's start
        /// values win; then each reached tween is set forward in order.</summary>
        protected override void Render(float t)
        {
            if (t < lastT)
                for (int i = items.Count - 1; i >= 0; i--) Move(items[i], t);
            foreach (Item item in items) Move(item, t);
            lastT = t;
        }

        static void Move(Item item, float t)
        {
            if (item.lastPos < 0f && t < item.start) return;
            float pos = Math.Min(Math.Max(t - item.start, 0f), item.length);
            if (pos == item.lastPos) return;
            item.lastPos = pos;
            item.tween.GoTo(pos);
        }

        internal override bool TargetGone()
        {
            return items.Exists(item => item.tween.TargetGone());
        }

        public override void Kill()
        {
            base.Kill();
            foreach (Item item in items) item.tween.Kill();
        }
    }
}
