/*
 * Runs a settings screen that is loaded as its own scene: it toggles audio, opens outside pages
 * and other scenes, and shares images through the native Android share sheet. The volume toggles
 * write to GameConstants, ask AudioManager to apply the change, and then redraw the on/off button
 * pairs from the same values. While this object is enabled it switches off the main camera's
 * CameraHandler, and it switches it back on when disabled. To share a saved image, a coroutine
 * writes shareImage as a PNG to persistent storage and passes that path to the share intent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

public class Settings : MonoBehaviour
{
    /// <summary>
    /// Awake assigns this, so the last Settings object to awaken is the one reachable here.
    /// </summary>
    public static Settings instance;
    public GameObject inlinewebView;
    public GameObject sfxOnButton;
    public GameObject sfxOffButton;
    public GameObject musicOnButton;
    public GameObject musicOffButton;
    public Text signInStatus;
    public GameObject line;
    public GameObject sharePanel;
    public Camera Came;
    public GameObject syncPanel;
    public Texture2D shareImage;
    public string shareImagePath;
    public string savedImagePath = string.Empty;
    public static event System.Action ScreenshotFinishedSaving;

    private void Awake()
    {
        instance = this;
        // This is the first Camera found in the scene, which need not be Camera.main.
        Came = FindObjectOfType<Camera>();
    }

    private void OnEnable()
    {
        // Camera.main must carry a CameraHandler, or enabling this object throws.
        Camera.main.GetComponent<CameraHandler>().cameraActive = false;
    }

    private void OnDisable()
    {
        Camera.main.GetComponent<CameraHandler>().cameraActive = true;
    }

    // Start is called before the first frame update
    void Start()
    {
        UpdateSfxAndMusicButtons();
        line.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateSfxAndMusicButtons()
    {
        // A volume at or below 0.05 counts as off, so 0.03 shows the off button. Each branch
        // leaves exactly one button of the pair active.
        if (GameConstants.MusicVolume <= .05f)
        {
            musicOffButton.SetActive(true);
            musicOnButton.SetActive(false);
        }
        else
        {
            musicOffButton.SetActive(false);
            musicOnButton.SetActive(true);
        }

        if (GameConstants.SFXVolume <= .05f)
        {
            sfxOffButton.SetActive(true);
            sfxOnButton.SetActive(false);
        }
        else
        {
            sfxOffButton.SetActive(false);
            sfxOnButton.SetActive(true);
        }

    }

    public void ToggleSFX()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // Only a volume of exactly 1 becomes 0. Any other value, such as 0.5, becomes 1. The click
        // sound plays before the change, so it uses the old volume.
        if (GameConstants.SFXVolume == 1)
        {
            GameConstants.SFXVolume = 0;
        }
        else
        {
            GameConstants.SFXVolume = 1;
        }
        // The new value is written before AudioManager reapplies it and before the buttons are
        // redrawn, because both read GameConstants.
        AudioManager.instance.UpdateSFXVolume();

        UpdateSfxAndMusicButtons();
    }

    public void ToggleMusic()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // Same rule as for SFX: only exactly 1 becomes 0, and any other value becomes 1.
        if (GameConstants.MusicVolume == 1)
        {
            GameConstants.MusicVolume = 0;
        }
        else
        {
            GameConstants.MusicVolume = 1;
        }
        AudioManager.instance.UpdateMusicVolume();

        UpdateSfxAndMusicButtons();
    }

    public void feedback()
    {
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        Application.OpenURL("https://feedback.example/forms/room-design");
    }

    public void feedbackClose()
    {
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        inlinewebView.SetActive(false);
        EtceteraAndroid.inlineWebViewClose();

    }
    public void likeus()
    {
        Application.OpenURL("https://social.example/studio/");
    }

    public void MoreGames()
    {
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        SceneManager.LoadScene("MoreGames", LoadSceneMode.Additive);
    }

    public void ExitSettings()
    {
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // Unloading the scene destroys this object, so OnDisable runs and turns the camera handler
        // back on.
        SceneManager.UnloadSceneAsync("Settings");
    }

    public void ShowLeaderboard()
    {
    }

    public void SignInOut()
    {
    }
    public void HideSync()
    {
        syncPanel.SetActive(false);
    }

    public void OpenShare()
    {
		shareImagePath = "Assets/PrileZo/ui/main_menu_flat.xaml_Bitmaps/share_img.png";
        // Opening the panel does not share anything by itself.
        sharePanel.SetActive(true);
    }
    public void Share()
    {
        // The share intent gets this path as it is, so Intro.png must already exist in persistent
        // storage.
        string imagePath = Application.persistentDataPath + "/Intro.png";
        EtceteraAndroid.shareWithNativeShareIntent("Check out this awesome game My Room Design! You'll love it! - https://share.example/intro", string.Empty, "Share", imagePath);
    }

    private void ScreenshotSaved()
    {
        StartCoroutine(SaveAndShare());
    }
    /// <summary>
    /// Waits for the end of the frame before encoding. shareImage must be a readable texture for
    /// EncodeToPNG, and each call overwrites MyImage.png.
    /// </summary>
    IEnumerator SaveAndShare()
    {
        yield return new WaitForEndOfFrame();
        byte[] bytes = shareImage.EncodeToPNG();
        string imagePath = Application.persistentDataPath + "/MyImage.png";
        System.IO.File.WriteAllBytes(imagePath, bytes);
        EtceteraAndroid.shareWithNativeShareIntent("Check out this My Room Design game! You'll love it! - https://share.example/image", string.Empty, "Share", imagePath);
    }

    public void rateUrApp()
    {
        EtceteraAndroid.openReviewPageInPlayStore(false);
        // The event is logged after the store page is requested, with no parameters.
        FacebookCombo.logEvent("rate_button", null);
    }

    public void OpenLanguageSelect()
    {
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        SceneManager.LoadScene("Language", LoadSceneMode.Additive);

    }
}
