/*
 * Runs the game's in-app purchases through the Prime31 IAP wrapper and applies each reward to game
 * state and the visible UI. Each purchase method shows the wait popup, starts a store purchase for
 * a fixed product id, and handles the asynchronous callback: on success it grants the reward, and
 * on failure it only logs and hides the popup. Rewards are gems added to GameConstants.Gems and
 * copied into CurrentUser.main, or saved flags such as purchasednoads, X2CoinsPurchased and
 * UnlockAllPurchased. Restoreclick replays owned products through the same flag-setting steps, and
 * ConsumeIAP asks Google IAB to consume a fixed SKU list. Other scripts reach the component
 * through the static instance set in Awake.
 */
using UnityEngine;
using Prime31;
using UnityEngine.UI;

/// <summary>
/// Store purchase handler; its public methods are meant to be wired to UI buttons, and each
/// completes its work in a callback, not before it returns.
/// </summary>
public class StoreIAP : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so it stays null until some StoreIAP has woken, and if several exist the last
	/// one to wake wins.
	/// </summary>
	public static StoreIAP instance;
	/// <summary>
	/// Blocking wait popup, shown when a purchase starts and hidden in both the success and the
	/// failure branch of every callback.
	/// </summary>
	public GameObject storewaitPopUp;
	/// <summary>
	/// Shown after a gem pack succeeds, together with receivedCoinsText holding the amount just
	/// added.
	/// </summary>
	public GameObject youReceivedGemsPopup; 	
	/// <summary>
	/// Shown only after the remove-ads purchase succeeds; OkOnNoAdsPurchased closes it again.
	/// </summary>
	public GameObject youPurchasedNoAdsPopup;	
	/// <summary>
	/// Set to a literal string per pack, with commas typed in by hand (for example "1,200"), not
	/// formatted from the amount added.
	/// </summary>
	public Text receivedCoinsText;

	// Use this for initialization
	void Awake()
	{
		// No duplicate check, so a second StoreIAP in a later scene replaces the reference.
		instance = this;
	}
	
	/// <summary>
	/// Smallest gem pack: adds 100 gems, and unlike the larger packs it sets no ad-removal flag and
	/// leaves the banner alone.
	/// </summary>
	public void homedesigndreams100gems()
	{
		// Shown before the store call so the player is blocked for the whole wait until the
		// callback fires.
		storewaitPopUp.SetActive(true);
		var productId = "designmyroom100gems";
		// The callback gets a success flag and an error; the two branches below use opposite
		// tests, so exactly one of them runs per result.
		Prime31.IAP.purchaseConsumableProduct(productId, (didSucceed, error)=>{
		                                      Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if(didSucceed){
                // Adds to the running total, e.g. a player holding 40 gems ends with 140.
                GameConstants.Gems += 100;
                receivedCoinsText.text = "100";
                youReceivedGemsPopup.SetActive(true);
                storewaitPopUp.SetActive(false);
                // CurrentUser.main may not exist yet, so the user record and the item counters are
                // updated only when it does.
                if (CurrentUser.main != null)
                {
                    // Writes the new total of gems, not the 100 just bought, into the coin item
                    // slot, keeping both stores equal.
                    CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                    ItemCounter.RefreshAll();
                }
                // Store and UIManager may not be loaded in the current scene, so each is refreshed
                // only if its instance is set.
                if (Store.instance != null)
                {
                    Store.instance.UpdateCoinsAndGems();
                }

                // update UIManager text of gems
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                // Second hide of the popup; it was already hidden right after the gems were added.
                storewaitPopUp.SetActive(false);
            }
            // Failure path grants nothing: it logs the error from the store and releases the wait
            // popup.
            if (!didSucceed){
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
		});
	}
	/// <summary>
	/// 325-gem pack; beyond adding gems it also removes the banner and saves the purchasednoads
	/// flag, as every larger pack does.
	/// </summary>
	public void homedesigndreams325gems()
	{
		storewaitPopUp.SetActive(true);
		var productId = "designmyroom325gems";
		Prime31.IAP.purchaseConsumableProduct(productId, (didSucceed, error)=>{
		                                      Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if(didSucceed){
                // Adds 325 to the total, e.g. 100 becomes 425, then mirrors the new total to the
                // user record and the gem labels.
                GameConstants.Gems += 325;
                receivedCoinsText.text = "325";
                youReceivedGemsPopup.SetActive(true);
                storewaitPopUp.SetActive(false);
                if (CurrentUser.main != null)
                {
                    CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                    ItemCounter.RefreshAll();
                }
                if (Store.instance != null)
                {
                    Store.instance.UpdateCoinsAndGems();
                }
                // DontDestroy.instance is used without a null check, so that object must exist
                // whenever this callback runs.
                DontDestroy.instance.DestroyBanner();
                // update UIManager text of gems
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                storewaitPopUp.SetActive(false);
                // Saves purchasednoads as 1 through SaveData, the same flag the restore path and
                // the no-ads product set.
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    // Both top panels are told that ads are gone; each is skipped if its instance
                    // is absent in this scene.
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                if (gui_script.ins != null)
                {
                    gui_script.ins.UpdateTopMainPanelOnAdRemoved();
                }
            }
            if (!didSucceed){
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
	}
	
	/// <summary>
	/// The amount granted comes from the body: the product id is designmyroom500gems and 500 gems
	/// are added.
	/// </summary>
	public void homedesigndreams550gems()
	{
		storewaitPopUp.SetActive(true);
		// This id is also one of the ids that Restoreclick matches with Contains.
		var productId = "designmyroom500gems";
		Prime31.IAP.purchaseConsumableProduct(productId, (didSucceed, error)=>{
		                                      Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if(didSucceed){
                GameConstants.Gems += 500;
                receivedCoinsText.text = "500";
                youReceivedGemsPopup.SetActive(true);
                storewaitPopUp.SetActive(false);
                if (CurrentUser.main != null)
                {
                    CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                    ItemCounter.RefreshAll();
                }
                if (Store.instance != null)
                {
                    Store.instance.UpdateCoinsAndGems();
                }
                DontDestroy.instance.DestroyBanner();
                // update UIManager text of gems
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                storewaitPopUp.SetActive(false);
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                if (gui_script.ins != null)
                {
                    gui_script.ins.UpdateTopMainPanelOnAdRemoved();
                }
            }
            if (!didSucceed){
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
	}
	
	/// <summary>
	/// Body buys designmyroom1200gems and adds 1200 gems, shown as "1,200".
	/// </summary>
	public void homedesigndreams1100gems()
	{
		storewaitPopUp.SetActive(true);
		var productId = "designmyroom1200gems";
		Prime31.IAP.purchaseConsumableProduct(productId, (didSucceed, error)=>{
		                                      Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if(didSucceed){
                GameConstants.Gems += 1200;
                receivedCoinsText.text = "1,200";
                youReceivedGemsPopup.SetActive(true);
                storewaitPopUp.SetActive(false);
                if (CurrentUser.main != null)
                {
                    CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                    ItemCounter.RefreshAll();
                }
                if (Store.instance != null)
                {
                    Store.instance.UpdateCoinsAndGems();
                }
                DontDestroy.instance.DestroyBanner();
                // update UIManager text of gems
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                storewaitPopUp.SetActive(false);
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                if (gui_script.ins != null)
                {
                    gui_script.ins.UpdateTopMainPanelOnAdRemoved();
                }
            }
            if (!didSucceed){
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
	}
	
	/// <summary>
	/// Body buys designmyroom2500gems and adds 2500 gems, shown as "2,500".
	/// </summary>
	public void homedesigndreams2400gems()
	{
		storewaitPopUp.SetActive(true);
		var productId = "designmyroom2500gems";
		Prime31.IAP.purchaseConsumableProduct(productId, (didSucceed, error)=>{
		                                      Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if(didSucceed){
                GameConstants.Gems += 2500;
                receivedCoinsText.text = "2,500";
                youReceivedGemsPopup.SetActive(true);
                storewaitPopUp.SetActive(false);
                if (CurrentUser.main != null)
                {
                    CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                    ItemCounter.RefreshAll();
                }
                if (Store.instance != null)
                {
                    Store.instance.UpdateCoinsAndGems();
                }
                DontDestroy.instance.DestroyBanner();
                // update UIManager text of gems
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                storewaitPopUp.SetActive(false);
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                if (gui_script.ins != null)
                {
                    gui_script.ins.UpdateTopMainPanelOnAdRemoved();
                }
            }
            if (!didSucceed){
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
	}
	
	/// <summary>
	/// Body buys designmyroom6500gems and adds 6500 gems, shown as "6,500".
	/// </summary>
	public void homedesigndreams6000gems()
	{
		storewaitPopUp.SetActive(true);
		var productId = "designmyroom6500gems";
		Prime31.IAP.purchaseConsumableProduct(productId, (didSucceed, error)=>{
		                                      Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if(didSucceed){
                GameConstants.Gems += 6500;
                receivedCoinsText.text = "6,500";
                youReceivedGemsPopup.SetActive(true);
                storewaitPopUp.SetActive(false);
                if (CurrentUser.main != null)
                {
                    CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                    ItemCounter.RefreshAll();
                }
                if (Store.instance != null)
                {
                    Store.instance.UpdateCoinsAndGems();
                }
                DontDestroy.instance.DestroyBanner();
                // update UIManager text of gems
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                storewaitPopUp.SetActive(false);
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                if (gui_script.ins != null)
                {
                    gui_script.ins.UpdateTopMainPanelOnAdRemoved();
                }
            }
            if (!didSucceed){
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
	}
	
	/// <summary>
	/// Body buys designmyroom14000gems and adds 14000 gems, shown as "14,000".
	/// </summary>
	public void homedesigndreams12500gems()
	{
		storewaitPopUp.SetActive(true);
		var productId = "designmyroom14000gems";
		Prime31.IAP.purchaseConsumableProduct(productId, (didSucceed, error)=>{
		                                      Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if(didSucceed){
                GameConstants.Gems += 14000;
                receivedCoinsText.text = "14,000";
                youReceivedGemsPopup.SetActive(true);
                storewaitPopUp.SetActive(false);
                if (CurrentUser.main != null)
                {
                    CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                    ItemCounter.RefreshAll();
                }
                if (Store.instance != null)
                {
                    Store.instance.UpdateCoinsAndGems();
                }
                DontDestroy.instance.DestroyBanner();
                // update UIManager text of gems
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                storewaitPopUp.SetActive(false);
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                if (gui_script.ins != null)
                {
                    gui_script.ins.UpdateTopMainPanelOnAdRemoved();
                }
            }
            if (!didSucceed){
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
	}
	
	/// <summary>
	/// Buys the no-ads product; unlike the gem packs it is non-consumable, so it is one of the
	/// products Restoreclick can bring back.
	/// </summary>
	public void removeAdsClick()
	{
		storewaitPopUp.SetActive(true);
		var productId = "designmyroomremoveads";
		// Bought as a non-consumable, unlike the consumable gem packs above.
		Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error)=>{
		                                      Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if(didSucceed){				
                // Flag and UI updates come first, then the banner is removed and the confirmation
                // popup replaces the wait popup.
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                if (gui_script.ins != null)
                {
                    gui_script.ins.UpdateTopMainPanelOnAdRemoved();
                }
                DontDestroy.instance.DestroyBanner();
				storewaitPopUp.SetActive(false);
				youPurchasedNoAdsPopup.SetActive(true);
				storewaitPopUp.SetActive(false);
            }
            if (!didSucceed){
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
	}
	
	/// <summary>
	/// Buys the double-coins product; besides setting X2CoinsPurchased it also applies all the
	/// no-ads steps.
	/// </summary>
	public void BuyX2Coins()
	{
		storewaitPopUp.SetActive(true);
		var productId = "designmyroom2xcoins";
		Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error)=>{
		                                      Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if(didSucceed){
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                if (gui_script.ins != null)
                {
                    gui_script.ins.UpdateTopMainPanelOnAdRemoved();
                }
                DontDestroy.instance.DestroyBanner();
				storewaitPopUp.SetActive(false);
				// Set only in memory here; nothing in this method passes the flag to SaveData.
				GameConstants.X2CoinsPurchased=1;
			}
			if (!didSucceed){
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
	}
	
	/// <summary>
	/// Buys the unlock-all-furniture product; it removes ads too, then refreshes every furniture
	/// button so locks disappear at once.
	/// </summary>
	public void BuyUnlockAll()
	{
		storewaitPopUp.SetActive(true);
		var productId = "designmyroomunlockallfurniture";
		Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error)=>{
		                                      Debug.Log("purchasing product " + productId + " result: " + didSucceed);
			if(didSucceed){	
                storewaitPopUp.SetActive(false);		
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                if (gui_script.ins != null)
                {
                    gui_script.ins.UpdateTopMainPanelOnAdRemoved();
                }
                DontDestroy.instance.DestroyBanner();
                // Must be set before the loop below, since each UpdateItem call is what redraws a
                // button's state.
                GameConstants.UnlockAllPurchased=1;
				// FindObjectsOfType returns only active loaded objects, so buttons on inactive
				// objects or in other scenes are not refreshed here.
				BuyFurnitureButton[] bfb=GameObject.FindObjectsOfType<BuyFurnitureButton>();
				for(int i=0; i<bfb.Length; i++)
				{
					bfb[i].UpdateItem();
				}
            }
            if (!didSucceed){
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
	}
	
	
	//call when syncing existing purchases	 
	public void Restoreclick()
	{
		// Restore flow: shows the popup, asks the store to replay owned products, then queries
		// Google inventory for the listed SKUs.
		storewaitPopUp.SetActive(true);
		
		// The callback runs once per restored product id, and every branch below is a separate if,
		// so one id can trigger several branches.
		Prime31.IAP.restoreCompletedTransactions((productId) => {
		                                             Debug.Log("restored purchased product: " + productId);
			
            // Restoring a gem pack only brings back the ad-removal flag and panel state; no gems
            // are added again.
            if(productId.Contains("designmyroom325gems"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
            }
            // Same steps as the 325 branch, ordered with the popup hidden last.
            if(productId.Contains("designmyroom500gems"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                storewaitPopUp.SetActive(false);
			}
            if(productId.Contains("designmyroom1200gems"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                storewaitPopUp.SetActive(false);
			}
            if(productId.Contains("designmyroom2500gems"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                storewaitPopUp.SetActive(false);
			}
            if(productId.Contains("designmyroom6500gems"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                storewaitPopUp.SetActive(false);
			}
            if(productId.Contains("designmyroom14000gems"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                storewaitPopUp.SetActive(false);
            }
            // The no-ads product is restored with its flag, the panel update and the banner
            // removal, which mirrors removeAdsClick except for the confirmation popup.
            if(productId.Contains("designmyroomremoveads"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                DontDestroy.instance.DestroyBanner();
                storewaitPopUp.SetActive(false);
			}
            // Double-coins restore sets the ad flag and X2CoinsPurchased, then removes the banner.
            if(productId.Contains("designmyroom2xcoins"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                storewaitPopUp.SetActive(false);
				GameConstants.X2CoinsPurchased=1;
				DontDestroy.instance.DestroyBanner();
			}
            // Unlock-all restore repeats the purchase steps, including the refresh of the
            // furniture buttons found in the scene.
            if(productId.Contains("designmyroomunlockallfurniture"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                storewaitPopUp.SetActive(false);
				GameConstants.UnlockAllPurchased=1;
				BuyFurnitureButton[] bfb=GameObject.FindObjectsOfType<BuyFurnitureButton>();
				for(int i=0; i<bfb.Length; i++)
				{
					bfb[i].UpdateItem();
				}
				DontDestroy.instance.DestroyBanner();
			}
            // Contains matches substrings, so this branch also runs for
            // "starterpackmyroomdesign50off", as do the matching bundle branches below for their
            // 50off ids.
            if(productId.Contains("starterpackmyroomdesign"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                DontDestroy.instance.DestroyBanner();
                storewaitPopUp.SetActive(false);
            }
            if(productId.Contains("bestdealmyroomdesign"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                DontDestroy.instance.DestroyBanner();
                storewaitPopUp.SetActive(false);
            }
            if(productId.Contains("specialdealmyroomdesign"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                DontDestroy.instance.DestroyBanner();
                storewaitPopUp.SetActive(false);
            }
            if(productId.Contains("superspecialmyroomdesign"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                DontDestroy.instance.DestroyBanner();
                storewaitPopUp.SetActive(false);
            }
            // Grants double coins; since "crazymyroomdesign" is a substring of this id, restoring
            // it also runs the next branch and sets UnlockAllPurchased.
            if(productId.Contains("supercrazymyroomdesign"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                storewaitPopUp.SetActive(false);
				GameConstants.X2CoinsPurchased=1;
				DontDestroy.instance.DestroyBanner();
			}
            // Substring match: "supercrazymyroomdesign" and both 50off crazy ids contain this
            // text, so any of them unlocks all furniture as well.
            if(productId.Contains("crazymyroomdesign"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                storewaitPopUp.SetActive(false);
				GameConstants.UnlockAllPurchased=1;
				BuyFurnitureButton[] bfb=GameObject.FindObjectsOfType<BuyFurnitureButton>();
				for(int i=0; i<bfb.Length; i++)
				{
					bfb[i].UpdateItem();
				}
				DontDestroy.instance.DestroyBanner();
			}
            // Any id reaching here has already passed the plain starter-pack branch above, so its
            // steps run twice.
            if(productId.Contains("starterpackmyroomdesign50off"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                DontDestroy.instance.DestroyBanner();
                storewaitPopUp.SetActive(false);
            }
            if(productId.Contains("bestdealmyroomdesign50off"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                DontDestroy.instance.DestroyBanner();
                storewaitPopUp.SetActive(false);
            }
            if(productId.Contains("specialdealmyroomdesign50off"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                DontDestroy.instance.DestroyBanner();
                storewaitPopUp.SetActive(false);
            }
            if(productId.Contains("superspecialmyroomdesign50off"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                DontDestroy.instance.DestroyBanner();
                storewaitPopUp.SetActive(false);
            }
            // This id also matches "supercrazymyroomdesign", "crazymyroomdesign" and
            // "crazymyroomdesign50off", so four branches run for it and both flags end up set.
            if(productId.Contains("supercrazymyroomdesign50off"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                storewaitPopUp.SetActive(false);
				GameConstants.X2CoinsPurchased=1;
				DontDestroy.instance.DestroyBanner();
			}
            if(productId.Contains("crazymyroomdesign50off"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null)
                {
                    UIManager.instance.UpdateTopMainPanelOnAdRemoved();
                }
                storewaitPopUp.SetActive(false);
				GameConstants.UnlockAllPurchased=1;
				BuyFurnitureButton[] bfb=GameObject.FindObjectsOfType<BuyFurnitureButton>();
				for(int i=0; i<bfb.Length; i++)
				{
					bfb[i].UpdateItem();
				}
				DontDestroy.instance.DestroyBanner();
			}
		});
		
		// SKUs for the inventory query: the non-consumables and bundles only, with no gem pack
		// ids.
		string[] skus = new string[]
	        {
	            "designmyroomremoveads", "designmyroom2xcoins","designmyroomunlockallfurniture","starterpackmyroomdesign","bestdealmyroomdesign","specialdealmyroomdesign","superspecialmyroomdesign","supercrazymyroomdesign","crazymyroomdesign",
				"starterpackmyroomdesign50off","bestdealmyroomdesign50off","specialdealmyroomdesign50off","superspecialmyroomdesign50off","supercrazymyroomdesign50off","crazymyroomdesign50off"
	        };
	    
		// Results of the query arrive through Google IAB events; no handler for them is subscribed
		// here.
		Prime31.GoogleIAB.queryInventory(skus);
		
		
		
		// Runs right after the two requests are issued, not after their callbacks, so the popup
		// hides at once; restore branches that fire later hide it again.
		storewaitPopUp.SetActive(false);
	}
	
	/// <summary>
	/// Closes the store by disabling its Canvas after a button sound; the GameObject and this
	/// script stay active.
	/// </summary>
	public void ExitStore(){
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
		// Requires a Canvas on this same GameObject.
		GetComponent<Canvas>().enabled = false;
	}
	
	/// <summary>
	/// Dismiss button for the no-ads confirmation popup shown by removeAdsClick.
	/// </summary>
	public void OkOnNoAdsPurchased()
	{
		youPurchasedNoAdsPopup.SetActive(false);		
	}
	
	
	//call this to consume purchases
	public void ConsumeIAP()
	{
		// Same SKU list as the restore inventory query, so the gem pack ids are not consumed by
		// this call.
		string[] skus = new string[]
	        {
	            "designmyroomremoveads", "designmyroom2xcoins","designmyroomunlockallfurniture","starterpackmyroomdesign","bestdealmyroomdesign","specialdealmyroomdesign","superspecialmyroomdesign","supercrazymyroomdesign","crazymyroomdesign",
				"starterpackmyroomdesign50off","bestdealmyroomdesign50off","specialdealmyroomdesign50off","superspecialmyroomdesign50off","supercrazymyroomdesign50off","crazymyroomdesign50off"
	        };
		
		// Handlers go on static events and are never removed here, so after n calls each consume
		// result is printed n times.
		Prime31.GoogleIABManager.consumePurchaseSucceededEvent += Success;
		Prime31.GoogleIABManager.consumePurchaseFailedEvent += failed;

		// The consume request runs asynchronously; its results come back through the two handlers
		// subscribed above.
		Prime31.GoogleIAB.consumeProducts(skus);            
			
	}
    /// <summary>
    /// Only logs the consumed purchase's package name; no game state changes when a consume
    /// succeeds.
    /// </summary>
    private void Success(GooglePurchase purchase)
    {
		print(purchase.packageName);
		print ("consume success!");
    }
    /// <summary>
    /// Only logs the error string from the consume attempt.
    /// </summary>
    private void failed(string error)
    {
		print(error);
		print ("consume Failed!");
    }

}
