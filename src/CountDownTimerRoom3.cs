using UnityEngine;

/// <summary>
/// The 48-hour countdown SpecialDeal runs beside CountDownTimerRoom2 for the first three deals.
/// </summary>
public class CountDownTimerRoom3 : CountDownTimerBase
{
    public static CountDownTimerRoom3 instance;

    void Awake()
    {
        instance = this;
        Init("specialtwofoodtimer", "sysStringspecialtwofood");
    }
}
