using UnityEngine;

namespace Player
{
    // Temporary: builders being written.
    public static partial class Scenes
    {
        static void BuildGame() { }
    }
}
