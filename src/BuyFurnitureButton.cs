/*
 * Runs one store entry for a furniture item. Store code fills the hidden fields (name, cost,
 * sprite, ad requirements, XP), and UpdateItem copies them to the UI each time the entry is
 * enabled. Items are bought with coins, or, when unlockWithAds is set, by watching rewarded ads.
 * In that case BuyThisFurniture starts an ad and registers this button on GameRoom, and
 * WatchedAdForThisItem counts views per item and grants the item once the count reaches
 * adsToWatch. While the tutorial runs, two particular entries position the tutorial overlay over
 * themselves.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using Prime31;

public class BuyFurnitureButton : MonoBehaviour
{
	[HideInInspector]
	public string itemName;
	[HideInInspector]
	public int itemCost;
	[HideInInspector]
	public Sprite itemSprite;

	public Text itemNameText;
	public Text itemCostText;
	public Image itemImage;
	public Text ownedCountText;
	public string displayName;
	[HideInInspector]
	public bool unlockWithAds;
	[HideInInspector]
	public int adsToWatch;

	public GameObject watchVideoButton;
	public GameObject buyButton;
	public Text numberOfAdsWatchedText;

	public GameObject adNotAvailable;

	private bool isTutorialButton;

	private Transform myTransform;
	public Animator anime;

	[HideInInspector]
	public int xpReward;

	void OnEnable()
	{
		UpdateItem();
		if (GameConstants.tutorialOn)
		{
			// On the first tutorial step the "Chair Backview" entry scrolls its parent into view
			// and shows the overlay. ResetTutorial moves the overlay 0.2 s later, after the layout
			// has settled.
			if (displayName == "Chair Backview" && Tutorials.tutorialCounter <= 0)
			{
				isTutorialButton = true;
				transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 904.7f);
				Tutorials.instance.tutorialBlack.gameObject.SetActive(true);
				Tutorials.instance.tutorialBlack.anchoredPosition = new Vector2(0f, 25f);
				Invoke("ResetTutorial", 0.2f);
			}
			// Once tutorialCounter is above 0, the "Basic Window" entry takes over this role.
			if (displayName == "Basic Window" && Tutorials.tutorialCounter > 0)
			{
				Tutorials.instance.tutorialBlack.gameObject.SetActive(true);
				transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 10.3f);
				Invoke("ResetTutorial", 0.2f);
			}
		}
		
		// The animator stays off unless itemName matches one of the items below, and each of those
		// plays its own named state.
		anime = itemImage.GetComponent<Animator>();
		anime.enabled = false;
		if (itemName == "Deluxe Air Conditioner_4500")
		{
			anime.enabled = true;
			anime.Play("airConditioner");
		}
		if (itemName == "Dog01_Ad_03")
		{
			anime.enabled = true;
			anime.Play("dog");
		}
		if (itemName == "Royal Fish Aquarium_4650")
		{
			anime.enabled = true;
			anime.Play("aquarium");
		}
		if (itemName == "High Quality Multimedia Speakers_3050")
		{
			anime.enabled = true;
			anime.Play("speakers");

		}
		if (itemName == "Somali Cat01_4800")
		{
			anime.enabled = true;
			anime.Play("cat");

		}
		if (itemName == "Bernard01_10000")
		{
			anime.enabled = true;
			anime.Play("turtle");

		}
		if (itemName == "Bob-the-Cat01_10000")
		{
			anime.enabled = true;
			anime.Play("Bob");

		}
		if (itemName == "Norwegian-Forest01-Cat_4200")
		{
			anime.enabled = true;
			anime.Play("NorwegianCat");

		}
		if (itemName == "Pug-Dog01_10000")
		{
			anime.enabled = true;
			anime.Play("PugDog");

		}
		
	}

	void ResetTutorial()
	{
		print (" this objects position - ----------------------------- " + transform.position);
		// Parenting the overlay to this entry and zeroing anchoredPosition places it over the
		// entry. Assigning parent keeps the world position, so moving it back under the store's
		// parent leaves it where it is.
		Tutorials.instance.tutorialBlack.parent = transform;
        Tutorials.instance.tutorialBlack.anchoredPosition = Vector2.zero;
		Tutorials.instance.tutorialBlack.parent = Store.instance.transform.parent;
	}

	public void UpdateItem()
	{
		// The name is localized through the term "Furniture/" + displayName, so displayName has to
		// match a term there.
		itemNameText.GetComponent<Localize>().Term = "Furniture/" + displayName;
		itemCostText.text = itemCost.ToString();
		itemImage.sprite = itemSprite;
		ownedCountText.text = "Owned x" + GameConstants.instance.GetFurnitureCount(itemName);
		
		if (unlockWithAds)
		{
			buyButton.SetActive(false);
			watchVideoButton.SetActive(true);
			// Shows progress, for example "1/3" after one of three ads.
			numberOfAdsWatchedText.text = watchedAdsForThisItem + "/" + adsToWatch;
			// Every 2 seconds this polls whether an ad is ready. Each UpdateItem call restarts the
			// one repeating invoke.
			CancelInvoke("CheckIfAdIsAvailable");
			InvokeRepeating("CheckIfAdIsAvailable", 2f, 2f);
		}

		// Unlock-all overrides the ad path, stops its poll and makes the item free.
		if (GameConstants.UnlockAllPurchased == 1)
		{
			CancelInvoke("CheckIfAdIsAvailable");
			adNotAvailable.SetActive(false);
			buyButton.SetActive(true);
			watchVideoButton.SetActive(false);
			itemCost = 0;
			itemCostText.text = "Free";
		}
	}

	void Update()
	{

	}

	void CheckIfAdIsAvailable()
	{
		// AdMob is checked first and the Unity Ads "rewarded" placement is the fallback. The
		// button is interactable if either one is ready.
		var isReady = AdMob.isRewardBasedAdReady();
		
		if (isReady == false)
		{
			isReady = UnityEngine.Advertisements.Advertisement.IsReady("rewarded");

			if (isReady == false)
			{
				adNotAvailable.SetActive(true);
				watchVideoButton.GetComponent<Button>().interactable = false;
			}
			else
			{
				adNotAvailable.SetActive(false);
				watchVideoButton.GetComponent<Button>().interactable = true;
			}
		}
		else
		{
			adNotAvailable.SetActive(false);
			watchVideoButton.GetComponent<Button>().interactable = true;
		}
	}
	
	/// <summary>
	/// The count is stored under itemName + "watchedAdsItem", so each item keeps its own progress.
	/// Every write also calls PlayerPrefs.Save.
	/// </summary>
	public int watchedAdsForThisItem
	{
		get { return SaveData.instance.GetInt(itemName + "watchedAdsItem", 0); }
		set
		{
			SaveData.instance.SetInt(itemName + "watchedAdsItem", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Example with adsToWatch = 3: the third call raises the count to 3, grants the item and
	/// resets the count to 0, so unlocking another copy starts again from 0/3. Every call clears
	/// the pending purchase and requests the next rewarded ad.
	/// </summary>
	public void WatchedAdForThisItem()
	{
		watchedAdsForThisItem++;

		if (watchedAdsForThisItem >= adsToWatch)
		{
			Store.instance.ShowHideNewFurnitureUnlockedPanel(true);
			watchedAdsForThisItem = 0;
			GameConstants.instance.BuyFurniture(itemName);
			ownedCountText.text = "Owned x" + GameConstants.instance.GetFurnitureCount(itemName);
		}

		UpdateItem();
		EditRoom.instance.RefreshButtons();
		GameRoom.instance.currentFurnitureToBuy = null;

		AdMob.requestRewardBasedAd("YOUR_ANDROID_REWARDED_AD_UNIT_ID", "YOUR_IOS_REWARDED_AD_UNIT_ID");
	}

	public void BuyThisFurniture()
	{
		if (unlockWithAds)
		{
			// With unlock-all purchased, ad items skip the ad and fall through to the coin check,
			// where their cost is 0.
			if (GameConstants.UnlockAllPurchased != 1)
			{
				DontDestroy.instance.showRewardedAdVideo();
				GameRoom.instance.currentFurnitureToBuy = this;
				return;
			}
		}
		
		// Equal coins are enough: 100 coins buys a 100-coin item and leaves 0.
		if (GameConstants.Coins >= itemCost)
		{
			print("item purchased : " + itemName);
			FacebookCombo.logEvent(GameConstants.selectedFurnitureTabID + displayName, null);
			print("fbEvent : " + GameConstants.selectedFurnitureTabID + displayName);

			GameConstants.instance.BuyFurniture(itemName);

			GameConstants.Coins -= itemCost;
			ownedCountText.text = "Owned x" + GameConstants.instance.GetFurnitureCount(itemName);
			AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);

			// XP is added before the level is recalculated, so the new level includes this reward.
			GameConstants.XP += xpReward;
			XPRewardsManager.instance.CalculateXPLevel();

			if (UIManager.instance != null)
			{
				UIManager.instance.UpdateCoinsAndGems();
			}

			if (Store.instance != null)
			{
				Store.instance.UpdateCoinsAndGems();
			}

			EditRoom.instance.RefreshButtons();
		}
		else
		{
			print("not enough coins!");
			UIManager.instance.ShowNotEnoughCoinsPanel(true);
		}
		// This tutorial step runs whether or not the purchase succeeded. The counter is then set
		// to 1, so on a later pass with counter 1 and more than 10 coins the tutorial ends.
		if (GameConstants.tutorialOn)
		{
			Tutorials.instance.tutorialBlack.gameObject.SetActive (false);
			Tutorials.instance.ShowTutorialExit();
			if (Tutorials.tutorialCounter < 1)
			{
				Tutorials.instance.exitHand.SetActive(true);
			}
			Tutorials.instance.blockExitButton.SetActive(true);
			if (Tutorials.tutorialCounter == 1 && GameConstants.Coins > 10)
			{
				Tutorials.instance.DisableAllTutorial();
				GameConstants.tutorialOn = false;
			}
			Tutorials.tutorialCounter = 1;
				
		}
	}
}
