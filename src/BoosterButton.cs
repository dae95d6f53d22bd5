/*
 * Drives one booster button. It shows how many of its assigned booster the player owns. A click
 * either selects that booster for the session, when at least one is owned, or opens an animated
 * buy panel. Buying spends gems, raises the item count, copies it into GameConstants, saves the
 * profile and refreshes every counter. If gems run short, the panel closes and then the Store
 * scene loads additively.
 */
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Button))]
public class BoosterButton : MonoBehaviour
{
	Button button;

	public Text counter;

	public GameObject nullCounter;

	public Image icon;

	public Text title;

	public Text description;

	/// <summary>
	/// Refresh runs here as well because Refresh skips while prefab is null, so an OnEnable that
	/// ran before this call left the counter unset.
	/// </summary>
	public void SetPrefab(IBooster prefab)
	{
		this.prefab = prefab;
		Refresh();
	}

	IBooster prefab;

    public GameObject buyPanel;

    public Text buyValue;
    /// <summary>
    /// Gem price of the current booster, for example 90 for glove, set by UpdateButtonStats and
    /// checked by BuyBooster.
    /// </summary>
    int buyAmount = 0;

    public Text descriptionText;
    public Text header;

    void Awake()
    {
        button = GetComponent<Button>();

        button.onClick.AddListener(OnClick);
        buyPanel.SetActive(false);
        transform.localScale = Vector2.one*0.7f;

    }

    public bool isShowingBuy;
    void Update()
    {
        
    }

    void OnEnable()
    {
        // The subscription lasts only while enabled, and OnDisable removes it.
        ItemCounter.refresh += Refresh;
        Refresh();

    }

    void OnDisable()
    {
        ItemCounter.refresh -= Refresh;
    }

    void Refresh()
    {
        // Leaves the text unchanged until a booster, a ProfileAssistant instance and a current
        // user all exist.
        if (prefab != null && MonoBehaviourAssistant<ProfileAssistant>.main && CurrentUser.main!=null)
        {
            counter.text = CurrentUser.main[prefab.itemID].ToString();
        }
    }

    void OnClick()
    {
        UpdateButtonStats();
        // A disabled booster kind ignores the click, after price and texts have already been
        // updated.
        if (!SessionInfo.current.settings.sBoostersEnable && prefab is ISingleUseBooster) return;
        if (!SessionInfo.current.settings.mBoostersEnable && prefab is IMultipleUseBooster) return;

        BerryAnalytics.Event("Booster Button Pressed", "ItemID:" + prefab.itemID);
        // With stock, the booster becomes the session's selected booster; at zero the buy panel
        // opens instead.
        if (CurrentUser.main[prefab.itemID] > 0)
        {
            SessionInfo.current.mBooster = prefab;
            SessionInfo.current.boosterSelected = true;
        }
        else
        {
            buyPanel.SetActive(true);
            buyPanel.GetComponent<Animator>().Play("booster_buy_out");
        }
    }


    void UpdateButtonStats()
    {
        
        // Each known item ID sets its own price and localization terms; an ID matching none keeps
        // the previous values.
        if (prefab.itemID == ItemID.tornado)
        {
            buyAmount = 150;
            header.GetComponent<I2.Loc.Localize>().Term = "magicShuffle";
            description.GetComponent<I2.Loc.Localize>().Term = "magicShuffleDes";
        }
        if (prefab.itemID == ItemID.glove)
        {
            buyAmount = 90;
            header.GetComponent<I2.Loc.Localize>().Term = "magicHammer";
            description.GetComponent<I2.Loc.Localize>().Term = "magicHammerDes";
        }
        if (prefab.itemID == ItemID.firework)
        {
            buyAmount = 190;
            header.GetComponent<I2.Loc.Localize>().Term = "magicBall";
            description.GetComponent<I2.Loc.Localize>().Term = "magicBallDes";
        }

        buyValue.text = buyAmount.ToString();
    }

    public void ShowBuyPanel()
    {
        isShowingBuy = true;
        UpdateButtonStats();

        buyPanel.SetActive(true);
        buyPanel.GetComponent<Animator>().Play("booster_buy_out",-1,0);
        buyPanel.GetComponent<Animator>().Play("booster_buy_out");
    }
    /// <summary>
    /// Set when a purchase fails for lack of gems, and read by HideBuy after the close animation.
    /// </summary>
    bool showStore = false;
    public void BuyBooster()
    {
        showStore = false;
        print("buy amount " + buyAmount +"  "+ GameConstants.Gems);
        // With 150 gems and a price of 90, the count rises by one and 60 gems remain, also stored
        // as the coin item before saving.
        if (GameConstants.Gems >= buyAmount)
        {
            print("buy booster : " + prefab.itemID);
            CurrentUser.main[prefab.itemID]++;
            if (prefab.itemID == ItemID.firework) {
                GameConstants.fireworks = CurrentUser.main[prefab.itemID];
            }
            if (prefab.itemID == ItemID.glove) {
                GameConstants.glove = CurrentUser.main[prefab.itemID];
            }
            if (prefab.itemID == ItemID.tornado) {
                GameConstants.tornado = CurrentUser.main[prefab.itemID];
            }
            GameConstants.Gems -= buyAmount;
            CurrentUser.main[ItemID.coin] = GameConstants.Gems;
            UserUtils.WriteProfileOnDevice(CurrentUser.main);
			
			//update gem ui stuff
            ItemCounter.RefreshAll();
            PlayerPrefs.Save();
            ItemCounter.refresh();
        }
        else {
            HideBuyPanel();
            showStore = true;
        }

    }

    public void HideBuyPanel()
    {
        isShowingBuy = false;
        buyPanel.GetComponent<Animator>().Play("booster_buy_in");
        // Deactivation waits 0.2 seconds so the closing animation can play first.
        Invoke("HideBuy", 0.2f);
    }

    void HideBuy() {
        buyPanel.SetActive(false);
        if (showStore)
        {
            SceneManager.LoadScene("Store", LoadSceneMode.Additive);
        }
        showStore = false;
    }

}
