using UnityEngine;

/// <summary>
/// The 24-hour watch-ad cooldown DontDestroy starts after the third rewarded view; its end lets
/// ads be watched again.
/// </summary>
public class CountDownTimer2 : CountDownTimerBase
{
    public static CountDownTimer2 instance;

    void Awake()
    {
        instance = this;
        Init("watchadtimerbuffer", "sysStringwatchadbuffer");
    }

    protected override void TimerEnded()
    {
        SaveData.instance.SetInt("AdsRemainingToShow", 0);
        if (UIManager.instance != null)
            UIManager.instance.watchAdPanelText.text = "3 / 3";
    }
}
