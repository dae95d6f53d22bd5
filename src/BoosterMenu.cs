/*
 * Exposes the last awoken menu statically; StartLevel marks the session's booster choice as made.
 */
using UnityEngine;
using Yurowm.GameCore;
using UnityEngine.UI;

public class BoosterMenu : MonoBehaviour
{
    public static BoosterMenu main;
    void Awake()
    {
        main = this;
    }
    public void StartLevel()
    {
        SessionInfo.current.boosterSelected = true;
    }
  
}
