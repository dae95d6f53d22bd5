/*
 * Runs the reward scene. One second after Start, GetReward rolls a weighted random reward, grants
 * it in GameConstants and shows the matching panel; at two seconds the chest is hidden. The
 * weights 15, 75 and 10 add up to 100, so rolls 0–14 give a booster, 15–89 furniture and 90–99
 * gems. ExitRewards refreshes the coin displays, loads the XPReward scene again while claims
 * remain, and unloads this scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RewardUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points to the most recently awoken instance.
    /// </summary>
    public static RewardUI instance;
    public GameObject chest;
	public GameObject gemsReceivedPanel,tornadoReceivedPanel,gloveReceivedPanel,fireworksReceivedPanel,furnitureReceivedPanel;
	public GameObject collectButton;
	public Text gemsReceivedCountText;
    public Image furnitureImage;
    public GameObject particles;

    [HideInInspector]
    public ALLRewards currentReward;
    public enum ALLRewards
    {
        Boosters = 0,
        Furniture = 1,
        Gems = 2,
        None = 3
    }
	int boosterProbability = 15;
	int furnitureProbability = 75;
	int gemsProbability = 10;


	/// <summary>
	/// Each name is passed to BuyFurniture and also used as a Resources sprite path, so every entry
	/// needs a sprite of exactly that name.
	/// </summary>
	string[] furnitureRewardNames = new string[]
	{
		"Book Pile_unlock",
		"Bright Orange_unlock",
		"Compact Juicers_unlock",
		"Designer Carpet_unlock",
		"Flatscreen TV_unlock",
		"Funtime Entertainment System_unlock",
		"GameBox_unlock",
		"Hot Pink_unlock",
		"Luxury Shower_unlock",
		"Purple Seat_unlock",
		"Purple Table_unlock",
		"Rockstar Amplifier_unlock",
		"Simple File Cabinet_unlock",
		"Simple Sink_unlock",
		"Simple Table_unlock",
		"Simple Window with Curtains_unlock",
		"Simple Window_unlock",
		"Solid Blue_unlock",
		"Solid Orange_unlock",
		"Solid Pink_unlock",
		"Solid Yellow_unlock",
		"Swivel Chair_unlock",
		"Today's Menu_unlock",
		"White_unlock",
		"Whiteboard_unlock"
	};

	// Use this for initialization
	void Awake ()
	{
        instance = this;
	}

	void Start () 
	{
        gemsReceivedPanel.SetActive (false);
        tornadoReceivedPanel.SetActive(false);
        gloveReceivedPanel.SetActive(false);
        fireworksReceivedPanel.SetActive(false);
        furnitureReceivedPanel.SetActive(false);
        Invoke("GetReward",1);
        Invoke("ChestActive",2);
        if (Store.instance != null)
        {
            Store.instance.XPSliderAdjust();
        }
    }

    private void Update()
    {
        
    }

    void ChestActive()
    {
        chest.SetActive(false);
    }

	public void GetReward()
	{
        particles.SetActive(true);
        int totalProbability =  boosterProbability + furnitureProbability + gemsProbability;
		// Integer Random.Range excludes the upper bound: 0 to 99 for a total of 100.
		int whichReward = Random.Range (0, totalProbability);

        // One pending claim is used up before the roll, whatever the result. The count never drops
        // below zero.
        if(GameConstants.RewardAvailableCount > 0)
        {
            GameConstants.RewardAvailableCount--;
        }

        if (whichReward < boosterProbability)
		{
            currentReward = ALLRewards.Boosters;

            // Each of the three boosters has an equal chance.
            int whichBooster = Random.Range (0, 3);
			if (whichBooster == 0) {
				GameConstants.tornado++;
				tornadoReceivedPanel.SetActive(true);
			}
			else if (whichBooster == 1) {
				GameConstants.glove++;
				gloveReceivedPanel.SetActive(true);
			}
			else {
				GameConstants.fireworks++;
				fireworksReceivedPanel.SetActive(true);
			}

			print ("Reward Booster");
		}
		else if (whichReward < boosterProbability+ furnitureProbability)
		{
            currentReward = ALLRewards.Furniture;
            furnitureReceivedPanel.SetActive(true);

            int whichFurniture = Random.Range (0, furnitureRewardNames.Length);

            GameConstants.instance.BuyFurniture (furnitureRewardNames[whichFurniture]);
            furnitureImage.sprite = Resources.Load<Sprite>(furnitureRewardNames[whichFurniture]);

			// Stores the furniture index under a key for the current XP level. A second furniture
			// reward at the same level overwrites it.
			PlayerPrefs.SetInt ("rewardAtLevel" + GameConstants.XPLevel, whichFurniture);
			PlayerPrefs.Save ();
			print ("Reward Furniture" + whichFurniture);
		}
		else
		{
            currentReward = ALLRewards.Gems;
			gemsReceivedPanel.SetActive (true);
            // Gives 30 to 49, never 50.
            int gemsValue = Random.Range(30, 50);
            GameConstants.Gems += gemsValue;
            gemsReceivedCountText.text = gemsValue.ToString();
			print ("Reward Gems");
		}

		collectButton.SetActive (true);

		// EditRoom.instance must be set, because this call has no null check.
		EditRoom.instance.RefreshButtons ();

	}

	bool CheckIfRewardAlreadyGiven(int furnitureIndex)
	{
		// Checks levels 0 to XPLevel−1 only. A level with no stored key reads as 0, which matches
		// furnitureIndex 0.
		for (int i = 0; i < GameConstants.XPLevel; i++)
		{
			if (PlayerPrefs.GetInt ("rewardAtLevel" + i) == furnitureIndex)
			{
				return true;
			}
		}
		return false;
	}

	public void ExitRewards()
	{
        if(UIManager.instance != null)
        {
            UIManager.instance.UpdateCoinsAndGems();
        }

        if (Store.instance != null)
            Store.instance.UpdateCoinsAndGems();

        // The XPReward scene is loaded again before this one unloads. Every pass through GetReward
        // uses one claim, so the loop ends when the count reaches zero.
        if (GameConstants.RewardAvailableCount > 0)
        {
            SceneManager.LoadScene("XPReward", LoadSceneMode.Additive);
        }
        // Unloads by this object's own scene, which works whatever name the scene was loaded
        // under.
        SceneManager.UnloadSceneAsync (gameObject.scene);
	}
}
