// Stand-in for HOTween (Holoville.HOTween): the callback types of tweens.
namespace Holoville.HOTween
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}
