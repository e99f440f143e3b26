// Stand-in for HOTween (Holoville.HOTween): what tweens and sequences share.
using System.Collections;

namespace Holoville.HOTween
{
    public interface IHOTweenComponent
    {
        bool isComplete { get; }
        void Play();
        void Pause();
        void Restart();
        void Rewind();
        void Kill();
        IEnumerator WaitForCompletion();
    }
}
