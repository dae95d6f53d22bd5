// Small working replacement of the UI extensions' pagination manager: the screens are the children
// of its own object, and one is shown at a time.
namespace UnityEngine.UI.Extensions
{
    public class PaginationManager : MonoBehaviour
    {
        /// <summary>Shows child screen index and hides the others.</summary>
        public void GoToScreen(int index)
        {
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.SetActive(i == index);
        }
    }
}
