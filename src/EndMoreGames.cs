/*
 * Shows one promoted game each time Start runs, advancing a PlayerPrefs counter that wraps to 0,
 * and opens that game's Android link on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndMoreGames : MonoBehaviour
{
    /// <summary>
    /// The value is kept under a PlayerPrefs key and saved on every set.
    /// </summary>
    public int Counter
    {
        get {
            return PlayerPrefs.GetInt("endMoreGames", 0);
        }
        set {
            PlayerPrefs.SetInt("endMoreGames", value);
            PlayerPrefs.Save();
        }
    }
    public MoreGamesInfo[] allGamesInfo;
    public Image gameIcon;

    // Start is called before the first frame update
    void Start()
    {
        // With 3 games and a stored 2, the counter becomes 3 and wraps to 0.
        Counter++;
        if (Counter >= allGamesInfo.Length)
        {
            Counter = 0;            
        }
        gameIcon.sprite = allGamesInfo[Counter].gameIcon;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OpenGame()
    {
        Application.OpenURL(allGamesInfo[Counter].gameUrlAndroid);
    }
}
[System.Serializable]
public class MoreGamesInfo
{
    public Sprite gameIcon;
    public string gameUrlAndroid;
    public string gameUrliOS;
    public string gameUrlAmazon;
}
