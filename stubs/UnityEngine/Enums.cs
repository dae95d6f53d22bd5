// Stand-in for the engine's enums the scripts and the host name: KeyCode (the keys the scripts read,
// with the engine's values, so the host can Enum.Parse a key name), RuntimePlatform, ScreenOrientation,
// TextureFormat and Space.
namespace UnityEngine
{
    public enum KeyCode
    {
        Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, G = 103, S = 115, Y = 121, PageUp = 280, PageDown = 281
    }

    public enum RuntimePlatform
    {
        WindowsPlayer = 2, WindowsEditor = 7, Android = 11, WebGLPlayer = 17
    }

    public enum ScreenOrientation
    {
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    /// <summary>The frame a Transform.Translate moves in.</summary>
    public enum Space
    {
        World = 0, Self = 1
    }
}
