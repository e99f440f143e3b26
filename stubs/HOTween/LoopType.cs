// Stand-in for HOTween (Holoville.HOTween): how a looping tween starts its next loop.
namespace Holoville.HOTween
{
    public enum LoopType
    {
        Restart,
        Yoyo
    }
}
