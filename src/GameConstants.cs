using UnityEngine;

/// <summary>
/// The game's shared values. The player's progress is kept in PlayerPrefs, one key per value, and
/// saved on every set; the rest are run-time values and fixed constants. The instance keeps the
/// owned furniture counts per item name.
/// </summary>
public class GameConstants
{
    public static GameConstants instance = new GameConstants();

    // Progress, saved in PlayerPrefs.
    public static int Coins { get { return PlayerPrefs.GetInt("Coins", 0); } set { SaveInt("Coins", value); } }
    public static int Gems { get { return PlayerPrefs.GetInt("Gems", 0); } set { SaveInt("Gems", value); } }
    public static int XP { get { return PlayerPrefs.GetInt("XP", 0); } set { SaveInt("XP", value); } }
    public static int XPLevel { get { return PlayerPrefs.GetInt("XPLevel", 1); } set { SaveInt("XPLevel", value); } }
    /// <summary>
    /// The next match-three level to play; a new player starts at level 1.
    /// </summary>
    public static int Level { get { return PlayerPrefs.GetInt("Level", 1); } set { SaveInt("Level", value); } }
    public static int lifes { get { return PlayerPrefs.GetInt("lifes", 5); } set { SaveInt("lifes", value); } }
    public static float MusicVolume { get { return PlayerPrefs.GetFloat("Music Volume", 1); } set { PlayerPrefs.SetFloat("Music Volume", value); PlayerPrefs.Save(); } }
    public static float SFXVolume { get { return PlayerPrefs.GetFloat("SFX Volume", 1); } set { PlayerPrefs.SetFloat("SFX Volume", value); PlayerPrefs.Save(); } }
    public static string Language { get { return PlayerPrefs.GetString("Language", "English"); } set { PlayerPrefs.SetString("Language", value); PlayerPrefs.Save(); } }
    public static int TutorialComplete { get { return PlayerPrefs.GetInt("TutorialComplete", 0); } set { SaveInt("TutorialComplete", value); } }
    public static int UnlockAllPurchased { get { return PlayerPrefs.GetInt("UnlockAllPurchased", 0); } set { SaveInt("UnlockAllPurchased", value); } }
    public static int X2CoinsPurchased { get { return PlayerPrefs.GetInt("X2CoinsPurchased", 0); } set { SaveInt("X2CoinsPurchased", value); } }
    public static int GameLaunchCounterReal { get { return PlayerPrefs.GetInt("GameLaunchCounterReal", 0); } set { SaveInt("GameLaunchCounterReal", value); } }
    public static int GameLaunchCounterForRate { get { return PlayerPrefs.GetInt("GameLaunchCounterForRate", 0); } set { SaveInt("GameLaunchCounterForRate", value); } }
    /// <summary>
    /// Index into roomUnlockCosts of the price every locked room currently shows.
    /// </summary>
    public static int UnlockValuesCounter { get { return PlayerPrefs.GetInt("UnlockValuesCounter", 0); } set { SaveInt("UnlockValuesCounter", value); } }
    /// <summary>
    /// XP level-up rewards still to be handed out by the XPReward screen.
    /// </summary>
    public static int RewardAvailableCount { get { return PlayerPrefs.GetInt("RewardAvailableCount", 0); } set { SaveInt("RewardAvailableCount", value); } }
    public static int MiddleOfGame { get { return PlayerPrefs.GetInt("MiddleOfGame", 0); } set { SaveInt("MiddleOfGame", value); } }
    public static int InsideRoom { get { return PlayerPrefs.GetInt("InsideRoom", 0); } set { SaveInt("InsideRoom", value); } }
    public static int CurrentDealNumber { get { return PlayerPrefs.GetInt("CurrentDealNumber", 0); } set { SaveInt("CurrentDealNumber", value); } }
    public static int tornado { get { return PlayerPrefs.GetInt("tornado", 0); } set { SaveInt("tornado", value); } }
    public static int glove { get { return PlayerPrefs.GetInt("glove", 0); } set { SaveInt("glove", value); } }
    public static int fireworks { get { return PlayerPrefs.GetInt("fireworks", 0); } set { SaveInt("fireworks", value); } }

    // Run-time values, reset on every launch.
    public static bool tutorialOn;
    public static bool showedInitialLoading;
    public static bool removeExitButtonOnMatchThree;
    public static string selectedFurnitureTabID;
    public static int CurrentSelectedRoom;
    /// <summary>
    /// The scene the match-three levels are played in.
    /// </summary>
    public static string levelToStart = "Game";

    // Constants.
    /// <summary>
    /// Room prices, rising with each unlock; the last one is kept for every later room.
    /// </summary>
    public static readonly int[] roomUnlockCosts = new int[] { 500, 1000, 2000, 3500, 5000, 7500, 10000, 15000, 20000, 30000 };
    public const int maxNumberOfMatch3Levels = 350;
    /// <summary>
    /// Devices with less memory than this, in MB, get the low-end win and lose screens.
    /// </summary>
    public const int lowEndDeviceMemorySize = 2100;
    public const int timerValue86400 = 86400;
    public const int timerValue172800 = 172800;

    static void SaveInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Adds one owned copy of the item, not yet placed in any room.
    /// </summary>
    public void BuyFurniture(string itemName)
    {
        SaveInt(itemName + "_count", GetFurnitureCount(itemName) + 1);
        AddFurnitureToInventory(itemName);
    }

    /// <summary>
    /// All owned copies of the item, placed or not.
    /// </summary>
    public int GetFurnitureCount(string itemName)
    {
        return PlayerPrefs.GetInt(itemName + "_count", 0);
    }

    /// <summary>
    /// The owned copies of the item that are not placed in a room.
    /// </summary>
    public int GetFurnitureCountInInventory(string itemName)
    {
        return PlayerPrefs.GetInt(itemName + "_inventory", 0);
    }

    /// <summary>
    /// Takes one copy out of the inventory when it is placed in a room.
    /// </summary>
    public void AddFurnitureToRoom(string itemName)
    {
        SaveInt(itemName + "_inventory", GetFurnitureCountInInventory(itemName) - 1);
    }

    /// <summary>
    /// Gives one copy back to the inventory when it leaves a room.
    /// </summary>
    public void AddFurnitureToInventory(string itemName)
    {
        SaveInt(itemName + "_inventory", GetFurnitureCountInInventory(itemName) + 1);
    }
}
