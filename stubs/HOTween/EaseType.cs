// Stand-in for HOTween (Holoville.HOTween): the ease curves a tween can follow.
namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear,
        EaseInSine,
        EaseOutSine,
        EaseOutQuart,
        EaseOutElastic
    }
}
