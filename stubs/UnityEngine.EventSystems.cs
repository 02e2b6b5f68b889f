// Stand-in for the Unity engine's event system, not the engine: the host delivers a click on an
// element with SendMessage("OnPointerClick").
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}
