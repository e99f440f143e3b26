// Stand-in for the Unity engine: the UnityEngine.EventSystems click handler interface and its event data.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
    }

    public class PointerEventData
    {
    }
}
