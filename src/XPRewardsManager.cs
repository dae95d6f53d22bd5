using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Turns the player's XP into an XP level over a table of rising checkpoints, and grants one level-up
/// reward (the XPReward screen) per level gained.
/// </summary>
public class XPRewardsManager : MonoBehaviour
{
    public static XPRewardsManager instance;

    /// <summary>
    /// XP needed for each level: reaching xpCheckpoints[i] makes the player level i + 2, so a new
    /// player with no XP is level 1.
    /// </summary>
    public int[] xpCheckpoints = new int[]
    {
        1000, 2500, 5000, 8000, 12000, 17000, 23000, 30000, 40000, 52000,
        66000, 82000, 100000, 125000, 150000, 180000, 215000, 255000, 300000, 350000
    };

    // Read by Store's XP slider: the checkpoint reached, the next one, and the XP between them.
    [HideInInspector]
    public int lastXpCheckpoint;
    [HideInInspector]
    public int nextXpCheckpoint;
    [HideInInspector]
    public int currentPlayerXP;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Derives GameConstants.XPLevel from GameConstants.XP. Levels gained since the saved level are
    /// added to GameConstants.RewardAvailableCount and the XPReward screen opens; RewardUI uses one
    /// per reward and reopens itself while more are pending. A call with no XP change finds the
    /// same level and grants nothing.
    /// </summary>
    public void CalculateXPLevel()
    {
        currentPlayerXP = GameConstants.XP;

        int reached = 0;
        while (reached < xpCheckpoints.Length && currentPlayerXP >= xpCheckpoints[reached])
        {
            reached++;
        }
        int level = reached + 1;

        if (reached > 0)
            lastXpCheckpoint = xpCheckpoints[reached - 1];
        else
            lastXpCheckpoint = 0;

        // Past the last checkpoint the slider stays full.
        if (reached < xpCheckpoints.Length)
            nextXpCheckpoint = xpCheckpoints[reached];
        else
            nextXpCheckpoint = lastXpCheckpoint;

        int levelsGained = level - GameConstants.XPLevel;
        GameConstants.XPLevel = level;
        if (levelsGained > 0)
        {
            GameConstants.RewardAvailableCount += levelsGained;
            // A reward screen already open takes the new rewards too: ExitRewards reopens it.
            if (!SceneManager.GetSceneByName("XPReward").isLoaded)
                SceneManager.LoadScene("XPReward", LoadSceneMode.Additive);
        }
    }
}
