using UnityEngine;

/// <summary>
/// Captures the screen as it stands, for the level screen's background (gui_script).
/// </summary>
public class ScreenshotNow : MonoBehaviour
{
    public static ScreenshotNow inst;

    void Awake()
    {
        inst = this;
    }

    public Sprite RetriveImage_func()
    {
        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        tex.Apply();
        return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }
}
