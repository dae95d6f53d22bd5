// Stand-in for the match-three engine's user profile: item counts by ItemID, level statistics, and
// the counters that show them. These types are declared outside any namespace because scripts use
// them without `using Yurowm.GameCore;`.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum ItemID
{
    coin,
    life,
    pearl,
    glove,
    tornado,
    firework
}

/// <summary>The player's profile in the match-three engine; main is loaded by ProfileAssistant.</summary>
public class CurrentUser
{
    public static CurrentUser main;

    Dictionary<ItemID, int> items = new Dictionary<ItemID, int>();
    Dictionary<int, LevelStatistic> levels = new Dictionary<int, LevelStatistic>();

    public int this[ItemID id]
    {
        get { int count; return items.TryGetValue(id, out count) ? count : 0; }
        set { items[id] = value; }
    }

    /// <summary>Lets update change the statistic of level number (created on first use).</summary>
    public void UpdateLevelStatistic(int number, Action<LevelStatistic> update)
    {
        LevelStatistic statistic;
        if (!levels.TryGetValue(number, out statistic))
            levels[number] = statistic = new LevelStatistic();
        update(statistic);
    }
}

public class LevelStatistic
{
    public bool complete;
    public int bestScore;
}

/// <summary>Item counters on screen subscribe to refresh; RefreshAll raises it.</summary>
public static class ItemCounter
{
    public static Action refresh = delegate { };

    public static void RefreshAll()
    {
        refresh();
    }
}

namespace Yurowm.GameCore
{
    /// <summary>Keeps the profile's item counts in PlayerPrefs, one key per ItemID ("Profile.coin", ...).</summary>
    public static class UserUtils
    {
        public static void WriteProfileOnDevice(CurrentUser profile)
        {
            foreach (ItemID id in Enum.GetValues(typeof(ItemID)))
                PlayerPrefs.SetInt("Profile." + id, profile[id]);
            PlayerPrefs.Save();
        }

        public static CurrentUser ReadProfileFromDevice()
        {
            CurrentUser profile = new CurrentUser();
            foreach (ItemID id in Enum.GetValues(typeof(ItemID)))
                profile[id] = PlayerPrefs.GetInt("Profile." + id, 0);
            return profile;
        }
    }
}
