// Stand-in for the engine's renderers and Canvas. Nothing is drawn; they keep what the scripts set
// (the sprite, its tint, its mirroring and its sorting order, which Physics2D uses to find the topmost).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class Canvas : Behaviour { }
}
