using UnityEngine;

namespace Player
{
    // Temporary: builders being written.
    public static partial class Scenes
    {
        static Store MakeStore(Transform parent) { var s = Add<Store>(parent); return s; }
        static void BuildStore() { }
        static void BuildXPReward() { }
        static void BuildSettings() { }
        static void BuildMoreGames() { }
        static void BuildSpecialDeal() { }
        static void BuildSpecialDeals() { }
    }
}
