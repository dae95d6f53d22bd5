using UnityEngine;

/// <summary>
/// The deal schedule SpecialDealsUI shows: the regular deals, the event deals shown while
/// "showchristmasdeal" is on, which one is current, and its countdown.
/// </summary>
public class SpecialDeals : MonoBehaviour
{
    public static SpecialDeals instance;

    [System.Serializable]
    public class Deal
    {
        /// <summary>
        /// PlayerPrefs keys of the deal's two sub-deals ("dealX_Y", set to 1 by
        /// SpecialDealsUI.BuyDealX_Y); a bought sub-deal is hidden.
        /// </summary>
        public string[] conditionForSkippingThisDeal;
    }

    public Deal[] allDeals;
    public Deal[] eventDeals;

    public bool dealEventsOn
    {
        get { return SaveData.instance.GetInt("showchristmasdeal", 0) == 1; }
    }

    /// <summary>
    /// The regular deal SpecialDeal last started, kept in GameConstants.CurrentDealNumber.
    /// </summary>
    public int currentDealNumber
    {
        get { return GameConstants.CurrentDealNumber; }
    }

    /// <summary>
    /// The event deal SpecialDeal last started: closing its popup moves
    /// "specialdealoffercloseoncechristmas" one past it.
    /// </summary>
    public int currentEventDealNumber
    {
        get { return Mathf.Max(SaveData.instance.GetInt("specialdealoffercloseoncechristmas", 0) - 1, 0); }
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Called as the player leaves the deals screen: starts the shown deal's countdown, with the
    /// timers and lengths SpecialDeal uses for it, unless it is already running.
    /// </summary>
    public void StartDealReal()
    {
        if (dealEventsOn)
        {
            StartTimer(CountDownTimerRoom4.instance, GameConstants.timerValue86400);
        }
        else
        {
            StartTimer(CountDownTimerRoom2.instance, GameConstants.timerValue86400);
            // The last regular deal runs on the 24-hour timer alone.
            if (currentDealNumber < 3)
                StartTimer(CountDownTimerRoom3.instance, GameConstants.timerValue172800);
        }
    }

    void StartTimer(CountDownTimerBase timer, int seconds)
    {
        if (timer.counterValue <= 0)
        {
            timer.counterValue = seconds;
            timer.activatetimer = true;
        }
    }
}
