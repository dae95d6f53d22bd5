using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Loading scene, opened additively while a scene loads in the background; its progress bar and
/// percentage follow the load.
/// </summary>
public class Loading : MonoBehaviour
{
    public static Loading instance;
    public Image progressBar;
    public Text progressText;

    void Awake()
    {
        instance = this;
    }

    public void UpdateLoading(float progress)
    {
        // A held load stops at 0.9 until activation is allowed, so 0.9 already shows as full.
        float shown = Mathf.Clamp01(progress / 0.9f);
        progressBar.fillAmount = shown;
        progressText.text = (int)(shown * 100) + "%";
    }
}
