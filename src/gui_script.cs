/*
 * Runs the match-three scene's interface: the start, pause, quit, win and lose panels, audio
 * buttons, notifications, and the moves back to the room scene or into a fresh Game scene. Awake
 * stores the instance in the static ins and resets time scale. Start copies coins, lives and
 * booster counts from the static GameConstants into CurrentUser.main. After that, RefreshBoosters
 * copies boosters back every two seconds, and Update mirrors lives every frame. Winning raises
 * GameConstants.Level before StartLevelNext runs, so labels and the restarted scene use the new
 * number. Restarts pass through an additive Loading scene; exits to GameRoom do so only on
 * low-memory devices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Yurowm.GameCore;
using Prime31;
using UnityEngine.Advertisements;
public class gui_script : MonoBehaviour
{
   public bool clear_all;
    /// <summary>
    /// Set in Awake to the most recently awakened instance; LoadSceneMain reaches livesPanel
    /// through it.
    /// </summary>
    public static gui_script ins;
    public GameObject play_match3_panel;

    public bool levelStart_bool = false;
    public bool gameOver_bool = false;
    public int minCoinReward;
    public int maxCoinsReward;
    public int extraMovesBonus_int;
    public int currentMovesLeft_int;
    public Text currentCoins_text, coinsLowEnd;
	public GameObject livesBar, livesPanel;
    public GameObject skipButton;
	public GameObject notificationPanel;
	public Text nofiticationText;
	public Image bg,blurredBg;
	public Material frostedMat;
	public GameObject quitConfirmation;
    public GameObject pausePanel;
    public Transform pauseLayout;
	public Text quitPanelLevelnum;
	public Text outOfMovesLevelNum;
    public GameObject sfxOnButton;
    public GameObject sfxOffButton;
    public GameObject musicOnButton;
    public GameObject musicOffButton;

	public GameObject notEnoughLivesPanel;

	public RectTransform loseRestartButton;
	public RectTransform loseExitButton;

	public GameObject pauseButton;

    public GameObject notificationPermissionPanel;

    public GameObject x2Obj,x20ObjLowEnd;

    public RectTransform startPopUp;
    /// <summary>
    /// These popup scales are applied only on screens less than 1.35 times as tall as they are
    /// wide; see Start.
    /// </summary>
    public float startPopUpScale = .85f;

    public RectTransform winPopUp;
    public float winPopUpScale = .85f;

    public RectTransform losePopUp;
    public float losePopUpScale = .85f;

    public GameObject exitButtonStartScreen;

    public GameObject endMoreGames;

    public GameObject gameWinScreenLowEnd,gameLoseScreenLowEnd;

    public GameObject pauseOverlayButton;

    public GameObject newLevelComingSoon;

    public RectTransform topMainPanel, subMainPanel;

    void Awake()
    {
        ins = this;
        // Time scale is reset here and again in Start, so the scene never begins with time
        // stopped.
        Time.timeScale = 1;
        // When a ScreenshotNow instance exists, its stored image replaces the background sprite.
        if (ScreenshotNow.inst != null)  bg.sprite = ScreenshotNow.inst.RetriveImage_func();
    }
    void Start()
    {
        Time.timeScale = 1;
		GameConstants.InsideRoom = 0;

        // One-shot flag: it hides the exit button for this entry only and is cleared, so the next
        // entry shows the button again.
        if (GameConstants.removeExitButtonOnMatchThree)
        {
            GameConstants.removeExitButtonOnMatchThree = false;
            exitButtonStartScreen.SetActive(false);
        }
        else
        {
            exitButtonStartScreen.SetActive(true);
        }

        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        // Height divided by width. A 1536x2048 portrait screen gives about 1.33, below 1.35, so
        // the popups shrink to their scale fields (0.85 by default). A 1080x1920 screen gives
        // about 1.78 and keeps full size.
        float screenRatio = screenHeight / screenWidth;

        if(screenRatio < 1.35f)
        {
            startPopUp.localScale = Vector2.one * startPopUpScale;
            winPopUp.localScale = Vector2.one * winPopUpScale;
            losePopUp.localScale = Vector2.one * losePopUpScale;
        }
        // Coins shown in the match-three UI are taken from Gems; BuyExtraLives writes the same
        // mapping after spending gems.
        CurrentUser.main[ItemID.coin] = GameConstants.Gems;

        AudioManager.instance.PlayMusic(AudioManager.AllMusics.MATCHTHREE);


        UpdateSfxAndMusicButtons();
        

        UpdateTopMainPanelOnAdRemoved();


        // Each language maps to a fixed index in the localization list: French 2, Portuguese 3,
        // German 4, Spanish 5, and anything else 0. The mapping depends on that list's order.
        if(GameConstants.Language == "French"){ MonoBehaviourAssistant<LocalizationAssistant>.main.LearnLanguage(MonoBehaviourAssistant<LocalizationAssistant>.main.languages[2]); }
        else if(GameConstants.Language == "Portuguese"){ MonoBehaviourAssistant<LocalizationAssistant>.main.LearnLanguage(MonoBehaviourAssistant<LocalizationAssistant>.main.languages[3]); }
        else if(GameConstants.Language == "German"){ MonoBehaviourAssistant<LocalizationAssistant>.main.LearnLanguage(MonoBehaviourAssistant<LocalizationAssistant>.main.languages[4]); }
        else if(GameConstants.Language == "Spanish"){ MonoBehaviourAssistant<LocalizationAssistant>.main.LearnLanguage(MonoBehaviourAssistant<LocalizationAssistant>.main.languages[5]); }
        else { MonoBehaviourAssistant<LocalizationAssistant>.main.LearnLanguage(MonoBehaviourAssistant<LocalizationAssistant>.main.languages[0]); }

        // Booster counts flow into CurrentUser here, and RefreshBoosters carries any use during
        // play back into GameConstants.
        CurrentUser.main[ItemID.glove] = GameConstants.glove;
        CurrentUser.main[ItemID.tornado] = GameConstants.tornado;
        CurrentUser.main[ItemID.firework] = GameConstants.fireworks;

        // An interstitial is requested only while the saved "purchasednoads" value is 0, which is
        // also its default.
        if(SaveData.instance.GetInt("purchasednoads", 0) == 0)
		{
			DontDestroy.instance.RequestInterstitialAd();
		}

        // RefreshBoosters first runs after 1 second, then every 2 seconds.
        InvokeRepeating("RefreshBoosters", 1, 2);
    }

    void RefreshBoosters()
    {
        GameConstants.glove = CurrentUser.main[ItemID.glove];
        GameConstants.tornado = CurrentUser.main[ItemID.tornado];
        GameConstants.fireworks = CurrentUser.main[ItemID.firework];
    }

    public void ShowHidePlayButton(bool show)
    {
        if (show)
            pauseButton.SetActive(true);
        else
            pauseButton.SetActive(false);
    }

    void Update()
    {
        // Lives are pushed from GameConstants into CurrentUser every frame, so a change made only
        // on CurrentUser is overwritten on the next frame.
        CurrentUser.main[ItemID.life] = GameConstants.lifes;
		livesBar.SetActive(true);
	
        // Key 1 adds 10 coins, key 3 burns a move, and key 2 reselects the current level's design
        // and presses start again.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            CurrentUser.main[ItemID.coin] = CurrentUser.main[ItemID.coin] + 10;
            ItemCounter.refresh();
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            SessionInfo.current.BurnMove();
            ItemCounter.refresh();
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            LevelAssistant.SelectDesign(GameConstants.Level);
            StartLevelButton.ins.OnClick();
        }
    }

    public void ShowHidePauseButton(bool show)
    {
        // This is inverted: the overlay button is shown when show is false.
        if (show)
            pauseOverlayButton.SetActive(false);
        else
            pauseOverlayButton.SetActive(true);
    }

	public void ShowNotification(string msg)
	{
		nofiticationText.text = msg;
		notificationPanel.SetActive (true);
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.FIVEMOVESLEFT);

        // The notification hides 2 seconds after the latest call; a pending hide is dropped.
        CancelInvoke ("HideNotification");
        Invoke ("HideNotification", 2);
	}

    public void ShowNotificationPermission()
    {
        // The permission panel appears only once per device, because the PlayerPrefs key is saved
        // on first display.
        if (!PlayerPrefs.HasKey("AskedPermission"))
        {
            notificationPermissionPanel.SetActive(true);
            PlayerPrefs.SetInt("AskedPermission", 1);
            PlayerPrefs.Save();
        }
        
        
    }

	public void HideNotification()
	{
		notificationPanel.SetActive (false);
	}

	public void RestartLevel()
	{
        // The pause panel and its layout are set to double scale before the scene changes.
        pausePanel.transform.localScale = Vector2.one * 2f;
        pauseLayout.localScale = Vector2.one * 2f;


        SessionInfo.RemoveSavedSession();

		// With no lives left, the level is not reloaded, and the not-enough-lives panel opens
		// instead.
		if (GameConstants.lifes > 0) {
            StartCoroutine(LoadScene());
        }
		else {
			notEnoughLivesPanel.SetActive (true);
		}

        // This request is independent of the lives check and is made in both branches.
        if(SaveData.instance.GetInt("purchasednoads", 0) == 0)
        {
            DontDestroy.instance.RequestInterstitialAd();
        }
	}

    IEnumerator LoadScene()
    {
        // LoadScene finishes on the next frame, so the yield gives the Loading scene a frame to
        // load before Loading.instance is used.
        SceneManager.LoadScene("Loading", LoadSceneMode.Additive);

        yield return null;

        AsyncOperation async = SceneManager.LoadSceneAsync("Game");
        // With activation held back, Unity stops progress at 0.9 and isDone stays false.
        // Activation is released once that point is reached, and Game, loaded in single mode, then
        // replaces the Loading scene and this one.
        async.allowSceneActivation = false;

       

        Debug.Log("Pro :" + async.progress);
        while (!async.isDone)
        {
            Loading.instance.UpdateLoading(async.progress);

            if (async.progress >= 0.9f)
            {
                async.allowSceneActivation = true;

            }
            yield return null;
        }
    }

    public void StartLevelNext()
	{
        Project.ClearDelegates();

        SessionInfo.RemoveSavedSession();

        // Both labels show the level number already raised by ActiveEndScreen_func.
        quitPanelLevelnum.text = "LEVEL " + GameConstants.Level;
        outOfMovesLevelNum.text = "LEVEL " + GameConstants.Level;

        // Below the last level, the Game scene is restarted through RestartLevel, which can also
        // issue its own interstitial request. At the last level, all UI is hidden and the
        // coming-soon panel is shown.
        if (GameConstants.Level < GameConstants.maxNumberOfMatch3Levels)
        {
            RestartLevel();

            if (SaveData.instance.GetInt("purchasednoads", 0) == 0)
            {
                DontDestroy.instance.RequestInterstitialAd();
            }
        }
        else
        {
            MonoBehaviourAssistant<UIAssistant>.main.HideAll(false);
            newLevelComingSoon.SetActive(true);

            if (SaveData.instance.GetInt("purchasednoads", 0) == 0)
            {
                DontDestroy.instance.RequestInterstitialAd();
            }
        }

        


    }

    public void OkayOnNewLevelsComingSoon()
    {
        SceneManager.UnloadSceneAsync(this.gameObject.scene);
        SceneManager.LoadScene("GameRoom");
    }



    public void ShowQuitConfirmation()
	{
		pausePanel.SetActive (false);
		quitConfirmation.SetActive (true);
	}

	

	public void YesOnQuit()
	{
		// The Dialogue object is moved off-screen, and Agnes too, but only when Dialogue exists.
		if (GameObject.Find ("Dialogue") != null) {
			GameObject.Find ("Dialogue").transform.position = new Vector2 (10000, 0);
			if(GameObject.Find ("Agnes") != null)
				GameObject.Find ("Agnes").transform.position = new Vector2 (-20000, 0);
		}

		MonoBehaviourAssistant<UIAssistant>.main.ShowPage("Field");
		// Quitting fails the running session through play_match3_panel_true, then restores normal
		// time.
		play_match3_panel_true ();
		Time.timeScale = 1;
		pausePanel.SetActive (true);
        // The pause panel stays active but is scaled to zero, which hides it.
        pausePanel.transform.localScale = Vector2.zero;
        pauseLayout.localScale = Vector2.one * 2f;
		quitConfirmation.SetActive (false);

	}

	public void NoOnQuit()
	{
		pausePanel.SetActive (true);
		quitConfirmation.SetActive (false);
	}

    public void play_match3_panel_true()
	{
        Time.timeScale = 1f;

        quitPanelLevelnum.text = "LEVEL " + GameConstants.Level;
        outOfMovesLevelNum.text = "LEVEL " + GameConstants.Level;

		// With a live session, its rule fails the level. Without one, this scene is unloaded and
		// GameConstants.levelToStart is loaded instead.
		if (SessionInfo.current != null)
			SessionInfo.current.rule.Fail ();
		else {
			SceneManager.UnloadSceneAsync (this.gameObject.scene);
			SceneManager.LoadScene (GameConstants.levelToStart);
		}
    }


    public void Skip()
    {
        StartCoroutine("SkipRoutine");
    }

    IEnumerator SkipRoutine()
    {
        UserUtils.WriteProfileOnDevice(CurrentUser.main);
        // SessionInfo.current must be set here, since its event keys are read.
        BerryAnalytics.Event("Level Session Complete", SessionInfo.current.SessionEventKeys());

        // Completion and end handlers fire before ClearDelegates empties them.
        Project.onLevelComplete();
        Project.onLevelEnd();

        Project.ClearDelegates();
        SessionInfo.RemoveSavedSession();

        AudioAssistant.Shot("YouWin");
        SaveData.instance.SetInt("FirstPass", 1);

        // The win page is shown one frame after the sound and save flag.
        yield return 0;

        MonoBehaviourAssistant<UIAssistant>.main.HideAll(true);
        MonoBehaviourAssistant<UIAssistant>.main.ShowPage("YouWin");
        GameConstants.MiddleOfGame = 0;
    }

    public void UpdateTopMainPanelOnAdRemoved()
    {
        // When ads are removed, the top panel, sub panel and pause button move to fixed anchored
        // positions. This reads PlayerPrefs, whereas the ad checks elsewhere read SaveData.
        if (PlayerPrefs.GetInt("purchasednoads", 0) == 1)
        {
            topMainPanel.anchoredPosition = new Vector2(0f, -1594f);
            subMainPanel.anchoredPosition = new Vector2(0f, 112);
            pauseButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-182f, -587f);
        }
    }

    public void ExitBeforeStarting()
    {
        // Devices with less than 2100 MB of memory go through the Loading scene with async
        // activation, while others load GameRoom directly. The level scene is kept until
        // LoadSceneMain replaces it, since that coroutine runs on this object.
        if (SystemInfo.systemMemorySize < GameConstants.lowEndDeviceMemorySize)
        {
            StartCoroutine("LoadSceneMain");
        }
        else
        {
            SceneManager.UnloadSceneAsync("Game");
            SceneManager.LoadScene("GameRoom");
        }
            
    }

    IEnumerator LoadSceneMain()
    {
        // Same Loading-scene pattern as LoadScene, but no progress is reported. Lives panel and
        // MiddleOfGame are reset first.
        ins.livesPanel.SetActive(false);
        GameConstants.MiddleOfGame = 0;
        SceneManager.LoadScene("Loading", LoadSceneMode.Additive);

        yield return null;

        AsyncOperation async = SceneManager.LoadSceneAsync("GameRoom");
        async.allowSceneActivation = false;

        

        Debug.Log("Pro :" + async.progress);
        while (!async.isDone)
        {

            if (async.progress >= 0.9f)
            {
                async.allowSceneActivation = true;

            }
            yield return null;
        }
    }

    public void ExitToRoom()
    {
        if (SystemInfo.systemMemorySize < GameConstants.lowEndDeviceMemorySize)
        {
            StartCoroutine("LoadSceneMain");
        }
        else
        {
            // No explicit unload is needed, because LoadScene in single mode closes the loaded
            // scenes.
            SceneManager.LoadScene("GameRoom");
        }

    }

    IEnumerator BackToRoom()
    {
		// A zero-second wait still defers the rest by one frame.
		yield return new WaitForSeconds (0f);
        ins.livesPanel.SetActive(false);
        GameConstants.MiddleOfGame = 0;
        SceneManager.UnloadSceneAsync(gameObject.scene);
        SceneManager.LoadScene("GameRoom");
        
    }



    public void ActivateLoseScreen()
    {
        // With zero lives the restart button is hidden, and the exit button moves to x 0 while
        // keeping its y.
        if (CurrentUser.main[ItemID.life] == 0)
        {
            loseRestartButton.gameObject.SetActive(false);
            loseExitButton.anchoredPosition = new Vector2(0f, loseExitButton.anchoredPosition.y);
        }

        // The low-end check uses <=, so memory equal to the threshold counts as low-end here, but
        // not in ExitBeforeStarting or ExitToRoom, which use <.
        if(SystemInfo.systemMemorySize <= GameConstants.lowEndDeviceMemorySize)
        {
            gameLoseScreenLowEnd.SetActive(true);
        }
    }

    void ShowWinScreenLowEnd()
    {
        gameWinScreenLowEnd.SetActive(true);
    }

    public void ActiveEndScreen_func()
	{
        // This first roll is replaced by the switch below, since every case assigns CoinsEarned.
        int CoinsEarned = UnityEngine.Random.Range(minCoinReward, maxCoinsReward);


        print("count left - " + currentMovesLeft_int);
        pausePanel.transform.localScale = Vector2.one * 2f;
        pauseLayout.localScale = Vector2.one * 2f;

        exitButtonStartScreen.SetActive(true);

        FacebookCombo.logEvent ("level_" + GameConstants.Level + "_complete", null);

        if(SystemInfo.systemMemorySize <= GameConstants.lowEndDeviceMemorySize)
        {
            // On low-end devices the win screen opens 4 seconds later.
            Invoke("ShowWinScreenLowEnd", 4);
        }

        // Called before Level is raised, so it tests the completed level: finishing level 21 shows
        // more games, while finishing level 20 does not.
        ShowMoreGames(3);
    

        Dictionary<string, object> levelCompleteDict = new Dictionary<string, object>();
        levelCompleteDict.Add("level", GameConstants.Level.ToString());
        FacebookCombo.logEvent("level_complete", levelCompleteDict);


        // The level is raised before the switch, so the reward band follows the next level:
        // finishing level 21 makes Level 22 and rolls from the 555 band.
        GameConstants.Level += 1;

        switch (GameConstants.Level)
        {

            // Random.Range with ints excludes the maximum, so this band yields 550 to 619.
            case int level when (level >= 0 && level <= 21):
                CoinsEarned = UnityEngine.Random.Range(550, 620);
                break;
            case int level when (level >= 22 && level <= 46):
                CoinsEarned = UnityEngine.Random.Range(555, 625);
                break;
            case int level when (level >= 47 && level <= 81):
                CoinsEarned = UnityEngine.Random.Range(560, 630);
                break;
            case int level when (level >= 82 && level <= 104):
                CoinsEarned = UnityEngine.Random.Range(565, 635);
                break;
            case int level when (level >= 105 && level <= 140):
                CoinsEarned = UnityEngine.Random.Range(570, 640);
                break;
            case int level when (level >= 141 && level <= 173):
                CoinsEarned = UnityEngine.Random.Range(575, 645);
                break;
            case int level when (level >= 174 && level <= 209):
                CoinsEarned = UnityEngine.Random.Range(580, 650);
                break;
            case int level when (level >= 210 && level <= 239):
                CoinsEarned = UnityEngine.Random.Range(585, 655);
                break;
            case int level when (level >= 240 && level <= 272):
                CoinsEarned = UnityEngine.Random.Range(590, 660);
                break;
            case int level when (level >= 273 && level <= 299):
                CoinsEarned = UnityEngine.Random.Range(595, 665);
                break;
            case int level when (level >= 300 && level <= 332):
                CoinsEarned = UnityEngine.Random.Range(600, 670);
                break;
            case int level when (level >= 333 && level <= GameConstants.maxNumberOfMatch3Levels):
                CoinsEarned = UnityEngine.Random.Range(605, 675);
                break;
            default:
                // Levels above the last band use the same range as the top band.
                CoinsEarned = UnityEngine.Random.Range(605, 675);
                break;
        }

        x2Obj.SetActive(false);
        x20ObjLowEnd.SetActive(false);

        currentCoins_text.text = CoinsEarned.ToString();
        coinsLowEnd.text = CoinsEarned.ToString();


        // With the doubler bought, the doubled amount is credited at once, while the coroutine
        // animates the display from the base value to double.
        if (GameConstants.X2CoinsPurchased == 1)
        {
            StartCoroutine(DoubleCoins(CoinsEarned));
            CoinsEarned = CoinsEarned * 2;
        }    

		GameConstants.Coins += (CoinsEarned);


        SessionInfo.RemoveSavedSession();
   	}

    IEnumerator DoubleCoins(int coinsEarned)
    {
        x20ObjLowEnd.SetActive(false);
        x2Obj.SetActive(false);
        int CoinsToGet = coinsEarned * 2;

        // WaitForSeconds uses scaled time, so the badge and count-up stall while time scale is 0.
        yield return new WaitForSeconds(5);

        x2Obj.SetActive(true);
        x20ObjLowEnd.SetActive(true);
        StartCoroutine(changeValueOverTime(coinsEarned, CoinsToGet, 1));
    }

    IEnumerator changeValueOverTime(float fromVal, float toVal, float duration)
    {
        float counter = 0;
        while (counter < duration)
        {
            // When time is stopped, unscaled time still advances the count, so the animation can
            // finish while paused.
            if (Time.timeScale == 0)
            {
                counter += Time.unscaledDeltaTime;
            }
            else
            {
                counter += Time.deltaTime;
            }


            // Mathf.Lerp clamps t at 1 and the cast truncates: from 600 to 1200 at counter 0.5 the
            // text shows 900. The final pass runs with counter at or past duration, so it shows
            // exactly toVal.
            int val = (int)Mathf.Lerp(fromVal, toVal, counter / duration);
            coinsLowEnd.text = val.ToString();
            currentCoins_text.text = val.ToString();
            Debug.Log("Val: " + val);

            yield return null;
        }
    }

    public void AddExtraBonus_func()
	{
        SessionInfo.current.GetMovesCount();
       
	}

	public void AddMoves(int value)
	{
        // A value of 1 adds a move; any other value burns one.
        if (value == 1)
            SessionInfo.current.AddMove();
        else
            SessionInfo.current.BurnMove();
    }

    public void Cheat()
	{
        CurrentUser.main[ItemID.coin] = CurrentUser.main[ItemID.coin] + 10;
        CurrentUser.main[ItemID.pearl] = CurrentUser.main[ItemID.pearl] + 10;
        GameConstants.lifes = GameConstants.lifes + 10;
        CurrentUser.main[ItemID.tornado] = CurrentUser.main[ItemID.tornado] + 5;

        foreach(var design in MonoBehaviourAssistant<LevelAssistant>.main.designs)
        {
            // Every design not yet complete gets a best score of 1. The profile is then saved, and
            // the map and counters are refreshed.
            CurrentUser.main.UpdateLevelStatistic(design.number, (statistic) =>
            {
                if(!statistic.complete)
                    statistic.bestScore = 1;
            });
        }
        UserUtils.WriteProfileOnDevice (CurrentUser.main);
		
        LevelMapDisplayer.RefreshAll ();
        ItemCounter.refresh();
    }

    public void UpdateSfxAndMusicButtons()
    {
        // Volumes at or below 0.05 count as off. GetFloat returns 0 for a missing key, so an unset
        // volume shows the off button. The buttons follow PlayerPrefs, not GameConstants directly.
        if (PlayerPrefs.GetFloat("Music Volume") <= 0.05f)
        {
           musicOffButton.SetActive(true);
           musicOnButton.SetActive(false);
        }
        else
        {
           musicOffButton.SetActive(false);
           musicOnButton.SetActive(true);
        }

        if (PlayerPrefs.GetFloat("SFX Volume") <= 0.05f)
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
        // Any SFX value other than 1 is set to 1. SFX volume is also pushed to AudioAssistant,
        // whereas music goes only through AudioManager.
        if(GameConstants.SFXVolume == 1)
        {
            GameConstants.SFXVolume = 0;
        }
        else
        {
            GameConstants.SFXVolume = 1;
        }
        AudioManager.instance.UpdateSFXVolume();
        MonoBehaviourAssistant<AudioAssistant>.main.ChangeSFXVolume(GameConstants.SFXVolume);
        UpdateSfxAndMusicButtons();
    }

    public void ToggleMusic()
    {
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

    public void BuyExtraLives()
	{
		// Costs 90 gems. Lives rise by one only while below 5. Without enough gems, the Store
		// scene opens on top of this one.
		if (GameConstants.Gems >= 90) {
			GameConstants.Gems -= 90;
			CurrentUser.main[ItemID.coin] = GameConstants.Gems;
			if (GameConstants.lifes < 5) {
				GameConstants.lifes += 1;
			}
			notEnoughLivesPanel.SetActive (false);
		} else {
			notEnoughLivesPanel.SetActive (false);
			SceneManager.LoadScene("Store",LoadSceneMode.Additive);
		}
	}

    public void AcceptNotification()
    {
        notificationPermissionPanel.SetActive(false);
    }

    public void DeclinePermission()
    {
        notificationPermissionPanel.SetActive(false);
    }

    public void ShowMoreGames(float delay)
    {
        // More games appear only after level 20, following the given delay.
        if (GameConstants.Level > 20)
        {
            Invoke("ShowMoreGamesDelayed", delay);
        }
    }

    void ShowMoreGamesDelayed()
    {
        endMoreGames.SetActive(true);
    }
}
