/*
 * Runs the special-deals screen. On start it shows the single deal panel that SpecialDeals
 * currently selects and hides any sub-offer whose PlayerPrefs condition key is set. Each BuyDeal
 * handler shows a wait popup and sends a non-consumable purchase through Prime31.IAP. On success,
 * the callback first checks the handler's SaveData flag; if the flag is unset it grants the
 * rewards, records a PlayerPrefs deal key, switches to the confirmation panel and sets the flag.
 * Then, on every success, it writes purchasednoads and hides the popup. Exit re-enables the deals
 * button, restarts SpecialDeals and unloads the scene this object lives in.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Every Inspector array here must line up with SpecialDeals' indices, because ShowDeals and
/// ProcessSubDeals index all four arrays with the same currentDealNumber or currentEventDealNumber.
/// </summary>
public class SpecialDealsUI : MonoBehaviour {
	/// <summary>
	/// Static handle assigned in Awake; if several instances awake, the last one to run Awake is
	/// kept.
	/// </summary>
	public static SpecialDealsUI instance;

	/// <summary>
	/// Panels for regular deals, indexed by SpecialDeals.instance.currentDealNumber; ShowDeals
	/// deactivates every entry, so no slot may be left empty.
	/// </summary>
	public GameObject[] deals;
	/// <summary>
	/// Panels for event deals, indexed by SpecialDeals.instance.currentEventDealNumber and handled
	/// the same way as deals.
	/// </summary>
	public GameObject[] eventDeals;
	/// <summary>
	/// Sub-offer pairs for regular deals, indexed like deals; ProcessSubDeals reaches entries 0 and
	/// 1 of each inner array, so a deal with skip conditions needs at least two.
	/// </summary>
	public SubDeals[] subDeals;
	/// <summary>
	/// Sub-offer pairs for event deals, indexed like eventDeals and laid out the same way as
	/// subDeals.
	/// </summary>
	public SubDeals[] subEventDeals;
	/// <summary>
	/// Hidden whenever the confirmation panel is shown, so the two panels act as alternatives.
	/// </summary>
	public GameObject mainPanel;
	public GameObject confirmationPanel;
	/// <summary>
	/// Receives a literal English message and then an I2 localization term in most buy callbacks.
	/// </summary>
	public Text confirmationText;
	/// <summary>
	/// Shown as each purchase starts; both the success and failure branches of the callback hide it
	/// again.
	/// </summary>
	public GameObject storeWaitPopup;

	/// <summary>
	/// Assigning here, before any Start runs in the scene, lets this object's own Start and other
	/// scripts use instance safely.
	/// </summary>
	void Awake(){
		instance = this;
	}

	/// <summary>
	/// The deal shown is settled once when the scene starts; later changes to SpecialDeals need
	/// another ShowDeals call.
	/// </summary>
	void Start () {
		ShowDeals();
	}

	void Update () {
	}

	public void ShowDeals(){
		// Every panel is turned off first so that exactly one stays visible, even if an earlier
		// call showed a different index.
		print("calling show deals");
		for(int i = 0; i < deals.Length; i++){
			deals[i].SetActive(false);
		}
		for(int i = 0; i < eventDeals.Length; i++){
			eventDeals[i].SetActive(false);
		}

		// dealEventsOn decides which array and which index are used; the chosen index must be
		// inside that array or this line throws.
		if(SpecialDeals.instance.dealEventsOn){
			eventDeals[SpecialDeals.instance.currentEventDealNumber].SetActive(true);
		}else{
			deals[SpecialDeals.instance.currentDealNumber].SetActive(true);			
		}
		// Runs after the panel is active so that it lays out the sub-offers of the deal just
		// shown.
		ProcessSubDeals();
	}

	/// <summary>
	/// Hides sub-offers whose skip condition is met and moves the remaining one into place.
	/// Example: conditions [a, b] with PlayerPrefs a = 1 and b = 0 hide sub-offer 0 and move
	/// sub-offer 1 to (0, 40).
	/// </summary>
	public void ProcessSubDeals(){
		if(SpecialDeals.instance.dealEventsOn){
			// A non-empty condition array is then read at both [0] and [1], so it must hold at
			// least two keys.
			if(SpecialDeals.instance.eventDeals[SpecialDeals.instance.currentEventDealNumber].conditionForSkippingThisDeal.Length > 0){
				// PlayerPrefs.GetInt returns 0 for a key that was never written, so a missing key
				// counts as not met.
				if(PlayerPrefs.GetInt(SpecialDeals.instance.eventDeals[SpecialDeals.instance.currentEventDealNumber].conditionForSkippingThisDeal[0]) == 1){
					subEventDeals[SpecialDeals.instance.currentEventDealNumber].subDeals[0].SetActive(false);
					// Moving the second sub-offer to y = 40 fills the slot left by the hidden
					// first one.
					subEventDeals[SpecialDeals.instance.currentEventDealNumber].subDeals[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 40);
					print("should move " + subEventDeals[SpecialDeals.instance.currentEventDealNumber].subDeals[1].gameObject.name);
				}
				// This check is independent of the first, so when both keys are 1 both sub-offers
				// end up hidden.
				if(PlayerPrefs.GetInt(SpecialDeals.instance.eventDeals[SpecialDeals.instance.currentEventDealNumber].conditionForSkippingThisDeal[1]) == 1){
					subEventDeals[SpecialDeals.instance.currentEventDealNumber].subDeals[1].SetActive(false);
					// The mirror case: the first sub-offer moves to y = 105 when the second is
					// hidden.
					subEventDeals[SpecialDeals.instance.currentEventDealNumber].subDeals[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 105);
					print("should move " + subEventDeals[SpecialDeals.instance.currentEventDealNumber].subDeals[1].gameObject.name);
				}
			}else{
				// A deal with no skip conditions keeps both sub-offers in their authored
				// positions.
				print(" not applicable");
			}
		}else{
			// Same logic as the event branch, but it reads SpecialDeals' allDeals and this
			// object's subDeals with currentDealNumber.
			if(SpecialDeals.instance.allDeals[SpecialDeals.instance.currentDealNumber].conditionForSkippingThisDeal.Length > 0){
				if(PlayerPrefs.GetInt(SpecialDeals.instance.allDeals[SpecialDeals.instance.currentDealNumber].conditionForSkippingThisDeal[0]) == 1){
					subDeals[SpecialDeals.instance.currentDealNumber].subDeals[0].SetActive(false);
					subDeals[SpecialDeals.instance.currentDealNumber].subDeals[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 40);
					print("should move " + subDeals[SpecialDeals.instance.currentDealNumber].subDeals[1].gameObject.name);
				}
				if(PlayerPrefs.GetInt(SpecialDeals.instance.allDeals[SpecialDeals.instance.currentDealNumber].conditionForSkippingThisDeal[1]) == 1){
					subDeals[SpecialDeals.instance.currentDealNumber].subDeals[1].SetActive(false);
					subDeals[SpecialDeals.instance.currentDealNumber].subDeals[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 105);
					print("should move " + subDeals[SpecialDeals.instance.currentDealNumber].subDeals[1].gameObject.name);
				}
			}else{
				print(" not applicable");
			}
		}
	}

	/// <summary>
	/// Hands control back to the main UI and then removes this screen's scene.
	/// </summary>
	public void Exit () {
		// UIManager.instance is used without a null check, so it must exist when Exit is called.
		UIManager.instance.dealsButton.SetActive(true);
		// This call comes before the unload, which destroys this object along with its scene.
		SpecialDeals.instance.StartDealReal();
		// Unloads whichever scene this GameObject belongs to, asynchronously; Unity will not
		// unload a scene if it is the only one loaded.
		SceneManager.UnloadSceneAsync(gameObject.scene);
	}

	/// <summary>
	/// All BuyDeal handlers follow this pattern. The callback runs later, after this method has
	/// returned, and reports didSucceed plus an error value for the log.
	/// </summary>
	public void BuyDeal1_1(){
		// Shown before the store request, so the player sees activity while the platform store
		// dialog is open.
		storeWaitPopup.SetActive(true);
		string productId = "starterpackmyroomdesign";
		// productId is captured by the lambda and logged with the result.
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				// This SaveData flag limits the grant to one time. A later success for the same
				// product, such as a restore, skips this block but still runs the code after it.
				if(SaveData.instance.GetInt("starterpackClick", 0) == 0){
					// Fixed grant for this deal: 500 gems and 5000 coins, added to the running
					// totals.
					GameConstants.Gems += 500;
 					GameConstants.Coins += 5000;
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Starter Pack!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					// The term is assigned after the literal text, so the I2 Localize component
					// now holds the term for this message.
					confirmationText.GetComponent<I2.Loc.Localize>().Term = "starterPack";
					string key = "deal1_1";
					// The deal key goes into PlayerPrefs, the same store ProcessSubDeals reads its
					// skip conditions from.
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 1_1 purchased!");
					// CurrentUser.main is optional; when present, its ItemID.coin entry is set to
					// the gem total and item counters redraw.
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					// The flag is set only after the grants, then PlayerPrefs.Save flushes the
					// PlayerPrefs writes to disk.
					SaveData.instance.SetInt("starterpackClick", 1);
					PlayerPrefs.Save();
				}
				// Runs on every success, whether or not the grant block ran, so the gem label
				// always matches GameConstants.Gems.
				if(UIManager.instance != null){
					UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
				}
				// Set on every success of this handler, including repeats.
				SaveData.instance.SetInt("purchasednoads", 1);
				SaveData.instance.SetInt("starterpackBrought", 1);
				storeWaitPopup.SetActive(false);
				if(UIManager.instance!=null)
				UIManager.instance.UpdateTopMainPanelOnAdRemoved();
				if(gui_script.ins!=null)
					gui_script.ins.UpdateTopMainPanelOnAdRemoved();
				// DontDestroy.instance is dereferenced without a check, so it must exist whenever
				// this purchase succeeds.
				DontDestroy.instance.DestroyBanner();
			}
			// On failure nothing is granted or saved; the popup is hidden and the player stays on
			// the deals panel.
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Same flow as BuyDeal1_1, with 2500 gems and 10000 coins, its own SaveData flag and the
	/// bestdealBrought marker.
	/// </summary>
	public void BuyDeal2_1(){
		storeWaitPopup.SetActive(true);
		string productId = "bestdealmyroomdesign";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				// Guarded by bestdealpackClick, which only this handler reads and writes.
				if(SaveData.instance.GetInt("bestdealpackClick", 0) == 0){
					GameConstants.Gems += 2500;
 					GameConstants.Coins += 10000;
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Best Deal Pack!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					confirmationText.GetComponent<I2.Loc.Localize>().Term = "bestDeal";
					string key = "deal2_1";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 2_1 purchased!");
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("bestdealpackClick", 1);
					PlayerPrefs.Save();
				}
				if(UIManager.instance != null){
					UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				// Records the best-deal purchase on every success; BuyDeal2_2 writes the same
				// marker.
				SaveData.instance.SetInt("bestdealBrought", 1);
				storeWaitPopup.SetActive(false);
				if(UIManager.instance!=null)
					UIManager.instance.UpdateTopMainPanelOnAdRemoved();
				if(gui_script.ins!=null)
					gui_script.ins.UpdateTopMainPanelOnAdRemoved();
				DontDestroy.instance.DestroyBanner();
			}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Same flow as BuyDeal1_1, with 1200 gems and 5000 coins, guarded by starterpack50offClick.
	/// </summary>
	public void BuyDeal1_2(){
		storeWaitPopup.SetActive(true);
		string productId = "specialdealmyroomdesign";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				if(SaveData.instance.GetInt("starterpack50offClick", 0) == 0){
					GameConstants.Gems += 1200;
 					GameConstants.Coins += 5000;
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Special Deal!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					confirmationText.GetComponent<I2.Loc.Localize>().Term = "specialDeal";
					string key = "deal1_2";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 1_2 purchased!");
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("starterpack50offClick", 1);
					PlayerPrefs.Save();
				}
				if(UIManager.instance != null){
					UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				// Writes the same starterpackBrought marker as BuyDeal1_1.
				SaveData.instance.SetInt("starterpackBrought", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
				if(UIManager.instance!=null)
					UIManager.instance.UpdateTopMainPanelOnAdRemoved();
				if(gui_script.ins!=null)
					gui_script.ins.UpdateTopMainPanelOnAdRemoved();
				DontDestroy.instance.DestroyBanner();
			}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Same flow as BuyDeal2_1, with 6500 gems and 10000 coins, guarded by bestdeal50offClick.
	/// </summary>
	public void BuyDeal2_2(){
		storeWaitPopup.SetActive(true);
		string productId = "superspecialmyroomdesign";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				if(SaveData.instance.GetInt("bestdeal50offClick", 0) == 0){
					GameConstants.Gems += 6500;
 					GameConstants.Coins += 10000;
					confirmationText.text = "2400";
 					confirmationPanel.SetActive(true);
					// Only the last string assigned before the localization term remains in the
					// text field.
					confirmationText.text = "You have purchased Super special deal!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					confirmationText.GetComponent<I2.Loc.Localize>().Term = "superSpecialDeal";
					string key = "deal2_2";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 2_2 purchased!");
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("bestdeal50offClick", 1);
					PlayerPrefs.Save();
				}
				if(UIManager.instance != null){
					UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				SaveData.instance.SetInt("bestdealBrought", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
				if(UIManager.instance!=null)
				UIManager.instance.UpdateTopMainPanelOnAdRemoved();
				if(gui_script.ins!=null)
					gui_script.ins.UpdateTopMainPanelOnAdRemoved();
				DontDestroy.instance.DestroyBanner();
		}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Grants the X2CoinsPurchased state instead of currency. Its guard flag, gooddealClick, is
	/// shared with BuyDeal1_5.
	/// </summary>
	public void BuyDeal1_3(){
		storeWaitPopup.SetActive(true);
		string productId = "supercrazymyroomdesign";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				// Shared flag: if this deal succeeds first, a later BuyDeal1_5 success skips its
				// 1200 gems and 5000 coins, and the reverse also holds.
				if(SaveData.instance.GetInt("gooddealClick", 0) == 0){
					// Assigned rather than added, so buying again leaves the value at 1.
					GameConstants.X2CoinsPurchased = 1;
					confirmationText.text = "1100";
					confirmationPanel.SetActive(true);
 					confirmationText.text = "You have purchased Super crazy Deal!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					confirmationText.GetComponent<I2.Loc.Localize>().Term = "superCrazyDeal";
					string key = "deal1_3";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 1_3 purchased!");
					if(CurrentUser.main != null){
						// No gems are added in this block, so the value mirrored here is the
						// unchanged gem total.
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("gooddealClick", 1);
					PlayerPrefs.Save();
				}
				if(UIManager.instance != null){
					UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
				if(UIManager.instance!=null)
				UIManager.instance.UpdateTopMainPanelOnAdRemoved();
				if(gui_script.ins!=null)
					gui_script.ins.UpdateTopMainPanelOnAdRemoved();
				DontDestroy.instance.DestroyBanner();
		}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Adds no currency. On every success it sets UnlockAllPurchased and refreshes the furniture
	/// buttons. Its guard flag, specialdealClick, is shared with BuyDeal2_5.
	/// </summary>
	public void BuyDeal2_3(){
		storeWaitPopup.SetActive(true);
		string productId = "crazymyroomdesign";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				// If BuyDeal2_5 succeeded earlier, this block is skipped, but the unlock below
				// still applies.
				if(SaveData.instance.GetInt("specialdealClick", 0) == 0){
					confirmationText.text = "6000";
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Craziest Deal!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					confirmationText.GetComponent<I2.Loc.Localize>().Term = "craziestDeal";
					string key = "deal2_3";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 2_3 purchased!");
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("specialdealClick", 1);
					PlayerPrefs.Save();
				}
				if(UIManager.instance != null){
					UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
				DontDestroy.instance.DestroyBanner();
				// Set outside the guard, so a repeat success or restore still unlocks everything.
				GameConstants.UnlockAllPurchased = 1;
				if(UIManager.instance!=null)
				UIManager.instance.UpdateTopMainPanelOnAdRemoved();
				if(gui_script.ins!=null)
					gui_script.ins.UpdateTopMainPanelOnAdRemoved();
				
				// FindObjectsOfType returns only active buttons in loaded scenes; each one
				// re-reads its state so the unlock shows without reloading.
				BuyFurnitureButton[] buttons = FindObjectsOfType<BuyFurnitureButton>();
				for(int i = 0; i< buttons.Length; i++){
				buttons[i].UpdateItem();
				}
		}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Same grant as BuyDeal1_1 (500 gems, 5000 coins), but guarded by awesomedealClick, which
	/// BuyDeal1_6 also uses.
	/// </summary>
	public void BuyDeal1_4(){
		storeWaitPopup.SetActive(true);
		string productId = "starterpackmyroomdesign50off";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				// Example: after BuyDeal1_6 has set awesomedealClick to 1, a success here grants
				// nothing and changes only purchasednoads and the UI.
				if(SaveData.instance.GetInt("awesomedealClick", 0) == 0){
					GameConstants.Gems += 500;
 					GameConstants.Coins += 5000;
					confirmationText.text = "200";
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Starter Pack!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					confirmationText.GetComponent<I2.Loc.Localize>().Term = "starterPack";
					string key = "deal1_4";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 1_4 purchased!");
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("awesomedealClick", 1);
					PlayerPrefs.Save();
				}
				if(UIManager.instance != null){
					UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
				if(UIManager.instance!=null)
				UIManager.instance.UpdateTopMainPanelOnAdRemoved();
				if(gui_script.ins!=null)
					gui_script.ins.UpdateTopMainPanelOnAdRemoved();
				DontDestroy.instance.DestroyBanner();
		}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Grants 2500 gems and 10000 coins under the heartforever flag, which BuyDeal2_4 sets and
	/// BuyDeal2_6 also reads. Unlike most handlers, it neither updates CurrentUser.main nor
	/// refreshes the gem label.
	/// </summary>
	public void BuyDeal2_4(){
		storeWaitPopup.SetActive(true);
		string productId = "bestdealmyroomdesign50off";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				// Once heartforever is 1, the grant and confirmation here are skipped, as is
				// BuyDeal2_6's grant block.
				if(SaveData.instance.GetInt("heartforever", 0) == 0){
					GameConstants.Gems += 2500;
 					GameConstants.Coins += 10000;
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Best Deal!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					confirmationText.GetComponent<I2.Loc.Localize>().Term = "bestDeal";
					string key = "deal2_4";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 2_4 purchased!");
					SaveData.instance.SetInt("heartforever", 1);
					
					PlayerPrefs.Save();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
				if(UIManager.instance!=null)
				UIManager.instance.UpdateTopMainPanelOnAdRemoved();
				if(gui_script.ins!=null)
					gui_script.ins.UpdateTopMainPanelOnAdRemoved();
				DontDestroy.instance.DestroyBanner();
		}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Same grant as BuyDeal1_2 (1200 gems, 5000 coins) under gooddealClick, shared with
	/// BuyDeal1_3. It also refreshes the coin and gem display at the end.
	/// </summary>
	public void BuyDeal1_5(){
		storeWaitPopup.SetActive(true);
		string productId = "specialdealmyroomdesign50off";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				// If BuyDeal1_3 already set gooddealClick, no gems or coins are added here.
				if(SaveData.instance.GetInt("gooddealClick", 0) == 0){
					GameConstants.Gems += 1200;
 					GameConstants.Coins += 5000;
					confirmationText.text = "1100";
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Special Deal!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					confirmationText.GetComponent<I2.Loc.Localize>().Term = "specialDeal";
					string key = "deal1_5";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 1_5 purchased!");
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("gooddealClick", 1);
					PlayerPrefs.Save();
				}
				if(UIManager.instance != null){
					UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
				if(UIManager.instance!=null)
				UIManager.instance.UpdateTopMainPanelOnAdRemoved();
				if(gui_script.ins!=null)
					gui_script.ins.UpdateTopMainPanelOnAdRemoved();
				DontDestroy.instance.DestroyBanner();
				// Runs after the banner is destroyed, so the totals are refreshed even when the
				// grant block was skipped.
				if(UIManager.instance!=null)
				UIManager.instance.UpdateCoinsAndGems();
			}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Same grant as BuyDeal2_2 (6500 gems, 10000 coins) under specialdealClick, shared with
	/// BuyDeal2_3, plus a final coin and gem refresh.
	/// </summary>
	public void BuyDeal2_5(){
		storeWaitPopup.SetActive(true);
		string productId = "superspecialmyroomdesign50off";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				if(SaveData.instance.GetInt("specialdealClick", 0) == 0){
					GameConstants.Gems += 6500;
 					GameConstants.Coins += 10000;
					confirmationText.text = "6000";
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Super Special Deal Pack!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					confirmationText.GetComponent<I2.Loc.Localize>().Term = "superSpecialDeal";
					string key = "deal2_5";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 2_5 purchased!");
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("specialdealClick", 1);
					PlayerPrefs.Save();
				}
				if(UIManager.instance != null){
					UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
				if(UIManager.instance!=null)
				UIManager.instance.UpdateTopMainPanelOnAdRemoved();
				if(gui_script.ins!=null)
					gui_script.ins.UpdateTopMainPanelOnAdRemoved();
				DontDestroy.instance.DestroyBanner();
				if(UIManager.instance!=null)
				UIManager.instance.UpdateCoinsAndGems();
			}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Grants X2CoinsPurchased like BuyDeal1_3, but guarded by awesomedealClick, shared with
	/// BuyDeal1_4.
	/// </summary>
	public void BuyDeal1_6(){
		storeWaitPopup.SetActive(true);
		string productId = "supercrazymyroomdesign50off";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				if(SaveData.instance.GetInt("awesomedealClick", 0) == 0){
					GameConstants.X2CoinsPurchased = 1;
					confirmationText.text = "200";
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Super crazy Deal!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					confirmationText.GetComponent<I2.Loc.Localize>().Term = "superCrazyDeal";
					string key = "deal1_6";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 1_6 purchased!");
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("awesomedealClick", 1);
					PlayerPrefs.Save();
				}
				if(UIManager.instance != null){
					UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
				if(UIManager.instance!=null)
				UIManager.instance.UpdateTopMainPanelOnAdRemoved();
				if(gui_script.ins!=null)
					gui_script.ins.UpdateTopMainPanelOnAdRemoved();
				DontDestroy.instance.DestroyBanner();
		}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Inside its guard, this handler refreshes the ad-removal UI, destroys the banner, unlocks
	/// everything and refreshes the furniture buttons. A repeat success therefore only writes
	/// purchasednoads and hides the popup.
	/// </summary>
	public void BuyDeal2_6(){
		storeWaitPopup.SetActive(true);
		string productId = "crazymyroomdesign50off";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				// The block runs only while heartforever is 0; this handler reads that flag but
				// never writes it.
				if(SaveData.instance.GetInt("heartforever", 0) == 0){
					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Craziest Deal!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					confirmationText.GetComponent<I2.Loc.Localize>().Term = "craziestDeal";
					string key = "deal2_6";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 2_6 purchased!");
					if(UIManager.instance!=null)
					UIManager.instance.UpdateTopMainPanelOnAdRemoved();
					if(gui_script.ins!=null)
						gui_script.ins.UpdateTopMainPanelOnAdRemoved();
					DontDestroy.instance.DestroyBanner();
					// Unlike BuyDeal2_3, the unlock is inside the guard, so it depends on
					// heartforever still being 0.
					GameConstants.UnlockAllPurchased = 1;
					BuyFurnitureButton[] buttons = FindObjectsOfType<BuyFurnitureButton>();
					for(int i = 0; i< buttons.Length; i++){
						buttons[i].UpdateItem();
					}
					// Saving last flushes the PlayerPrefs deal key written earlier in this block.
					PlayerPrefs.Save();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
		}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Grants 3500 gems once, under its own bestgemsdeal flag. The label refresh and ad-removal UI
	/// calls that earlier handlers make are not made here.
	/// </summary>
	public void BuyDeal1_7(){
		storeWaitPopup.SetActive(true);
		string productId = "bestgemsdeal";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				if(SaveData.instance.GetInt("bestgemsdeal", 0) == 0){
					GameConstants.Gems += 3500;
					confirmationText.text = "3500";
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Best Gems Deal Pack!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					string key = "deal1_7";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 1_7 purchased!");
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("bestgemsdeal", 1);
					PlayerPrefs.Save();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
		}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Grants 6000 gems and sets lives once, under its own gemsunlimitedheart flag.
	/// </summary>
	public void BuyDeal2_7(){
		storeWaitPopup.SetActive(true);
		string productId = "gemsunlimitedheart";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				if(SaveData.instance.GetInt("gemsunlimitedheart", 0) == 0){
					GameConstants.Gems += 6000;
					confirmationText.text = "6000";
					// Lives are set to 5, not increased, so a player who already has more ends up
					// with 5.
					GameConstants.lifes = 5;
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Gems Unlimited Lives Deal Pack!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					string key = "deal2_7";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 2_7 purchased!");
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("gemsunlimitedheart", 1);
					PlayerPrefs.Save();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
		}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Adds one each of three boosters, once, under its own boostersampling50off flag.
	/// </summary>
	public void BuyDeal1_8(){
		storeWaitPopup.SetActive(true);
		string productId = "boostersampling50off";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				if(SaveData.instance.GetInt("boostersampling50off", 0) == 0){
					// Each booster goes up by one from its current count, e.g. 2 tornadoes become
					// 3.
					GameConstants.tornado++;
					GameConstants.glove++;
					GameConstants.fireworks++;
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Booster Sampling Pack!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					string key = "deal1_8";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 1_8 purchased!");
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						// The three booster counts are mirrored into CurrentUser.main along with
						// the gem total, so the item counters show the new values.
						CurrentUser.main[ItemID.tornado] = GameConstants.tornado;
						CurrentUser.main[ItemID.glove] = GameConstants.glove;
						CurrentUser.main[ItemID.firework] = GameConstants.fireworks;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("boostersampling50off", 1);
					PlayerPrefs.Save();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
		}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Sets lives to 5 and grants no currency, so CurrentUser.main is not touched here.
	/// </summary>
	public void BuyDeal2_8(){
		storeWaitPopup.SetActive(true);
		string productId = "heartforever50off";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				if(SaveData.instance.GetInt("heartforever50off", 0) == 0){
					GameConstants.lifes = 5;
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Heart Forever Pack!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					string key = "deal2_8";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 2_8 purchased!");
					
					SaveData.instance.SetInt("heartforever50off", 1);
					PlayerPrefs.Save();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
		}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Grants 1100 gems once, under its own evedeal50off flag.
	/// </summary>
	public void BuyDeal1_9(){
		storeWaitPopup.SetActive(true);
		string productId = "evedeal50off";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				if(SaveData.instance.GetInt("evedeal50off", 0) == 0){
					GameConstants.Gems += 1100;
					confirmationText.text = "1100";
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Eve Deal Pack!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					string key = "deal1_9";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 1_9 purchased!");
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("evedeal50off", 1);
					PlayerPrefs.Save();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
		}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Grants 12500 gems once, under its own premiumchristmasdeal50off flag; the confirmation text
	/// is the same message as BuyDeal1_9's.
	/// </summary>
	public void BuyDeal2_9(){
		storeWaitPopup.SetActive(true);
		string productId = "premiumchristmasdeal50off";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				if(SaveData.instance.GetInt("premiumchristmasdeal50off", 0) == 0){
					GameConstants.Gems += 12500;
					confirmationText.text = "12500";
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Eve Deal Pack!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					string key = "deal2_9";
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 2_9 purchased!");
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("premiumchristmasdeal50off", 1);					
					PlayerPrefs.Save();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
		}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Grants 3500 gems once under bestgemsdeal50off. The deal key is declared before the request
	/// and captured by the callback.
	/// </summary>
	public void BuyDeal1_10(){
		// Declared outside the lambda, so the callback reads this local when it later writes the
		// PlayerPrefs key.
		string key = "deal1_10";
		storeWaitPopup.SetActive(true);
		string productId = "bestgemsdeal50off";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				if(SaveData.instance.GetInt("bestgemsdeal50off", 0) == 0){
					GameConstants.Gems += 3500;
					confirmationText.text = "3500";
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Best Gems Deal Pack!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 1_10 purchased!");
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("bestgemsdeal50off", 1);
					PlayerPrefs.Save();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
		}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Grants 6000 gems and sets lives to 5, once, under gemsunlimitedheart50off; the deal key is
	/// captured as in BuyDeal1_10.
	/// </summary>
	public void BuyDeal2_10(){
		string key = "deal2_10";
		storeWaitPopup.SetActive(true);
		string productId = "gemsunlimitedheart50off";
		Prime31.IAP.purchaseNonconsumableProduct (productId, ( didSucceed, error ) => {
			Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if( didSucceed )
			{
				if(SaveData.instance.GetInt("gemsunlimitedheart50off", 0) == 0){
					// Same grant as BuyDeal2_7, but this flag is separate, so buying both products
					// grants both.
					GameConstants.Gems += 6000;
					confirmationText.text = "6000";
					GameConstants.lifes = 5;
 					confirmationPanel.SetActive(true);
					confirmationText.text = "You have purchased Gems Unlimited Lives Deal Pack!";
					mainPanel.SetActive(false);
					storeWaitPopup.SetActive(false);
					PlayerPrefs.SetInt(key, 1);
					ShowConfirmation("deal 2_10 purchased!");
					if(CurrentUser.main != null){
						CurrentUser.main[ItemID.coin] = GameConstants.Gems;
						ItemCounter.RefreshAll();
					}
					SaveData.instance.SetInt("gemsunlimitedheart50off", 1);
					PlayerPrefs.Save();
				}
				SaveData.instance.SetInt("purchasednoads", 1);
				storeWaitPopup.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
 		}
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				storeWaitPopup.SetActive(false);
			}
		});
	}

	/// <summary>
	/// Puts the confirmation panel in front of the main panel. The buy callbacks call it after they
	/// have already set the same panel states and the confirmation text.
	/// </summary>
	public void ShowConfirmation(string text){
		mainPanel.SetActive(false);
		confirmationPanel.SetActive(true);
	}
}
