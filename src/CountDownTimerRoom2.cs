using UnityEngine;

/// <summary>
/// The 24-hour countdown of the current special deal; when it ends SpecialDeal offers the next one.
/// </summary>
public class CountDownTimerRoom2 : CountDownTimerBase
{
    public static CountDownTimerRoom2 instance;

    void Awake()
    {
        instance = this;
        Init("specialfoodtimer", "sysStringSpecialfood");
    }
}
