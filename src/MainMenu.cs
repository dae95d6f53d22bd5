/*
 * Runs the start screen. On the first menu visit of a run it shows a loading panel, and one second
 * later it captures the screen to Intro.png in persistent storage. Five seconds after Start it
 * hides the panel and may open the language scene, show an interstitial ad, or go straight into
 * the game. The static GameConstants.showedInitialLoading flag keeps the panel and capture from
 * repeating when the menu is shown again. Both loading coroutines work the same way: they add the
 * "Loading" scene as an overlay, then load the target scene asynchronously and hold it until it
 * reaches 0.9. Share sends the image that SaveScreenshot wrote.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System.IO;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Shown only on the first visit. While it is active, ShowHideAreYouSurePanel does nothing.
    /// </summary>
    public GameObject loadingPanel;
    public Image loadingRoom;
    /// <summary>
    /// Start picks one entry at random, so the array needs at least one sprite or the indexing
    /// throws.
    /// </summary>
    public Sprite[] loadingRoomSprites;
    
    public RectTransform name,name2;
    public GameObject loadingText, loadingProgressBar;
    /// <summary>
    /// Has an effect only on the Windows editor or Windows player. There it marks the tutorial as
    /// done.
    /// </summary>
    public bool skipTutorial;
    public GameObject secondaryBG;
    /// <summary>
    /// When true, every frame with exactly four touches adds 1000 coins, so holding four fingers
    /// keeps adding coins each frame.
    /// </summary>
    public bool cheatsOn;
    public GameObject areYouSurePanel;

    void Start()
    {
        Application.targetFrameRate = 60;
        // The static flag survives scene loads. It is set true right after this branch either way,
        // so later visits take the else path.
        if (GameConstants.showedInitialLoading == false)
        {
            // The capture runs one second after Start, while the loading panel is visible.
            Invoke("Screenshot", 1f);
            loadingPanel.SetActive(true);
        }
        else
        {
            loadingPanel.SetActive(false);
        }
        GameConstants.showedInitialLoading = true;

        if (skipTutorial)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                GameConstants.tutorialOn = false;
                GameConstants.TutorialComplete = 1;
            }

        }
        // Scheduled on every visit, whether or not the panel was shown.
        Invoke("HideLoading", 5f);
        AudioManager.instance.PlayMusic(AudioManager.AllMusics.ROOM);
        loadingRoom.sprite = loadingRoomSprites[Random.Range(0, loadingRoomSprites.Length)];

        float screenWidth = Screen.width;
        float screenHeight = Screen.height;

        float ratio;

        // Height divided by width. For example, 2340 / 1080 ≈ 2.17 is above 1.9, so the room image
        // moves down to y = -771.
        ratio = screenHeight / screenWidth;
      
        if(ratio>1.9f)
        loadingRoom.GetComponent<RectTransform> ().anchoredPosition  = new Vector2(0,-771);

        // Overrides the 60 set at the top, so the menu ends up running at 50.
        Application.targetFrameRate = 50;
    }

    void HideLoading()
    {
        loadingPanel.SetActive(false);

        // GetInt returns 0 for a missing key, so the first launch opens the language scene
        // additively. The flag is written first, so the scene opens only once.
        if (PlayerPrefs.GetInt("LanguageSelected") != 1)
        {
            PlayerPrefs.SetInt("LanguageSelected", 1);
            SceneManager.LoadScene("Language", LoadSceneMode.Additive);
        }
        if(GameConstants.GameLaunchCounterReal >= 3)
        DontDestroy.instance.ShowADInterstitialAd();

        // A value of 1 skips the menu and loads the "Game" scene at once.
        if (GameConstants.MiddleOfGame == 1)
            StartCoroutine("LoadScene");

}

	IEnumerator LoadScene()
	{
        // The overlay loads synchronously. The yield lets it show for a frame before the heavy
        // async load starts.
        SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
        yield return null;
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("Game");
        // While activation is held, Unity stops progress at 0.9. The loop uses that value to allow
        // activation, after which isDone becomes true. The single-mode load then replaces all
        // loaded scenes, overlay included.
        asyncOperation.allowSceneActivation = false;
        Debug.Log("Pro :" + asyncOperation.progress);
        while (!asyncOperation.isDone)
        {
            if (asyncOperation.progress >= 0.9f)
            {
                asyncOperation.allowSceneActivation = true;
            }
            yield return null;
        }
		
	}

    private void Update()
    {
        if(cheatsOn)
        {
            if(Input.touchCount == 4)
            {
                GameConstants.Coins += 1000;
            }
        }
    }
    public void ShowHideAreYouSurePanel(bool show)
    {
        if(!loadingPanel.activeSelf)
        areYouSurePanel.SetActive(show);
    }
    public void QuitYes()
    {
        Application.Quit();
    }

    public void GoToOneHome()
    {
        // Same loading pattern as LoadScene, but the target scene is "GameRoom".
        CountDownTimerRoom4.instance.GoToMaximize();
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        StartCoroutine("LoadSceneMain");

    }

    IEnumerator LoadSceneMain()
    {
        SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
        yield return null;
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("GameRoom");
        asyncOperation.allowSceneActivation = false;
        Debug.Log("Pro :" + asyncOperation.progress);
        while (!asyncOperation.isDone)
        {
            if (asyncOperation.progress >= 0.9f)
            {
                asyncOperation.allowSceneActivation = true;
            }
            yield return null;
        }

    }

    public void Screenshot()
    {
        StartCoroutine(SaveScreenshot());
    }

    /// <summary>
    /// Turns on the secondary background and waits for end of frame so the background is in the
    /// rendered image. It then reads the full screen as RGB24 without mipmaps, encodes it to PNG,
    /// overwrites Intro.png, and turns the background off again.
    /// </summary>
    IEnumerator SaveScreenshot()
    {
        secondaryBG.SetActive(true);
        yield return new WaitForEndOfFrame();
        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        tex.Apply();
        byte[] bytes = tex.EncodeToPNG();
        string imgPath = Application.persistentDataPath + "/Intro.png";
        File.WriteAllBytes(imgPath, bytes);
        secondaryBG.SetActive(false);
    }

    public void Share()
    {
        print(Application.persistentDataPath);
        // Relies on Intro.png written by SaveScreenshot; if the capture never ran, the share points
        // at a missing file.
        string imgPath = Application.persistentDataPath + "/Intro.png";
        // Arguments are the message text, an empty subject, the chooser title and the image path.
        Prime31.EtceteraAndroid.shareWithNativeShareIntent("Check out this awesome game My Room Design! You'll love it! - http://links.example/myroomdesign", string.Empty, "Share", imgPath);
    }

    public void rateUrApp()
    {
        // Opens the store review page and logs a "rate_button" analytics event.
        Prime31.EtceteraAndroid.openReviewPageInPlayStore(false);
        Prime31.FacebookCombo.logEvent("rate_button");
    }
    
}
