// Stand-in for HOTween (Holoville.HOTween.Core): the clock, loops, play state and callbacks that
// tweens and sequences share.
using System.Collections;

namespace Holoville.HOTween.Core
{
    public abstract class ABSTweenComponent : IHOTweenComponent
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal float delay;
        internal TweenDelegate.TweenCallback onStart;
        internal TweenDelegate.TweenCallback onComplete;
        internal bool inSequence;

        float elapsed;
        float delayLeft;
        int lastLoop = -1;
        bool started;
        bool complete;
        bool paused;
        bool killed;

        public bool isComplete { get { return complete; } }
        internal float fullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal bool isKilled { get { return killed; } }

        protected void SetupLoops(int loopCount, LoopType type, float delayTime)
        {
            loops = loopCount == 0 ? 1 : loopCount;
            loopType = type;
            delay = delayLeft = delayTime;
        }

        /// <summary>Sets the targets as they are at time t of one loop.</summary>
        protected abstract void Render(float t);

        internal virtual bool TargetGone() { return false; }

        internal void Step(float dt)
        {
            if (paused || complete || killed) return;
            if (delayLeft > 0)
            {
                delayLeft -= dt;
                if (delayLeft > 0) return;
                dt = -delayLeft;
                delayLeft = 0;
            }
            GoTo(elapsed + dt);
        }

        internal void GoTo(float pos)
        {
            if (!started)
            {
                started = true;
                if (onStart != null) onStart();
            }
            bool done = pos >= fullDuration;
            if (done) pos = fullDuration;
            if (pos < 0) pos = 0;
            elapsed = pos;
            int loop = done ? loops - 1 : (duration > 0 ? (int)(pos / duration) : 0);
            float t = done ? duration : pos - loop * duration;
            if (lastLoop >= 0 && loop != lastLoop)
                RenderLoop(lastLoop, loop > lastLoop ? duration : 0f);
            RenderLoop(loop, t);
            lastLoop = loop;
            if (!done) complete = false;
            else if (!complete)
            {
                complete = true;
                if (onComplete != null) onComplete();
            }
        }

        void RenderLoop(int loop, float t)
        {
            Render(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - t : t);
        }

        public void Play()
        {
            if (killed) return;
            paused = false;
            if (!inSequence && !complete) HOTween.Add(this);
        }

        public void Pause()
        {
            paused = true;
        }

        /// <summary>Goes back to the start, delay included, and pauses.</summary>
        public void Rewind()
        {
            delayLeft = delay;
            if (started) GoTo(0);
            complete = false;
            paused = true;
        }

        public void Restart()
        {
            Rewind();
            Play();
        }

        public virtual void Kill()
        {
            killed = true;
            HOTween.Remove(this);
        }

        public IEnumerator WaitForCompletion()
        {
            while (!complete && !killed) yield return null;
        }
    }
}
