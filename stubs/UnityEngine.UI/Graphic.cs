// Stand-in for the engine's UI graphics: Text and Image. Nothing is drawn; they keep what the scripts set,
// so the host can show it.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}
