/*
 * Runs a special-offer popup scene. It picks which offer panel to show from saved stage counters
 * and per-product purchase flags, moves those counters forward when the popup is closed, and runs
 * the in-app purchases the panels offer. Start and specialDealPopupClick read either the seasonal
 * stage (through SaveData) or the regular stage (through PlayerPrefs) and switch the deal1–deal10
 * panels. They sometimes also switch one pair of sub-panels, chosen by which products are already
 * bought. specialDealPopupClose then checks which panel is active, restarts the shared
 * CountDownTimerRoom countdowns, stores the next stage and unloads the scene, so the panels must
 * be chosen before closing for the stage to advance. Each purchase method starts a non-consumable
 * Prime31.IAP purchase, and its callback grants rewards once per product flag, records ad removal
 * and refreshes the shared UI singletons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

public class SpecialDeal : MonoBehaviour
{
    /// <summary>
    /// Static handle to the component, so other scripts can reach the popup without a scene
    /// reference. Awake assigns it and nothing in this class clears it, so it keeps the value from
    /// the most recent Awake.
    /// </summary>
    public static SpecialDeal instance;
    /// <summary>
    /// deal1 to deal10 are the top-level offer panels. Every branch that shows one of them sets all
    /// ten explicitly. A new panel therefore has to be added to every branch in Start and
    /// specialDealPopupClick, and to the active-panel checks in specialDealPopupClose that pick the
    /// next stage.
    /// </summary>
    public GameObject deal1;
    public GameObject deal2;
    public GameObject deal3;
    public GameObject deal4;
    public GameObject deal5;
    public GameObject deal6;
    public GameObject deal7;
    public GameObject deal8;
    /// <summary>
    /// deal81 and deal82 are only switched when deal8 is the shown panel. If only boostersampling
    /// is set, deal82 is shown at the local origin. If only heartforever is set, deal81 is shown at
    /// local y 75. With neither flag set, both keep their current state.
    /// </summary>
    public GameObject deal81;
    public GameObject deal82;
    public GameObject deal9;
    /// <summary>
    /// deal91 and deal92 work the same way under deal9, keyed on evedeal (deal92 shown at the
    /// origin) and premiumchristmasdeal (deal91 shown at local y 75).
    /// </summary>
    public GameObject deal91;
    public GameObject deal92;
    public GameObject deal10;
    /// <summary>
    /// deal101 and deal102 are only switched under deal10. Both are set active when either
    /// bestgemsdeal or gemsunlimitedheart is set, and neither is touched when neither flag is set.
    /// </summary>
    public GameObject deal101;
    public GameObject deal102;
    /// <summary>
    /// deal21 and deal22 are only switched under deal2 in the regular sequence. bestdealBrought
    /// alone shows deal21, starterpackBrought alone shows deal22.
    /// </summary>
    public GameObject deal21;
    public GameObject deal22;
    /// <summary>
    /// Waiting overlay shown before each store request. Every purchase callback hides it on both
    /// the success and the failure path, so the overlay never outlives the callback.
    /// </summary>
    public GameObject storewaitPopUp;
    public GameObject youReceivedGemsPopup;
    /// <summary>
    /// Confirmation popup activated when a purchase succeeds. It is used for every product, not
    /// only ad removal.
    /// </summary>
    public GameObject youPurchasedNoAdsPopup;
    /// <summary>
    /// Receives the granted gem amount as literal text in some purchase callbacks. Callbacks that
    /// set a localization term on purchaseText leave it unchanged.
    /// </summary>
    public Text receivedCoinsText;
    /// <summary>
    /// Hidden after a first-time purchase grant, and in Start when no seasonal deal is active.
    /// </summary>
    public GameObject storePanel;
    /// <summary>
    /// Confirmation message. Older products write its text directly, while newer ones set the Term
    /// of its I2 Localize component so the localized string is used instead.
    /// </summary>
    public Text purchaseText;

    /// <summary>
    /// Assigns the static handle before any Start runs, so components whose Start executes in the
    /// same frame can already use SpecialDeal.instance.
    /// </summary>
    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Chooses the initial panel when the scene opens. If a one-time flag from an earlier close is
    /// set, panel selection goes through specialDealPopupClick. Otherwise the seasonal cascade
    /// below runs, gated by an offer counter.
    /// </summary>
    void Start()
    {
        // The one-time flags are read from PlayerPrefs here. Both checks are independent, so if
        // both flags are 1, specialDealPopupClick runs twice. The second call only sets the same
        // panels again.
        if (PlayerPrefs.GetInt("specialdealofferonetime") == 1)
        {
            print("special offer 1--------------------------------------------------------------------------------");
            specialDealPopupClick();
        }
        if(PlayerPrefs.GetInt("specialdealofferonetimechristmas")==1)
        {
            print("special offer 2--------------------------------------------------------------------------------");
            specialDealPopupClick();
        }

        // Diagnostic logs only, with no effect on state.
        Debug.Log("specialdealofferonetime : " + PlayerPrefs.GetInt("specialdealofferonetime"));
        Debug.Log("specialdealoffer : " + SaveData.instance.GetInt("specialdealoffer", 0));

        // The cascade only runs when specialdealoffer is at least 2 and neither one-time flag is
        // set in SaveData. For example, specialdealoffer 1, or a one-time flag of 1, skips the
        // whole block and leaves every panel in its scene state.
        if (SaveData.instance.GetInt("specialdealoffer",0) >= 2 && SaveData.instance.GetInt("specialdealofferonetime",0) == 0 && SaveData.instance.GetInt("specialdealofferonetimechristmas", 0) == 0)
        {
            // Seasonal panel choice by stage in Start: 0 shows deal5, 1 shows deal6, 2 shows
            // deal7, 3 starts the purchase cascade at deal8, 4 at deal9 and 5 at deal10. Any other
            // stage value leaves the panels untouched. When showchristmasdeal is not 1, the else
            // branch further down closes the scene instead.
            if (SaveData.instance.GetInt("showchristmasdeal", 0) == 1)
            {
                // Stage 0 means the seasonal popup has not been closed yet, so the first seasonal
                // panel, deal5, is shown on its own.
                if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 0)
                {
                    deal1.SetActive(false);
                    deal2.SetActive(false);
                    deal3.SetActive(false);
                    deal4.SetActive(false);
                    deal5.SetActive(true);
                    deal6.SetActive(false);
                    deal7.SetActive(false);
                    deal8.SetActive(false);
                    deal9.SetActive(false);
                    deal10.SetActive(false);
                }
                else if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 1)
                {
                    deal1.SetActive(false);
                    deal2.SetActive(false);
                    deal3.SetActive(false);
                    deal4.SetActive(false);
                    deal5.SetActive(false);
                    deal6.SetActive(true);
                    deal7.SetActive(false);
                    deal8.SetActive(false);
                    deal9.SetActive(false);
                    deal10.SetActive(false);
                }
                else if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 2)
                {
                    deal1.SetActive(false);
                    deal2.SetActive(false);
                    deal3.SetActive(false);
                    deal4.SetActive(false);
                    deal5.SetActive(false);
                    deal6.SetActive(false);
                    deal7.SetActive(true);
                    deal8.SetActive(false);
                    deal9.SetActive(false);
                    deal10.SetActive(false);
                }
                else if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 3)
                {
                    // Both deal8 products bought: the same two-product test repeats one level
                    // deeper, for deal9 with evedeal and premiumchristmasdeal.
                    if (SaveData.instance.GetInt("boostersampling", 0) == 1 && SaveData.instance.GetInt("heartforever", 0) == 1)
                    {
                        if (SaveData.instance.GetInt("evedeal", 0) == 1 && SaveData.instance.GetInt("premiumchristmasdeal", 0) == 1)
                        {
                            // All six products are flagged as bought, so there is no seasonal
                            // panel left to offer.
                            if (SaveData.instance.GetInt("bestgemsdeal", 0) == 1 && SaveData.instance.GetInt("gemsunlimitedheart", 0) == 1)
                            {
                                // showchristmasdeal is cleared before specialDealPopupClose is
                                // called, so that method takes its regular, non-seasonal branch,
                                // can advance the regular stage if its conditions hold, and then
                                // unloads the scene.
                                SaveData.instance.SetInt("showchristmasdeal", 0);
                                SaveData.instance.SetInt("specialdealofferonetimechristmas", 0);
                                specialDealPopupClose();
                            }
                            else if (SaveData.instance.GetInt("bestgemsdeal", 0) == 1)
                            {
                                deal1.SetActive(false);
                                deal2.SetActive(false);
                                deal3.SetActive(false);
                                deal4.SetActive(false);
                                deal5.SetActive(false);
                                deal6.SetActive(false);
                                deal7.SetActive(false);
                                deal8.SetActive(false);
                                deal9.SetActive(false);
                                deal10.SetActive(true);
                                deal101.SetActive(true);
                                deal102.SetActive(true);
                            }
                            else if (SaveData.instance.GetInt("gemsunlimitedheart", 0) == 1)
                            {
                                deal1.SetActive(false);
                                deal2.SetActive(false);
                                deal3.SetActive(false);
                                deal4.SetActive(false);
                                deal5.SetActive(false);
                                deal6.SetActive(false);
                                deal7.SetActive(false);
                                deal8.SetActive(false);
                                deal9.SetActive(false);
                                deal10.SetActive(true);
                                deal101.SetActive(true);
                                deal102.SetActive(true);
                            }
                            else
                            {
                                deal1.SetActive(false);
                                deal2.SetActive(false);
                                deal3.SetActive(false);
                                deal4.SetActive(false);
                                deal5.SetActive(false);
                                deal6.SetActive(false);
                                deal7.SetActive(false);
                                deal8.SetActive(false);
                                deal9.SetActive(false);
                                deal10.SetActive(true);
                            }
                        }
                        else if (SaveData.instance.GetInt("evedeal", 0) == 1)
                        {
                            deal1.SetActive(false);
                            deal2.SetActive(false);
                            deal3.SetActive(false);
                            deal4.SetActive(false);
                            deal5.SetActive(false);
                            deal6.SetActive(false);
                            deal7.SetActive(false);
                            deal8.SetActive(false);
                            deal9.SetActive(true);
                            deal10.SetActive(false);
                            deal91.SetActive(false);
                            deal92.SetActive(true);
                            deal92.transform.localPosition = new Vector3(0, 0, 0);
                        }
                        else if (SaveData.instance.GetInt("premiumchristmasdeal", 0) == 1)
                        {
                            deal1.SetActive(false);
                            deal2.SetActive(false);
                            deal3.SetActive(false);
                            deal4.SetActive(false);
                            deal5.SetActive(false);
                            deal6.SetActive(false);
                            deal7.SetActive(false);
                            deal8.SetActive(false);
                            deal9.SetActive(true);
                            deal10.SetActive(false);
                            deal91.SetActive(true);
                            deal92.SetActive(false);
                            deal91.transform.localPosition = new Vector3(0, 75, 0);
                        }
                        else
                        {
                            deal1.SetActive(false);
                            deal2.SetActive(false);
                            deal3.SetActive(false);
                            deal4.SetActive(false);
                            deal5.SetActive(false);
                            deal6.SetActive(false);
                            deal7.SetActive(false);
                            deal8.SetActive(false);
                            deal9.SetActive(true);
                            deal10.SetActive(false);
                        }
                    }
                    else if (SaveData.instance.GetInt("boostersampling", 0) == 1)
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(true);
                        deal9.SetActive(false);
                        deal10.SetActive(false);
                        deal81.SetActive(false);
                        deal82.SetActive(true);
                        deal82.transform.localPosition = new Vector3(0, 0, 0);
                    }
                    else if (SaveData.instance.GetInt("heartforever", 0) == 1)
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(true);
                        deal9.SetActive(false);
                        deal10.SetActive(false);
                        deal81.SetActive(true);
                        deal82.SetActive(false);
                        deal81.transform.localPosition = new Vector3(0, 75, 0);
                    }
                    else
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(true);
                        deal9.SetActive(false);
                        deal10.SetActive(false);
                    }
                }
                else if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 4)
                {
                    if (SaveData.instance.GetInt("evedeal", 0) == 1 && SaveData.instance.GetInt("premiumchristmasdeal", 0) == 1)
                    {
                        // All four deal9 and deal10 flags set: the seasonal sequence is switched
                        // off and the popup is closed, as in the stage 3 case.
                        if (SaveData.instance.GetInt("bestgemsdeal", 0) == 1 && SaveData.instance.GetInt("gemsunlimitedheart", 0) == 1)
                        {
                            SaveData.instance.SetInt("showchristmasdeal", 0);
                            SaveData.instance.SetInt("specialdealofferonetimechristmas", 0);
                            specialDealPopupClose();
                        }
                        else if (SaveData.instance.GetInt("bestgemsdeal", 0) == 1)
                        {
                            deal1.SetActive(false);
                            deal2.SetActive(false);
                            deal3.SetActive(false);
                            deal4.SetActive(false);
                            deal5.SetActive(false);
                            deal6.SetActive(false);
                            deal7.SetActive(false);
                            deal8.SetActive(false);
                            deal9.SetActive(false);
                            deal10.SetActive(true);
                            deal101.SetActive(true);
                            deal102.SetActive(true);
                        }
                        else if (SaveData.instance.GetInt("gemsunlimitedheart", 0) == 1)
                        {
                            deal1.SetActive(false);
                            deal2.SetActive(false);
                            deal3.SetActive(false);
                            deal4.SetActive(false);
                            deal5.SetActive(false);
                            deal6.SetActive(false);
                            deal7.SetActive(false);
                            deal8.SetActive(false);
                            deal9.SetActive(false);
                            deal10.SetActive(true);
                            deal101.SetActive(true);
                            deal102.SetActive(true);
                        }
                        else
                        {
                            deal1.SetActive(false);
                            deal2.SetActive(false);
                            deal3.SetActive(false);
                            deal4.SetActive(false);
                            deal5.SetActive(false);
                            deal6.SetActive(false);
                            deal7.SetActive(false);
                            deal8.SetActive(false);
                            deal9.SetActive(false);
                            deal10.SetActive(true);
                        }
                    }
                    else if (SaveData.instance.GetInt("evedeal", 0) == 1)
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(true);
                        deal10.SetActive(false);
                        deal91.SetActive(false);
                        deal92.SetActive(true);
                        deal92.transform.localPosition = new Vector3(0, 0, 0);
                    }
                    else if (SaveData.instance.GetInt("premiumchristmasdeal", 0) == 1)
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(true);
                        deal10.SetActive(false);
                        deal91.SetActive(true);
                        deal92.SetActive(false);
                        deal91.transform.localPosition = new Vector3(0, 75, 0);
                    }
                    else
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(true);
                        deal10.SetActive(false);
                    }
                }
                else if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 5)
                {
                    // Both deal10 products bought: the seasonal offer is switched off, and
                    // specialDealPopupClose then runs its regular branch and unloads the scene.
                    if (SaveData.instance.GetInt("bestgemsdeal", 0) == 1 && SaveData.instance.GetInt("gemsunlimitedheart", 0) == 1)
                    {
                        SaveData.instance.SetInt("showchristmasdeal", 0);
                        SaveData.instance.SetInt("specialdealofferonetimechristmas", 0);
                        specialDealPopupClose();
                    }
                    else if (SaveData.instance.GetInt("bestgemsdeal", 0) == 1)
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(false);
                        deal10.SetActive(true);
                        deal101.SetActive(true);
                        deal102.SetActive(true);
                    }
                    else if (SaveData.instance.GetInt("gemsunlimitedheart", 0) == 1)
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(false);
                        deal10.SetActive(true);
                        deal101.SetActive(true);
                        deal102.SetActive(true);
                    }
                    else
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(false);
                        deal10.SetActive(true);
                    }
                }
            }
            else
            {
                storePanel.SetActive(false);
                SceneManager.UnloadSceneAsync(this.gameObject.scene);
            }
            

        }
    }
    /// <summary>
    /// Public panel selector, also called from Start when a one-time flag is set. Seasonal mapping:
    /// stage 1 shows deal5, 2 shows deal6, 3 shows deal7, 4 starts the cascade at deal8, 5 at deal9
    /// and 6 at deal10. Stage 0 and any other value change nothing. Regular mapping on the
    /// PlayerPrefs stage: 1 shows deal1, 2 shows deal2 or deal3, 3 shows deal3 and 4 shows deal4.
    /// Any other value changes nothing.
    /// </summary>
    public void specialDealPopupClick()
    {
        print("special deal clicked");
        
            // Seasonal mode is read through SaveData. The regular branches below read their stage
            // through PlayerPrefs.
            if (SaveData.instance.GetInt("showchristmasdeal", 0) == 1)
            {
                // Stage 1 shows deal5, the first seasonal panel, alone.
                if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 1)
                {
                    deal1.SetActive(false);
                    deal2.SetActive(false);
                    deal3.SetActive(false);
                    deal4.SetActive(false);
                    deal5.SetActive(true);
                    deal6.SetActive(false);
                    deal7.SetActive(false);
                    deal8.SetActive(false);
                    deal9.SetActive(false);
                    deal10.SetActive(false);
                }
                else if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 2)
                {
                    deal1.SetActive(false);
                    deal2.SetActive(false);
                    deal3.SetActive(false);
                    deal4.SetActive(false);
                    deal5.SetActive(false);
                    deal6.SetActive(true);
                    deal7.SetActive(false);
                    deal8.SetActive(false);
                    deal9.SetActive(false);
                    deal10.SetActive(false);
                }
                else if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 3)
                {
                    deal1.SetActive(false);
                    deal2.SetActive(false);
                    deal3.SetActive(false);
                    deal4.SetActive(false);
                    deal5.SetActive(false);
                    deal6.SetActive(false);
                    deal7.SetActive(true);
                    deal8.SetActive(false);
                    deal9.SetActive(false);
                    deal10.SetActive(false);
                }
                else if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 4)
                {
                    if (SaveData.instance.GetInt("boostersampling", 0) == 1 && SaveData.instance.GetInt("heartforever", 0) == 1)
                    {
                        if (SaveData.instance.GetInt("evedeal", 0) == 1 && SaveData.instance.GetInt("premiumchristmasdeal", 0) == 1)
                        {
                            // All six seasonal products bought: both seasonal flags are cleared,
                            // but no panel is changed and the popup is not closed here. The panels
                            // stay in whatever state they had before the call.
                            if (SaveData.instance.GetInt("bestgemsdeal", 0) == 1 && SaveData.instance.GetInt("gemsunlimitedheart", 0) == 1)
                            {
                                SaveData.instance.SetInt("showchristmasdeal", 0);
                                SaveData.instance.SetInt("specialdealofferonetimechristmas", 0);
                            }
                            else if (SaveData.instance.GetInt("bestgemsdeal", 0) == 1)
                            {
                                deal1.SetActive(false);
                                deal2.SetActive(false);
                                deal3.SetActive(false);
                                deal4.SetActive(false);
                                deal5.SetActive(false);
                                deal6.SetActive(false);
                                deal7.SetActive(false);
                                deal8.SetActive(false);
                                deal9.SetActive(false);
                                deal10.SetActive(true);
                                deal101.SetActive(true);
                                deal102.SetActive(true);
                            }
                            else if (SaveData.instance.GetInt("gemsunlimitedheart", 0) == 1)
                            {
                                deal1.SetActive(false);
                                deal2.SetActive(false);
                                deal3.SetActive(false);
                                deal4.SetActive(false);
                                deal5.SetActive(false);
                                deal6.SetActive(false);
                                deal7.SetActive(false);
                                deal8.SetActive(false);
                                deal9.SetActive(false);
                                deal10.SetActive(true);
                                deal101.SetActive(true);
                                deal102.SetActive(true);
                            }
                            else
                            {
                                deal1.SetActive(false);
                                deal2.SetActive(false);
                                deal3.SetActive(false);
                                deal4.SetActive(false);
                                deal5.SetActive(false);
                                deal6.SetActive(false);
                                deal7.SetActive(false);
                                deal8.SetActive(false);
                                deal9.SetActive(false);
                                deal10.SetActive(true);
                            }
                        }
                        else if (SaveData.instance.GetInt("evedeal", 0) == 1)
                        {
                            deal1.SetActive(false);
                            deal2.SetActive(false);
                            deal3.SetActive(false);
                            deal4.SetActive(false);
                            deal5.SetActive(false);
                            deal6.SetActive(false);
                            deal7.SetActive(false);
                            deal8.SetActive(false);
                            deal9.SetActive(true);
                            deal10.SetActive(false);
                            deal91.SetActive(false);
                            deal92.SetActive(true);
                            deal92.transform.localPosition = new Vector3(0, 0, 0);
                        }
                        else if (SaveData.instance.GetInt("premiumchristmasdeal", 0) == 1)
                        {
                            deal1.SetActive(false);
                            deal2.SetActive(false);
                            deal3.SetActive(false);
                            deal4.SetActive(false);
                            deal5.SetActive(false);
                            deal6.SetActive(false);
                            deal7.SetActive(false);
                            deal8.SetActive(false);
                            deal9.SetActive(true);
                            deal10.SetActive(false);
                            deal91.SetActive(true);
                            deal92.SetActive(false);
                            deal91.transform.localPosition = new Vector3(0, 75, 0);
                        }
                        else
                        {
                            deal1.SetActive(false);
                            deal2.SetActive(false);
                            deal3.SetActive(false);
                            deal4.SetActive(false);
                            deal5.SetActive(false);
                            deal6.SetActive(false);
                            deal7.SetActive(false);
                            deal8.SetActive(false);
                            deal9.SetActive(true);
                            deal10.SetActive(false);
                        }
                    }
                    else if (SaveData.instance.GetInt("boostersampling", 0) == 1)
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(true);
                        deal9.SetActive(false);
                        deal10.SetActive(false);
                        deal81.SetActive(false);
                        deal82.SetActive(true);
                        deal82.transform.localPosition = new Vector3(0, 0, 0);
                    }
                    else if (SaveData.instance.GetInt("heartforever", 0) == 1)
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(true);
                        deal9.SetActive(false);
                        deal10.SetActive(false);
                        deal81.SetActive(true);
                        deal82.SetActive(false);
                        deal81.transform.localPosition = new Vector3(0, 75, 0);
                    }
                    else
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(true);
                        deal9.SetActive(false);
                        deal10.SetActive(false);
                    }
                }
                else if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 5)
                {
                    if (SaveData.instance.GetInt("evedeal", 0) == 1 && SaveData.instance.GetInt("premiumchristmasdeal", 0) == 1)
                    {
                        // All four deal9 and deal10 flags set: the seasonal flags are cleared and
                        // the panels are not touched.
                        if (SaveData.instance.GetInt("bestgemsdeal", 0) == 1 && SaveData.instance.GetInt("gemsunlimitedheart", 0) == 1)
                        {
                            SaveData.instance.SetInt("showchristmasdeal", 0);
                            SaveData.instance.SetInt("specialdealofferonetimechristmas", 0);
                        }
                        else if (SaveData.instance.GetInt("bestgemsdeal", 0) == 1)
                        {
                            deal1.SetActive(false);
                            deal2.SetActive(false);
                            deal3.SetActive(false);
                            deal4.SetActive(false);
                            deal5.SetActive(false);
                            deal6.SetActive(false);
                            deal7.SetActive(false);
                            deal8.SetActive(false);
                            deal9.SetActive(false);
                            deal10.SetActive(true);
                            deal101.SetActive(true);
                            deal102.SetActive(true);
                        }
                        else if (SaveData.instance.GetInt("gemsunlimitedheart", 0) == 1)
                        {
                            deal1.SetActive(false);
                            deal2.SetActive(false);
                            deal3.SetActive(false);
                            deal4.SetActive(false);
                            deal5.SetActive(false);
                            deal6.SetActive(false);
                            deal7.SetActive(false);
                            deal8.SetActive(false);
                            deal9.SetActive(false);
                            deal10.SetActive(true);
                            deal101.SetActive(true);
                            deal102.SetActive(true);
                        }
                        else
                        {
                            deal1.SetActive(false);
                            deal2.SetActive(false);
                            deal3.SetActive(false);
                            deal4.SetActive(false);
                            deal5.SetActive(false);
                            deal6.SetActive(false);
                            deal7.SetActive(false);
                            deal8.SetActive(false);
                            deal9.SetActive(false);
                            deal10.SetActive(true);
                        }
                    }
                    else if (SaveData.instance.GetInt("evedeal", 0) == 1)
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(true);
                        deal10.SetActive(false);
                        deal91.SetActive(false);
                        deal92.SetActive(true);
                        deal92.transform.localPosition = new Vector3(0, 0, 0);
                    }
                    else if (SaveData.instance.GetInt("premiumchristmasdeal", 0) == 1)
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(true);
                        deal10.SetActive(false);
                        deal91.SetActive(true);
                        deal92.SetActive(false);
                        deal91.transform.localPosition = new Vector3(0, 75, 0);
                    }
                    else
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(true);
                        deal10.SetActive(false);
                    }
                }
                else if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 6)
                {
                    // Both deal10 products bought: the seasonal offer is switched off, with no
                    // panel change.
                    if (SaveData.instance.GetInt("bestgemsdeal", 0) == 1 && SaveData.instance.GetInt("gemsunlimitedheart", 0) == 1)
                    {
                        SaveData.instance.SetInt("showchristmasdeal", 0);
                        SaveData.instance.SetInt("specialdealofferonetimechristmas", 0);
                    }
                    else if (SaveData.instance.GetInt("bestgemsdeal", 0) == 1)
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(false);
                        deal10.SetActive(true);
                        deal101.SetActive(true);
                        deal102.SetActive(true);
                    }
                    else if (SaveData.instance.GetInt("gemsunlimitedheart", 0) == 1)
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(false);
                        deal10.SetActive(true);
                        deal101.SetActive(true);
                        deal102.SetActive(true);
                    }
                    else
                    {
                        deal1.SetActive(false);
                        deal2.SetActive(false);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(false);
                        deal10.SetActive(true);
                    }
                }
            }
            else if (PlayerPrefs.GetInt("specialdealoffercloseonce") == 1)
            {
                deal1.SetActive(true);
                deal2.SetActive(false);
                deal3.SetActive(false);
                deal4.SetActive(false);
                deal5.SetActive(false);
                deal6.SetActive(false);
                deal7.SetActive(false);
                deal8.SetActive(false);
                deal9.SetActive(false);
                deal10.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("specialdealoffercloseonce") == 2)
            {
                    // Stage 2 picks between deal2 and deal3 using the two pack flags. The purchase
                    // callbacks write these key names through SaveData.instance, while this branch
                    // reads them through PlayerPrefs.
                    deal1.SetActive(false);
                    // Both packs bought, so deal3 replaces deal2.
                    if (PlayerPrefs.GetInt("bestdealBrought") == 1 && PlayerPrefs.GetInt("starterpackBrought") == 1)
                    {
                        deal2.SetActive(false);
                        deal3.SetActive(true);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(false);
                        deal10.SetActive(false);
                    }
                    else if(PlayerPrefs.GetInt("bestdealBrought") == 1)
                    {
                        deal2.SetActive(true);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal21.SetActive(true);
                        deal22.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(false);
                        deal10.SetActive(false);
                    }
                    else if (PlayerPrefs.GetInt("starterpackBrought") == 1)
                    {
                        deal2.SetActive(true);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal21.SetActive(false);
                        deal22.SetActive(true);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(false);
                        deal10.SetActive(false);
                    }
                    else
                    {
                        deal2.SetActive(true);
                        deal3.SetActive(false);
                        deal4.SetActive(false);
                        deal5.SetActive(false);
                        deal6.SetActive(false);
                        deal7.SetActive(false);
                        deal8.SetActive(false);
                        deal9.SetActive(false);
                        deal10.SetActive(false);
                    }
            }
            else if (PlayerPrefs.GetInt("specialdealoffercloseonce") == 3)
            {
                deal1.SetActive(false);
                deal2.SetActive(false);
                deal3.SetActive(true);
                deal4.SetActive(false);
                deal5.SetActive(false);
                deal6.SetActive(false);
                deal7.SetActive(false);
                deal8.SetActive(false);
                deal9.SetActive(false);
                deal10.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("specialdealoffercloseonce") == 4)
            {
                deal1.SetActive(false);
                deal2.SetActive(false);
                deal3.SetActive(false);
                deal4.SetActive(true);
                deal5.SetActive(false);
                deal6.SetActive(false);
                deal7.SetActive(false);
                deal8.SetActive(false);
                deal9.SetActive(false);
                deal10.SetActive(false);
            }
      
    }
    /// <summary>
    /// Closes the popup and advances the stored stage. When the sequence is new (stage 0), the
    /// first countdown starts. Otherwise the stage only advances once the relevant countdown has
    /// reached 0 or less, and the next stage is taken from whichever panel is currently active.
    /// Every path, including those that change nothing, ends by unloading the SpecialDeal scene.
    /// </summary>
    public void specialDealPopupClose()
    {
        // The deals button and the click sound happen on every close, before any stage logic.
        UIManager.instance.dealsButton.SetActive(true);
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);

        // Diagnostic logs only.
        Debug.Log("specialdealoffercloseonce : " + PlayerPrefs.GetInt("specialdealoffercloseonce"));
        Debug.Log("specialfoodtimer : " + PlayerPrefs.GetInt("specialfoodtimer"));
        Debug.Log("specialtwofoodtimer : " + PlayerPrefs.GetInt("specialtwofoodtimer"));

        // Seasonal close. Its stage and timer live in SaveData and are driven by
        // CountDownTimerRoom4.
        if(SaveData.instance.GetInt("showchristmasdeal", 0) == 1)
        {
            // First seasonal close: the CountDownTimerRoom4 countdown starts at
            // GameConstants.timerValue86400. That value and the current time are stored, and the
            // stage moves to 1. The one-time flag is set, so Start calls specialDealPopupClick on
            // later openings.
            if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 0)
            {
                UIManager.instance.dealsButton.SetActive(true);
                UIManager.instance.dealsButton.SetActive(true);
                CountDownTimerRoom4.instance.counterValue = GameConstants.timerValue86400;
                CountDownTimerRoom4.instance.activatetimer = true;
                SaveData.instance.SetInt("specialtwofoodtimerchristmas", GameConstants.timerValue86400);
                // DateTime.ToBinary packs the ticks and the DateTime kind into one long, and
                // DateTime.FromBinary turns that long back into the same DateTime. The long is
                // stored as decimal text because only ints and strings are saved.
                SaveData.instance.SetString("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary().ToString());
                SaveData.instance.SetInt("dealOncechristmas", 0);
                SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 1);
                SaveData.instance.SetInt("dealpopupclosechristmas", 1);
                SaveData.instance.SetInt("specialdealofferonetimechristmas", 1);
                print("Starting .............................................");
            }
            else if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 1 && SaveData.instance.GetInt("specialtwofoodtimerchristmas", 0) <= 0)
            {
                print("Starting .............................................1");
                UIManager.instance.dealsButton.SetActive(true);
                CountDownTimerRoom4.instance.counterValue = GameConstants.timerValue86400;
                CountDownTimerRoom4.instance.activatetimer = true;
                SaveData.instance.SetInt("specialtwofoodtimerchristmas", GameConstants.timerValue86400);
                SaveData.instance.SetString("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary().ToString());
                SaveData.instance.SetInt("dealOncechristmas", 0);
                SaveData.instance.SetInt("dealpopupclosechristmas", 1);
                SaveData.instance.SetInt("specialdealofferonetimechristmas", 1);
                // These are independent ifs, so if several panels were active the last match would
                // win. Normally only one is active. Example: Start at stage 1 shows deal6, so this
                // branch stores 2. If specialDealPopupClick showed deal5 at stage 1, no check
                // matches and the stage stays 1, although the timer was restarted above.
                if (deal6.activeSelf)
                {
                    SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 2);

                }
                if (deal7.activeSelf)
                {
                    SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 3);
                }
                if (deal8.activeSelf)
                {
                    SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 4);
                }
                if (deal9.activeSelf)
                {
                    SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 5);
                }
                if (deal10.activeSelf)
                {
                    SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 6);
                }
            }
            else if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 2 && SaveData.instance.GetInt("specialtwofoodtimerchristmas", 0) <= 0)
            {
                print("Starting .............................................2");
                UIManager.instance.dealsButton.SetActive(true);
                CountDownTimerRoom4.instance.counterValue = GameConstants.timerValue86400;
                CountDownTimerRoom4.instance.activatetimer = true;
                SaveData.instance.SetInt("specialtwofoodtimerchristmas", GameConstants.timerValue86400);
                SaveData.instance.SetString("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary().ToString());
                SaveData.instance.SetInt("dealOncechristmas", 0);
                SaveData.instance.SetInt("dealpopupclosechristmas", 1);
                SaveData.instance.SetInt("specialdealofferonetimechristmas", 1);
                if (deal7.activeSelf)
                {
                    SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 3);
                }
                if (deal8.activeSelf)
                {
                    SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 4);
                }
                if (deal9.activeSelf)
                {
                    SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 5);
                }
                if (deal10.activeSelf)
                {
                    SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 6);
                }
            }
            else if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 3 && SaveData.instance.GetInt("specialtwofoodtimerchristmas", 0) <= 0)
            {
                print("Starting .............................................3");
                UIManager.instance.dealsButton.SetActive(true);
                CountDownTimerRoom4.instance.counterValue = GameConstants.timerValue86400;
                CountDownTimerRoom4.instance.activatetimer = true;
                SaveData.instance.SetInt("specialtwofoodtimerchristmas", GameConstants.timerValue86400);
                SaveData.instance.SetString("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary().ToString());
                SaveData.instance.SetInt("dealOncechristmas", 0);
                SaveData.instance.SetInt("dealpopupclosechristmas", 1);
                SaveData.instance.SetInt("specialdealofferonetimechristmas", 1);
                if (deal8.activeSelf)
                {
                    SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 4);
                }
                if (deal9.activeSelf)
                {
                    SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 5);
                }
                if (deal10.activeSelf)
                {
                    SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 6);
                }
            }
            else if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 4 && SaveData.instance.GetInt("specialtwofoodtimerchristmas", 0) <= 0)
            {
                print("Starting .............................................4");
                UIManager.instance.dealsButton.SetActive(true);
                CountDownTimerRoom4.instance.counterValue = GameConstants.timerValue86400;
                CountDownTimerRoom4.instance.activatetimer = true;
                SaveData.instance.SetInt("specialtwofoodtimerchristmas", GameConstants.timerValue86400);
                SaveData.instance.SetString("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary().ToString());
                SaveData.instance.SetInt("dealOncechristmas", 0);
                SaveData.instance.SetInt("dealpopupclosechristmas", 1);
                SaveData.instance.SetInt("specialdealofferonetimechristmas", 1);
                if (deal9.activeSelf)
                {
                    SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 5);
                }
                if (deal10.activeSelf)
                {
                    SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 6);
                }
            }
            else if (SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) == 5 && SaveData.instance.GetInt("specialtwofoodtimerchristmas", 0) <= 0)
            {
                print("Starting .............................................5");
                UIManager.instance.dealsButton.SetActive(true);
                CountDownTimerRoom4.instance.counterValue = GameConstants.timerValue86400;
                CountDownTimerRoom4.instance.activatetimer = true;
                SaveData.instance.SetInt("specialtwofoodtimerchristmas", GameConstants.timerValue86400);
                SaveData.instance.SetString("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary().ToString());
                SaveData.instance.SetInt("dealOncechristmas", 0);
                SaveData.instance.SetInt("dealpopupclosechristmas", 1);
                SaveData.instance.SetInt("specialdealoffercloseoncechristmas", 6);
                SaveData.instance.SetInt("specialdealofferonetimechristmas", 1);
            }
        }
        else if (SaveData.instance.GetInt("showchristmasdeal", 0) == 0)
        {
            // First regular close: CountDownTimerRoom2 starts at timerValue86400 and
            // CountDownTimerRoom3 at timerValue172800, each with a saved start time. The stage
            // becomes 1 and CurrentDealNumber becomes 0.
            if (PlayerPrefs.GetInt("specialdealoffercloseonce") == 0)
            {
                print("Starting .............................................6");
                Debug.Log("specialfoodtimer : here : " + PlayerPrefs.GetInt("specialfoodtimer"));
                CountDownTimerRoom2.instance.counterValue = GameConstants.timerValue86400;
                CountDownTimerRoom2.instance.activatetimer = true;
                PlayerPrefs.SetInt("specialfoodtimer", GameConstants.timerValue86400);
                PlayerPrefs.SetString("sysStringSpecialfood", System.DateTime.Now.ToBinary().ToString());
                CountDownTimerRoom3.instance.counterValue = GameConstants.timerValue172800;
                CountDownTimerRoom3.instance.activatetimer = true;
                PlayerPrefs.SetInt("specialtwofoodtimer", GameConstants.timerValue172800);
                PlayerPrefs.SetString("sysStringspecialtwofood", System.DateTime.Now.ToBinary().ToString());
                PlayerPrefs.SetInt("dealOnce", 0);
                PlayerPrefs.SetInt("specialdealoffercloseonce", 1);
                GameConstants.CurrentDealNumber = 0;
                SaveData.instance.SetInt("specialdealofferonetime", 1);
                UIManager.instance.dealsButton.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("specialdealoffercloseonce") == 1 && PlayerPrefs.GetInt("specialfoodtimer") <= 0 && PlayerPrefs.GetInt("specialtwofoodtimer") <= 0)
            {
                // deal2 active: both timers restart, the stage becomes 2 and CurrentDealNumber
                // becomes 1.
                if (deal2.activeSelf)
                {
                    print("Starting .............................................7");
                    UIManager.instance.dealsButton.SetActive(true);
                    CountDownTimerRoom2.instance.counterValue = GameConstants.timerValue86400;
                    CountDownTimerRoom2.instance.activatetimer = true;
                    PlayerPrefs.SetInt("specialfoodtimer", GameConstants.timerValue86400);
                    PlayerPrefs.SetString("sysStringSpecialfood", System.DateTime.Now.ToBinary().ToString());
                    CountDownTimerRoom3.instance.counterValue = GameConstants.timerValue172800;
                    CountDownTimerRoom3.instance.activatetimer = true;
                    PlayerPrefs.SetInt("specialtwofoodtimer", GameConstants.timerValue172800);
                    PlayerPrefs.SetString("sysStringspecialtwofood", System.DateTime.Now.ToBinary().ToString());
                    PlayerPrefs.SetInt("specialdealoffercloseonce", 2);
                    GameConstants.CurrentDealNumber = 1;
                    SaveData.instance.SetInt("specialdealofferonetime", 1);
                }
                // deal3 active: both timers restart, the stage becomes 3 and CurrentDealNumber
                // becomes 2. This if is checked independently of the one above.
                if (deal3.activeSelf)
                {
                    print("Starting .............................................8");
                    UIManager.instance.dealsButton.SetActive(true);
                    CountDownTimerRoom2.instance.counterValue = GameConstants.timerValue86400;
                    CountDownTimerRoom2.instance.activatetimer = true;
                    PlayerPrefs.SetInt("specialfoodtimer", GameConstants.timerValue86400);
                    PlayerPrefs.SetString("sysStringSpecialfood", System.DateTime.Now.ToBinary().ToString());
                    CountDownTimerRoom3.instance.counterValue = GameConstants.timerValue172800;
                    CountDownTimerRoom3.instance.activatetimer = true;
                    PlayerPrefs.SetInt("specialtwofoodtimer", GameConstants.timerValue172800);
                    PlayerPrefs.SetString("sysStringspecialtwofood", System.DateTime.Now.ToBinary().ToString());
                    PlayerPrefs.SetInt("specialdealoffercloseonce", 3);
                    GameConstants.CurrentDealNumber = 2;
                    SaveData.instance.SetInt("specialdealofferonetime", 1);
                }
                // deal4 active: only the Room2 timer restarts, and the stored Room3 value stays at
                // 0 or less. The stage becomes 4 and CurrentDealNumber becomes 3.
                if (deal4.activeSelf)
                {
                    print("Starting .............................................9");
                    UIManager.instance.dealsButton.SetActive(true);
                    CountDownTimerRoom2.instance.counterValue = GameConstants.timerValue86400;
                    CountDownTimerRoom2.instance.activatetimer = true;
                    PlayerPrefs.SetInt("specialfoodtimer", GameConstants.timerValue86400);
                    PlayerPrefs.SetString("sysStringSpecialfood", System.DateTime.Now.ToBinary().ToString());
                    PlayerPrefs.SetInt("specialdealoffercloseonce", 4);
                    GameConstants.CurrentDealNumber = 3;
                    SaveData.instance.SetInt("specialdealofferonetime", 1);
                }
                // Runs whenever this branch is entered, even when none of deal2 to deal4 was
                // active. For example, if deal1 is active at stage 1, the timers are not restarted
                // and the stage stays 1.
                PlayerPrefs.SetInt("dealOnce", 0);
            }
            else if (PlayerPrefs.GetInt("specialdealoffercloseonce") == 2 && PlayerPrefs.GetInt("specialfoodtimer") <= 0 && PlayerPrefs.GetInt("specialtwofoodtimer") <= 0)
            {

                // deal3 active: both timers restart and the stage is set to 3.
                if (deal3.activeSelf)
                {
                    print("Starting .............................................10");
                    UIManager.instance.dealsButton.SetActive(true);
                    CountDownTimerRoom2.instance.counterValue = GameConstants.timerValue86400;
                    CountDownTimerRoom2.instance.activatetimer = true;
                    PlayerPrefs.SetInt("specialfoodtimer", GameConstants.timerValue86400);
                    PlayerPrefs.SetString("sysStringSpecialfood", System.DateTime.Now.ToBinary().ToString());
                    CountDownTimerRoom3.instance.counterValue = GameConstants.timerValue172800;
                    CountDownTimerRoom3.instance.activatetimer = true;
                    PlayerPrefs.SetInt("specialtwofoodtimer", GameConstants.timerValue172800);
                    PlayerPrefs.SetString("sysStringspecialtwofood", System.DateTime.Now.ToBinary().ToString());
                    PlayerPrefs.SetInt("specialdealoffercloseonce", 3);
                    GameConstants.CurrentDealNumber = 2;
                    SaveData.instance.SetInt("specialdealofferonetime", 1);
                }
                // deal4 active: only the Room2 timer restarts and the stage is set to 4, then
                // overwritten to 3 a few lines below.
                if (deal4.activeSelf)
                {
                    print("Starting .............................................11");
                    UIManager.instance.dealsButton.SetActive(true);
                    CountDownTimerRoom2.instance.counterValue = GameConstants.timerValue86400;
                    CountDownTimerRoom2.instance.activatetimer = true;
                    PlayerPrefs.SetInt("specialfoodtimer", GameConstants.timerValue86400);
                    PlayerPrefs.SetString("sysStringSpecialfood", System.DateTime.Now.ToBinary().ToString());
                    PlayerPrefs.SetInt("specialdealoffercloseonce", 4);
                    GameConstants.CurrentDealNumber = 3;
                    SaveData.instance.SetInt("specialdealofferonetime", 1);
                }
                // These lines run for every stage-2 close that reaches this branch. The stored
                // stage ends at 3 and CurrentDealNumber at 2 whichever panel was active, and also
                // when none matched and no timer was restarted.
                PlayerPrefs.SetInt("dealOnce", 0);
                PlayerPrefs.SetInt("specialdealoffercloseonce", 3);
                GameConstants.CurrentDealNumber = 2;
            }
            else if (PlayerPrefs.GetInt("specialdealoffercloseonce") == 3 && PlayerPrefs.GetInt("specialfoodtimer") <= 0 && PlayerPrefs.GetInt("specialtwofoodtimer") <= 0)
            {
                print("Starting .............................................12");
                UIManager.instance.dealsButton.SetActive(true);
                CountDownTimerRoom2.instance.counterValue = GameConstants.timerValue86400;
                CountDownTimerRoom2.instance.activatetimer = true;
                PlayerPrefs.SetInt("specialfoodtimer", GameConstants.timerValue86400);
                PlayerPrefs.SetString("sysStringSpecialfood", System.DateTime.Now.ToBinary().ToString());
                PlayerPrefs.SetInt("specialdealoffercloseonce", 4);
                GameConstants.CurrentDealNumber = 3;
                SaveData.instance.SetInt("specialdealofferonetime", 1);
            }
        }
        // Unloaded by scene name on every path, which destroys this component with its scene. The
        // unload is asynchronous, so it completes after this method returns.
        SceneManager.UnloadSceneAsync("SpecialDeal");
    }
    #region PURCHASE METHODS

    /// <summary>
    /// Buys the starter pack. The shared purchase pattern: show the waiting overlay, request a
    /// non-consumable product, then react in the callback. The first success, guarded by
    /// starterpackClick, grants 550 gems and shows the confirmation. Every success records ad
    /// removal and sets starterpackBrought, which the stage-2 panel choice in specialDealPopupClick
    /// reads.
    /// </summary>
    public void starterpackClick()
    {
        // The overlay is shown before the request because the result only arrives later, in the
        // callback.
        storewaitPopUp.SetActive(true);
        string productId = "starterpackhomedesigndreams";
        // The lambda captures productId for its log line and runs when the store reports the
        // result. didSucceed selects the path and error is only logged.
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            // The grant is guarded by its own flag, so a second success report for the same
            // product, for example a repeated purchase, does not add gems again.
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("starterpackClick", 0) == 0)
                {
                    // Gems are added to the shared static total. The confirmation shows the
                    // literal amount, and the store panel and overlay are hidden.
                    GameConstants.Gems += 550;
                    receivedCoinsText.text = "550";
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.text = "You have purchased Starter Pack!";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    // When a current user exists, the new gem total is copied into its ItemID.coin
                    // entry and every item counter is refreshed so on-screen counts match.
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    // The flag is set before PlayerPrefs.Save so the guard is flushed to disk with
                    // the grant. Whether SaveData writes go through PlayerPrefs is not visible
                    // here.
                    SaveData.instance.SetInt("starterpackClick", 1);
                    PlayerPrefs.Save();
                }
                // The gem label refresh sits outside the guard, so it also runs on repeat
                // successes. It is skipped when no UIManager exists.
                if (UIManager.instance != null) { UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString(); }
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                // Set on every success, not only the first. This is one of the flags
                // specialDealPopupClick uses to choose between deal2 and deal3.
                SaveData.instance.SetInt("starterpackBrought", 1);
                storewaitPopUp.SetActive(false);
            }
            // On failure nothing is granted or recorded. The error is logged and only the overlay
            // is hidden.
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Buys the best deal pack with the same pattern. The first success, guarded by
    /// bestdealpackClick, grants 2400 gems, and every success sets purchasednoads and
    /// bestdealBrought.
    /// </summary>
    public void bestdealpackClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "bestdealpackhomedesigndreams";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("bestdealpackClick", 0) == 0)
                {
                    GameConstants.Gems += 2400;
                    receivedCoinsText.text = "2400";
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.text = "You have purchased Best Deal Pack!";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("bestdealpackClick", 1);
                    PlayerPrefs.Save();
                }
                if (UIManager.instance != null) { UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString(); }
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                // This flag picks deal21 (alone) or deal3 (together with starterpackBrought) in
                // specialDealPopupClick's stage 2.
                SaveData.instance.SetInt("bestdealBrought", 1);
                storewaitPopUp.SetActive(false);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Discounted starter pack. It grants the same 550 gems under its own guard,
    /// starterpack50offClick, so buying both starter products grants twice. It sets the same
    /// starterpackBrought flag as the full-price product.
    /// </summary>
    public void starterpack50offClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "starterpack50offhomedesigndreams";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("starterpack50offClick", 0) == 0)
                {
                    GameConstants.Gems += 550;
                    receivedCoinsText.text = "550";
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.text = "You have purchased Starter Pack!";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("starterpack50offClick", 1);
                    PlayerPrefs.Save();
                }
                if (UIManager.instance != null) { UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString(); }
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                // Shares the starterpackBrought key with starterpackClick, so either product
                // counts for the deal2 and deal3 choice.
                SaveData.instance.SetInt("starterpackBrought", 1);
                storewaitPopUp.SetActive(false);
                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Discounted best deal pack. It grants 2400 gems under its own guard, bestdeal50offClick, and
    /// sets the shared bestdealBrought flag.
    /// </summary>
    public void bestdeal50offClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "bestdeal50offhomedesigndreams";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("bestdeal50offClick", 0) == 0)
                {
                    GameConstants.Gems += 2400;
                    receivedCoinsText.text = "2400";
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.text = "You have purchased Best Deal Pack!";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("bestdeal50offClick", 1);
                    PlayerPrefs.Save();
                }
                if (UIManager.instance != null) { UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString(); }
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                SaveData.instance.SetInt("bestdealBrought", 1);
                storewaitPopUp.SetActive(false);
                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Awesome deal: 325 gems on first success, guarded by awesomedealClick. No Brought flag is
    /// set, so this product does not affect any panel choice in this class.
    /// </summary>
    public void awesomedealClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "awesomedealhomedesigndreams";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("awesomedealClick", 0) == 0)
                {
                    GameConstants.Gems += 325;
                    receivedCoinsText.text = "325";
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.text = "You have purchased Awesome Deal Pack!";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("awesomedealClick", 1);
                    PlayerPrefs.Save();
                }
                if (UIManager.instance != null) { UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString(); }
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Special deal pack: 6000 gems on first success, guarded by specialdealClick. Like
    /// awesomedealClick, it only records ad removal beyond the grant.
    /// </summary>
    public void specialdealClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "specialdealhomedesigndreams";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("specialdealClick", 0) == 0)
                {
                    GameConstants.Gems += 6000;
                    receivedCoinsText.text = "6000";
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.text = "You have purchased Special Deal Pack!";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("specialdealClick", 1);
                    PlayerPrefs.Save();
                }
                if (UIManager.instance != null) { UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString(); }
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Seasonal deal8 product. Its guard key, boostersampling, is also the flag the seasonal
    /// cascade reads, so a successful purchase lets a later Start or specialDealPopupClick show
    /// deal82, or move past deal8 once heartforever is also set. The first success grants 500 gems
    /// and 5000 coins.
    /// </summary>
    public void boosterSamplingClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "starterpackmyroomdesign";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("boostersampling", 0) == 0)
                {
                    GameConstants.Gems += 500;
                    GameConstants.Coins += 5000;
                    // UpdateCoinsAndGems is called directly, without the null check used for
                    // UIManager.instance further down.
                    UIManager.instance.UpdateCoinsAndGems();
                    youPurchasedNoAdsPopup.SetActive(true);
                    // The message comes from the I2 localization term rather than literal text, so
                    // purchaseText shows the localized string for that term.
                    purchaseText.GetComponent<I2.Loc.Localize>().Term = "starterPack";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    SaveData.instance.SetInt("boostersampling", 1);
                    PlayerPrefs.Save();
                }
                // Ad-removal handling runs on every success: both top panels that exist are
                // updated, then the persistent banner is removed through DontDestroy.instance.
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null) { UIManager.instance.UpdateTopMainPanelOnAdRemoved(); }
                if (gui_script.ins != null) { gui_script.ins.UpdateTopMainPanelOnAdRemoved(); }
                DontDestroy.instance.DestroyBanner();
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Seasonal deal8 product with guard key heartforever, which the cascade also reads (it shows
    /// deal81 when set alone). The first success grants 2500 gems and 10000 coins.
    /// </summary>
    public void heartForeverClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "bestdealmyroomdesign";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("heartforever", 0) == 0)
                {
                    GameConstants.Gems += 2500;
                    GameConstants.Coins += 10000;
                    UIManager.instance.UpdateCoinsAndGems();
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.GetComponent<I2.Loc.Localize>().Term = "bestDeal";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    SaveData.instance.SetInt("heartforever", 1);
                    PlayerPrefs.Save();
                }
                // Ad removal runs on every success, as in boosterSamplingClick, whether or not the
                // grant ran.
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null) { UIManager.instance.UpdateTopMainPanelOnAdRemoved(); }
                if (gui_script.ins != null) { gui_script.ins.UpdateTopMainPanelOnAdRemoved(); }
                DontDestroy.instance.DestroyBanner();
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Seasonal deal9 product with guard key evedeal, which the cascade reads to show deal92 or to
    /// move on to deal10. The first success grants 1200 gems and 5000 coins and shows the gem
    /// amount with a thousands separator.
    /// </summary>
    public void eveDealClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "specialdealmyroomdesign";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("evedeal", 0) == 0)
                {
                    GameConstants.Gems += 1200;
                    GameConstants.Coins += 5000;
                    receivedCoinsText.text = "1,200";
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.GetComponent<I2.Loc.Localize>().Term = "specialDeal";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    // Unlike the deal8 products, this grant also copies the gem total into the
                    // current user's ItemID.coin entry before refreshing the coin and gem display.
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    UIManager.instance.UpdateCoinsAndGems();
                    SaveData.instance.SetInt("evedeal", 1);
                    PlayerPrefs.Save();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null) { UIManager.instance.UpdateTopMainPanelOnAdRemoved(); }
                if (gui_script.ins != null) { gui_script.ins.UpdateTopMainPanelOnAdRemoved(); }
                DontDestroy.instance.DestroyBanner();
                //ad removed
                youPurchasedNoAdsPopup.SetActive(true);
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Seasonal deal9 product with guard key premiumchristmasdeal, which the cascade reads to show
    /// deal91. The first success grants 6500 gems and 10000 coins.
    /// </summary>
    public void premiumChristmasDealClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "superspecialmyroomdesign";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("premiumchristmasdeal", 0) == 0)
                {
                    GameConstants.Gems += 6500;
                    GameConstants.Coins += 10000;
                    receivedCoinsText.text = "6,500";
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.GetComponent<I2.Loc.Localize>().Term = "superSpecialDeal";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("premiumchristmasdeal", 1);
                    PlayerPrefs.Save();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null) { UIManager.instance.UpdateTopMainPanelOnAdRemoved(); }
                if (gui_script.ins != null) { gui_script.ins.UpdateTopMainPanelOnAdRemoved(); }
                DontDestroy.instance.DestroyBanner();
                // The coin and gem display refreshes on every success, after the ad-removal
                // updates.
                UIManager.instance.UpdateCoinsAndGems();
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Seasonal deal10 product with guard key bestgemsdeal. It grants no currency: the first
    /// success sets the static X2CoinsPurchased to 1. The current gem total is still copied into
    /// the user's ItemID.coin entry, unchanged by this purchase.
    /// </summary>
    public void bestGemDealClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "supercrazymyroomdesign";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("bestgemsdeal", 0) == 0)
                {
                    GameConstants.X2CoinsPurchased = 1;
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.GetComponent<I2.Loc.Localize>().Term = "superCrazyDeal";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    // Once this and gemsunlimitedheart are both 1, and all four earlier seasonal
                    // flags are set, the cascade switches the seasonal offer off.
                    SaveData.instance.SetInt("bestgemsdeal", 1);
                    PlayerPrefs.Save();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null) { UIManager.instance.UpdateTopMainPanelOnAdRemoved(); }
                if (gui_script.ins != null) { gui_script.ins.UpdateTopMainPanelOnAdRemoved(); }
                DontDestroy.instance.DestroyBanner();
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Seasonal deal10 product with guard key gemsunlimitedheart. The first success sets the static
    /// UnlockAllPurchased to 1 and grants no currency.
    /// </summary>
    public void gemsUnlimitedLivesDealClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "crazymyroomdesign";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("gemsunlimitedheart", 0) == 0)
                {
                    // Ad removal runs inside the guard as well as after it, so a first success
                    // removes the banner twice.
                    if (UIManager.instance != null) { UIManager.instance.UpdateTopMainPanelOnAdRemoved(); }
                    if (gui_script.ins != null) { gui_script.ins.UpdateTopMainPanelOnAdRemoved(); }
                    DontDestroy.instance.DestroyBanner();
                    GameConstants.UnlockAllPurchased = 1;
                    // FindObjectsOfType returns only active objects in loaded scenes. Furniture
                    // buttons that are inactive or in unloaded scenes are not refreshed here and
                    // pick up the unlock some other way, if at all.
                    BuyFurnitureButton[] furnitureButtons = FindObjectsOfType<BuyFurnitureButton>();
                    for (int i = 0; i < furnitureButtons.Length; i++) { furnitureButtons[i].UpdateItem(); }
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.GetComponent<I2.Loc.Localize>().Term = "craziestDeal";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    SaveData.instance.SetInt("gemsunlimitedheart", 1);
                    PlayerPrefs.Save();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null) { UIManager.instance.UpdateTopMainPanelOnAdRemoved(); }
                if (gui_script.ins != null) { gui_script.ins.UpdateTopMainPanelOnAdRemoved(); }
                DontDestroy.instance.DestroyBanner();
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Discounted deal8 product. It grants the same 500 gems and 5000 coins under its own guard
    /// key, boostersampling50off. The cascade never reads that key, so this purchase does not
    /// change which seasonal panel is shown.
    /// </summary>
    public void boosterSampling50OffClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "starterpackmyroomdesign50off";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("boostersampling50off", 0) == 0)
                {
                    GameConstants.Gems += 500;
                    GameConstants.Coins += 5000;
                    UIManager.instance.UpdateCoinsAndGems();
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.GetComponent<I2.Loc.Localize>().Term = "starterPack";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    // Only this guard key is set here. The cascade flag boostersampling stays as
                    // it was.
                    SaveData.instance.SetInt("boostersampling50off", 1);
                    PlayerPrefs.Save();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null) { UIManager.instance.UpdateTopMainPanelOnAdRemoved(); }
                if (gui_script.ins != null) { gui_script.ins.UpdateTopMainPanelOnAdRemoved(); }
                DontDestroy.instance.DestroyBanner();
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Discounted deal8 product: 2500 gems and 10000 coins under the guard key heartforever50off.
    /// The cascade still reads only heartforever, so this purchase does not move the seasonal
    /// panels on.
    /// </summary>
    public void heartForever50OffClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "bestdealmyroomdesign50off";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("heartforever50off", 0) == 0)
                {
                    GameConstants.Gems += 2500;
                    GameConstants.Coins += 10000;
                    UIManager.instance.UpdateCoinsAndGems();
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.GetComponent<I2.Loc.Localize>().Term = "bestDeal";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    SaveData.instance.SetInt("heartforever50off", 1);
                    PlayerPrefs.Save();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null) { UIManager.instance.UpdateTopMainPanelOnAdRemoved(); }
                if (gui_script.ins != null) { gui_script.ins.UpdateTopMainPanelOnAdRemoved(); }
                DontDestroy.instance.DestroyBanner();
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Discounted deal9 product: 1200 gems and 5000 coins under the guard key evedeal50off. The
    /// cascade flag evedeal is not set here, and the amount is shown without a thousands separator.
    /// </summary>
    public void eve50OffDealClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "specialdealmyroomdesign50off";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("evedeal50off", 0) == 0)
                {
                    GameConstants.Gems += 1200;
                    GameConstants.Coins += 5000;
                    receivedCoinsText.text = "1200";
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.GetComponent<I2.Loc.Localize>().Term = "specialDeal";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("evedeal50off", 1);
                    PlayerPrefs.Save();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null) { UIManager.instance.UpdateTopMainPanelOnAdRemoved(); }
                if (gui_script.ins != null) { gui_script.ins.UpdateTopMainPanelOnAdRemoved(); }
                DontDestroy.instance.DestroyBanner();
                UIManager.instance.UpdateCoinsAndGems();
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Discounted deal9 product: 6500 gems and 10000 coins under the guard key
    /// premiumchristmasdeal50off. It does not set premiumchristmasdeal, so the cascade does not see
    /// this purchase.
    /// </summary>
    public void premiumChristmas50OffDealClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "superspecialmyroomdesign50off";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("premiumchristmasdeal50off", 0) == 0)
                {
                    GameConstants.Gems += 6500;
                    GameConstants.Coins += 10000;
                    receivedCoinsText.text = "6,500";
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.GetComponent<I2.Loc.Localize>().Term = "superSpecialDeal";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("premiumchristmasdeal50off", 1);
                    PlayerPrefs.Save();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null) { UIManager.instance.UpdateTopMainPanelOnAdRemoved(); }
                if (gui_script.ins != null) { gui_script.ins.UpdateTopMainPanelOnAdRemoved(); }
                DontDestroy.instance.DestroyBanner();
                UIManager.instance.UpdateCoinsAndGems();
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Discounted deal10 product: sets X2CoinsPurchased to 1 under the guard key bestgemsdeal50off
    /// and grants no currency. bestgemsdeal is left unchanged.
    /// </summary>
    public void bestGem50OffDealClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "supercrazymyroomdesign50off";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("bestgemsdeal50off", 0) == 0)
                {
                    GameConstants.X2CoinsPurchased = 1;
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.GetComponent<I2.Loc.Localize>().Term = "superCrazyDeal";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("bestgemsdeal50off", 1);
                    PlayerPrefs.Save();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null) { UIManager.instance.UpdateTopMainPanelOnAdRemoved(); }
                if (gui_script.ins != null) { gui_script.ins.UpdateTopMainPanelOnAdRemoved(); }
                DontDestroy.instance.DestroyBanner();
                //ad removed
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Discounted deal10 product: sets UnlockAllPurchased to 1 and refreshes the active furniture
    /// buttons under the guard key gemsunlimitedheart50off. Unlike the full-price version, it also
    /// copies the gem total into the user's ItemID.coin entry inside the guard.
    /// </summary>
    public void gemsUnlimitedLives50OffDealClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "crazymyroomdesign50off";
        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                //gifts
                if (SaveData.instance.GetInt("gemsunlimitedheart50off", 0) == 0)
                {
                    if (UIManager.instance != null) { UIManager.instance.UpdateTopMainPanelOnAdRemoved(); }
                    if (gui_script.ins != null) { gui_script.ins.UpdateTopMainPanelOnAdRemoved(); }
                    DontDestroy.instance.DestroyBanner();
                    GameConstants.UnlockAllPurchased = 1;
                    BuyFurnitureButton[] furnitureButtons = FindObjectsOfType<BuyFurnitureButton>();
                    for (int i = 0; i < furnitureButtons.Length; i++) { furnitureButtons[i].UpdateItem(); }
                    youPurchasedNoAdsPopup.SetActive(true);
                    purchaseText.GetComponent<I2.Loc.Localize>().Term = "craziestDeal";
                    storePanel.SetActive(false);
                    storewaitPopUp.SetActive(false);
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    // Only the discounted guard is set. gemsunlimitedheart, which the cascade
                    // reads, is left unchanged.
                    SaveData.instance.SetInt("gemsunlimitedheart50off", 1);
                    PlayerPrefs.Save();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                if (UIManager.instance != null) { UIManager.instance.UpdateTopMainPanelOnAdRemoved(); }
                if (gui_script.ins != null) { gui_script.ins.UpdateTopMainPanelOnAdRemoved(); }
                DontDestroy.instance.DestroyBanner();
                //ad removed
                storewaitPopUp.SetActive(false);
                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }
    #endregion
}
