using UnityEngine;

/// <summary>
/// The 24-hour countdown of the current event deal (while "showchristmasdeal" is on); its end lets
/// SpecialDeal offer the next event deal.
/// </summary>
public class CountDownTimerRoom4 : CountDownTimerBase
{
    public static CountDownTimerRoom4 instance;

    void Awake()
    {
        instance = this;
        Init("specialtwofoodtimerchristmas", "sysStringspecialtwofoodchristmas");
    }

    protected override void TimerEnded()
    {
        SaveData.instance.SetInt("specialdealofferonetimechristmas", 0);
    }
}
