/*
 * Runs the store screen, which has a furniture tab and a shop tab. Opening it shows one tab,
 * refreshes the coin, gem and XP readouts, and turns off the main camera's CameraHandler. Closing
 * it restores that handler's earlier state. The tab buttons toggle which panel is active.
 * ExitBuyFurniture closes the store. If the store lives in a scene named "Store", it unloads that
 * scene; otherwise it deactivates its own object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using I2.Loc;
using UnityEngine.SceneManagement;

[Serializable]
public class SubDeals
{
    public GameObject[] subDeals;
}

public class Store : MonoBehaviour
{
    //For tutorials
    public static Store instance;

    public GameObject furniturePanel;
    public GameObject shopPanel;

    public Button furnitureButton;
    public Button shopButton;

    #region TopMainPanelVariables
    public Text coinsText;
    public Text gemsText;
    public Slider xpSlider;
    public Text xpLevelText;
    #endregion
    CameraHandler cameraHandler;

    public RectTransform topMainPanel;

    public GameObject newFurnitureUnlockedPanel;

    /// <summary>
    /// Defaults to true, so the camera ends up active if it is restored before any state was saved.
    /// </summary>
    bool oldCamState = true;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        GameConstants.selectedFurnitureTabID = "BD_";

        if(Camera.main != null)
        {
            cameraHandler = Camera.main.GetComponent<CameraHandler>();
        }
    }

    private void OnEnable()
    {
        if(furniturePanel != null)
        {
            furniturePanel.SetActive(true);
        }
        
        // ShowFurnitureTab runs even for the "Store" scene, then ShowShopTab runs, so opening
        // there plays the button sound twice.
        shopPanel.SetActive(false);
        UpdateCoinsAndGems();
        ShowFurnitureTab();
        UpdateTopMainPanel();

        if(gameObject.scene.name == "Store")
        {
            ShowShopTab();
        }
        else
        {
            ShowFurnitureTab();
        }

        // Unity calls OnEnable before Start, so on first enable Start has not yet looked up the
        // handler.
        if(cameraHandler == null && Camera.main != null)
        {
            cameraHandler = Camera.main.GetComponent<CameraHandler>();
        }

        if (cameraHandler != null)
        {
            oldCamState = cameraHandler.cameraActive;
            cameraHandler.cameraActive = false;
        }
    }

    private void OnDisable()
    {
        // Deactivating the object from ExitBuyFurniture lands here and gives camera control back.
        if (cameraHandler != null)
            cameraHandler.cameraActive = oldCamState;
    }

    public void UpdateCoinsAndGems()
    {
        coinsText.text = "" + GameConstants.Coins;
        gemsText.text = "" + GameConstants.Gems;

        XPSliderAdjust();
    }

    public void XPSliderAdjust()
    {
        XPRewardsManager.instance.CalculateXPLevel();

        xpSlider.minValue = XPRewardsManager.instance.lastXpCheckpoint;
        xpSlider.maxValue = XPRewardsManager.instance.nextXpCheckpoint;
        xpSlider.value = XPRewardsManager.instance.currentPlayerXP;

        // The level number is appended to whatever the label holds once the localization term is
        // set.
        xpLevelText.GetComponent<Localize>().Term = "level";
        xpLevelText.text = xpLevelText.text + " " + GameConstants.XPLevel;
    }

    public void ShowHideNewFurnitureUnlockedPanel(bool show)
    {
        newFurnitureUnlockedPanel.SetActive(show);
    }

    void Update()
    {
    }

    public void UpdateTopMainPanel()
    {
        // Acts only when both the no-ads flag is 1 and a GameRoom instance exists; otherwise the
        // layout stays as it was.
        if (PlayerPrefs.GetInt("purchasednoads",0) == 1 && GameRoom.instance != null)
        {
            topMainPanel.anchoredPosition = new Vector2(0, -180);
            furnitureButton.gameObject.SetActive(true);
        }
    }

    public void ShowFurnitureTab()
    {
        if(furniturePanel != null)
        {
            furniturePanel.SetActive(true);
        }
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        shopPanel.SetActive(false);

        // The button for the tab being shown is made non-interactable, and the other one
        // interactable.
        furnitureButton.interactable = false;
        shopButton.interactable = true;
    }

    public void ShowShopTab()
    {
        if (furniturePanel != null)
        {
            furniturePanel.SetActive(false);
        }
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        shopPanel.SetActive(true);
        
        furnitureButton.interactable = true;
        shopButton.interactable = false;
    }

    public void ExitBuyFurniture()
    {
        if (GameConstants.tutorialOn)
        {
            Tutorials.instance.ShowTutorialEditButton();

            Tutorials.instance.exitHand.SetActive(false);
            Tutorials.instance.editHand.SetActive(true);

            // The tutorial exit button is hidden only while the tutorial counter is still 0.
            if (Tutorials.tutorialCounter == 0)
            {
                Tutorials.instance.tutorialExitButton.SetActive(false);
            }

            Tutorials.instance.blockExitButton.SetActive(false);
            Tutorials.instance.blockEditButton.SetActive(true);
        }
        else if(EditRoom.instance != null)
        {
            EditRoom.instance.backButton.SetActive(true);
        }
        
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        if (gameObject.scene.name == "Store")
            SceneManager.UnloadSceneAsync("Store");
        else
            gameObject.SetActive(false);
    }
}
