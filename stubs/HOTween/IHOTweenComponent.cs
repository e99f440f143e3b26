// Stand-in for HOTween (Holoville.HOTween): what tweens and sequences share.
namespace Holoville.HOTween
{
    public interface IHOTweenComponent
    {
        void Kill();
    }
}
