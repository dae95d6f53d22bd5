/*
 * Runs a single persistent game-services object that survives scene loads and routes monetisation:
 * in-app purchases, analytics, banners, interstitials and rewarded videos. Awake keeps the first
 * instance and destroys later copies, and Start then records launch counts, registers store
 * products, starts ad SDKs and schedules a background colour change. Each ad request tries AdMob
 * or Audience Network first and falls back to a Unity Ads placement. Rewards from any network go
 * to a pending furniture item, or else add gems and advance a three-ad counter that can start a
 * countdown in CountDownTimer2. The flags magicBallAdmob, levelCompleteAdmob and buyingFurniture
 * are set before an AdMob rewarded ad is shown and read when its reward event arrives.
 */
using UnityEngine;
using System.IO;
using System.Net;
using System;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class DontDestroy : MonoBehaviour
{

	/// <summary>
	/// Singleton reference set by the first Awake; other scripts reach this object only through it.
	/// </summary>
	public static DontDestroy instance;

	/// <summary>
	/// Ad unit IDs passed to the SDK calls below; each network takes an Android/iOS pair, though
	/// some calls pass only the Android value.
	/// </summary>
	public static string adMobInterstitialIdAndroid = "ADMOB_INTERSTITIAL_ID_ANDROID";
	public static string adMobInterstitialIdiOS = "ADMOB_INTERSTITIAL_ID_IOS";

	public static string adMobRewardedAdIDiOS = "ADMOB_REWARDED_ID_IOS";
	public static string adMobRewardedAdIDAndroid = "ADMOB_REWARDED_ID_ANDROID";

	public static string unityRewardedAdIDAndroid = "UNITY_GAME_ID_ANDROID";
	public static string unityRewardedAdIDiOS = "UNITY_GAME_ID_IOS";

	public static string adMobBannerIDAndroid = "ADMOB_BANNER_ID_ANDROID";
	public static string adMobBannerIDiOS = "ADMOB_BANNER_ID_IOS";

	public static string fbAdBannerAndroid = "FB_BANNER_PLACEMENT_ID_ANDROID";
	public static string fbAdBanneriOS = "FB_BANNER_PLACEMENT_ID_IOS";

	public static string fbAdInterstitialIdAndroid = "FB_INTERSTITIAL_PLACEMENT_ID_ANDROID";
	public static string fbAdInterstitialIDiOS = "FB_INTERSTITIAL_PLACEMENT_ID_IOS";

	public static string fbAdInterstitialIdAndroidMatchThree = "FB_INTERSTITIAL_MATCHTHREE_PLACEMENT_ID_ANDROID";
	public static string fbAdInterstitialIdiOSMatchThree = "FB_INTERSTITIAL_MATCHTHREE_PLACEMENT_ID_IOS";

	public static string fbAdRewardedIdAndroid = "FB_REWARDED_PLACEMENT_ID_ANDROID";
	public static string fbAdRewardedIdiOS = "FB_REWARDED_PLACEMENT_ID_IOS";
	int checkofferTimer;

	/// <summary>
	/// Set just before an AdMob rewarded ad is shown and read in rewardBasedAdRewardedUserEvent to
	/// choose what the reward grants; each is cleared there once used.
	/// </summary>
	bool magicBallAdmob;
	bool levelCompleteAdmob;

	bool ISinterStartBool;
	bool ISinterOperBool;

	/// <summary>
	/// Set by showRewardedAdVideo so the next AdMob reward first tries to unlock GameRoom's pending
	/// furniture item.
	/// </summary>
	bool buyingFurniture;

	/// <summary>
	/// Screen size captured in Awake, before any SetResolution call, so scaling always starts from
	/// the full size and never compounds.
	/// </summary>
	int originalScreenWidth;
	int originalScreenHeight;

	AudienceNetwork.AdView adView;
	ScreenOrientation currentScreenOrientation;
	AudienceNetwork.AdPosition currentAdViewPosition;
	/// <summary>
	/// Set when a banner has loaded or been requested; DestroyBanner reads adMobBannerLoaded to
	/// decide whether AdMob has a banner to destroy.
	/// </summary>
	bool fbBannerLoaded;
	bool adMobBannerLoaded;

	AudienceNetwork.InterstitialAd interstitialAd;
	AudienceNetwork.RewardedVideoAd rewardedVideoAd;
	/// <summary>
	/// True once the Audience Network rewarded video created in RequestRewardedAd has loaded;
	/// showRewardedAdVideo checks it.
	/// </summary>
	bool isLoaded;
	bool everyLaunchShowOneTime;


	/// <summary>
	/// Only the first instance survives scene changes; a later copy is destroyed, so the counters
	/// and Facebook init run once per process.
	/// </summary>
	void Awake ()
	{
		if (instance == null) {
			DontDestroyOnLoad (gameObject);
			instance = this;

			// Launch counters are bumped once per app start; ShowADInterstitialAd and
			// RequestInterstitialAd stay silent while GameLaunchCounterReal is below 3.
			GameConstants.GameLaunchCounterForRate++;
			GameConstants.GameLaunchCounterReal++;

			Prime31.FacebookCombo.init ();
		} else {
			Destroy (gameObject);
		}
			
		originalScreenWidth = Screen.width;
		originalScreenHeight = Screen.height;
	}

	public void DeleteAll ()
	{
		SaveData.instance.DeleteAll ();
	}

	public string Translate (string key)
	{
		return I2.Loc.LocalizationManager.GetTranslation (key);
	}

	/// <summary>
	/// On devices below the memory threshold, the screen is set to 70% of the size recorded in
	/// Awake, full screen at 15 Hz, e.g. 1080x1920 becomes 756x1344; other devices keep their
	/// resolution.
	/// </summary>
	public void SetResolution (bool native)
	{
		if (SystemInfo.systemMemorySize < GameConstants.lowEndDeviceMemorySize) {
			if (!native) {
				Screen.SetResolution ((int)(originalScreenWidth * 0.7f), (int)(originalScreenHeight * 0.7f), true, 15);
			} else {
				Screen.SetResolution ((int)(originalScreenWidth * 0.7f), (int)(originalScreenHeight * 0.7f), true, 15);
			}
		}

	}

	/// <summary>
	/// Registered in OnEnable, so it runs for every scene loaded while this object is enabled.
	/// </summary>
	void OnSceneLoaded (Scene scene, LoadSceneMode mode)
	{
		if (scene.name == "Game") {
			SetResolution (false);
		} else {
			SetResolution (true);
		}
	}

	/// <summary>
	/// Expects GameRoom.instance and a selected room to exist when called.
	/// </summary>
	public string GetCurrentRoom ()
	{
		return GameRoom.instance.currentSelectedRoom.roomName;
	}

	// Use this for initialization
	void Start ()
	{
		// Low-memory devices run at 30 fps and others at 60; the same memory threshold drives
		// SetResolution.
		if (SystemInfo.systemMemorySize < GameConstants.lowEndDeviceMemorySize) {
			Application.targetFrameRate = 30;
		} else {
			Application.targetFrameRate = 60;
		}

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Persisted launch counters for the review prompt and special deal offers, incremented
		// once per start; a missing key counts as 0, so the first launch stores 1.
		int reviewLaunchCount = SaveData.instance.GetInt ("reviewgamelaunchoffer", 0);
		reviewLaunchCount++;
		SaveData.instance.SetInt ("reviewgamelaunchoffer", reviewLaunchCount);

		int specialDealLaunchCount = SaveData.instance.GetInt ("specialdealoffer", 0);
		specialDealLaunchCount++;
		SaveData.instance.SetInt ("specialdealoffer", specialDealLaunchCount);

		Prime31.IAP.init ("YOUR_STORE_LICENSE_KEY");

		#region init gems ids

		// The Android and iOS lists name the same 22 store product IDs: gem packs, no-ads, 2x
		// coins, unlock-all and the bundle deals, each bundle also with a 50off variant.
		var androidProducts = new string[] {
			"designmyroom100gems",
			"designmyroom325gems",
			"designmyroom500gems",
			"designmyroom1200gems",
			"designmyroom2500gems",
			"designmyroom6500gems",
			"designmyroom14000gems",
			"designmyroomremoveads",
			"designmyroom2xcoins",
			"designmyroomunlockallfurniture",
			"starterpackmyroomdesign",
			"bestdealmyroomdesign",
			"specialdealmyroomdesign",
			"superspecialmyroomdesign",
			"supercrazymyroomdesign",
			"crazymyroomdesign",
			"starterpackmyroomdesign50off",
			"bestdealmyroomdesign50off",
			"specialdealmyroomdesign50off",
			"superspecialmyroomdesign50off",
			"supercrazymyroomdesign50off",
			"crazymyroomdesign50off",
		};

		var iosProducts = new string[] {
			"designmyroom100gems",
			"designmyroom325gems",
			"designmyroom500gems",
			"designmyroom1200gems",
			"designmyroom2500gems",
			"designmyroom6500gems",
			"designmyroom14000gems",
			"designmyroomremoveads",
			"designmyroom2xcoins",
			"designmyroomunlockallfurniture",
			"starterpackmyroomdesign",
			"bestdealmyroomdesign",
			"specialdealmyroomdesign",
			"superspecialmyroomdesign",
			"supercrazymyroomdesign",
			"crazymyroomdesign",
			"starterpackmyroomdesign50off",
			"bestdealmyroomdesign50off",
			"specialdealmyroomdesign50off",
			"superspecialmyroomdesign50off",
			"supercrazymyroomdesign50off",
			"crazymyroomdesign50off",
		};

			// The callback only logs the product data the store returns.
			Prime31.IAP.requestProductData (iosProducts, androidProducts, productList => {
				Prime31.Utils.logObject (productList);
			});

		#endregion

		#region init flurry
		Prime31.FlurryAnalytics.startSession ("YOUR_FLURRY_API_KEY", true);
		#endregion

		#region admob banner/inter

		// Unity Ads is initialised only where supported and not yet running, always with the
		// Android game ID; RequestRewardedAd and HandleShowResult repeat the same guard.
		if (Advertisement.isSupported && !Advertisement.isInitialized) {
			Advertisement.Initialize (unityRewardedAdIDAndroid, false);
		}

		// A stored purchasednoads of 0 means no-ads was not bought; banners additionally need
		// neither unlock-all nor 2x coins to have been purchased.
		if (SaveData.instance.GetInt ("purchasednoads", 0) == 0) {
			Prime31.AdMob.requestInterstitial (adMobInterstitialIdAndroid, adMobInterstitialIdiOS);
			if (GameConstants.UnlockAllPurchased == 0 && GameConstants.X2CoinsPurchased == 0) {
			
				LoadBanner ();
			}
		}
		#endregion

		RequestRewardedAd ();

		// ChangeColors is invoked by name right away and then every 300 seconds, so renaming that
		// method silently stops the colour rotation.
		InvokeRepeating ("ChangeColors", 0, 300);
	}

	void ChangeColors ()
	{
		// The int overload of Random.Range excludes its upper bound, so the index is 0 to 5; it is
		// saved to PlayerPrefs and then applied, which expects a BGChanger in the current scene.
		int colorIndex = UnityEngine.Random.Range (0, 6);
		PlayerPrefs.SetInt ("ChangeColor", colorIndex);
		FindObjectOfType<BGChanger> ().ChangeBg (colorIndex);
	}

	public void LoadBanner ()
	{
		// Audience Network first; with no fill AdMob is asked, and AdMob's failure falls back to
		// Unity Ads' banner (failedToReceiveAdEvent).
		adView = new AudienceNetwork.AdView (fbAdBannerAndroid, AudienceNetwork.AdSize.BANNER_HEIGHT_50);
		adView.Register (gameObject);
		currentAdViewPosition = AudienceNetwork.AdPosition.BOTTOM;
		adView.AdViewDidLoad = delegate() {
			fbBannerLoaded = true;
			adView.Show (currentAdViewPosition);
		};
		adView.AdViewDidFailWithError = delegate(string error) {
			RequestBanner ();
		};
		adView.LoadAd ();
	}

	/// <summary>
	/// Tears down whichever banner source is up and clears both flags, so LoadBanner can start the
	/// waterfall again from the top.
	/// </summary>
	public void DestroyBanner ()
	{
		if (adView != null) {
			adView.Dispose ();
			adView = null;
		}
		if (adMobBannerLoaded) {
			Prime31.AdMob.destroyBanner ();
		}
		Advertisement.Banner.Hide ();
		fbBannerLoaded = false;
		adMobBannerLoaded = false;
	}

	public void RequestBanner ()
	{
		// The flag is set before AdMob has delivered anything, so DestroyBanner destroys the AdMob
		// banner even if it is still loading.
		adMobBannerLoaded = true;
		Prime31.AdMob.createBanner (adMobBannerIDAndroid, adMobBannerIDiOS);
	}

	/// <summary>
	/// Preloads the next AdMob interstitial; like the show methods it does nothing during the first
	/// launches.
	/// </summary>
	public void RequestInterstitialAd ()
	{
		if (GameConstants.GameLaunchCounterReal < 3) {
			return;
		}
		Prime31.AdMob.requestInterstitial (adMobInterstitialIdAndroid, adMobInterstitialIdiOS);
	}

	#region reward based ad

	public void RequestRewardedAd ()
	{
		print ("requesting ad");
		// AdMob is asked only when it has no rewarded ad ready, while a fresh Audience Network
		// rewarded ad is built on every call and replaces the field.
		if (!Prime31.AdMob.isRewardBasedAdReady ())
            Prime31.AdMob.requestRewardBasedAd (adMobRewardedAdIDiOS, adMobRewardedAdIDAndroid);

		AudienceNetwork.RewardData data = new AudienceNetwork.RewardData ();
		data.UserId = "USER_ID";
		data.Currency = "REWARD_ID";
		rewardedVideoAd = new AudienceNetwork.RewardedVideoAd (fbAdRewardedIdAndroid, data);
		rewardedVideoAd.Register (gameObject);

		rewardedVideoAd.RewardedVideoAdDidLoad = delegate() {
			Debug.Log ("RewardedVideo ad loaded.");
			isLoaded = true;
		};

		// Set delegates for when the rewarded video ad fails to load
		rewardedVideoAd.RewardedVideoAdDidFailWithError = delegate(string error) {
			Debug.Log ("RewardedVideo ad failed to load with error: " + error);
		};

		rewardedVideoAd.LoadAd ();

		// Unity Ads is the last fallback for rewarded videos, so it is initialised here as well in
		// case Start's attempt did not run.
		if (Advertisement.isSupported && !Advertisement.isInitialized) {
			Advertisement.Initialize (unityRewardedAdIDAndroid, false);
		}
	}

	/// <summary>
	/// A ready AdMob interstitial is shown directly; otherwise a new Audience Network ad is
	/// requested, and if that fails the Unity Ads gamelaunch placement is shown if ready.
	/// </summary>
	public void ShowADInterstitialAd ()
	{
		if (GameConstants.GameLaunchCounterReal < 3) {
			return;
		}
		#region fb interstitial
		// Players who bought no-ads never see an interstitial from here.
		if (SaveData.instance.GetInt ("purchasednoads", 0) == 0) {

			bool isReady = Prime31.AdMob.isInterstitialReady ();

			if (isReady) {
				Prime31.AdMob.displayInterstitial ();
			} else {

				// Each call builds a fresh interstitial and overwrites the field; its load callback
				// shows the ad of its own request.
				interstitialAd = new AudienceNetwork.InterstitialAd (fbAdInterstitialIdAndroid);
				AudienceNetwork.InterstitialAd requestedAd = interstitialAd;

				interstitialAd.Register (gameObject);

				interstitialAd.InterstitialAdDidLoad = delegate() {
					Debug.Log ("Interstitial ad loaded.");
					requestedAd.Show ();
				};

				interstitialAd.InterstitialAdDidFailWithError = delegate(string error) {
					Debug.Log ("Interstitial ad failed to load with error: " + error);
				
					// Unity Ads is used only when the placement already reports ready; otherwise
					// nothing is shown for this call.
					if (Advertisement.IsReady ("gamelaunch")) {
						ShowOptions options = new ShowOptions ();
						Advertisement.Show ("gamelaunch", options);
					}
				};

				interstitialAd.InterstitialAdWillLogImpression = delegate() {
					Debug.Log ("Interstitial ad logged impression.");

				};

				interstitialAd.InterstitialAdDidClick = delegate() {
					Debug.Log ("Interstitial ad clicked.");

				};

				// Initiate the request to load the ad.
				interstitialAd.LoadAd ();
			}
		}
		#endregion
	}


	/// <summary>
	/// Same waterfall as ShowADInterstitialAd, but it uses the match-three Audience Network
	/// placement and the Unity Ads levelend placement.
	/// </summary>
	public void ShowADInterstitialAdLevelComplete ()
	{
		if (GameConstants.GameLaunchCounterReal < 3) {
			return;
		}
		#region fb interstitial
		if (SaveData.instance.GetInt ("purchasednoads", 0) == 0) {

			bool isReady = Prime31.AdMob.isInterstitialReady ();

			if (isReady) {
				Prime31.AdMob.displayInterstitial ();
			} else {

				interstitialAd = new AudienceNetwork.InterstitialAd (fbAdInterstitialIdAndroidMatchThree);
				AudienceNetwork.InterstitialAd requestedAd = interstitialAd;

				interstitialAd.Register (gameObject);

				// Set delegates to get notified on results.

				// Set delegates for when an ad finishes loading.
				interstitialAd.InterstitialAdDidLoad = delegate() {
					Debug.Log ("Interstitial ad loaded.");
					requestedAd.Show ();
				};

				interstitialAd.InterstitialAdDidFailWithError = delegate(string error) {
					Debug.Log ("Interstitial ad failed to load with error: " + error);
					if (Advertisement.IsReady ("levelend")) {
						ShowOptions options = new ShowOptions ();
						Advertisement.Show ("levelend", options);
					}
				};

				interstitialAd.InterstitialAdWillLogImpression = delegate() {
					Debug.Log ("Interstitial ad logged impression.");

				};

				interstitialAd.InterstitialAdDidClick = delegate() {
					Debug.Log ("Interstitial ad clicked.");

				};

				// Initiate the request to load the ad.
				interstitialAd.LoadAd ();
			}
		}
		#endregion
	}

	/// <summary>
	/// A ready AdMob rewarded ad is preferred; otherwise an Audience Network path is set up if one
	/// loaded, and the Unity Ads rewarded placement is shown if ready.
	/// </summary>
	public void showRewardedAdVideo ()
	{
		// The flags route the coming rewardBasedAdRewardedUserEvent to the furniture branch and
		// away from the magic-ball and level-complete branches.
		if (Prime31.AdMob.isRewardBasedAdReady ()) {
			magicBallAdmob = false;
			levelCompleteAdmob = false;
			buyingFurniture = true;
			Prime31.AdMob.showRewardBasedAd ();
		} else {
			// The loaded ad's load callback is replaced with one that builds another rewarded ad,
			// which shows itself on load and grants the reward on success.
			if (isLoaded) {
				rewardedVideoAd.RewardedVideoAdDidLoad = delegate() {
					this.rewardedVideoAd = new AudienceNetwork.RewardedVideoAd (fbAdRewardedIdAndroid);

					this.rewardedVideoAd.Register (gameObject);

					rewardedVideoAd.RewardedVideoAdDidLoad = delegate() {
						Debug.Log ("Interstitial ad loaded.");
						rewardedVideoAd.Show ();
						isLoaded = false;
					};

					rewardedVideoAd.RewardedVideoAdDidSucceed = delegate() {
						if (GameRoom.instance.currentFurnitureToBuy != null) {
							GameRoom.instance.currentFurnitureToBuy.WatchedAdForThisItem ();
							return;
						}
						GameConstants.Gems += 15;
						if (UIManager.instance != null) {
							UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString ();
						}

						// Each completed reward increments AdsRemainingToShow; the panel shows 3
						// minus that count, e.g. after the first reward the count is 1 and the
						// text reads 2 / 3.
						SaveData.instance.SetInt ("AdsRemainingToShow", SaveData.instance.GetInt ("AdsRemainingToShow", 0) + 1);

						if (UIManager.instance != null) {
							UIManager.instance.watchAdPanelText.text = 3 - SaveData.instance.GetInt ("AdsRemainingToShow", 0) + " / 3";
						}

						// Once three rewards are counted and no countdown is pending,
						// CountDownTimer2 starts from timerValue86400, and the start time is saved
						// as a DateTime binary string.
						if (SaveData.instance.GetInt ("AdsRemainingToShow", 0) >= 3 && SaveData.instance.GetInt ("watchadtimerbuffer", 0) <= 0) {


							CountDownTimer2.instance.counterValue = GameConstants.timerValue86400;
							CountDownTimer2.instance.activatetimer = true;

							SaveData.instance.SetString ("sysStringwatchadbuffer", System.DateTime.Now.ToBinary ().ToString ());
							SaveData.instance.SetInt ("watchadtimerbuffer", GameConstants.timerValue86400);									
						}	
					};
				};
			}
			// Unity Ads is tried whenever its rewarded placement is ready, regardless of the
			// Audience Network branch above; HandleShowResult processes its outcome.
			if (Advertisement.IsReady ("rewarded")) {
				ShowOptions options = new ShowOptions ();
				options.resultCallback = HandleShowResult;
				Advertisement.Show ("rewarded", options);
			}
		}
	}

	/// <summary>
	/// Level-complete rewards try AdMob first, with levelCompleteAdmob set so the reward event
	/// takes that branch, then the Unity Ads magicball placement.
	/// </summary>
	public void showRewardedAdVideoLevelComplete ()
	{
		this.rewardedVideoAd = new AudienceNetwork.RewardedVideoAd (fbAdRewardedIdAndroid);

		this.rewardedVideoAd.Register (gameObject);

		// Set delegates for when an ad finishes loading.
		rewardedVideoAd.RewardedVideoAdDidLoad = delegate() {
			Debug.Log ("RewardedVideo ad loaded.");
			rewardedVideoAd.Show ();
		};

		if (Prime31.AdMob.isRewardBasedAdReady ()) {
			magicBallAdmob = false;
			levelCompleteAdmob = true;
			Prime31.AdMob.showRewardBasedAd ();
		} else if (Advertisement.IsReady ("magicball")) {
			ShowOptions options = new ShowOptions ();
			options.resultCallback = HandleShowResultLevelComplete;
			Advertisement.Show ("magicball", options);
		} else {
			if (UIManager.instance != null) {
			}
		}
	}

	/// <summary>
	/// Only Finished grants anything: the pending furniture item if GameRoom has one, else 15 gems
	/// plus a step on the three-ad counter; Skipped and Failed are just logged.
	/// </summary>
	void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			// A pending furniture purchase takes the reward instead of gems, and the early return
			// also skips the Unity Ads init check at the end.
			if (GameRoom.instance.currentFurnitureToBuy != null) {
				GameRoom.instance.currentFurnitureToBuy.WatchedAdForThisItem ();
				return;
			}

	
			GameConstants.Gems += 15;

			if (UIManager.instance != null) {

				UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString ();
			}

			SaveData.instance.SetInt ("AdsRemainingToShow", SaveData.instance.GetInt ("AdsRemainingToShow", 0) + 1);

			if (UIManager.instance != null) {
				UIManager.instance.watchAdPanelText.text = 3 - SaveData.instance.GetInt ("AdsRemainingToShow", 0) + " / 3";
			}

			if (SaveData.instance.GetInt ("AdsRemainingToShow", 0) >= 3 && SaveData.instance.GetInt ("watchadtimerbuffer", 0) <= 0) {

				CountDownTimer2.instance.counterValue = GameConstants.timerValue86400;
				CountDownTimer2.instance.activatetimer = true;

				SaveData.instance.SetString ("sysStringwatchadbuffer", System.DateTime.Now.ToBinary ().ToString ());
				SaveData.instance.SetInt ("watchadtimerbuffer", GameConstants.timerValue86400);
			}	
			break;
		case ShowResult.Skipped:
			Debug.LogWarning ("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("Video failed to show.");
			break;
		}

		// Re-initialises Unity Ads after a result if it is not running, so the next rewarded
		// request has a fallback.
		if (Advertisement.isSupported && !Advertisement.isInitialized) {
			Advertisement.Initialize ("UNITY_GAME_ID_ANDROID", false);
		}
	}

	void HandleShowResultLevelComplete (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			for (int i = 1; i < 5; i++) {

			}

			if (UIManager.instance != null) {
			}
			break;
		case ShowResult.Skipped:
			Debug.LogWarning ("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("Video failed to show.");
			break;
		}
	}

	/// <summary>
	/// Adds the given coins plus a fixed 1000 gems on every call, even when coins is negative, and
	/// refreshes the UI when a UIManager exists.
	/// </summary>
	public void AddCoins (int coins)
	{
		GameConstants.Coins += coins;
		GameConstants.Gems += 1000;
		if (UIManager.instance != null) {
			UIManager.instance.UpdateCoinsAndGems ();
		}
	}

	#endregion

	/// <summary>
	/// Subscriptions are paired with the removals in OnDisable, so a destroyed duplicate leaves no
	/// handler attached to the static AdMob events.
	/// </summary>
	public void OnEnable ()
	{
		Prime31.AdMob.receivedAdEvent += receivedAdEvent;
		Prime31.AdMob.failedToReceiveAdEvent += failedToReceiveAdEvent;
		
		Prime31.AdMob.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
		Prime31.AdMob.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;

		Prime31.AdMob.rewardBasedAdReceivedEvent += rewardBasedAdReceivedEvent;
		Prime31.AdMob.rewardBasedAdFailedEvent += rewardBasedAdFailedEvent;
		Prime31.AdMob.rewardBasedAdRewardedUserEvent += rewardBasedAdRewardedUserEvent;

		SceneManager.sceneLoaded += OnSceneLoaded;

	}


	void OnDisable ()
	{
		// remove all the event handlers
		Prime31.AdMob.receivedAdEvent -= receivedAdEvent;
		Prime31.AdMob.failedToReceiveAdEvent -= failedToReceiveAdEvent;
	
		Prime31.AdMob.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;
		Prime31.AdMob.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;

		Prime31.AdMob.rewardBasedAdReceivedEvent -= rewardBasedAdReceivedEvent;
		Prime31.AdMob.rewardBasedAdFailedEvent -= rewardBasedAdFailedEvent;
		Prime31.AdMob.rewardBasedAdRewardedUserEvent -= rewardBasedAdRewardedUserEvent;

		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	void receivedAdEvent ()
	{
		Debug.Log ("receivedAdEvent");
	}
	
	void failedToReceiveAdEvent (string error)
	{
		Debug.Log ("failedToReceiveAdEvent: " + error);
		// A failed AdMob banner falls back to loading the Unity Ads banner placement named banner.
		Advertisement.Banner.Load ("banner");
	}

	void interstitialReceivedAdEvent ()
	{
		Debug.Log ("interstitialReceivedAdEvent");
	}
	
	void interstitialFailedToReceiveAdEvent (string error)
	{
		Debug.Log ("interstitialFailedToReceiveAdEvent: " + error);
	}

	void rewardBasedAdReceivedEvent ()
	{
		Debug.Log ("rewardBasedAdReceivedEvent");
	}

	void rewardBasedAdFailedEvent (string error)
	{
		Debug.Log ("rewardBasedAdFailedEvent: " + error);
	}

	/// <summary>
	/// Handles AdMob rewards only; the type and amount from the event are logged but not used for
	/// the grant.
	/// </summary>
	void rewardBasedAdRewardedUserEvent (string type, float amount)
	{
		Debug.Log ("rewardBasedAdRewardedUserEvent. type: " + type + ", amount: " + amount);

		// The furniture flag is consumed first; if an item is pending it is unlocked and no other
		// branch runs, otherwise the flags below are checked.
		if (buyingFurniture) {
			buyingFurniture = false;
			if (GameRoom.instance.currentFurnitureToBuy != null) {
				GameRoom.instance.currentFurnitureToBuy.WatchedAdForThisItem ();
				return;
			}
		}
			

		// Magic-ball rewards add 15 gems and step the three-ad counter, but start the countdown
		// with 86 rather than timerValue86400 and also set watchadtimerbufferonly.
		if (magicBallAdmob) {

			GameConstants.Gems += 15;
			SaveData.instance.SetInt ("AdsRemainingToShow", SaveData.instance.GetInt ("AdsRemainingToShow", 0) + 1);

			if (UIManager.instance != null) {

				// collected freebie

				UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString ();
				UIManager.instance.watchAdPanelText.text = 3 - SaveData.instance.GetInt ("AdsRemainingToShow", 0) + " / 3";
			}

			if (SaveData.instance.GetInt ("AdsRemainingToShow", 0) >= 3 && SaveData.instance.GetInt ("watchadtimerbuffer", 0) <= 0) {

				CountDownTimer2.instance.counterValue = 86;
				CountDownTimer2.instance.activatetimer = true;

				SaveData.instance.SetString ("sysStringwatchadbuffer", System.DateTime.Now.ToBinary ().ToString ());
				SaveData.instance.SetInt ("watchadtimerbuffer", 86);
				SaveData.instance.SetInt ("watchadtimerbufferonly", 1);
			}	

			magicBallAdmob = false;
		
		}

		// The level-complete flag is only cleared here, so a later reward does not take this
		// branch again.
		if (levelCompleteAdmob) {		

			if (UIManager.instance != null) {
			}
			levelCompleteAdmob = false;
		}	
	}


	public void offerwallClick ()
	{
	}


	// Update is called once per frame
	void Update ()
	{

		// Keyboard shortcuts: S and G touch the save key, PageUp adds coins every frame it is
		// held, and PageDown subtracts once per press.
		if (Input.GetKeyDown (KeyCode.S)) {
			SaveData.instance.SetInt ("save", 1);
		}

		if (Input.GetKey (KeyCode.PageUp)) {
			AddCoins (1000);
		}

		if (Input.GetKeyDown (KeyCode.PageDown)) {
			AddCoins (-1000);
		}		

		if (Input.GetKeyDown (KeyCode.G)) {
			SaveData.instance.GetInt ("save", 0);
		}
	}

	/// <summary>
	/// Returns at most the first 80 characters of a 2xx response, or an empty string on any
	/// exception or non-success status.
	/// </summary>
	public string GetHtmlFromUri (string resource)
	{
		string html = string.Empty;
		// prepare the web page we will be asking for
		HttpWebRequest request = (HttpWebRequest)WebRequest.Create (resource);
		try {
			// execute the request
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse ()) {
				// we will read data via the response stream
				bool isSuccess = (int)response.StatusCode < 299 && (int)response.StatusCode >= 200;

				if (isSuccess) {
					using (StreamReader stream = new StreamReader (response.GetResponseStream ())) {
						// One Read fills at most 80 chars; unread slots stay as '\0', and all 80
						// entries are appended, so a successful read always yields 80 characters.
						char[] cs = new char[80];
						stream.Read (cs, 0, cs.Length);
						foreach (char ch in cs) {
							html += ch;
						}
					}
				}
			}
		} catch {
			// handle error
			return string.Empty;
		}

		if (html == string.Empty)
			return string.Empty;
		return html;
	}

	/// <summary>
	/// Connectivity holds only if the fetched prefix of the page contains the schema.org/WebPage
	/// marker; an empty result or a different page counts as offline.
	/// </summary>
	public bool isInternetAvailable ()
	{
		string HtmlText = GetHtmlFromUri ("http://google.com");
		if (HtmlText == string.Empty) {
			return false;
		} else if (!HtmlText.Contains ("schema.org/WebPage")) {
			return false;
		} else {
			return true;
		}
	}
}
