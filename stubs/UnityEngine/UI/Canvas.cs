// Stand-in for the Unity engine: the UI Canvas.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
    }
}
