using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shared part of the ad and deal timers (CountDownTimer2, CountDownTimerRoom2/3/4): setting
/// counterValue and activatetimer starts a countdown of that many seconds, saved a second at a time
/// with its timestamp, so a restart or resume takes off the time that passed while away. At its end
/// the saved buffer is 0.
/// </summary>
public abstract class CountDownTimerBase : MonoBehaviour
{
    public int counterValue;
    public bool activatetimer;

    // The saved remaining seconds and the DateTime.ToBinary timestamp of that save. The keys that
    // callers write through SaveData are the same PlayerPrefs keys, as SaveData forwards to it.
    string bufferKey;
    string timeKey;

    /// <summary>
    /// Called from each timer's Awake with its two keys.
    /// </summary>
    protected void Init(string buffer, string time)
    {
        bufferKey = buffer;
        timeKey = time;
        GoToMaximize();
    }

    void Update()
    {
        if (activatetimer)
        {
            activatetimer = false;
            StopCoroutine("StartCounter");
            SaveBuffer();
            StartCoroutine("StartCounter");
        }
    }

    IEnumerator StartCounter()
    {
        while (counterValue > 0)
        {
            yield return new WaitForSeconds(1);
            counterValue = counterValue - 1;
            SaveBuffer();
        }
        TimerEnded();
    }

    void SaveBuffer()
    {
        PlayerPrefs.SetInt(bufferKey, counterValue);
        PlayerPrefs.SetString(timeKey, DateTime.Now.ToBinary().ToString());
    }

    protected virtual void TimerEnded()
    {
    }

    void OnApplicationFocus(bool isGameFocus)
    {
        if (isGameFocus)
            GoToMaximize();
    }

    /// <summary>
    /// Resumes a saved countdown, less the seconds since its last save; one that ran out while away
    /// ends at once.
    /// </summary>
    public void GoToMaximize()
    {
        int saved = PlayerPrefs.GetInt(bufferKey, 0);
        if (saved <= 0)
            return;
        DateTime oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(timeKey)));
        int difference = (int)(DateTime.Now - oldDate).TotalSeconds;
        counterValue = Mathf.Max(saved - difference, 0);
        activatetimer = true;
    }
}
