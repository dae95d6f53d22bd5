using UnityEngine;

/// <summary>
/// The 24-hour countdown of the current event deal (while "showchristmasdeal" is on).
/// </summary>
public class CountDownTimerRoom4 : CountDownTimerBase
{
    public static CountDownTimerRoom4 instance;

    void Awake()
    {
        instance = this;
        Init("specialtwofoodtimerchristmas", "sysStringspecialtwofoodchristmas");
    }
}
