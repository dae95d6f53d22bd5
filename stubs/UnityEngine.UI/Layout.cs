// Stand-in for the engine's UI layout components: ScrollRect and LayoutGroup. Nothing is laid out or
// scrolled; the scripts only switch them on and off or require them.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour { }

    public class LayoutGroup : MonoBehaviour { }
}
