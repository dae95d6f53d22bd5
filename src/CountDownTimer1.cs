/*
 * Regenerates lives up to 5 on an 1800-second countdown stored in PlayerPrefs. The stored values
 * are the remaining seconds ("lifestimerbuffer"), the timestamp of the last save
 * ("sysStringlifesbuffer") and a flag ("lifeonlyonce") marking a countdown in progress. Every
 * frame, or every 2 s on low-memory devices, the cycle grants a life when the countdown has passed
 * zero, otherwise shows mm:ss, restarts the ticking coroutine when asked to, and starts a new
 * countdown while lives are below 5. GoToMaximize runs on Awake and whenever focus returns, and
 * subtracts the time spent away from the countdown.
 */
using System;
using System.Collections;
using UnityEngine;
 
public class CountDownTimer1 : MonoBehaviour
{
    public static CountDownTimer1 instance;
    public int counterValue = 20;
    int value;
    DateTime currentDate;
    DateTime oldDate;
    public bool activatetimer;
     

    bool isRamLessThan2GB;

    void Awake()
    {
        instance = this;
        // On the very first run this seeds the stored values, so GoToMaximize has a timestamp to
        // parse.
        if (PlayerPrefs.GetInt("timeronlyoncelifestimerbuffer") == 0)
        {
            PlayerPrefs.SetInt("lifestimerbuffer", 0);
            PlayerPrefs.SetString("sysStringlifesbuffer", DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetString("sysStringlifesbuffer", DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("timeronlyoncelifestimerbuffer", 1);
        }
        GoToMaximize();
    }
    /// <summary>
    /// Seconds the countdown overshot past zero while the app was away. The next countdown is
    /// shortened by this amount so that time is not lost.
    /// </summary>
    int remainingCounterValue;
    void Start()
    {
        // Below the memory threshold, Update returns early and UpdateNew runs the same cycle every
        // 2 s.
        if (SystemInfo.systemMemorySize < GameConstants.lowEndDeviceMemorySize)
            isRamLessThan2GB = true;
        
        activatetimer = true;
        if (isRamLessThan2GB)
            InvokeRepeating("UpdateNew", 0f, 2f);
    }

    void UpdateNew()
    {
        // Same cycle as Update, run from InvokeRepeating.
        if (counterValue < 0)
        {
            StopCoroutine("StartCounter");
            PlayerPrefs.SetInt("lifestimerbuffer", 0);

            if (GameConstants.lifes < 5 && PlayerPrefs.GetInt("lifeonlyonce") == 1)
            {
                GameConstants.lifes = GameConstants.lifes + 1;
                if (GameConstants.lifes >= 5)
                {
                    if (UIManager.instance != null)
                        UIManager.instance.UpdateLives("0");
                    remainingCounterValue = 0;
                }
                PlayerPrefs.SetInt("lifeonlyonce", 0);
            }
            
            counterValue = -1;
        }
        else
        {
            TimeSpan t = TimeSpan.FromSeconds(counterValue);
            string time = string.Format("{0:D2} : {1:D2}", t.Minutes, t.Seconds);
            if (UIManager.instance != null)
                UIManager.instance.UpdateLives(time);
        }

        if (activatetimer)
        {
            StopCoroutine("StartCounter");
            StartCoroutine("StartCounter");
            activatetimer = false;
        }


        if (GameConstants.lifes < 5 && PlayerPrefs.GetInt("lifestimerbuffer") <= 0 && PlayerPrefs.GetInt("lifeonlyonce") == 0)
        {
            // Example: with 200 s carried over, the new countdown is 1600 s.
            counterValue = 1800 - remainingCounterValue;
            activatetimer = true;
            PlayerPrefs.SetInt("lifestimerbuffer", 1800 - remainingCounterValue);
            remainingCounterValue = 0;
            PlayerPrefs.SetString("sysStringlifesbuffer", DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("lifeonlyonce", 1);
        }
    }

    void Update()
    {
        if (isRamLessThan2GB)
            return;

        // A negative value means the countdown passed zero. Requiring lifeonlyonce == 1 grants one
        // life per countdown, and clearing it lets the check below start the next countdown in the
        // same call if lives are still below 5.
        if (counterValue < 0)
        {
            StopCoroutine("StartCounter");
            PlayerPrefs.SetInt("lifestimerbuffer", 0);
            if (GameConstants.lifes < 5 && PlayerPrefs.GetInt("lifeonlyonce") == 1)
            {
                Debug.Log("GameConstants.lifes++ " + GameConstants.lifes);
                GameConstants.lifes = GameConstants.lifes + 1;
                if (GameConstants.lifes >= 5)
                {
                    if (UIManager.instance != null)
                        UIManager.instance.UpdateLives("0");
                    
                        remainingCounterValue = 0;
                }
                PlayerPrefs.SetInt("lifeonlyonce", 0);
            }
            
           
            counterValue = -1;
        }
        else
        {
            TimeSpan t = TimeSpan.FromSeconds(counterValue);
            string time = string.Format("{0:D2} : {1:D2}", t.Minutes, t.Seconds);
            if (UIManager.instance != null)
                UIManager.instance.UpdateLives(time);
        }

        // activatetimer is set by Start or by a new countdown. Stopping by name before starting
        // ends any earlier chain, so only one ticks at a time.
        if (activatetimer)
        {
            StopCoroutine("StartCounter");
            StartCoroutine("StartCounter");
            activatetimer = false;
        }


        // A new countdown starts only when lives are below 5, no time is stored and no countdown
        // is in progress.
        if (GameConstants.lifes < 5 && PlayerPrefs.GetInt("lifestimerbuffer") <= 0 && PlayerPrefs.GetInt("lifeonlyonce") == 0)
        {
            counterValue = 1800 - remainingCounterValue;
            activatetimer = true;
            PlayerPrefs.SetInt("lifestimerbuffer", 1800 - remainingCounterValue);
            Debug.Log("remaining time : " + remainingCounterValue);
            remainingCounterValue = 0;
            PlayerPrefs.SetString("sysStringlifesbuffer", DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetString("sysStringlifesbuffer", DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("lifeonlyonce", 1);
        }
    }

    void OnApplicationPause(bool isGamePause)
    {
        if (isGamePause)
        {
            GoToMinimize();
        }
    }

    void OnApplicationFocus(bool isGameFocus)
    {
        if (isGameFocus)
            GoToMaximize();
    }

    //Counter Loop
    IEnumerator StartCounter()
    {
        // This coroutine reschedules itself and counts down one second at a time, saving the
        // remaining time with its timestamp, so a resume or a regained focus takes off only the
        // time since.
        yield return new WaitForSeconds(1);
        // Each tick saves the remaining seconds together with a fresh timestamp.
        counterValue = counterValue - 1;
        PlayerPrefs.SetInt("lifestimerbuffer", counterValue);
        PlayerPrefs.SetString("sysStringlifesbuffer", DateTime.Now.ToBinary().ToString());
        StartCoroutine("StartCounter");
    }

    //When App goes minimize
    public void GoToMinimize()
    {
        PlayerPrefs.SetString("sysStringlifesbuffer", DateTime.Now.ToBinary().ToString());
    }

    //When App Resume
    public void GoToMaximize()
    {
        currentDate = DateTime.Now;
        oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("sysStringlifesbuffer")));
        // Whole seconds since the last saved timestamp.
        int difference = (int)(currentDate - oldDate).TotalSeconds;

        // Example: 4000 s away gives 2 lives for 3600 s, leaving 400 s. A stored 300 s then
        // becomes 300 − 400 = −100, so 100 s carries over and the next cycle grants another life
        // and starts a 1700 s countdown.
        int newLivesCount = difference / 1800;
        if (newLivesCount > 0)
        {
            
            // Five or more full periods fill lives to 5 and clear the countdown state.
            if (newLivesCount >= 5)
            {
                GameConstants.lifes =  5;
                PlayerPrefs.SetInt("lifestimerbuffer", 0);
                PlayerPrefs.SetInt("lifeonlyonce", 0);
                Debug.Log(" GameConstants.lifes  1" + GameConstants.lifes);
            }
            else if (GameConstants.lifes < 5)
            {
                GameConstants.lifes = GameConstants.lifes + newLivesCount;
                if (GameConstants.lifes >= 5)
                {
                    GameConstants.lifes = 5;
                    PlayerPrefs.SetInt("lifestimerbuffer", 0);
                    PlayerPrefs.SetInt("lifeonlyonce", 0);
                    Debug.Log(" GameConstants.lifes  2" + GameConstants.lifes);
                }
            }
            else
            {
                GameConstants.lifes = 5;
                PlayerPrefs.SetInt("lifestimerbuffer", 0);
                PlayerPrefs.SetInt("lifeonlyonce", 0);
                Debug.Log(" GameConstants.lifes  3" + GameConstants.lifes);
            }
        }
        counterValue = difference - newLivesCount * 1800;

        // The leftover seconds are subtracted from the remaining time saved before leaving.
        counterValue = PlayerPrefs.GetInt("lifestimerbuffer") - counterValue;

        if (counterValue < 0)
            remainingCounterValue = Mathf.Abs(counterValue); 

        PlayerPrefs.SetInt("lifestimerbuffer", counterValue);
        // At full lives nothing carries over.
        if (GameConstants.lifes >= 5)
            remainingCounterValue = 0;
        
        newLivesCount = 0;
        // A new timestamp means the next resume measures only from this point.
        PlayerPrefs.SetString("sysStringlifesbuffer", DateTime.Now.ToBinary().ToString());
     
    }
} 
