// Stand-in for UnityEngine's Canvas and CanvasGroup (headless, nothing drawn): they keep what the scripts set.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
        public Camera worldCamera;
    }

    /// <summary>
    /// Required by RespawnUIPanel; the scripts set nothing on it.
    /// </summary>
    public class CanvasGroup : Behaviour
    {
    }
}
