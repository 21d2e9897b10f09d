// Stand-in for UnityEngine.EventSystems' event data and pointer-click handler (headless: there is no
// pointer; the start "clicks" an object by calling OnPointerClick on its IPointerClickHandler components).
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>
    /// Passed to handlers wired in the editor (LevelManager's event-trigger methods); carries nothing here.
    /// </summary>
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }
}
